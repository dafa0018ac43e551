# Stand-in for the false colour page of the LanvenexRad installation (Revit2Lanvenex\RevitToLanvenexFc): logs its call.
from lanvenex_calls import log


def RevitToLanvenexFc(uidoc, root):
    log(__file__, "RevitToLanvenexFc", uidoc, root)
