# Stand-in for the view update page of the LanvenexRad installation (Revit2UpdateView\Revit2updateView): logs its call.
from lanvenex_calls import log


def Revit2updateView(uidoc, root):
    log(__file__, "Revit2updateView", uidoc, root)
