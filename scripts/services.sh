#!/usr/bin/env bash
# Installs and starts, on this machine's loopback, the servers that the tests talk to:
#   ActiveMQ with a STOMP connector on 127.0.0.1:61613 (the SIPP broker),
#   nginx with WebDAV on 127.0.0.1:8080/dav/ (user "dav", password "davpass"),
#   PC/SC for Mono (the client's winscard calls go to pcsclite; no reader, no daemon here),
#   an SMTP sink (Debian's aiosmtpd, stubs/smtp-sink.py) on 127.0.0.1:2525, user "mail"/"mailpass",
#   the vendor back-end stand-in (stubs/VendorServer) on http://127.0.0.1:8090/, data in
#   /var/lib/mirolor-stubs/vendor,
#   the SGD gateway stand-in (stubs/SgdServer) on https://localhost:8443/ with a certificate that
#   this script makes and that the machine and Mono trust,
#   the PCT one-time-password stand-in (stubs/pct-otp.py) on https://localhost:8444/ with the same
#   certificate, asking for the client certificate that this script makes for the tests
#   (/var/lib/mirolor-stubs/pct-client.{pfx,cer}, CN = a codice fiscale, PKCS#12 password "pct").
# Run as root: bash scripts/services.sh   (`.ci/run` calls it before the tests).
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
packages="mono-devel activemq nginx libnginx-mod-http-dav-ext apache2-utils libpcsclite1 python3-aiosmtpd"
if ! dpkg -s $packages >/dev/null 2>&1; then
  apt-get update -q
  apt-get install -y -q $packages
fi
grep -q 'dll="winscard.dll"' /etc/mono/config ||
  sed -i 's#</configuration>#\t<dllmap dll="winscard.dll" target="libpcsclite.so.1" os="!windows"/>\n</configuration>#' /etc/mono/config

wait_port() { # host port name
  for _ in $(seq 1 120); do
    if (exec 3<>"/dev/tcp/$1/$2") 2>/dev/null; then echo "$3 is up on $1:$2"; return 0; fi
    sleep 1
  done
  echo "$3 did not start on $1:$2" >&2; return 1
}

# --- ActiveMQ: the Debian instance "main" with a STOMP transport connector added
conf=/etc/activemq/instances-available/main/activemq.xml
grep -q 'name="stomp"' "$conf" || sed -i 's#<transportConnector name="openwire" uri="tcp://127.0.0.1:61616"/>#&\n            <transportConnector name="stomp" uri="stomp://127.0.0.1:61613"/>#' "$conf"
ln -sfn ../instances-available/main /etc/activemq/instances-enabled/main
(exec 3<>/dev/tcp/127.0.0.1/61613) 2>/dev/null || /etc/init.d/activemq start >/dev/null 2>&1 || true
wait_port 127.0.0.1 61613 ActiveMQ

# --- nginx: a WebDAV folder with basic auth
mkdir -p /var/www/dav && chown www-data:www-data /var/www/dav
htpasswd -bc /etc/nginx/dav.htpasswd dav davpass >/dev/null 2>&1
cat > /etc/nginx/sites-enabled/mirolor-dav <<'CONF'
server {
    listen 127.0.0.1:8080;
    client_max_body_size 0;
    location /dav/ {
        alias /var/www/dav/;
        dav_methods PUT DELETE MKCOL COPY MOVE;
        create_full_put_path on;
        auth_basic "dav";
        auth_basic_user_file /etc/nginx/dav.htpasswd;
    }
}
CONF
if pgrep -x nginx >/dev/null; then nginx -s reload; else nginx; fi
wait_port 127.0.0.1 8080 nginx

# --- SGD gateway stand-in over HTTPS, with a self-signed certificate the machine trusts
state=/var/lib/mirolor-stubs
mkdir -p "$state"
if [ ! -f "$state/sgd.pem" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=127.0.0.1" \
    -addext "subjectAltName=IP:127.0.0.1,DNS:localhost" -keyout "$state/sgd.key" -out "$state/sgd.pem" 2>/dev/null
  cp "$state/sgd.pem" /usr/local/share/ca-certificates/mirolor-sgd-stub.crt
  update-ca-certificates >/dev/null
  cert-sync --quiet /etc/ssl/certs/ca-certificates.crt
fi
here=$(cd "$(dirname "$0")/.." && pwd)
if ! (exec 3<>/dev/tcp/127.0.0.1/8443) 2>/dev/null; then
  dotnet build -nologo -v:q "$here/stubs/SgdServer/SgdServer.csproj" -o "$state/sgd-server" >/dev/null
  Kestrel__Certificates__Default__Path="$state/sgd.pem" Kestrel__Certificates__Default__KeyPath="$state/sgd.key" \
    setsid nohup dotnet "$state/sgd-server/SgdServer.dll" --urls https://localhost:8443 >"$state/sgd-server.log" 2>&1 &
fi
wait_port 127.0.0.1 8443 "SGD stand-in"

# --- PCT one-time-password stand-in: HTTPS with the certificate above, trusting one client certificate
if [ ! -f "$state/pct-client.pfx" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=RSSMRA80A01H501U" \
    -addext "extendedKeyUsage=clientAuth" -keyout "$state/pct-client.key" -out "$state/pct-client.pem" 2>/dev/null
  openssl x509 -in "$state/pct-client.pem" -outform der -out "$state/pct-client.cer"
  # Mono reads PKCS#12 files sealed with SHA-1 and 3DES, not OpenSSL 3's default AES
  openssl pkcs12 -export -in "$state/pct-client.pem" -inkey "$state/pct-client.key" -passout pass:pct \
    -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -out "$state/pct-client.pfx"
fi
if ! (exec 3<>/dev/tcp/127.0.0.1/8444) 2>/dev/null; then
  setsid nohup /usr/bin/python3 "$here/stubs/pct-otp.py" "$state/sgd.pem" "$state/sgd.key" "$state/pct-client.pem" >"$state/pct-otp.log" 2>&1 &
fi
wait_port 127.0.0.1 8444 "PCT stand-in"

# --- SMTP sink
if ! (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null; then
  mkdir -p "$state/mail/tmp" "$state/mail/new" "$state/mail/cur"
  setsid nohup /usr/bin/python3 "$here/stubs/smtp-sink.py" "$state/mail" >"$state/smtp-sink.log" 2>&1 &
fi
wait_port 127.0.0.1 2525 "SMTP sink"

# --- vendor back-end stand-in: settings and version files, update packages, access log
mkdir -p "$state/vendor/packages"
# the key the client signs its access log with (RestAccessLogger.Secret)
printf '%s' '<ACCESS_LOG_HMAC_SECRET>' > "$state/vendor/access-log.key"
if ! (exec 3<>/dev/tcp/127.0.0.1/8090) 2>/dev/null; then
  dotnet build -nologo -v:q "$here/stubs/VendorServer/VendorServer.csproj" -o "$state/vendor-server" >/dev/null
  setsid nohup dotnet "$state/vendor-server/VendorServer.dll" "$state/vendor" --urls http://127.0.0.1:8090 >"$state/vendor-server.log" 2>&1 &
fi
wait_port 127.0.0.1 8090 "vendor stand-in"
