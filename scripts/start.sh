#!/usr/bin/env bash
# Starts the LabelAssist site on this machine: PostgreSQL with the program's database and the
# SQL Server stand-in (scripts/db-start.sh), the print server stand-in (stubs/LabelPrintServer),
# fastcgi-mono-server4 with the site and nginx in front of it on 127.0.0.1. Then prints the URL
# and the seeded login. Stop it all with scripts/stop.sh.
# Ports (environment): WEB_PORT 8080, PG_PORT 55432, TDS_PORT 1433, LPS_PORT 2723.
# Generated configs, logs and pids go to RUN_DIR (default /tmp/labelassist-$WEB_PORT).
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
export WEB_PORT=${WEB_PORT:-8080} PG_PORT=${PG_PORT:-55432} TDS_PORT=${TDS_PORT:-1433} LPS_PORT=${LPS_PORT:-2723}
export RUN_DIR=${RUN_DIR:-/tmp/labelassist-$WEB_PORT}
src=$root/009_LabelAssist/src
[ -f "$src/bin/LabelAssist.dll" ] || dotnet build "$root/LabelAssist.sln" -c Release -nologo -v q
"$root/scripts/stop.sh"    # what an earlier start in this run folder left running
mkdir -p "$RUN_DIR/site" "$RUN_DIR/nginx" "$RUN_DIR/lps"

"$root/scripts/db-start.sh" "$RUN_DIR/db"

# The print server stand-in, with its labels and printers.
lps=$root/stubs/LabelPrintServer
setsid nohup mono "$lps/bin/Release/LabelPrintServer.exe" --port "$LPS_PORT" --labels "$lps/labels" \
	--printers "$lps/printers.ini" --output "$RUN_DIR/lps" >"$RUN_DIR/lps.log" 2>&1 </dev/null &
echo $! >"$RUN_DIR/lps.pid"

# The site root: links to the site's files, and its web.config with the ports of this run.
find "$RUN_DIR/site" -mindepth 1 -maxdepth 1 -delete
for f in "$src"/*; do
	[ "$(basename "$f")" = web.config ] || ln -s "$f" "$RUN_DIR/site/"
done
sed -e "s/127\.0\.0\.1,1433;/127.0.0.1,$TDS_PORT;/" -e "s/\"Kali\.Quavifen\.LPSServerPort\" value=\"2723\"/\"Kali.Quavifen.LPSServerPort\" value=\"$LPS_PORT\"/" \
	"$src/web.config" >"$RUN_DIR/site/web.config"

rm -f "$RUN_DIR/fcgi.sock"
# ASP.NET's compiled pages and bin copies go to a temp folder of this start, so a rebuilt bin is
# never compiled against stale copies left by an earlier start of the same site folder.
rm -rf "$RUN_DIR/tmp"; mkdir -p "$RUN_DIR/tmp"
TMPDIR=$RUN_DIR/tmp setsid nohup fastcgi-mono-server4 --applications="/:$RUN_DIR/site" --socket=unix --filename="$RUN_DIR/fcgi.sock" \
	--printlog --loglevels=Standard >"$RUN_DIR/fastcgi.log" 2>&1 </dev/null &
echo $! >"$RUN_DIR/fastcgi.pid"

n=$RUN_DIR/nginx
cat >"$n/nginx.conf" <<CONF
user $(id -un);
pid $n/nginx.pid;
error_log $n/error.log;
events { worker_connections 64; }
http {
	include /etc/nginx/mime.types;
	access_log $n/access.log;
	client_body_temp_path $n/body; fastcgi_temp_path $n/fastcgi; proxy_temp_path $n/proxy;
	uwsgi_temp_path $n/uwsgi; scgi_temp_path $n/scgi;
	server {
		listen 127.0.0.1:$WEB_PORT;
		root $RUN_DIR/site;
		location / {
			index Default.aspx;
			fastcgi_index Default.aspx;
			fastcgi_pass unix:$RUN_DIR/fcgi.sock;
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
		}
	}
}
CONF
nginx -p "$n" -c "$n/nginx.conf"

url=http://127.0.0.1:$WEB_PORT/
for i in $(seq 120); do
	[ "$(curl -s -o /dev/null -w '%{http_code}' "${url}Login.aspx")" = 200 ] && break
	[ "$i" = 120 ] && { echo "the site did not answer; see $RUN_DIR/fastcgi.log" >&2; exit 1; }
	sleep 1
done
echo "LabelAssist: ${url}Login.aspx"
echo "Login: site Kali, user admin, password admin"
