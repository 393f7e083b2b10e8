#!/usr/bin/env bash
# Builds, starts the program as start.sh does, runs the tests, stops what it started, and prints
# one line "N passed, N failed".
set -uo pipefail
source "$(dirname "$0")/env.sh"
cd "$ROOT"
if ! dotnet build TelveVex.slnx -nologo -v q > "$ROOT/.build.log" 2>&1; then
  grep -E "error" "$ROOT/.build.log" | sort -u | head -50
  echo "0 passed, 1 failed"; exit 1
fi
trap '"$ROOT/scripts/stop.sh"' EXIT
"$ROOT/scripts/start.sh" || { echo "0 passed, 1 failed"; exit 1; }
cp "$WEB/TelveVex/settings.config" "$ROOT/tests/TelveVex.Tests/bin/Debug/"
dotnet test tests/TelveVex.Tests/TelveVex.Tests.csproj --no-build -nologo 2>&1 | tee "$RUN/test.log"
summary=$(grep -oE "Failed: +[0-9]+, Passed: +[0-9]+" "$RUN/test.log" | tail -1)
failed=$(echo "$summary" | grep -oE "Failed: +[0-9]+" | grep -oE "[0-9]+")
passed=$(echo "$summary" | grep -oE "Passed: +[0-9]+" | grep -oE "[0-9]+")
echo "${passed:-0} passed, ${failed:-1} failed"
[ -n "$summary" ] && [ "${failed:-1}" = 0 ]
