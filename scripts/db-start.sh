#!/usr/bin/env bash
# Starts the database side on this machine: a private PostgreSQL 15 cluster (run as user postgres),
# the program's database loaded from 009_LabelAssist/db/*.sql, and the SQL Server stand-in
# (stubs/SqlServer) that the program's SqlClient talks to. Safe to run again: what runs stays up,
# the SQL files are loaded again (they are idempotent).
# Usage: scripts/db-start.sh [data folder]   (default /tmp/labelassist-db)
# Env: PG_PORT (55432), TDS_PORT (1433), DB_NAME (labelsdb). Stop with scripts/db-stop.sh [data folder].
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
dir=${1:-/tmp/labelassist-db}
export PG_PORT=${PG_PORT:-55432} TDS_PORT=${TDS_PORT:-1433} PG_USER=postgres
db=${DB_NAME:-labelsdb}
bin=/usr/lib/postgresql/15/bin
as_pg() { if [ "$(id -u)" = 0 ]; then su postgres -s /bin/sh -c "$*"; else sh -c "$*"; fi; }

# The program names its database server dbserver.example: it is this machine.
if ! getent hosts dbserver.example >/dev/null && [ -w /etc/hosts ]; then
	echo "127.0.0.1 dbserver.example" >>/etc/hosts
fi

mkdir -p "$dir"
[ "$(id -u)" = 0 ] && chown postgres "$dir"
if [ ! -f "$dir/pg/PG_VERSION" ]; then
	as_pg "$bin/initdb -D '$dir/pg' -U postgres -A trust -E UTF8 --locale=C.UTF-8" >"$dir/initdb.log"
fi
if ! as_pg "$bin/pg_ctl -D '$dir/pg' status" >/dev/null; then
	as_pg "$bin/pg_ctl -D '$dir/pg' -l '$dir/pg.log' -w -o \"-p $PG_PORT -k '$dir' -c listen_addresses=127.0.0.1\" start" >/dev/null
fi
psql() { PGOPTIONS="-c client_min_messages=warning" "$bin/psql" -h 127.0.0.1 -p "$PG_PORT" -U postgres -v ON_ERROR_STOP=1 -q "$@"; }
if [ -z "$(psql -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname = '$db'")" ]; then
	psql -d postgres -c "CREATE DATABASE $db"
fi
for f in "$root"/009_LabelAssist/db/*.sql; do psql -d "$db" -f "$f"; done

stub="$root/stubs/SqlServer/bin/Release/SqlServer.dll"
if [ -f "$dir/tds.pid" ] && kill -0 "$(cat "$dir/tds.pid")" 2>/dev/null; then
	echo "database ready: PostgreSQL 127.0.0.1:$PG_PORT, SQL Server stand-in 127.0.0.1:$TDS_PORT"
	exit 0
fi
[ -f "$stub" ] || dotnet build "$root/stubs/SqlServer/SqlServer.csproj" -c Release -nologo -v q >/dev/null
nohup dotnet "$stub" >"$dir/tds.log" 2>&1 &
echo $! >"$dir/tds.pid"
for _ in $(seq 100); do
	grep -q listening "$dir/tds.log" && break
	kill -0 "$(cat "$dir/tds.pid")" 2>/dev/null || { cat "$dir/tds.log" >&2; exit 1; }
	sleep 0.1
done
grep -q listening "$dir/tds.log" || { echo "the SQL Server stand-in did not start" >&2; exit 1; }
echo "database ready: PostgreSQL 127.0.0.1:$PG_PORT, SQL Server stand-in 127.0.0.1:$TDS_PORT"
