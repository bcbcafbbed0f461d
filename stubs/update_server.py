#!/usr/bin/env python3
# Stand-in for the maker's update and news servers (updates.example, news.example): serves the
# files in stubs/server/ by name on 127.0.0.1, reached as the http_proxy, so that
# http://updates.example/upload/Xml/UpdateLog.xml gives server/UpdateLog.xml.
import os
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), "server")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        path = os.path.join(ROOT, os.path.basename(self.path.split("?")[0]))
        if not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, "rb") as f:
            data = f.read()
        self.send_response(200)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
