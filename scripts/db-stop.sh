#!/usr/bin/env bash
# Stops what scripts/db-start.sh started: the SQL Server stand-in and the PostgreSQL cluster.
# Usage: scripts/db-stop.sh [data folder]   (default /tmp/labelassist-db)
set -uo pipefail
dir=${1:-/tmp/labelassist-db}
if [ -f "$dir/tds.pid" ]; then
	kill "$(cat "$dir/tds.pid")" 2>/dev/null
	rm -f "$dir/tds.pid"
fi
if [ -f "$dir/pg/PG_VERSION" ]; then
	cmd="/usr/lib/postgresql/15/bin/pg_ctl -D '$dir/pg' -m fast -w stop"
	if [ "$(id -u)" = 0 ]; then su postgres -s /bin/sh -c "$cmd"; else sh -c "$cmd"; fi >/dev/null 2>&1
fi
exit 0
