#!/usr/bin/env bash
# Builds the program and starts it from its output folder, beside config.ini and config.json.
set -eu
cd "$(dirname "$0")"
dotnet build TortadorSync.csproj -c Release -nologo -v q
cd bin/Release/net48
exec mono TortadorSync.exe
