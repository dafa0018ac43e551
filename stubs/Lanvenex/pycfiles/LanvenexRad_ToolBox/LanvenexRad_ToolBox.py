# Stand-in for the tool box page of the LanvenexRad installation (LanvenexRad_ToolBox\LanvenexRad_ToolBox): logs its call.
from lanvenex_calls import log


def LanvenexRad_ToolBox(uidoc, root):
    log(__file__, "LanvenexRad_ToolBox", uidoc, root)
