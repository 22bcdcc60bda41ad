#!/usr/bin/env bash
# Installs what is missing from Debian's packages, starts MariaDB (offering TLS) and creates the
# database and user from the program's defaults in src/Globals.cs, with db/schema.sql and
# stubs/stubs.sql.
set -euo pipefail
cd "$(dirname "$0")/.."

need=""
command -v mono >/dev/null || need="$need mono-devel"
command -v mysqld >/dev/null || need="$need mariadb-server"
command -v xvfb-run >/dev/null || need="$need xvfb"
command -v openssl >/dev/null || need="$need openssl"
[ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need="$need libgdiplus"
if [ -n "$need" ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need
fi

# The server offers TLS with a certificate of its own, as a database on the network would.
tls=/etc/mysql/mariadb.conf.d/99-tls.cnf
if [ ! -e "$tls" ]; then
  mkdir -p /etc/mysql/tls
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
    -keyout /etc/mysql/tls/server-key.pem -out /etc/mysql/tls/server-cert.pem 2>/dev/null
  chown -R mysql:mysql /etc/mysql/tls
  printf '[mariadbd]\nssl_cert=/etc/mysql/tls/server-cert.pem\nssl_key=/etc/mysql/tls/server-key.pem\n' > "$tls"
  mysqladmin ping >/dev/null 2>&1 && service mariadb restart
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
