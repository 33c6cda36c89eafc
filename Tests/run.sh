#!/usr/bin/env bash
# Builds everything and runs all tests under Xvfb with a window manager, as on a desktop. The tests
# start the server stand-in themselves; stubs/host.sh maps its host names to this machine.
set -eo pipefail
cd "$(dirname "$0")/.."
bash stubs/host.sh
dotnet build Tests/Tests.csproj -nologo -v q
cd Tests/bin/Debug/net48
MONO_IOMAP=all xvfb-run -a sh -c 'openbox >/dev/null 2>&1 & sleep 1; mono xunit.console.exe Tests.dll' 2>&1 | tee output.txt
awk '/Total:/ { gsub(",", ""); print $3 - $5 - $7 - $9 " passed, " $5 + $7 " failed" }' output.txt
