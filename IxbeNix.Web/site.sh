#!/usr/bin/env bash
# Starts or stops the web site (IxbeNix.Web): Debian's fastcgi-mono-server4 runs the site's folder and
# nginx-light serves it on http://127.0.0.1:${SITE_PORT:-8088}/. Run from the repository's root, where the
# programs keep their settings files. Usage: bash IxbeNix.Web/site.sh start|stop
set -euo pipefail
site="$(cd "$(dirname "$0")" && pwd)"
port="${SITE_PORT:-8088}"
fastcgi_port=$((port + 1000))
run="/tmp/ixbenix-site-$port"

# True when the site (not only nginx) answers.
answers() {
    local code
    code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$port/Default.aspx" || true)
    [ "$code" != "000" ] && [ "$code" != "502" ] && [ "$code" != "504" ]
}

stop() {
    for name in nginx fastcgi; do
        if [ -f "$run/$name.pid" ]; then
            pid=$(cat "$run/$name.pid")
            kill "$pid" 2>/dev/null || true
            for _ in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
            kill -9 "$pid" 2>/dev/null || true
            rm -f "$run/$name.pid"
        fi
    done
}

start() {
    if answers; then
        if [ "$(cat "$run/site" 2>/dev/null)" != "$site" ]; then
            echo "Port $port serves another site; stop it first" >&2
            exit 1
        fi
        echo "The site already answers on http://127.0.0.1:$port/"
        return
    fi
    mkdir -p "$run" "$site/ErrorLogs" "$site/PDFs" "$site/UploadFiles" "$site/audio"
    echo "$site" > "$run/site"
    nohup fastcgi-mono-server4 "/applications=/:$site" "/socket=tcp:127.0.0.1:$fastcgi_port" \
        > "$run/fastcgi.log" 2>&1 &
    echo $! > "$run/fastcgi.pid"
    cat > "$run/nginx.conf" <<CONF
user root root;
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
    access_log $run/nginx-access.log;
    client_max_body_size 110m;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    uwsgi_temp_path $run/uwsgi;
    scgi_temp_path $run/scgi;
    server {
        listen 127.0.0.1:$port;
        root $site;
        index Default.aspx;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_read_timeout 600;
            fastcgi_pass 127.0.0.1:$fastcgi_port;
        }
    }
}
CONF
    nginx -c "$run/nginx.conf" -p "$run"
    for _ in $(seq 1 120); do
        if answers; then
            echo "The site answers on http://127.0.0.1:$port/"
            return
        fi
        sleep 1
    done
    echo "The site did not start; see $run/fastcgi.log" >&2
    exit 1
}

case "${1:-start}" in
    start) start ;;
    stop) stop ;;
    *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
