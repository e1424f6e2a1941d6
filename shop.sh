#!/usr/bin/env bash
# The shop's commands: deps | build | test | start
#   deps   install the Debian packages it needs and allow more inotify instances (as root)
#   build  fetch jQuery (npm), build the SQL Server stand-in, the library, the stand-ins in stubs/
#          and the shop
#   test   build, then run tests/Shop.Tests
#   start  SQL Server stand-in, fastcgi-mono-server4 and nginx on 127.0.0.1:$PORT (default 8080);
#          runs until stopped. SITE, PORT, FCGI_PORT, SQL_PORT and RUN may be set.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
SITE=${SITE:-$ROOT/002_ASP/web}
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
SQL_PORT=${SQL_PORT:-14330}
RUN=${RUN:-$ROOT/.run}

case "${1:-}" in
deps)
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel mono-fastcgi-server4 nginx-light
    # Mono watches each folder of the site with an inotify instance of its own: two sites soon pass
    # the 128 a user may have, and a site that can watch no more misses its changed web.config.
    sysctl -w fs.inotify.max_user_instances=1024
    ;;
build)
    npm ci --prefix "$ROOT/002_ASP" --no-audit --no-fund
    mkdir -p "$ROOT/002_ASP/web/js"
    cp "$ROOT/002_ASP/node_modules/jquery/dist/jquery.min.js" "$ROOT/002_ASP/web/js/"
    dotnet build "$ROOT/stubs/SqlServer" -c Release -o "$ROOT/stubs/SqlServer/bin/out"
    dotnet build "$ROOT/002_ASP/Shop.csproj"
    ;;
test)
    "$0" build
    dotnet test "$ROOT/tests/Shop.Tests"
    ;;
start)
    mkdir -p "$RUN/data" "$RUN/nginx"
    trap 'kill $(jobs -p) 2>/dev/null; exit' INT TERM EXIT
    dotnet "$ROOT/stubs/SqlServer/bin/out/SqlServer.dll" --port "$SQL_PORT" --data "$RUN/data" &
    MONO_IOMAP=all fastcgi-mono-server4 /socket=tcp:127.0.0.1:$FCGI_PORT \
        /applications=/:$SITE/,/obtania:$ROOT/001_ObtaNia/example/ &
    cat > "$RUN/nginx/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx/nginx.pid;
error_log $RUN/nginx/error.log;
events { }
http {
    access_log off;
    client_body_temp_path $RUN/nginx/body;
    fastcgi_temp_path $RUN/nginx/fastcgi;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:$PORT;
        charset utf-8;
        root $SITE;
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
CONF
    nginx -c "$RUN/nginx/nginx.conf" -p "$RUN/nginx" &
    echo "shop: http://127.0.0.1:$PORT/ (first time: /install/default.aspx, database server 127.0.0.1,$SQL_PORT)"
    wait
    ;;
*)
    echo "usage: $0 deps|build|test|start" >&2
    exit 2
    ;;
esac
