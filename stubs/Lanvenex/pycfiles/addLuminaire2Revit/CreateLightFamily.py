# Stand-in for the luminaire family creator of the LanvenexRad installation (addLuminaire2Revit\CreateLightFamily): logs its call.
from lanvenex_calls import log


def CreateLightFamily(uidoc, view, root):
    log(__file__, "CreateLightFamily", uidoc, view, root)
