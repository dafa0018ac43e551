# Stand-in for the glare analysis page of the LanvenexRad installation (Revit2Evalglare\RevitToEvalglare): logs its call.
from lanvenex_calls import log


def RevitToEvalglare(uidoc, root):
    log(__file__, "RevitToEvalglare", uidoc, root)
