# Stand-in for the Radiance export of the LanvenexRad installation (Export2Rad\rev2rad_script): logs its call.
from lanvenex_calls import log


def RevitToRadiance(uidoc, view, root, ifc):
    log(__file__, "RevitToRadiance", uidoc, view, root, ifc)
    return "Radiance export of " + view.Name
