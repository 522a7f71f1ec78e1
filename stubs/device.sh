#!/bin/bash
# Stand-in for the RDE300i device on a serial line: socat makes a pty, links it as
# /dev/ttyUSB<n> (free n; Mono's SerialPort.GetPortNames lists it) and runs the simulated device
# (DeviceSimulator.exe under mono) on its other end. Whatever opens the port needs
# stubs/bin/ptyioctl.so preloaded (LD_PRELOAD), or Mono's SerialPort.Open fails on the pty.
# The simulator and the library are built first when missing or older than their sources.
#   bash stubs/device.sh start          start a device in the background, print its port
#   bash stubs/device.sh stop PORT      stop the device on PORT
#   bash stubs/device.sh run CMD ARGS   start a device (port shown on stderr), run CMD with the
#                                       library preloaded and the port in RDE300I_PORT, then stop it
# Needs socat, gcc, mono and the dotnet SDK; linking in /dev needs root.
set -e
here=$(cd "$(dirname "$0")" && pwd)
so=$here/bin/ptyioctl.so
exe=$here/DeviceSimulator/bin/Debug/net48/DeviceSimulator.exe
state=${TMPDIR:-/tmp}/rde300i-device
mkdir -p "$state" "$here/bin"

build() {
    if [ ! -f "$so" ] || [ "$here/ptyioctl.c" -nt "$so" ]; then
        gcc -shared -fPIC -O2 -o "$so" "$here/ptyioctl.c" -ldl >&2
    fi
    if [ ! -f "$exe" ] || [ -n "$(find "$here/DeviceSimulator" -path '*/bin' -prune -o -path '*/obj' -prune -o -type f -newer "$exe" -print)" ]; then
        dotnet build "$here/DeviceSimulator/DeviceSimulator.csproj" -nologo -v q >&2 && touch "$exe"
    fi
}

start() {
    exec 9>"$state/lock"
    flock 9
    build
    n=0
    while [ -e /dev/ttyUSB$n ] || [ -L /dev/ttyUSB$n ]; do n=$((n + 1)); done
    setsid socat pty,raw,echo=0,link=/dev/ttyUSB$n EXEC:"mono $exe /dev/ttyUSB$n" </dev/null >/dev/null 2>&1 9>&- &
    echo $! >"$state/ttyUSB$n.pid"
    for i in $(seq 50); do [ -L /dev/ttyUSB$n ] && break; sleep 0.1; done
    exec 9>&-
    echo /dev/ttyUSB$n
}

stop() {
    pidfile=$state/$(basename "$1").pid
    kill "$(cat "$pidfile")" 2>/dev/null || true
    rm -f "$pidfile"
}

case "$1" in
    start) start ;;
    stop) stop "$2" ;;
    run)
        shift
        port=$(start)
        echo "RDE300i stand-in on $port" >&2
        trap 'stop "$port"' EXIT
        RDE300I_PORT=$port RDE300I_DEVICE_SH=$here/device.sh LD_PRELOAD=$so${LD_PRELOAD:+:$LD_PRELOAD} "$@"
        ;;
    *) sed -n '2,11p' "$0" >&2; exit 2 ;;
esac
