# Shared by test.sh and example.sh: installs what this machine lacks, builds, starts and stops
# the web-services stand-in.
export MONO_IOMAP=all
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
WS_PORT=18765

install_missing() {
    local missing=()
    for package in mono-devel libgdiplus xvfb xauth gcc fonts-lato; do
        dpkg -s "$package" >/dev/null 2>&1 || missing+=("$package")
    done
    if [ ${#missing[@]} -gt 0 ]; then
        echo "installing: ${missing[*]}"
        apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
    fi
}

build_all() {
    dotnet build KSuite.sln -nologo -v:q
}

start_web_services() {
    mono stubs/WebServices/bin/Debug/net48/WebServicesStub.exe "$WS_PORT" "$1" > "${TMPDIR:-/tmp}/ksuite-ws.log" 2>&1 &
    WS_PID=$!
    for _ in $(seq 1 100); do
        grep -q "listening" "${TMPDIR:-/tmp}/ksuite-ws.log" 2>/dev/null && return 0
        sleep 0.1
    done
    echo "web-services stand-in did not start"; cat "${TMPDIR:-/tmp}/ksuite-ws.log"; return 1
}

stop_web_services() {
    [ -n "${WS_PID:-}" ] && kill "$WS_PID" 2>/dev/null
    wait "$WS_PID" 2>/dev/null
    return 0
}
