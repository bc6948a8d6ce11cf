#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono in a virtual display. The tools' tests run in a
# process of their own (they share the WinForms message loop with the others otherwise); each run stops after 25 min.
# Neither run makes an app domain: its unload under Mono can abort a timer thread and leave the runner hanging.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build tests/SSP.Tests/SSP.Tests.csproj -nologo -v q || exit 1
out=tests/SSP.Tests/bin/Debug/net48
export MONO_IOMAP=all
log=$(mktemp)
rc=0
for filter in "-noclass SELDALIX.SSP.Tests.ToolsTests" "-class SELDALIX.SSP.Tests.ToolsTests"; do
  timeout 1500 xvfb-run -a mono "$(cat $out/runner.path)" "$out/SSP.Tests.dll" -noshadow -parallel none -appdomains denied $filter 2>&1 | tee -a "$log"
  [ "${PIPESTATUS[0]}" -eq 0 ] || rc=1
done
passed=0; failed=0
for t in $(grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+' "$log" | tr -d ' ' ); do
  set -- $(echo "$t" | grep -oE '[0-9]+')
  passed=$((passed + $1 - $2 - $3)); failed=$((failed + $2 + $3))
done
echo "tests: $passed passed, $failed failed"
rm -f "$log"
exit $rc
