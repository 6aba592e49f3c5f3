#!/usr/bin/env bash
# Builds everything, prepares a fresh test database (cip_test) and runs the tests.
set -euo pipefail
source "$(dirname "$0")/db.sh"
cd "$ROOT"
cip_start_db
cip_load_db cip_test fresh
bash scripts/build.sh
export MONO_IOMAP=all  # the site builds Windows paths (e.g. BOMs\\<user>\\); Mono maps them
export CIP_TEST_CONNECTION="Driver={MariaDB Unicode};Server=127.0.0.1;Port=3306;Database=cip_test;User=cip;Password=cip;"
dotnet test tests/CIP.Tests -nologo -v q "$@"
