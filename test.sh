#!/usr/bin/env bash
# Builds the solution and runs every test project under tests/ with xunit's console runner on Mono.
# Needs: the .NET SDK (build), mono-complete (run). Prints the totals as "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
dotnet build LabelAssist.sln -c Release -nologo -v q
dlls=()
for proj in tests/*/*.csproj; do
	name=$(basename "$proj" .csproj)
	dlls+=("$(dirname "$proj")/bin/Release/$name.dll")
done
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
xml=$(mktemp)
# Mono's timer thread can crash while the runner unloads a test assembly's AppDomain, leaving the
# runner spinning after the tests finished; the run is then killed and made once more.
for attempt in 1 2; do
	status=0
	timeout 600 mono "$runner" "${dlls[@]}" -noshadow -xml "$xml" || status=$?
	[ "$status" = 124 ] || break
	echo "the test runner did not exit; running the tests again" >&2
done
python3 - "$xml" <<'PY'
import sys, xml.etree.ElementTree as ET
runs = ET.parse(sys.argv[1]).getroot().findall("assembly")
print("%d passed, %d failed" % (sum(int(a.get("passed")) for a in runs), sum(int(a.get("failed")) + int(a.get("errors", 0)) for a in runs)))
PY
rm -f "$xml"
exit $status
