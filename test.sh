#!/usr/bin/env bash
# Builds every project of Capture.sln and runs all tests under Mono; the last line gives the totals.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build Capture.sln -nologo -v quiet -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
status=0
rm -f TestResults.xml
runner=(mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe")
# The client's windows, its file dialog and the screenshots need an X display: a virtual one where none is set.
[ -n "$DISPLAY" ] || runner=(xvfb-run -a "${runner[@]}")
"${runner[@]}" tests/*/bin/Debug/*.Tests.dll -noappdomain -xml TestResults.xml || status=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
assemblies = ET.parse("TestResults.xml").getroot().findall("assembly")
passed = sum(int(a.get("passed")) for a in assemblies)
failed = sum(int(a.get("failed")) + int(a.get("errors", 0)) for a in assemblies)
print(f"{passed} passed, {failed} failed")
PY
exit $status
