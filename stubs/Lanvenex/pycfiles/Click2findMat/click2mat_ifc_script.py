# Stand-in for the click-to-find-material tool of the LanvenexRad installation (Click2findMat\click2mat_ifc_script): logs its call.
from lanvenex_calls import log, next_pick


def ClickToFindMaterial(uidoc, view, root):
    log(__file__, "ClickToFindMaterial", uidoc, view, root)
    return next_pick()
