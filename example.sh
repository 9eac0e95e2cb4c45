#!/usr/bin/env bash
# Builds if needed, starts the web-services stand-in with a small update package, runs the
# example on the stand-ins and stops the stand-in.
set -u
cd "$(dirname "$0")"
source ./scripts/common.sh

install_missing
[ -f Example/bin/Debug/net48/Example.exe ] || build_all || exit 1

FILES="$(mktemp -d)"
mkdir -p "$FILES/KSuite"
cp Example/bin/Debug/net48/KSuiteCommon.dll Example/bin/Debug/net48/KSuiteService.dll "$FILES/KSuite/"
start_web_services "$FILES" || exit 1
trap stop_web_services EXIT

cd Example/bin/Debug/net48
mono Example.exe
