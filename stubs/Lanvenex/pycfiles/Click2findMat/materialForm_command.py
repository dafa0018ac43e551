# Stand-in for the material form of the LanvenexRad installation (Click2findMat\materialForm_command): logs its call.
from lanvenex_calls import log


def materialForm_command(root, text, document, view, ifc, options):
    log(__file__, "materialForm_command", root, text, document, view, ifc, options)
