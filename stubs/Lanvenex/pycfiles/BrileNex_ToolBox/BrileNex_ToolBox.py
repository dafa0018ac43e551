# Stand-in for the tool box page of the LanvenexRad installation (BrileNex_ToolBox\BrileNex_ToolBox): logs its call.
from lanvenex_calls import log


def BrileNex_ToolBox(uidoc, root):
    log(__file__, "BrileNex_ToolBox", uidoc, root)
