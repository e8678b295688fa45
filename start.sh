#!/usr/bin/env bash
# Builds the service, starts the SQL Server stand-in on $DB (data/NodeByWCF.db, made when missing)
# and serves on 127.0.0.1, port $PORT (8080), until stopped.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080} db=${DB:-data/NodeByWCF.db}
site=$PWD/WebApplication
run=$(mktemp -d)
trap 'exit' INT TERM
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' EXIT
dotnet build -v q "$site" >&2
mkdir -p "$(dirname "$db")"
[ -f "$db" ] || sqlite3 "$db" < DAL/Customer.sql
mcs -r:Mono.Data.Sqlite -r:System.Data -out:"$run/SqlServer.exe" stubs/SqlServer.cs
mono "$run/SqlServer.exe" "$(grep -o '127.0.0.1,[0-9]*' "$site/Web.config" | cut -d, -f2)" "$db" &
cat > "$run/nginx.conf" <<EOF
daemon off; pid $run/nginx.pid; error_log stderr;
events {}
http { access_log off; server { listen 127.0.0.1:$PORT; root $site; location / {
    include /etc/nginx/fastcgi_params; fastcgi_pass 127.0.0.1:$((PORT + 1)); fastcgi_param PATH_INFO "";
    fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; } } }
EOF
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$((PORT + 1)) &
nginx -p "$run" -e stderr -c "$run/nginx.conf" &
echo "Serving http://127.0.0.1:$PORT/MyService.svc"
wait
