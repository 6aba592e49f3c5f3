# Sourced by the other scripts: starts MariaDB when it is not running and gives the site's user access;
# cip_load_db loads sql/cip.sql into a database; cip_serve serves a site folder with fastcgi-mono-server4 behind nginx.
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
RUN="$ROOT/.run"
mkdir -p "$RUN"

cip_start_db() {
  if ! mariadb-admin ping --silent >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql >/dev/null
    (mariadbd --user=mysql >"$RUN/mariadb.log" 2>&1 & echo $! >"$RUN/mariadb.pid")
    for _ in $(seq 60); do mariadb-admin ping --silent >/dev/null 2>&1 && break; sleep 0.5; done
  fi
  mariadb -e "CREATE USER IF NOT EXISTS 'cip'@'localhost' IDENTIFIED BY 'cip';
              CREATE USER IF NOT EXISTS 'cip'@'127.0.0.1' IDENTIFIED BY 'cip';
              GRANT ALL ON \`cip%\`.* TO 'cip'@'localhost'; GRANT ALL ON \`cip%\`.* TO 'cip'@'127.0.0.1';"
}

cip_load_db() {  # $1 = database name; $2 = "fresh" to drop it first
  [ "${2:-}" = fresh ] && mariadb -e "DROP DATABASE IF EXISTS \`$1\`"
  if ! mariadb -e "USE \`$1\`" 2>/dev/null; then
    mariadb -e "CREATE DATABASE \`$1\`"
    mariadb "$1" <"$ROOT/sql/cip.sql"
  fi
}

cip_serve() {  # $1 = name, $2 = site folder, $3 = port, $4 = FastCGI port; records the process ids in .run/
  sed "s#@RUN@#$RUN#g; s#@WEB@#$2#g; s#@NAME@#$1#g; s#@FCGI@#$4#g; s#@PORT@#$3#g" "$ROOT/scripts/nginx/site.conf" >"$RUN/$1-nginx.conf"
  (MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$2" /socket=tcp:127.0.0.1:$4 >"$RUN/$1-fastcgi.log" 2>&1 & echo $! >"$RUN/$1-fastcgi.pid")
  (nginx -c "$RUN/$1-nginx.conf" >"$RUN/$1-nginx.log" 2>&1 & echo $! >"$RUN/$1-nginx.pid.start")
}

cip_wait() {  # $1 = URL that must answer
  for _ in $(seq 90); do curl -sf -o /dev/null "$1" && return 0; sleep 1; done
  echo "no answer from $1" >&2; return 1
}

# The distributor stand-ins (stubs/distributors) on 127.0.0.1:8081.
cip_start_standins() {
  curl -sf -o /dev/null http://127.0.0.1:8081/Mouser.asmx && return 0
  cip_serve standins "$ROOT/stubs/distributors" 8081 9001
  cip_wait http://127.0.0.1:8081/Mouser.asmx
}
