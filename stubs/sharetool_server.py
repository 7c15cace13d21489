#!/usr/bin/env python3
"""Stand-in for the image host and the registration server that AppSettings names.

A plain HTTP server on 127.0.0.1, reached as the program's proxy (http_proxy), so the request
lines carry the host's full addresses. POST upload.php or social_networks/share/upload/ stores the
posted file and answers its new name; GET of a stored name, or of the name with .png, serves it;
POST manage/reg.php is the registration server and always refuses. Everything else is 404.

Usage: python3 stubs/sharetool_server.py PORT STORE_DIR
"""
import email.parser
import email.policy
import http.server
import os
import secrets
import sys
from urllib.parse import urlsplit

UPLOADS = ("/upload.php", "/social_networks/share/upload/")
REFUSAL = b"2"  # the registration server's code for an invalid receipt


class Handler(http.server.BaseHTTPRequestHandler):
    def answer(self, status, body, content_type="text/plain"):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        path = urlsplit(self.path).path
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if path == "/manage/reg.php":
            return self.answer(200, REFUSAL)
        if path not in UPLOADS:
            return self.answer(404, b"not found")
        head = b"Content-Type: " + self.headers["Content-Type"].encode() + b"\r\n\r\n"
        message = email.parser.BytesParser(policy=email.policy.HTTP).parsebytes(head + body)
        for part in message.iter_parts():
            if part.get_filename():
                name = secrets.token_hex(8)
                with open(os.path.join(STORE, name), "wb") as f:
                    f.write(part.get_payload(decode=True))
                return self.answer(200, name.encode())
        self.answer(400, b"no file")

    def do_GET(self):
        name = os.path.basename(urlsplit(self.path).path)
        if name.endswith(".png"):
            name = name[:-4]
        stored = os.path.join(STORE, name)
        if not name or not os.path.isfile(stored):
            return self.answer(404, b"not found")
        with open(stored, "rb") as f:
            self.answer(200, f.read(), "image/png")


if __name__ == "__main__":
    STORE = sys.argv[2]
    os.makedirs(STORE, exist_ok=True)
    http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
