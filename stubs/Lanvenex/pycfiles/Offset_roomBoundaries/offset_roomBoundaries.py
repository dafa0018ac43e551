# Stand-in for the offset boundaries page of the LanvenexRad installation (Offset_roomBoundaries\offset_roomBoundaries): logs its call.
from lanvenex_calls import log


def offset_roomBoundaries(uidoc, view, root):
    log(__file__, "offset_roomBoundaries", uidoc, view, root)
