# Stand-in for the calculation points page of the LanvenexRad installation (createCalPoints\rev2pts_script): logs its call.
from lanvenex_calls import log


def createCalculationPoints(uidoc, view, root):
    log(__file__, "createCalculationPoints", uidoc, view, root)
