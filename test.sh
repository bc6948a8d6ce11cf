#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono in a virtual display.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build tests/SSP.Tests/SSP.Tests.csproj -nologo -v q || exit 1
out=tests/SSP.Tests/bin/Debug/net48
export MONO_IOMAP=all
log=$(mktemp)
timeout 1500 xvfb-run -a mono "$(cat $out/runner.path)" "$out/SSP.Tests.dll" -noshadow -parallel none 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
t=$(grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+' "$log" | tail -1)
if [ -n "$t" ]; then
  set -- $(echo "$t" | grep -oE '[0-9]+')
  echo "tests: $(($1 - $2 - $3)) passed, $(($2 + $3)) failed"
fi
rm -f "$log"
exit $rc
