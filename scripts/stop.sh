#!/usr/bin/env bash
# Stops what scripts/start.sh started, by the process ids it recorded.
RUN="$(cd "$(dirname "$0")/.." && pwd)/.run"
for pidfile in "$RUN"/*-nginx.pid.start "$RUN"/*-fastcgi.pid "$RUN"/mariadb.pid; do
  if [ -f "$pidfile" ]; then
    kill "$(cat "$pidfile")" 2>/dev/null || true
    rm -f "$pidfile"
  fi
done
