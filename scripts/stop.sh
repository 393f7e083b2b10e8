#!/usr/bin/env bash
# Ends what start.sh started, by process id.
source "$(dirname "$0")/env.sh"
for f in "$RUN/nginx/nginx.pid" "$RUN/host.pid" "$RUN/db.pid"; do
  [ -f "$f" ] && kill "$(cat "$f")" 2>/dev/null; rm -f "$f"
done
exit 0
