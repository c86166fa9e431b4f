#!/usr/bin/env bash
# Starts the back end on http://127.0.0.1:8080: MariaDB and the schema, the build,
# fastcgi-mono-server4 on 127.0.0.1:9000 and nginx in front of it.
set -e
cd "$(dirname "$0")/.."
run=/tmp/evtetia
mkdir -p $run
bash deploy/db.sh
dotnet build src
nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > $run/fastcgi.log 2>&1 &
echo $! > $run/fastcgi.pid
nginx -p $run -c "$PWD/deploy/nginx.conf"
echo "Listening on http://127.0.0.1:8080; stop with: nginx -p $run -c $PWD/deploy/nginx.conf -s stop; kill \$(cat $run/fastcgi.pid)"
