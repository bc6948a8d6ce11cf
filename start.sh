#!/usr/bin/env bash
# Builds and starts the program under Mono (in a virtual display when there is none).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/SSP.csproj -nologo -v q
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then mono src/bin/Debug/net48/SSP.exe "$@"; else xvfb-run -a mono src/bin/Debug/net48/SSP.exe "$@"; fi
