#!/usr/bin/env bash
# The site: "start" installs what is missing, starts PostgreSQL, builds and serves src/ at ADDRESS;
# "stop" stops it; "test" starts it, runs the tests and stops it again.
set -euo pipefail
cd "$(dirname "$0")/.."
ADDRESS=127.0.0.1:8080
FASTCGI=127.0.0.1:9000
RUN=$PWD/.run

stop() {
  for pid in "$RUN/nginx.pid" "$RUN/fastcgi.pid"; do
    [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null || true
    rm -f "$pid"
  done
}

start() {
  stop
  bash scripts/setup.sh
  dotnet build src --nologo -v q
  mkdir -p "$RUN/tmp"
  sed -e "s|@ADDRESS@|$ADDRESS|; s|@FASTCGI@|$FASTCGI|; s|@ROOT@|$PWD/src|" conf/nginx.conf > "$RUN/nginx.conf"
  MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:"$FASTCGI" \
    > "$RUN/fastcgi.log" 2>&1 &
  echo $! > "$RUN/fastcgi.pid"
  nginx -p "$RUN" -c "$RUN/nginx.conf"
  for i in $(seq 60); do
    curl -sf -o /dev/null "http://$ADDRESS/EMR/LockPage.aspx" && break
    sleep 1
  done
  echo "Serving src/: sign in at http://$ADDRESS/Login.aspx (stop: bash scripts/site.sh stop)"
}

case "${1:-start}" in
  start) start ;;
  stop) stop ;;
  test)
    start
    trap stop EXIT
    SITE_URL="http://$ADDRESS" dotnet test tests --nologo
    ;;
esac
