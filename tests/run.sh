#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests with xunit's console runner under Mono in
# Xvfb. The program ends the process on a startup error, so the run passes only when it reaches
# xunit's summary with every test passed. It ends with a line "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
dotnet build tests/TortadorSync.Tests/TortadorSync.Tests.csproj -c Release -nologo -v q || exit 1
pacotes=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
# The runner sits beside the tests and runs them in its own domain, so the program's folder is
# the one that holds config.ini and config.json, as when it runs.
testes=tests/TortadorSync.Tests/bin/Release/net48
cp "$pacotes"/xunit.runner.console/2.9.3/tools/net48/* "$testes"/
bash stubs/User32/montar.sh "$testes" || exit 1
saida=$(mktemp)
(cd "$testes" && xvfb-run -a mono xunit.console.exe TortadorSync.Tests.dll -appdomains denied -parallel none) 2>&1 | tee "$saida"
resumo=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+" "$saida" | tail -1)
rm -f "$saida"
if [ -z "$resumo" ]; then
    echo "0 passed, 1 failed"
    exit 1
fi
total=$(echo "$resumo" | sed -E 's/.*Total: ([0-9]+).*/\1/')
erros=$(echo "$resumo" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
falhas=$(echo "$resumo" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
pulados=$(echo "$resumo" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
echo "$((total - erros - falhas - pulados)) passed, $((erros + falhas)) failed"
[ "$total" -gt 0 ] && [ $((erros + falhas)) -eq 0 ]
