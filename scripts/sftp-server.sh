#!/usr/bin/env bash
# Local stand-in for the partner SFTP servers: Debian's OpenSSH sshd on 127.0.0.1:22 (the port the
# batch jobs' sessions use, as they name none) with its own config under .local/sftp-server and the
# test host key of scripts/sftp (its fingerprint is the SshHostKeyFingerprint setting), serving
# .local/sftp (folders inbox/, outbox/, aximoutbox/) to the user jalrinexsftp, password login,
# sftp only. It needs root, as in CI: it creates that user (password as in App.config) and chroots it.
#   scripts/sftp-server.sh start   start it (does nothing if it is already running)
#   scripts/sftp-server.sh stop    stop it
# Remote "/outbox" is .local/sftp/outbox.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")/.." && pwd)
DIR=$ROOT/.local/sftp-server
# sshd chroots only into a folder whose every parent is root's and writable by no one else, which
# a checkout (e.g. under /tmp) need not be: the served folder is /srv/jalrinex-sftp, and
# .local/sftp points at it.
DATA=/srv/jalrinex-sftp
PORT=22
USER_NAME=jalrinexsftp
PIDFILE=$DIR/sshd.pid

running() { [ -f "$PIDFILE" ] && kill -0 "$(cat "$PIDFILE")" 2>/dev/null; }

start() {
  mkdir -p "$DIR" "$DATA"
  [ -L "$ROOT/.local/sftp" ] || { rm -rf "$ROOT/.local/sftp"; ln -s "$DATA" "$ROOT/.local/sftp"; }
  chmod 700 "$DIR"
  install -m 600 "$ROOT/scripts/sftp/ssh_host_ed25519_key" "$DIR/ssh_host_ed25519_key"
  id "$USER_NAME" >/dev/null 2>&1 || useradd -M -d / -s /usr/sbin/nologin "$USER_NAME"
  echo "$USER_NAME:jalrinexsftp" | chpasswd
  if running; then
    echo "SFTP server already running (pid $(cat "$PIDFILE")) on 127.0.0.1:$PORT"
    return 0
  fi
  chown root:root "$DATA"; chmod 755 "$DATA"
  # A new start serves empty folders, as the database starts fresh.
  rm -rf "$DATA/inbox" "$DATA/outbox" "$DATA/aximoutbox"
  mkdir -p "$DATA/inbox" "$DATA/outbox" "$DATA/aximoutbox" /run/sshd
  chown "$USER_NAME" "$DATA/inbox" "$DATA/outbox" "$DATA/aximoutbox"
  cat >"$DIR/sshd_config" <<CONF
ListenAddress 127.0.0.1
Port $PORT
HostKey $DIR/ssh_host_ed25519_key
PidFile $PIDFILE
AllowUsers $USER_NAME
PermitRootLogin no
PasswordAuthentication yes
KbdInteractiveAuthentication no
UsePAM no
AllowTcpForwarding no
AllowAgentForwarding no
X11Forwarding no
PermitTTY no
Subsystem sftp internal-sftp
ChrootDirectory $DATA
ForceCommand internal-sftp
CONF
  /usr/sbin/sshd -t -f "$DIR/sshd_config"
  /usr/sbin/sshd -f "$DIR/sshd_config" -E "$DIR/sshd.log"
  for _ in $(seq 50); do
    if running && (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; then
      echo "SFTP server started (pid $(cat "$PIDFILE")) on 127.0.0.1:$PORT, user $USER_NAME, folder $DATA"
      return 0
    fi
    sleep 0.1
  done
  echo "SFTP server did not start; see $DIR/sshd.log" >&2
  return 1
}

stop() {
  if running; then
    kill "$(cat "$PIDFILE")"
    for _ in $(seq 50); do running || break; sleep 0.1; done
    echo "SFTP server stopped"
  fi
  rm -f "$PIDFILE"
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
