#!/usr/bin/env bash
# Builds SelraLix, then runs its tests or the program, with PostgreSQL (Debian's cluster 15 main)
# and the WMS stand-in, which it ends by its process id when they are done.
#   ./run.sh test    a fresh database with the schema, then dotnet test
#   ./run.sh start   the database if it is not there yet, then the program
# Run it as root (it starts PostgreSQL and creates the database), under xvfb-run -a where there
# is no display.
set -euo pipefail
cd "$(dirname "$0")"
WMS_PORT=8734 # the port of PlatformUrl in src/App.config

dotnet build -nologo -v q
pg_ctlcluster 15 main status >/dev/null || pg_ctlcluster 15 main start
if [ "${1:-}" = test ] || ! runuser -u postgres -- psql -Atc "select 1 from pg_database where datname='selralix'" | grep -q 1; then
  runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 <<'SQL'
drop database if exists selralix;
drop role if exists selralix;
create role selralix login password 'selralix';
create database selralix owner selralix;
SQL
  PGPASSWORD=selralix psql -q -h 127.0.0.1 -U selralix -d selralix -v ON_ERROR_STOP=1 -f src/schema.sql
fi

mkdir -p logs
mono stubs/WMSService/bin/Debug/net48/WMSService.exe $WMS_PORT >logs/wms.log 2>&1 &
wms=$!
trap 'kill $wms' EXIT
for _ in $(seq 50); do
  curl -sf -o /dev/null "http://127.0.0.1:$WMS_PORT/WMSService.asmx?wsdl" && break
  sleep 0.2
done

case "${1:-}" in
  test) dotnet test --no-build ;;
  start) cd src/bin/Debug/net48 && mono SelraLix.exe ;;
  *) echo "usage: $0 test|start" >&2; exit 2 ;;
esac
