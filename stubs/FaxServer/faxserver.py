#!/usr/bin/env python3
"""Stand-in for the IxmeZa fax server (not part of the sources, can't be had here).

Takes the multipart/form-data POST of ZallaZa's HttpUploadFile, stores each job in a folder of
its own (fields.txt with the form fields, and every file part), prints one line per job and
answers 200. Nothing else of the real server is rebuilt.

    python3 faxserver.py [--port 8089] [--dir faxjobs]
"""
import argparse
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


def parse_multipart(content_type, body):
    """Returns the form fields as a dict and the file parts as (filename, bytes) pairs."""
    boundary = re.search(r'boundary=([^;]+)', content_type).group(1).strip().encode()
    fields, files = {}, []
    for chunk in body.split(b'--' + boundary)[1:]:
        if chunk.startswith(b'--'):
            break
        head, _, data = chunk[2:].partition(b'\r\n\r\n')
        if data.endswith(b'\r\n'):
            data = data[:-2]
        disposition = head.decode('utf-8')
        name = re.search(r'name="([^"]*)"', disposition).group(1)
        filename = re.search(r'filename="([^"]*)"', disposition)
        if filename:
            files.append((re.split(r'[\\/]', filename.group(1))[-1], data))
        else:
            fields[name] = data.decode('utf-8')
    return fields, files


class FaxHandler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def do_HEAD(self):
        self.answer(b'')

    def do_POST(self):
        body = self.rfile.read(int(self.headers['Content-Length']))
        fields, files = parse_multipart(self.headers['Content-Type'], body)
        self.server.jobs += 1
        folder = os.path.join(self.server.folder, '%04d_%s' % (self.server.jobs, fields.get('JobID', '')))
        os.makedirs(folder)
        with open(os.path.join(folder, 'fields.txt'), 'w', encoding='utf-8') as out:
            for name, value in fields.items():
                out.write('%s=%s\n' % (name, value))
        for i, (filename, data) in enumerate(files):
            with open(os.path.join(folder, '%d_%s' % (i, filename)), 'wb') as out:
                out.write(data)
        print('Fax-Job %s: Number=%s Subject=%s, %d Datei(en) -> %s'
              % (fields.get('JobID'), fields.get('Number'), fields.get('Subject'), len(files), folder), flush=True)
        self.answer(b'OK')

    def answer(self, text):
        self.send_response(200)
        self.send_header('Content-Length', str(len(text)))
        self.end_headers()
        self.wfile.write(text)

    def log_message(self, format, *args):
        pass


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument('--port', type=int, default=8089)
    parser.add_argument('--dir', default='faxjobs')
    args = parser.parse_args()
    os.makedirs(args.dir, exist_ok=True)
    server = HTTPServer(('127.0.0.1', args.port), FaxHandler)
    server.folder, server.jobs = args.dir, len(os.listdir(args.dir))
    print('Fax-Server (Stand-in) auf http://127.0.0.1:%d/, Jobs in %s' % (args.port, os.path.abspath(args.dir)), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    sys.exit(main())
