# Stand-in for the OpenFOAM wind analysis page of the LanvenexRad installation (Rev2OpenFoam\rev2cfd_script): logs its call.
from lanvenex_calls import log


def windAnalysisPage(uidoc, view, root):
    log(__file__, "windAnalysisPage", uidoc, view, root)
