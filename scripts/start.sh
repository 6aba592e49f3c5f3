#!/usr/bin/env bash
# Starts CIP-E: MariaDB (database `cip`, loaded from sql/cip.sql when missing), the site under
# fastcgi-mono-server4 behind nginx, and prints its address.  scripts/stop.sh stops it.
set -euo pipefail
source "$(dirname "$0")/db.sh"
cd "$ROOT"
[ -f web/bin/CIP.dll ] || bash scripts/build.sh
cip_start_db
cip_load_db cip
sed "s#RUN#$RUN#g; s#WEB#$ROOT/web#g" scripts/nginx/site.conf >"$RUN/nginx.conf"
(MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$ROOT/web" /socket=tcp:127.0.0.1:9000 >"$RUN/fastcgi.log" 2>&1 & echo $! >"$RUN/fastcgi.pid")
(nginx -c "$RUN/nginx.conf" >"$RUN/nginx.log" 2>&1 & echo $! >"$RUN/nginx.pid.start")
for _ in $(seq 60); do curl -sf -o /dev/null http://127.0.0.1:8080/Login.aspx && break; sleep 1; done
echo "CIP-E is at http://127.0.0.1:8080/"
