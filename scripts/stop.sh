#!/usr/bin/env bash
# Stops what scripts/start.sh started (same WEB_PORT / RUN_DIR as the start).
root=$(cd "$(dirname "$0")/.." && pwd)
export WEB_PORT=${WEB_PORT:-8080}
export RUN_DIR=${RUN_DIR:-/tmp/labelassist-$WEB_PORT}
[ -f "$RUN_DIR/nginx/nginx.pid" ] && nginx -p "$RUN_DIR/nginx" -c "$RUN_DIR/nginx/nginx.conf" -s stop 2>/dev/null
for p in fastcgi lps; do
	[ -f "$RUN_DIR/$p.pid" ] && kill "$(cat "$RUN_DIR/$p.pid")" 2>/dev/null
	rm -f "$RUN_DIR/$p.pid"
done
"$root/scripts/db-stop.sh" "$RUN_DIR/db"
exit 0
