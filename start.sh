#!/usr/bin/env bash
# Builds the site, then starts Dovecot, fastcgi-mono-server4 and nginx on 127.0.0.1 and serves
# http://127.0.0.1:8088/ until Ctrl-C, which stops them all.
# "./start.sh test" runs the tests against them instead, and stops them after.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/run
SITE=$ROOT/src/ImailOffice
dotnet build "$SITE/ImailOffice.csproj" -nologo -v q
mkdir -p "$RUN/mail"
chown dovecot:dovecot "$RUN/mail"
# Dovecot's certificate, which Mono's store under run/config trusts
[ -f "$RUN/imap.crt" ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=127.0.0.1 \
    -addext subjectAltName=IP:127.0.0.1 -keyout "$RUN/imap.key" -out "$RUN/imap.crt" 2>/dev/null
XDG_CONFIG_HOME=$RUN/config cert-sync --quiet --user "$RUN/imap.crt"
for conf in dovecot.conf nginx.conf; do
    sed "s|@RUN@|$RUN|g; s|@ROOT@|$ROOT|g; s|@SITE@|$SITE|g" "conf/$conf" > "$RUN/$conf"
done

stop() {
    kill "$MONO" 2>/dev/null || true
    nginx -p "$RUN" -c "$RUN/nginx.conf" -s stop 2>/dev/null || true
    dovecot -c "$RUN/dovecot.conf" stop 2>/dev/null || true
}
trap stop EXIT
dovecot -c "$RUN/dovecot.conf"
XDG_CONFIG_HOME=$RUN/config fastcgi-mono-server4 /applications=/:"$SITE"/ /socket=tcp:127.0.0.1:9088 > "$RUN/mono.log" 2>&1 &
MONO=$!
nginx -p "$RUN" -c "$RUN/nginx.conf" -e "$RUN/nginx.log"
for i in $(seq 60); do
    curl -sf -o /dev/null http://127.0.0.1:8088/Login.aspx && break
    sleep 1
done

if [ "$1" = test ]; then
    dotnet test tests/ImailOffice.Tests
else
    echo "Serving http://127.0.0.1:8088/previewmessage.aspx?seqnum=UID (user demo, password demo); Ctrl-C stops."
    wait "$MONO"
fi
