#!/usr/bin/env python3
"""Stand-in for the iSiloX and iSiloXC converters that Form1.isilo_run starts with
"-x newsclipping.ixl". It reads each document of the list, takes its source pages and the
local pages they link to (link depth 1) and writes each destination file from them: the
title, then every page's path and HTML. Windows paths are opened by the names that Mono
gives the program's files in the working folder, where C:\\NewsClipping\\naver\\0.htm is
one file of that name. A missing source is reported; nothing is written, exit 1."""
import ntpath
import re
import sys
import xml.etree.ElementTree as ET

def read(path):
    with open(path, encoding="utf-8", errors="replace") as f:
        return f.read()

def convert(doc):
    sources = [p.text for p in doc.findall("Source/Sources/Path")]
    missing = [p for p in sources if not ntpath.isfile(p)]
    for path in missing:
        print("iSiloX: source not found: " + path, file=sys.stderr)
    if missing:
        return False
    pages = []
    for path in sources:
        html = read(path)
        pages.append((path, html))
        for link in re.findall(r"href=[\"']?([^\"' >]+)", html, re.I):
            linked = ntpath.normpath(ntpath.join(ntpath.dirname(path), link))
            if "://" not in link and ntpath.isfile(linked):
                pages.append((linked, read(linked)))
    text = doc.findtext("Destination/Title", "") + "\n"
    text += "".join("\n== %s ==\n%s\n" % page for page in pages)
    for dest in doc.findall("Destination/Files/Path"):
        with open(dest.text, "w", encoding="utf-8") as f:
            f.write(text)
    return True

if __name__ == "__main__":
    if len(sys.argv) != 3 or sys.argv[1] != "-x":
        sys.exit("usage: iSiloX -x LIST")
    docs = ET.parse(sys.argv[2]).getroot().findall("iSiloXDocument")
    sys.exit(0 if all([convert(doc) for doc in docs]) else 1)
