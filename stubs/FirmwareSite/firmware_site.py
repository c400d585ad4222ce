#!/usr/bin/env python3
"""Stand-in for the firmware/version web site that the manager and the service ask for updates.

Copies the site folder beside this file into OUT_FOLDER, zips each package that firmware-version.xml
names (DIR/Name ending in .zip) from the folder of the same name, fills each empty *CRC element with
the CRC-32 (as a decimal number) of the file that the matching *Name element names, and serves
OUT_FOLDER over HTTP on HOST (default 127.0.0.1, any address of this machine):PORT until it is
stopped (SIGTERM). Point the programs at it with the setting FirmwareWebsiteURL=http://HOST: under
[Setting] of their MSMConfig.ini; they add the port (443 to 453) themselves.

Usage: python3 firmware_site.py PORT OUT_FOLDER [HOST]
"""
import functools
import http.server
import os
import shutil
import sys
import xml.etree.ElementTree as ET
import zipfile
import zlib


def build(out):
    shutil.copytree(os.path.join(os.path.dirname(os.path.abspath(__file__)), "site"), out, dirs_exist_ok=True)
    xml_path = os.path.join(out, "firmware-version.xml")
    tree = ET.parse(xml_path)
    for entry in tree.getroot():
        folder = os.path.join(out, entry.findtext("DIR", ""))
        for crc in entry:
            if not crc.tag.endswith("CRC") or (crc.text or "").strip():
                continue
            name = entry.findtext(crc.tag[:-3] + "Name", "")
            path = os.path.join(folder, name)
            package = path[:-4]
            if name.endswith(".zip") and os.path.isdir(package):
                with zipfile.ZipFile(path, "w", zipfile.ZIP_DEFLATED) as z:
                    for root, _, files in os.walk(package):
                        for f in files:
                            full = os.path.join(root, f)
                            z.write(full, os.path.relpath(full, folder))
            with open(path, "rb") as f:
                crc.text = str(zlib.crc32(f.read()) & 0xFFFFFFFF)
    tree.write(xml_path, encoding="utf-8", xml_declaration=True)


if __name__ == "__main__":
    port, out = int(sys.argv[1]), sys.argv[2]
    host = sys.argv[3] if len(sys.argv) > 3 else "127.0.0.1"
    build(out)
    handler = functools.partial(http.server.SimpleHTTPRequestHandler, directory=out)
    http.server.ThreadingHTTPServer((host, port), handler).serve_forever()
