#!/usr/bin/env bash
# Builds the solution, runs every tests/*/bin/Debug/*.Tests.dll with xunit.console under Mono and Xvfb,
# and ends with the line "N passed, N failed" (exit status non-zero when the build or a test fails).
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
xunit="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
passed=0 failed=0 rc=0
if ! dotnet build Valdavia.slnx -nologo; then
    echo "0 passed, 1 failed"
    exit 1
fi
log=$(mktemp)
for dll in tests/*/bin/Debug/*.Tests.dll; do
    [ -e "$dll" ] || continue
    xvfb-run -a mono "$xunit" "$dll" -noshadow 2>&1 | tee "$log" || rc=1
    sum=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$log" | tail -1)
    if [ -z "$sum" ]; then failed=$((failed + 1)); rc=1; continue; fi
    set -- $(grep -o '[0-9]\+' <<<"$sum")
    passed=$((passed + $1 - $3 - $4)) failed=$((failed + $2 + $3))
done
rm -f "$log"
[ "$failed" -eq 0 ] || rc=1
echo "$passed passed, $failed failed"
exit $rc
