#!/usr/bin/env bash
# Installs what the project needs on a Debian machine and starts the servers it uses. Safe to run again.
set -euo pipefail
cd "$(dirname "$0")"

packages=(mono-complete mariadb-server xvfb python3-aiosmtpd)
missing=()
for p in "${packages[@]}"; do
    dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
done
if [ ${#missing[@]} -gt 0 ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y "${missing[@]}"
fi

# MariaDB: the programs log in as root with an empty password over TCP (the manager's defaults).
if ! mysqladmin --protocol=socket -uroot status >/dev/null 2>&1; then
    service mariadb start
fi
mysql --protocol=socket -uroot -e "ALTER USER 'root'@'localhost' IDENTIFIED VIA mysql_native_password USING PASSWORD('') OR unix_socket;"
