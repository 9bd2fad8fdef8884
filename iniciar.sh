#!/usr/bin/env bash
# Starts PostgreSQL and the stand-ins of stubs/, builds the program (and, for Mono, the user32 stand-in)
# and starts it from its output folder, beside config.ini and config.json.
set -eu
cd "$(dirname "$0")"
bash stubs/iniciar-servicos.sh
dotnet build TortadorSync.csproj -c Release -nologo -v q
bash stubs/User32/montar.sh bin/Release/net48
cd bin/Release/net48
exec mono TortadorSync.exe
