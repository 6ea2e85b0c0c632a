#!/usr/bin/env bash
# Builds the library and runs its tests under Mono.
#   bash run.sh build   builds both parts, the stand-ins and the tests
#   bash run.sh test    builds and runs all tests
set -euo pipefail
cd "$(dirname "$0")"

build() {
    dotnet build -nologo -v q tests/Shinkansen.Tests.csproj
}

run_tests() {
    build
    local packages runner
    packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
    runner=$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
    local status=0 log
    log=$(mktemp)
    mono "$runner" tests/bin/Debug/net48/Shinkansen.Tests.dll | tee "$log" || status=$?
    # The runner's summary as a plain closing line: "N passed, N failed".
    sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\),.*/\1 \2 \3/p' "$log" |
        awk '{ print "tests: " $1 - $2 - $3 " passed, " $2 + $3 " failed" }'
    return $status
}

case "${1:-}" in
    build) build ;;
    test) run_tests ;;
    *) echo "usage: bash run.sh build|test" >&2; exit 2 ;;
esac
