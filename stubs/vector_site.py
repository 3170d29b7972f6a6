#!/usr/bin/env python3
"""Stand-in for the software catalogue site (www.vector.co.jp), which these machines cannot reach.

It answers proxied GET requests (the program runs with http_proxy=http://127.0.0.1:PORT) and
computes every page from site.json beside it: category listings (50 titles a page in popularity
order, with breadcrumb and total) and software pages (category link and title), in Shift-JIS
with LF line ends, in the markup that ConfigData reads. Anything else is 404.

    python3 stubs/vector_site.py [PORT] [DATA.json]      (PORT defaults to 8931)
"""
import html
import json
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit

HOST = "www.vector.co.jp"
PAGE_SIZE = 50


def load(file):
    with open(file, encoding="utf-8") as f:
        data = json.load(f)
    categories = {c["path"].rstrip("/"): c for c in data["categories"]}
    software = {s["path"]: s for s in data["software"]}
    return categories, software


def listing_page(category, page):
    titles = category["titles"]
    items = titles[(page - 1) * PAGE_SIZE:page * PAGE_SIZE]
    crumbs = category["crumbs"]
    lines = ["<html><head><title>%s</title></head><body>" % html.escape(crumbs[-1]),
             '<ul id="topicpath">']
    for name in crumbs[:-1]:
        lines.append('<li><a href="/">%s</a></li>' % html.escape(name))
    lines.append("<li><strong>%s</strong></li>" % html.escape(crumbs[-1]))
    lines.append("</ul>")
    first = (page - 1) * PAGE_SIZE + 1
    lines.append('<div class="sort">')
    lines.append("全 %d本中 %d～%d本目 (人気順)" % (len(titles), first, first + len(items) - 1))
    lines.append("</div>")
    lines.append("<!-- ファイルリスト -->")
    lines.append('<ul  class="file_list">')
    for i, title in enumerate(items, first):
        lines.append('<LI><A HREF="%sse%06d.html">%s</A> - %d位</LI>' % (category["path"], i, html.escape(title), i))
    lines.append("</ul>")
    lines.append("<!--/ファイルリスト -->")
    lines.append("</body></html>")
    return "\n".join(lines) + "\n"


def software_page(soft, categories):
    category = categories[soft["category"].rstrip("/")]
    return "\n".join([
        "<html><head><title>%s</title></head><body>" % html.escape(soft["title"]),
        '<p id="v_directory"><a href="/">%s</a> &gt; <a href="%s">%s</a></p>' % (
            html.escape(category["crumbs"][0]), category["path"], html.escape(category["crumbs"][-1])),
        "<h1><strong>%s</strong></h1>" % html.escape(soft["title"]),
        "</body></html>",
    ]) + "\n"


def render(path, categories, software):
    """Returns the page for a path of the site, or None for 404."""
    if path in software:
        return software_page(software[path], categories)
    match = re.match(r"^(?P<dir>.+?)/?(?:index(?:_(?P<page>\d{3}))?\.html)?$", path)
    if match and match.group("dir") in categories:
        category = categories[match.group("dir")]
        page = int(match.group("page") or 1)
        pages = max(1, -(-len(category["titles"]) // PAGE_SIZE))
        if 1 <= page <= pages:
            return listing_page(category, page)
    return None


class Handler(BaseHTTPRequestHandler):
    categories = {}
    software = {}

    def do_GET(self):
        url = urlsplit(self.path)
        body = None
        if url.netloc in ("", HOST):
            body = render(url.path, self.categories, self.software)
        if body is None:
            self.send_error(404)
            return
        data = body.encode("cp932")
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=Shift_JIS")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        sys.stderr.write("vector_site: %s\n" % (format % args))


def main():
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8931
    file = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "site.json")
    Handler.categories, Handler.software = load(file)
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print("vector_site: serving http://%s/ on 127.0.0.1:%d" % (HOST, port), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
