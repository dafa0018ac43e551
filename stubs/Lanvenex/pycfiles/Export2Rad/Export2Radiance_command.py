# Stand-in for the Radiance export's command page of the LanvenexRad installation (Export2Rad\Export2Radiance_command): logs its call.
from lanvenex_calls import log


def Export2Radiance_command(text, uidoc):
    log(__file__, "Export2Radiance_command", text, uidoc)
