#!/usr/bin/env bash
# Lays out the stand-in LanvenexRad installation in DIR (default: run/ at the checkout's root, which git ignores),
# in its folder NAME (default: Lanvenex, as below), under exactly the names the add-ins compute from
# path="DIR/Lanvenex\bin" ('\' is an ordinary character here):
#   DIR/Lanvenex\bin\lanvenex_initial.exe           the marker that LocateEXE looks for
#   DIR/Lanvenex\bin\python\python311.dll           Python.NET's library: a link to Debian's libpython3.11
#   DIR/Lanvenex\bin\pycfiles\<folder>/<module>.py  the Python.NET scripts (001, 004)
#   DIR/Lanvenex/<file>.dll                         the compiled IronPython modules (002, 003)
#   DIR/Lanvenex/                                   the root: RevitVer.tmp and calls.log are written here
# Needs the build of stubs/Lanvenex/IronPythonModules. Prints the value to give the variable `path`.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
dir=$(realpath -m "${1:-$here/../../run}")
root="$dir/${2:-Lanvenex}"
modules="$here/../../build/LanvenexModules/LanvenexModules.dll"
bin="$root\\bin"

mkdir -p "$root"
: > "$bin\\lanvenex_initial.exe"
ln -sf "$(ls /usr/lib/*/libpython3.11.so.1.0 | head -n 1)" "$bin\\python\\python311.dll"
for folder in "$here"/pycfiles/*/; do
    name=$(basename "$folder")
    mkdir -p "$bin\\pycfiles\\$name"
    cp "$folder"*.py "$here/pycfiles/lanvenex_calls.py" "$bin\\pycfiles\\$name/"
done
for file in Revit2Rad_2017 Revit2Rad_IFC RevitToRadiance RevitToRadiance_IFC Export2Radiance_command \
    Revit2Evalglare RevitToEvalglare Revit2AftabFc RevitToLanvenexFc Data2Revit_2017 Data2Revit_IFC DataToRevit DataToRevit_IFC \
    createCalculationPoints_2017 createCalculationPoints createCalculationPoints_IFC Click2findMat Click2findMat_IFC \
    ClickToFindMaterial ClickToFindMaterial_IFC materialForm_command ApplyMat2visibleElements FloorByTopo iesImport reDoSimulation \
    Revit2LanvenexSunPath LanvenexRad_ToolBox Revit2updateView windAnalysisPage AdjustSectionBoxHeight CreateLightFamily \
    createOuterShell click2IDF_EnergyAnalysis offset_roomBoundaries test_installation test_installation_2017; do
    cp "$modules" "$root/$file.dll"
done
echo "$bin"
