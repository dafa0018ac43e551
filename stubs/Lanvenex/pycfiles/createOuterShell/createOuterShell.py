# Stand-in for the outer shell page of the LanvenexRad installation (createOuterShell\createOuterShell): logs its call.
from lanvenex_calls import log


def createOuterShell(uidoc, view, root):
    log(__file__, "createOuterShell", uidoc, view, root)
