#!/usr/bin/env bash
# Builds if needed, starts MariaDB (loading the schema when the database is new), writes the DSNs
# and settings, starts the Mono FastCGI host behind nginx, and prints the URL of the login page.
set -euo pipefail
source "$(dirname "$0")/env.sh"
mkdir -p "$RUN/nginx" "$RUN/data/xml" "$RUN/data/classlibs" "$WEB/TelveVex/TempUseCases" "$WEB/Crawler/Services" "$WEB/Stubs"
# the folders under XmlFilePath that the code writes and reads
for d in MatchedPatterns/Basic MatchedPatterns/Detailed MatchedPatterns/Refined MatchedServices/Basic MatchedServices/Detailed/Antique \
         MatchedServices/ESDResults MatchedServices/Refined Query/Antique RevisedServiceRequest ServiceRequest/IStar ServiceRequest/Subs UseCase; do
  mkdir -p "$RUN/data/xml/$d"
done
[ -f "$WEB/TelveVex/bin/TelveVex.dll" ] || dotnet build "$ROOT/TelveVex.slnx" -nologo -v q

# database
DB="$RUN/db"
if [ ! -d "$DB/mysql" ]; then
  mkdir -p "$DB"
  mariadb-install-db --no-defaults --datadir="$DB" --auth-root-authentication-method=normal --user=root >"$RUN/db-install.log" 2>&1
  NEWDB=1
fi
mariadbd --no-defaults --datadir="$DB" --socket="$DB/sock" --port="$TV_DB_PORT" --bind-address=127.0.0.1 \
  --lower-case-table-names=1 --sql-mode=NO_ENGINE_SUBSTITUTION --user=root --pid-file="$RUN/db.pid" >"$RUN/db.log" 2>&1 &
for i in $(seq 1 60); do mariadb --no-defaults -uroot -S "$DB/sock" -e 'select 1' >/dev/null 2>&1 && break; sleep 0.5; done
[ -n "${NEWDB:-}" ] && mariadb --no-defaults -uroot -S "$DB/sock" < "$ROOT/db/schema.sql"

# DSNs and settings
: > "$ODBCINI"
for dsn in TelveVex useradmin; do
  printf '[%s]\nDriver=MariaDB Unicode\nServer=127.0.0.1\nPort=%s\nDatabase=telvevex\nUser=root\n\n' "$dsn" "$TV_DB_PORT" >> "$ODBCINI"
done
cat > "$WEB/TelveVex/settings.config" <<CONF
<appSettings>
  <add key="XmlFilePath" value="$RUN/data/xml/" />
  <add key="ClassLibrariesPath" value="$RUN/data/classlibs/" />
  <add key="AppPath" value="$WEB/TelveVex/" />
  <add key="WordNetPath" value="/usr/share/wordnet/" />
  <add key="QueryServiceUrl" value="$TV_URL/Stubs/QueryService.asmx" />
  <add key="ESDUSQLBridgeUrl" value="$TV_URL/Stubs/ESDUSQLBridgeService.asmx" />
  <add key="UnitConverterUrl" value="$TV_URL/Stubs/UnitConverterService.asmx" />
  <add key="MetricConverterUrl" value="$TV_URL/Stubs/MetricConverterService.asmx" />
</appSettings>
CONF
# the Crawler site also gets Path, the folder of its registry query and crawled services
sed "s#</appSettings>#  <add key=\"Path\" value=\"$WEB/Crawler/\" />\n</appSettings>#" "$WEB/TelveVex/settings.config" > "$WEB/Crawler/settings.config"
cp "$ROOT/data/SampleServices.xml" "$ROOT/data/MatchedServices.xml" "$RUN/data/xml/"
[ -x "$ROOT/scripts/nlpdata.sh" ] && [ ! -f "$RUN/data/classlibs/NLP/lex.dat" ] && "$ROOT/scripts/nlpdata.sh" "$RUN/data/classlibs/" "$RUN/data/xml/"

# host and web server
fastcgi-mono-server4 /applications=/TelveVex:"$WEB/TelveVex/",/Crawler:"$WEB/Crawler/",/Stubs:"$WEB/Stubs/" /socket=tcp:127.0.0.1:"$TV_FCGI_PORT" \
  >"$RUN/host.log" 2>&1 &
echo $! > "$RUN/host.pid"
sed -e "s#@WEB@#$WEB#g; s#@RUN@#$RUN/nginx#g; s#@PORT@#$TV_PORT#g; s#@FCGI@#$TV_FCGI_PORT#g" \
  "$ROOT/scripts/nginx.conf" > "$RUN/nginx/nginx.conf"
nginx -c "$RUN/nginx/nginx.conf" >"$RUN/nginx.log" 2>&1 &
for i in $(seq 1 120); do curl -sf -o /dev/null "$TV_URL/TelveVex/login.aspx" && break; sleep 1; done
echo "TelveVex: $TV_URL/TelveVex/login.aspx"
