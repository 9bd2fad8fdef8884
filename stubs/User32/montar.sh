#!/usr/bin/env bash
# Builds the user32 stand-in (user32.c) into the folder given, beside TortadorSync.exe, and maps
# it for Mono with a dllmap added to the TortadorSync.exe.config that the build left there. Only
# the runs under Mono get that line: .NET Framework rejects the unknown dllmap section.
set -eu
pasta=$(cd "$1" && pwd)
gcc -shared -fPIC -o "$pasta/libuser32.so" "$(dirname "$0")/user32.c"
sed -i "/<dllmap /d; s#</configuration>#  <dllmap dll=\"user32.DLL\" target=\"$pasta/libuser32.so\" />\n</configuration>#" "$pasta/TortadorSync.exe.config"
