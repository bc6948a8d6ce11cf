#!/usr/bin/env bash
# Builds and starts the program under Mono (in a virtual display when there is none), with the web-service
# stand-in (stubs/WebServices) running on 127.0.0.1:8765 beside it; the stand-in is stopped afterwards.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/SSP.csproj -nologo -v q
dotnet build stubs/WebServices/WebServices.csproj -nologo -v q
export MONO_IOMAP=all
mono stubs/WebServices/bin/Debug/net48/WebServices.exe 8765 stubs/SSP.Engine & server=$!
trap 'kill $server 2>/dev/null || true' EXIT
if [ -n "${DISPLAY:-}" ]; then mono src/bin/Debug/net48/SSP.exe "$@"; else xvfb-run -a mono src/bin/Debug/net48/SSP.exe "$@"; fi
