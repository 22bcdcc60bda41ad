#!/usr/bin/env bash
# Installs what is missing from Debian's packages, starts MariaDB and creates the database and
# user from the program's defaults in src/Globals.cs, with db/schema.sql and stubs/stubs.sql.
set -euo pipefail
cd "$(dirname "$0")/.."

need=""
command -v mono >/dev/null || need="$need mono-devel"
command -v mysqld >/dev/null || need="$need mariadb-server"
command -v xvfb-run >/dev/null || need="$need xvfb"
[ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need="$need libgdiplus"
if [ -n "$need" ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need
fi

mysqladmin ping >/dev/null 2>&1 || service mariadb start
for i in $(seq 30); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done

mysql <<SQL
CREATE DATABASE IF NOT EXISTS superticker CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'Updater'@'localhost' IDENTIFIED BY 'MYSQL_PASSWORD';
CREATE USER IF NOT EXISTS 'Updater'@'127.0.0.1' IDENTIFIED BY 'MYSQL_PASSWORD';
GRANT ALL ON superticker.* TO 'Updater'@'localhost';
GRANT ALL ON superticker.* TO 'Updater'@'127.0.0.1';
SQL
mysql superticker < db/schema.sql
mysql superticker < stubs/stubs.sql
