#!/usr/bin/env bash
# Builds every project and runs the tests with xunit's console runner under Mono (in Xvfb, for the
# WinForms parts). Ends with "N passed, N failed" on a line of its own; exits non-zero on a failure.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build build.proj -nologo -v q || exit 1
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
timeout 900 xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow "$@" 2>&1 | tee /tmp/xunit-$$.log
status=${PIPESTATUS[0]}
summary=$(grep -E 'Total: [0-9]+' /tmp/xunit-$$.log | tail -n 1)
rm -f /tmp/xunit-$$.log
count() { echo "$summary" | sed -nE "s/.*$1: ([0-9]+).*/\1/p"; }
total=$(count Total); errors=$(count Errors); failed=$(count Failed); skipped=$(count Skipped)
if [ -z "$total" ]; then echo "0 passed, 1 failed"; exit 1; fi
failed=$((failed + errors))
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ]
