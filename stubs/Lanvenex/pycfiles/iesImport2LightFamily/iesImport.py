# Stand-in for the IES import into a light family of the LanvenexRad installation (iesImport2LightFamily\iesImport): logs its call.
from lanvenex_calls import log


def iesImport(uidoc, view, root):
    log(__file__, "iesImport", uidoc, view, root)
