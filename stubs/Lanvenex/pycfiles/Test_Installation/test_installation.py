# Stand-in for the installation test of the LanvenexRad installation (Test_Installation\test_installation): logs its call.
from lanvenex_calls import log


def test_installation(root):
    log(__file__, "test_installation", root)
