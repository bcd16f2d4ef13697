#!/usr/bin/env bash
# Builds the whole solution and runs the xunit tests under Mono; fails when either fails.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build CheckIn.sln -c Release -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" tests/bin/Release/net48/Tests.dll
