# Stand-in for the false colour page of the LanvenexRad installation (Revit2Aftab\RevitToAftabFc): logs its call.
from lanvenex_calls import log


def RevitToAftabFc(uidoc, root):
    log(__file__, "RevitToAftabFc", uidoc, root)
