#!/usr/bin/env bash
# Starts what the program needs on this machine, idempotently: PostgreSQL 15 on 127.0.0.1:55432 with a fresh
# database "jalrinex" loaded from JALRINEX.Repository/Database/*.sql, the SMTP server (aiosmtpd into
# .local/maildir) on 127.0.0.1:2525, the SFTP server on 127.0.0.1:22, the FTP server over the same folders on
# 127.0.0.1:2121, and the folders the settings name.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")/.." && pwd)
LOCAL=$ROOT/.local
PGBIN=/usr/lib/postgresql/15/bin
PGPORT=55432
mkdir -p "$LOCAL"/files/{local,creditdecision,creditline,verifiedinvoice,orders,ixreriaaging,aximaging,reports,statements,logs} "$LOCAL"/maildir/{tmp,new,cur}

# PostgreSQL runs as the postgres user when this script runs as root.
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
chmod 755 "$ROOT" "$LOCAL" 2>/dev/null || true
PGDATA=$LOCAL/pg
if [ "$(id -u)" = 0 ] && ! runuser -u postgres -- test -x "$LOCAL"; then
  # A parent folder of this checkout is closed to the postgres user: the cluster lives under /var/tmp.
  PGDATA=/var/tmp/jalrinex-pg-$(echo "$ROOT" | cksum | cut -d' ' -f1)
fi
echo "$PGDATA" >"$LOCAL/pgdata"
if [ ! -f "$PGDATA/PG_VERSION" ]; then
  mkdir -p "$PGDATA"; [ "$(id -u)" = 0 ] && chown postgres "$PGDATA"
  as_pg "$PGBIN/initdb" -D "$PGDATA" -U postgres -A trust -E UTF8 --locale=C.UTF-8 >/dev/null
fi
if ! as_pg "$PGBIN/pg_ctl" -D "$PGDATA" status >/dev/null 2>&1; then
  as_pg "$PGBIN/pg_ctl" -D "$PGDATA" -l "$PGDATA/server.log" -w \
    -o "-p $PGPORT -k /tmp -c listen_addresses=127.0.0.1 -c max_prepared_transactions=20" start >/dev/null
fi
PSQL=(psql -h 127.0.0.1 -p $PGPORT -U postgres -v ON_ERROR_STOP=1 -q)
"${PSQL[@]}" -d postgres -c "SET client_min_messages=warning" -c "DROP DATABASE IF EXISTS jalrinex WITH (FORCE)" \
  -c "DO \$\$BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname='jalrinex') THEN CREATE ROLE jalrinex LOGIN SUPERUSER PASSWORD 'jalrinex'; END IF; END\$\$" \
  -c "CREATE DATABASE jalrinex OWNER jalrinex"
for f in "$ROOT"/JALRINEX.Repository/Database/*.sql; do
  [ -e "$f" ] && PGOPTIONS='--client-min-messages=warning' "${PSQL[@]}" -U jalrinex -d jalrinex -f "$f"
done

# SMTP server delivering into a Maildir.
if ! { [ -f "$LOCAL/smtp.pid" ] && kill -0 "$(cat "$LOCAL/smtp.pid")" 2>/dev/null; }; then
  setsid nohup /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$LOCAL/maildir" >"$LOCAL/smtp.log" 2>&1 </dev/null &
  echo $! >"$LOCAL/smtp.pid"
fi

# SFTP server (partner servers).
"$ROOT/scripts/sftp-server.sh" start

# FTP server (python3-pyftpdlib) over the SFTP server's folders, for the same user, on 127.0.0.1:2121.
if ! { [ -f "$LOCAL/ftp.pid" ] && kill -0 "$(cat "$LOCAL/ftp.pid")" 2>/dev/null; }; then
  setsid nohup setpriv --reuid jalrinexsftp --regid jalrinexsftp --init-groups /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -r 60000-60019 -w \
    -d /srv/jalrinex-sftp -u jalrinexsftp -P jalrinexsftp >"$LOCAL/ftp.log" 2>&1 </dev/null &
  echo $! >"$LOCAL/ftp.pid"
  for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/2121) 2>/dev/null && break; sleep 0.1; done
fi
echo "services up: PostgreSQL 127.0.0.1:$PGPORT, SMTP 127.0.0.1:2525, SFTP 127.0.0.1:22, FTP 127.0.0.1:2121"
