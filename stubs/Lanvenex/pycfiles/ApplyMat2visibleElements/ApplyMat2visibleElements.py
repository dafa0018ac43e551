# Stand-in for the apply-material page of the LanvenexRad installation (ApplyMat2visibleElements\ApplyMat2visibleElements): logs its call.
from lanvenex_calls import log


def applyMat2visibleElements(uidoc, view, root):
    log(__file__, "applyMat2visibleElements", uidoc, view, root)
