#!/usr/bin/env bash
# Starts the program as a user does: builds it, makes this machine's host side (stubs/host.sh), starts
# the server stand-in, then peldetra.exe on this display, or under Xvfb when there is none.
set -e
cd "$(dirname "$0")"
bash stubs/host.sh
dotnet build src/peldetra.csproj -nologo -v q
dotnet build stubs/Server/Server.csproj -nologo -v q
mono stubs/Server/bin/Debug/net48/Server.exe &
trap "kill $!" EXIT
until (exec 3<>/dev/tcp/127.0.0.1/8002) 2>/dev/null; do sleep 0.2; done
cd src/bin/Debug/net48
export MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then
  mono peldetra.exe
else
  xvfb-run -a -s "-screen 0 1280x800x24" sh -c 'openbox & sleep 1; mono peldetra.exe'
fi
