# Stand-in for the import of results into Revit of the LanvenexRad installation (Dat2Rad\dat2rev_script): logs its call.
from lanvenex_calls import log


def DataToRevit(uidoc, view, root, ifc):
    log(__file__, "DataToRevit", uidoc, view, root, ifc)
