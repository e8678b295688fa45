#!/usr/bin/env bash
# Builds the service when needed and serves it on 127.0.0.1 (port $PORT, 8080 by default) until stopped.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
site=$PWD/002_WebApplication/src
run=$(mktemp -d)
trap 'exit' INT TERM
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' EXIT
dotnet build -nologo -v q "$site" >&2
cat > "$run/nginx.conf" <<EOF
daemon off; pid $run/nginx.pid; error_log stderr;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$PORT;
        root $site;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$((PORT + 1));
        }
    }
}
EOF
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$((PORT + 1)) &
nginx -p "$run" -e stderr -c "$run/nginx.conf" &
echo "Serving http://127.0.0.1:$PORT/MyService.svc"
wait
