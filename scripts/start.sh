#!/usr/bin/env bash
# Starts CIP-E: MariaDB (database `cip`, loaded from sql/cip.sql when missing), the distributor stand-ins on
# 127.0.0.1:8081, and the site under fastcgi-mono-server4 behind nginx; prints its address.  scripts/stop.sh stops it.
set -euo pipefail
source "$(dirname "$0")/db.sh"
cd "$ROOT"
[ -f web/bin/CIP.dll ] && [ -f stubs/distributors/bin/DistributorStandIns.dll ] || bash scripts/build.sh
cip_start_db
cip_load_db cip
cip_start_standins
cip_serve site "$ROOT/web" 8080 9000
cip_wait http://127.0.0.1:8080/Login.aspx
echo "CIP-E is at http://127.0.0.1:8080/"
