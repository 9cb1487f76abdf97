#!/usr/bin/env bash
# Builds RestV25PG and runs its tests under Mono against the local PostgreSQL, which is started
# when it isn't running. The tests connect as postgres/0000 to the database restv25pg_test.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! pg_isready -h localhost -q; then
    read -r ver cluster _ < <(pg_lsclusters -h | head -n 1)
    pg_ctlcluster "$ver" "$cluster" start
    for _ in $(seq 30); do pg_isready -h localhost -q && break; sleep 1; done
fi
su postgres -c "psql -q -c \"ALTER USER postgres PASSWORD '0000'\""
su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='restv25pg_test'\"" | grep -q 1 \
    || su postgres -c "createdb restv25pg_test"
# IniFileXS calls kernel32, which Mono doesn't have: tests/kernel32.c answers as an empty INI file.
mkdir -p tests/RestV25PG.Tests/obj
gcc -shared -fPIC -o tests/RestV25PG.Tests/obj/libkernel32.so tests/kernel32.c
LD_LIBRARY_PATH="$PWD/tests/RestV25PG.Tests/obj${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" dotnet test tests/RestV25PG.Tests
