# Shared settings of the start, stop and test scripts (sourced). Ports come from the environment.
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
RUN="$ROOT/.run"
WEB="$ROOT/web"
TV_PORT=${TV_PORT:-8480}
TV_FCGI_PORT=${TV_FCGI_PORT:-8481}
TV_DB_PORT=${TV_DB_PORT:-8482}
export MONO_IOMAP=all
export ODBCINI="$RUN/odbc.ini"
export TV_URL="http://127.0.0.1:$TV_PORT"
