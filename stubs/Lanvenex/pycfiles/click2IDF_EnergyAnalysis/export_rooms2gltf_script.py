# Stand-in for the IDF export for energy analysis of the LanvenexRad installation (click2IDF_EnergyAnalysis\export_rooms2gltf_script): logs its call.
from lanvenex_calls import log


def click2IDF_EnergyAnalysis(uidoc, view, root):
    log(__file__, "click2IDF_EnergyAnalysis", uidoc, view, root)
