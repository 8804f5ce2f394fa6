#!/usr/bin/env bash
# Starts the shop: the SQL Server stand-in, fastcgi-mono-server4 and nginx on 127.0.0.1, then prints its URL.
# Settings (environment): BRINERIO_WEB (site folder, default ./web), BRINERIO_RUN (state: databases, logs; default ./run),
# BRINERIO_HTTP_PORT (8080), BRINERIO_FCGI_PORT (9000), BRINERIO_SQL_PORT (14330). Stops everything on Ctrl-C.
set -euo pipefail
top=$(cd "$(dirname "$0")" && pwd)
web=$(cd "${BRINERIO_WEB:-$top/web}" && pwd)
run=${BRINERIO_RUN:-$top/run}
http=${BRINERIO_HTTP_PORT:-8080}; fcgi=${BRINERIO_FCGI_PORT:-9000}; sql=${BRINERIO_SQL_PORT:-14330}
mkdir -p "$run/data" && run=$(cd "$run" && pwd)
export MONO_IOMAP=all
# ASP.NET compiles into $TMPDIR: one folder a site, so that several sites can run side by side
export TMPDIR="$run/tmp"
mkdir -p "$TMPDIR"
key() { od -An -tx1 -N"$1" /dev/urandom | tr -d ' \n'; }
[ -f "$web/config/machineKey.config" ] || echo "<machineKey validationKey=\"$(key 64)\" decryptionKey=\"$(key 32)\" validation=\"SHA1\" decryption=\"AES\" />" >"$web/config/machineKey.config"
trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT INT TERM
stand_in="$top/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll"
[ -f "$stand_in" ] || dotnet build "$top/stubs/SqlServer/SqlServer.csproj" >/dev/null
[ -f "$web/bin/BrineRio.Entity.dll" ] || dotnet build "$top/BrineRio.sln" >/dev/null
dotnet "$stand_in" --port "$sql" --data "$run/data" >"$run/sqlserver.log" 2>&1 &
fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:"$fcgi" >"$run/mono.log" 2>&1 &
tpl=$(sed -n 's#.*<TemplatePath>\(.*\)</TemplatePath>.*#\1#p' "$web/BrineRio.Config")
sed -e "s#@RUN@#$run#g" -e "s#@WEB@#$web#g" -e "s#@HTTP_PORT@#$http#g" -e "s#@FCGI_PORT@#$fcgi#g" -e "s#@TPL@#${tpl:-default}#g" \
    "$top/host/nginx.conf.in" >"$run/nginx.conf"
nginx -p "$run" -c "$run/nginx.conf" &
for i in $(seq 1 150); do
    grep -q listening "$run/sqlserver.log" 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/"$fcgi") 2>/dev/null \
        && (exec 3<>/dev/tcp/127.0.0.1/"$http") 2>/dev/null && break
    sleep 0.2
done
echo "database: 127.0.0.1,$sql"
echo "shop: http://localhost:$http/"
[ -f "$web/install/install.lock" ] || echo "install: http://localhost:$http/install/index.aspx"
wait
