#!/usr/bin/env bash
# Builds both parts and the tests, starts the image host stand-in and an FTP server on 127.0.0.1,
# and runs the tests under Xvfb with a fresh HOME (Mono's registry and the settings live there).
set -eu
cd "$(dirname "$0")/.."
xbuild /nologo /verbosity:minimal QuameRo.sln
work=$(mktemp -d)
port() { python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])'; }
http_port=$(port)
export FTP_PORT=$(port) FTP_DIR=$work/ftp HOME=$work/home TMPDIR=$work
mkdir -p "$FTP_DIR" "$HOME"
python3 stubs/sharetool_server.py "$http_port" "$work/store" &
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p "$FTP_PORT" -w -d "$FTP_DIR" -u quamero -P secret 2>"$work/ftp.log" &
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$work"' EXIT
for p in "$http_port" "$FTP_PORT"; do
  for _ in $(seq 50); do (exec 3<>"/dev/tcp/127.0.0.1/$p") 2>/dev/null && break; sleep 0.1; done
done
export http_proxy=http://127.0.0.1:$http_port
cd QuameRo.Tests/bin/Debug
xvfb-run -a nunit-console -nologo -noshadow -labels QuameRo.Tests.dll
