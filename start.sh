#!/usr/bin/env bash
# Brings the site up at http://127.0.0.1:8080/Default.aspx: MariaDB, the databases from db/,
# the SQL Server stand-in, fastcgi-mono-server4 and nginx. "bash start.sh fresh" reloads db/ first.
set -e
cd "$(dirname "$0")"
mkdir -p .run/tmp
listening() { (echo > "/dev/tcp/127.0.0.1/$1") 2> /dev/null; }
wait_for() { for _ in $(seq 60); do listening "$1" && return; sleep 1; done; echo "port $1 did not open"; exit 1; }

mysqladmin ping > /dev/null 2>&1 || service mariadb start
if [ "$1" = fresh ] || ! mysql -e 'USE MELSARIXCampus' 2> /dev/null; then
    cat db/schema.sql db/procedures.sql db/data.sql | mysql
fi
if ! listening 1433; then
    dotnet build stubs -c Release -o .run/stub -v q --nologo
    nohup dotnet .run/stub/TdsStub.dll > .run/stub.log 2>&1 &
    wait_for 1433
fi
if ! listening 9000; then
    nohup fastcgi-mono-server4 /applications=/:"$PWD/src/" /socket=tcp:127.0.0.1:9000 > .run/fastcgi.log 2>&1 &
    wait_for 9000
fi
listening 8080 || nginx -p "$PWD/.run" -c "$PWD/nginx.conf"
# The first request compiles the site.
curl -sf -o /dev/null --retry 30 --retry-all-errors --retry-delay 1 http://127.0.0.1:8080/MEFGILogin.aspx
echo "Open http://127.0.0.1:8080/Default.aspx"
