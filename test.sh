#!/usr/bin/env bash
# Builds everything and runs all tests under Mono (forms need a display: xvfb-run).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build SteamCalculator.slnx -v q -nologo
xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll
