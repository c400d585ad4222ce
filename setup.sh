#!/usr/bin/env bash
# Installs what the project needs on a Debian machine and starts the servers it uses. Safe to run again.
set -euo pipefail
cd "$(dirname "$0")"

packages=(mono-complete libmono-system-web-mvc3.0-cil mariadb-server xvfb python3-aiosmtpd nginx-light mono-fastcgi-server4 curl openssl slapd ldap-utils)
# slapd is installed without questions: its base dc=ixbenix,dc=test and admin password "admin".
debconf-set-selections <<'EOF'
slapd slapd/no_configuration boolean false
slapd slapd/domain string ixbenix.test
slapd shared/organization string IxbeNix
slapd slapd/password1 password admin
slapd slapd/password2 password admin
EOF
missing=()
for p in "${packages[@]}"; do
    dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
done
if [ ${#missing[@]} -gt 0 ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y "${missing[@]}"
fi

# MariaDB with TLS: the web site (IxbeNix.Web) connects with SslMode=Required.
ssl_conf=/etc/mysql/mariadb.conf.d/90-ixbenix-ssl.cnf
if [ ! -f "$ssl_conf" ]; then
    mkdir -p /etc/mysql/ssl
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=localhost" \
        -keyout /etc/mysql/ssl/server-key.pem -out /etc/mysql/ssl/server-cert.pem 2>/dev/null
    chown -R mysql:mysql /etc/mysql/ssl
    printf '[mariadbd]\nssl_cert=/etc/mysql/ssl/server-cert.pem\nssl_key=/etc/mysql/ssl/server-key.pem\n' > "$ssl_conf"
fi

# MariaDB: the programs log in as root with an empty password over TCP (the manager's defaults).
if ! mysqladmin --protocol=socket -uroot status >/dev/null 2>&1; then
    service mariadb start
fi
mysql --protocol=socket -uroot -e "ALTER USER 'root'@'localhost' IDENTIFIED VIA mysql_native_password USING PASSWORD('') OR unix_socket;"
if [ "$(mysql --protocol=socket -uroot -N -e 'select @@have_ssl')" != "YES" ]; then
    service mariadb restart
fi

# The command-interpreter stand-in (stubs/cmd), under the Windows name that the manager starts: Mono finds
# "C:\Windows\System32\cmd.exe" on the PATH, then runs that path with its backslashes turned into slashes.
mkdir -p '/usr/local/bin/C:/Windows/System32'
install -m 755 stubs/cmd/cmd.sh '/usr/local/bin/C:/Windows/System32/cmd.exe'
ln -sfn 'C:/Windows/System32/cmd.exe' '/usr/local/bin/C:\Windows\System32\cmd.exe'

# slapd: the directory in which the multi-client manager looks up AD users (WebFunc.AD_Connect), with a
# test OU "Users" holding three users (password "secret").
if ! ldapsearch -x -H ldap://127.0.0.1 -b "" -s base >/dev/null 2>&1; then
    service slapd start
fi
if ! ldapsearch -x -H ldap://127.0.0.1 -b "ou=Users,dc=ixbenix,dc=test" -s base >/dev/null 2>&1; then
    ldif="dn: ou=Users,dc=ixbenix,dc=test
objectClass: organizationalUnit
ou: Users
"
    for u in alice bob carol; do
        ldif+="
dn: cn=$u,ou=Users,dc=ixbenix,dc=test
objectClass: inetOrgPerson
cn: $u
sn: $u
userPassword: secret
"
    done
    printf '%s' "$ldif" | ldapadd -x -H ldap://127.0.0.1 -D "cn=admin,dc=ixbenix,dc=test" -w admin >/dev/null
fi
