#!/usr/bin/env python3
"""Stand-in for the licence server that the manager's License.Register_License and
DeRegister_License post to (http://<[Setting] ServerAddress in MSMConfig.ini>). It always
refuses: every request is answered 403 Forbidden with no body, so no licence is ever granted
or released. Each request is logged on standard error.

    python3 stubs/LicenseServer/license_server.py [port]     # 127.0.0.1, default port 8097
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Refuse(BaseHTTPRequestHandler):
    def refuse(self):
        length = int(self.headers.get("Content-Length") or 0)
        self.rfile.read(length)
        self.send_response(403)
        self.send_header("Content-Length", "0")
        self.end_headers()

    do_GET = do_POST = refuse


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8097
    HTTPServer(("127.0.0.1", port), Refuse).serve_forever()
