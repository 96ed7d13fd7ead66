#!/usr/bin/env bash
# ./build.sh           builds the solution
# ./build.sh test      builds, then runs the tests under Xvfb and Mono and prints "N passed, N failed"
# ./build.sh example   builds, then starts the example program under Xvfb and Mono
set -uo pipefail
cd "$(dirname "$0")"
dotnet build Garvanex.sln -nologo -v q -clp:ErrorsOnly || exit 1
case "${1:-}" in
  test)
    packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
    runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
    log=$(mktemp)
    xvfb-run -a mono "$runner" tests/Garvanex.Tests/bin/Debug/net48/Garvanex.Tests.dll -noshadow -parallel none 2>&1 | tee "$log"
    rc=${PIPESTATUS[0]}
    count() { grep -oE "$1: [0-9]+" "$log" | tail -1 | grep -oE '[0-9]+' || echo 0; }
    total=$(count Total); failed=$(count Failed); errors=$(count Errors); skipped=$(count Skipped)
    echo "$(( total - failed - skipped )) passed, $(( failed + errors )) failed"
    [ "$rc" -eq 0 ] && [ "$total" -gt 0 ] || exit 1
    ;;
  example)
    xvfb-run -a mono example/bin/Debug/net48/Garvanex.Example.exe
    ;;
esac
