#!/usr/bin/env bash
# Builds the game code, the engine stand-in, the host and the tests, then runs every test under mono.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj -c Release -nologo -v q
dotnet build host/Host.csproj -c Release -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
out=$(mktemp)
set +e
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Release/net48/Tests.dll -parallel none -noshadow | tee "$out"
rc=${PIPESTATUS[0]}
set -e
# xunit's summary "Total: T, Errors: E, Failed: F, Skipped: S" as a plain closing line.
sed -nE 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/p' "$out" | tail -1 |
  awk '{ printf "%d passed, %d failed, %d skipped\n", $1 - $2 - $3 - $4, $2 + $3, $4 }'
rm -f "$out"
exit "$rc"
