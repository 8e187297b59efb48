#!/usr/bin/env bash
# Stand-in for renmero.com/download and the official Sigma Plus website, which can't be reached
# from these machines. As root: points both names at this machine in /etc/hosts, makes a throwaway
# certificate authority that Mono trusts, builds the stand-in installer (Installer.cs) and serves
# FOLDER over HTTPS on 127.0.0.1:443, laid out as the real addresses, until it is killed.
# Usage: serve.sh FOLDER
set -e
folder=$(cd "${1:?usage: serve.sh FOLDER}" && pwd)
here=$(cd "$(dirname "$0")" && pwd)
state=${TMPDIR:-/tmp}/download-site
mkdir -p "$state"

grep -q ' renmero.com' /etc/hosts || echo "127.0.0.1 renmero.com sigmakey.com" >> /etc/hosts

if [ ! -f "$state/server.pem" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj "/CN=Download site stand-in CA" \
        -keyout "$state/ca.key" -out "$state/ca.pem" 2>/dev/null
    openssl req -new -newkey rsa:2048 -nodes -subj "/CN=renmero.com" -keyout "$state/server.key" 2>/dev/null |
        openssl x509 -req -days 30 -CA "$state/ca.pem" -CAkey "$state/ca.key" -CAcreateserial \
            -extfile <(echo "subjectAltName=DNS:renmero.com,DNS:sigmakey.com") -out "$state/server.pem"
    cert-sync --quiet --user "$state/ca.pem"
fi

mcs -nologo -out:"$state/installer.exe" "$here/Installer.cs"
echo "Serving $folder at https://renmero.com and https://sigmakey.com; stand-in installer: $state/installer.exe"

cd "$folder"
exec python3 -c '
import http.server, ssl, sys
server = http.server.ThreadingHTTPServer(("127.0.0.1", 443), http.server.SimpleHTTPRequestHandler)
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain(sys.argv[1], sys.argv[2])
server.socket = context.wrap_socket(server.socket, server_side=True)
server.serve_forever()
' "$state/server.pem" "$state/server.key"
