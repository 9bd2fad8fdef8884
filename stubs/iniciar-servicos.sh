#!/usr/bin/env bash
# Starts what the program needs on this machine: PostgreSQL and the stand-ins of stubs/Servidores
# (SQL Server on 127.0.0.1:1433, licence server and export receiver). Safe to run again.
set -eu
cd "$(dirname "$0")/.."
pg_ctlcluster 15 main start 2>/dev/null || true
for i in $(seq 1 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
su postgres -c "psql -q -tc \"select 1 from pg_roles where rolname='tortador'\" | grep -q 1 || psql -q -c \"create role tortador superuser login password 'tortador'\""
su postgres -c "psql -q -tc \"select 1 from pg_database where datname='tortador'\" | grep -q 1 || createdb -O tortador tortador"
if ! (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; then
    dotnet build stubs/Servidores/Servidores.csproj -c Release -nologo -v q
    nohup dotnet stubs/Servidores/bin/Release/net10.0/Servidores.dll \
        ERP=ZalroVia/sql/licenca.sql ERP=stubs/Servidores/erp.sql > /tmp/tortador-servidores.log 2>&1 &
    for i in $(seq 1 60); do (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null && break; sleep 1; done
fi
