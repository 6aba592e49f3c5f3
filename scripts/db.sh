# Sourced by the other scripts: starts MariaDB when it is not running and gives the site's user access.
# DB_NAME names the database; cip_load_db loads sql/cip.sql into it.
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
