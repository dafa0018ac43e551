#!/usr/bin/env bash
# Starts an add-in in the stand-in Revit against the stand-in LanvenexRad installation (laid out in run/),
# building what is missing and setting `path` to the installation.
#   stubs/RevitHost/revit.sh <MireVex|GarroVel|ElbeLio|ZalmeTro> [--title T] [--family] [--plan] [--version V] [button | Command.Class[:Availability.Class]] ...
set -euo pipefail
root=$(cd "$(dirname "$0")/../.." && pwd)
addin=$1
shift
for built in "build/$addin/$addin.addin" build/RevitHost/RevitHost.exe build/LanvenexModules/LanvenexModules.dll; do
    [ -f "$root/$built" ] || { dotnet build "$root/LanvenexRad.slnx" -nologo -v q >&2; break; }
done
export path
path=$("$root/stubs/Lanvenex/layout.sh" "$root/run")
exec xvfb-run -a mono "$root/build/RevitHost/RevitHost.exe" "$root/build/$addin/$addin.addin" "$@"
