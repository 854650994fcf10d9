#!/bin/sh
# Starts Debian's dovecot-imapd as the stand-in for Gmail's IMAP server, with an empty mailbox:
# server 127.0.0.1, port $IMAP_PORT (default 10143), user "tester", password "secret".
# Its files stay in $DOVECOT_DIR (default /tmp/lanlanex-dovecot). Run as root.
set -e
here=$(cd "$(dirname "$0")" && pwd)
dir=${DOVECOT_DIR:-/tmp/lanlanex-dovecot}
port=${IMAP_PORT:-10143}
if [ -f "$dir/dovecot.conf" ]; then
    doveadm -c "$dir/dovecot.conf" stop 2>/dev/null || true
    sleep 1
fi
rm -rf "$dir"
mkdir -p "$dir/run" "$dir/state" "$dir/mail"
chown nobody:nogroup "$dir/mail"
echo "tester:{PLAIN}secret" > "$dir/users"
sed -e "s|@DIR@|$dir|g" -e "s|@PORT@|$port|g" "$here/dovecot.conf" > "$dir/dovecot.conf"
dovecot -c "$dir/dovecot.conf"
echo "dovecot: IMAP on 127.0.0.1:$port, user tester, password secret"
