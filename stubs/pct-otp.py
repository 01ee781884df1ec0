# Stand-in for the PCT one-time-password service (a sign-in service, not rebuilt), for the tests:
# HTTPS on 127.0.0.1:8444 with the certificate and key named first and second on the command
# line. It asks every client for a certificate and trusts only the one in the file named third;
# a connection without it is refused. A GET answers the JSON that the client reads: "type",
# "user" = the CN of the certificate it was shown, "passwd" = a new random one-time password.
import http.server
import json
import secrets
import ssl
import sys


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        subject = dict(pair for rdn in self.connection.getpeercert()["subject"] for pair in rdn)
        body = json.dumps({"type": "otp", "user": subject["commonName"], "passwd": secrets.token_urlsafe(12)}).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain(sys.argv[1], sys.argv[2])
context.verify_mode = ssl.CERT_REQUIRED
context.load_verify_locations(sys.argv[3])
server = http.server.ThreadingHTTPServer(("127.0.0.1", 8444), Handler)
# the handshake runs on each request's own thread, at its first read
server.socket = context.wrap_socket(server.socket, server_side=True, do_handshake_on_connect=False)
server.serve_forever()
