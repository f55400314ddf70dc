#!/usr/bin/env bash
# Stops the servers that start-services.sh started.
ROOT=$(cd "$(dirname "$0")/.." && pwd)
LOCAL=$ROOT/.local
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
[ -f "$LOCAL/pgdata" ] && as_pg /usr/lib/postgresql/15/bin/pg_ctl -D "$(cat "$LOCAL/pgdata")" -m fast stop >/dev/null 2>&1
[ -f "$LOCAL/smtp.pid" ] && kill "$(cat "$LOCAL/smtp.pid")" 2>/dev/null && rm -f "$LOCAL/smtp.pid"
[ -f "$LOCAL/ftp.pid" ] && kill "$(cat "$LOCAL/ftp.pid")" 2>/dev/null && rm -f "$LOCAL/ftp.pid"
"$ROOT/scripts/sftp-server.sh" stop
true
