#!/usr/bin/env bash
# Stops what scripts/start.sh started, by the process ids it recorded.
RUN="$(cd "$(dirname "$0")/.." && pwd)/.run"
for name in nginx.pid.start fastcgi.pid mariadb.pid; do
  if [ -f "$RUN/$name" ]; then
    kill "$(cat "$RUN/$name")" 2>/dev/null || true
    rm -f "$RUN/$name"
  fi
done
