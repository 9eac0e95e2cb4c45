#!/usr/bin/env bash
# Builds everything (libraries, stand-ins, tests, example), starts the web-services stand-in on
# 127.0.0.1, runs every test under Xvfb, stops the stand-in and exits with the tests' code.
set -u
cd "$(dirname "$0")"
source ./scripts/common.sh

install_missing
build_all || exit 1

export KSUITE_WS_FILES="$(mktemp -d)"
start_web_services "$KSUITE_WS_FILES" || exit 1
trap stop_web_services EXIT

# The runner is copied beside the tests with their App.config as its own (see the tests' csproj).
cd tests/KSuite.Tests/bin/Debug/net48
xvfb-run -a mono xunit.console.exe KSuite.Tests.dll -parallel none -noappdomain | tee "${TMPDIR:-/tmp}/ksuite-tests.log"
code=${PIPESTATUS[0]}
# The closing line in the plain form: N passed, N failed.
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "${TMPDIR:-/tmp}/ksuite-tests.log" |
    while read -r total errors failed skipped; do
        echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"
    done
exit "$code"
