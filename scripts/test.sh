#!/usr/bin/env bash
# Builds everything, prepares a fresh test database (cip_test), starts the distributor stand-ins when they are
# not running (and stops them again afterwards) and runs the tests.
set -euo pipefail
source "$(dirname "$0")/db.sh"
cd "$ROOT"
cip_start_db
cip_load_db cip_test fresh
bash scripts/build.sh
if ! curl -sf -o /dev/null http://127.0.0.1:8081/Mouser.asmx; then
  trap 'kill $(cat "$RUN/standins-nginx.pid.start" "$RUN/standins-fastcgi.pid") 2>/dev/null; rm -f "$RUN"/standins-*.pid*' EXIT
  cip_start_standins
fi
export MONO_IOMAP=all  # the site builds Windows paths (e.g. BOMs\\<user>\\); Mono maps them
export CIP_TEST_CONNECTION="Driver={MariaDB Unicode};Server=127.0.0.1;Port=3306;Database=cip_test;User=cip;Password=cip;"
dotnet test tests/CIP.Tests -nologo -v q "$@"
