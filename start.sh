#!/usr/bin/env bash
# Starts the site: the Debian PostgreSQL cluster (with the role, database and schema when missing),
# then the build, fastcgi-mono-server4 and nginx on 127.0.0.1:$PORT. Stays in the foreground; Ctrl+C stops both servers.
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
run=$root/.run
mkdir -p "$run"

# PostgreSQL
read -r pg_version pg_cluster _ pg_status _ < <(pg_lsclusters -h | head -n 1)
[ "$pg_status" = online ] || pg_ctlcluster "$pg_version" "$pg_cluster" start
admin() { (cd / && runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtA -c "$1"); }
[ "$(admin "SELECT 1 FROM pg_roles WHERE rolname='backend'")" = 1 ] || admin "CREATE ROLE backend LOGIN PASSWORD 'backend'"
if [ "$(admin "SELECT 1 FROM pg_database WHERE datname='backend'")" != 1 ]; then
    admin "CREATE DATABASE backend OWNER backend"
    PGPASSWORD=backend psql -h 127.0.0.1 -U backend -d backend -v ON_ERROR_STOP=1 -q -f db/schema.sql
fi

dotnet build src/BackEnd.csproj -nologo -v q

cat > "$run/nginx.conf" <<NGINX
daemon off;
user root;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
    include /etc/nginx/mime.types;
    access_log off;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    uwsgi_temp_path $run/uwsgi;
    scgi_temp_path $run/scgi;
    server {
        listen 127.0.0.1:$PORT;
        location /stubs/ {
            root $root;
        }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME $root/src\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
NGINX

pids=()
trap 'kill "${pids[@]}" 2>/dev/null; wait' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 --applications=/:"$root/src/" --socket=tcp:127.0.0.1:"$FCGI_PORT" &
pids+=($!)
nginx -c "$run/nginx.conf" &
pids+=($!)
echo "Site: http://127.0.0.1:$PORT/Tree_TreeInfoList.aspx"
wait -n
