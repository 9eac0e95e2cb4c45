#!/usr/bin/env bash
# Builds everything (libraries, stand-ins, tests, example), starts the web-services stand-in on
# 127.0.0.1, runs every test under Xvfb, stops the stand-in and exits with the tests' code.
set -u
cd "$(dirname "$0")"
source ./scripts/common.sh

install_missing
build_all || exit 1

export KSUITE_WS_FILES="$(mktemp -d)"
start_web_services "$KSUITE_WS_FILES"
trap stop_web_services EXIT

# The runner is copied beside the tests with their App.config as its own (see the tests' csproj).
cd tests/KSuite.Tests/bin/Debug/net48
xvfb-run -a mono xunit.console.exe KSuite.Tests.dll -parallel none -noappdomain
