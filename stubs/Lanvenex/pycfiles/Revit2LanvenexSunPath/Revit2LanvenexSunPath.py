# Stand-in for the sun path page of the LanvenexRad installation (Revit2LanvenexSunPath\Revit2LanvenexSunPath): logs its call.
from lanvenex_calls import log


def Revit2LanvenexSunPath(uidoc, root):
    log(__file__, "Revit2LanvenexSunPath", uidoc, root)
