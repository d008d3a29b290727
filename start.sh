#!/usr/bin/env bash
# Serves the site at http://127.0.0.1:PORT/login.aspx until stopped: fastcgi-mono-server4 behind nginx.
# Usage: ./start.sh [port, 8080] [site folder, src]. The database App_Data/kehu.db is made from schema.sql when missing.
set -e
port=${1:-8080}
site=$(cd "${2:-$(dirname "$0")/src}" && pwd)
[ -f "$site/App_Data/kehu.db" ] || sqlite3 "$site/App_Data/kehu.db" < "$site/App_Data/schema.sql"
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
user $(id -un);
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  access_log off;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  server {
    listen 127.0.0.1:$port;
    root $site;
    index login.aspx;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass unix:$run/fastcgi.sock;
    }
  }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' TERM INT
fastcgi-mono-server4 --applications=/:"$site" --socket=unix --filename="$run/fastcgi.sock" &
nginx -c "$run/nginx.conf" &
wait
