#!/usr/bin/env bash
# Builds and starts the site: fastcgi-mono-server4 behind nginx, both on 127.0.0.1.
# PORT (default 8080) is the address's port, FASTCGI_PORT (default 9000) the one between them.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
SITE=$PWD/src/MvcTicariOtomasyon
RUN=$PWD/run
dotnet build "$SITE/MvcTicariOtomasyon.csproj" -nologo -v q
[ -f "$SITE/App_Data/MvcTicariOtomasyon.db" ] || sqlite3 "$SITE/App_Data/MvcTicariOtomasyon.db" < "$SITE/App_Data/schema.sql"
mkdir -p "$RUN"
sed -e "s|@PORT@|$PORT|; s|@FASTCGI_PORT@|$FASTCGI_PORT|; s|@SITE@|$SITE|; s|@RUN@|$RUN|g" "$SITE/nginx.conf" > "$RUN/nginx.conf"
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FASTCGI_PORT > "$RUN/fastcgi.log" 2>&1 &
trap 'kill $!' EXIT
echo "http://127.0.0.1:$PORT/"
nginx -c "$RUN/nginx.conf" -g 'daemon off;'
