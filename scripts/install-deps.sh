#!/usr/bin/env bash
# Installs the Debian packages that build, test and run CIP-E (run as root).
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
apt-get update -qq
apt-get install -y -qq mono-complete mariadb-server unixodbc odbc-mariadb nginx-light mono-fastcgi-server4 xvfb xauth >/dev/null
