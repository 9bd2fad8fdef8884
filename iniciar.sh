#!/usr/bin/env bash
# Starts PostgreSQL and the stand-ins of stubs/, builds the program and starts it from its output folder, beside config.ini and config.json.
set -eu
cd "$(dirname "$0")"
bash stubs/iniciar-servicos.sh
dotnet build TortadorSync.csproj -c Release -nologo -v q
cd bin/Release/net48
exec mono TortadorSync.exe
