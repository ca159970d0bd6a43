#!/usr/bin/env python3
"""Stand-in for the two news sites that NewsClipping reads, news.naver.com and
newscomm.nate.com, which this machine does not reach. A plain HTTP proxy target:
the program runs with http_proxy pointing here, so every request carries the whole
URL and is answered by host and path. It holds its own articles and builds every
page from them, laid out the way nsNaver and nsNate cut them.

usage: portals.py PORT"""
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

NAVER_SECTIONS = {"105": "IT", "100": "정치", "101": "경제", "102": "사회",
                  "106": "연예", "104": "세계", "103": "생활문화"}
NATE_GROUPS = ["종합", "스포츠", "연예"]
TOPICS = ["새 정책 발표", "시장 반응 엇갈려", "현장 점검 나서", "전문가 진단",
          "올해 첫 성과", "논란 계속", "협의 시작", "조사 결과 공개", "계획 수정",
          "참여 늘어"]

# Filler: plain markup that pushes a marker past the offset the cutting code searches from.
def filler(chars):
    return "<p class=\"pad\"></p>\n" * (chars // 20 + 1)

def article(group, n):
    """Title and body of article n (from 1) of a Naver section or a Nate group."""
    title = "%s 소식 %d: %s" % (group, n, TOPICS[n % len(TOPICS)])
    body = "".join("<p>%s 분야 %d번 기사의 %d번째 문단입니다. 관계자는 \"%s\"라고 밝혔다.</p>"
                   % (group, n, p, TOPICS[(n + p) % len(TOPICS)]) for p in range(1, 4))
    return title, body

def page(inner):
    return "<html><head><meta charset=\"utf-8\"></head><body>\n" + inner + "</body></html>\n"

def naver_url(sid, n):
    return "http://news.naver.com/main/read.nhn?mode=LSD&mid=sec&sid1=%s&oid=001&aid=%010d" % (sid, n)

def naver_list(sid):
    # naver_news_title looks for the marker from offset 10000, then again at least 7000
    # characters further on, and takes 20 <dt> entries between the two.
    marker = "<h3>전체기사 리스트</h3>\n"
    entries = "".join("<dl><dt><a href=\"%s\">%s</a></dt></dl>\n"
                      % (naver_url(sid, n), article("네이버 " + NAVER_SECTIONS[sid], n)[0]) for n in range(1, 21))
    return page(filler(10000) + marker + entries + filler(7000) + marker)

def naver_article(sid, n):
    # naver_news_contents cuts the body after the first </div> behind the last <div id=,
    # up to the last </div> before "//기사 내용", which it looks for from offset 15000.
    title, body = article("네이버 " + NAVER_SECTIONS[sid], n)
    return page(filler(15000) + "<div id=\"articleBody\"><h4>%s</h4></div>%s</div>\n"
                "<!-- //기사 내용 -->\n" % (title, body))

def nate_path(g, n):
    return "/view/2026121%d%04d" % (g, n)

def nate_list():
    # nate_news_title looks for MostHitDataStart from offset 35000 and MostHitDataEnd at
    # least 15000 characters after it, and takes 90 entries: 30 of each group in turn.
    entries = "".join("<li><a href=\"http://news.nate.com{0}\" title=\"{1}\">{1}</a></li>\n"
                      .format(nate_path(g, n), article("네이트 " + name, n)[0])
                      for g, name in enumerate(NATE_GROUPS) for n in range(1, 31))
    return page(filler(35000) + "<!-- MostHitDataStart -->\n<ul>\n" + entries + "</ul>\n"
                + filler(15000) + "<!-- MostHitDataEnd -->\n")

def nate_article(g, n):
    # nate_news_contents takes what follows the > after "articleTextBox" (from offset
    # 10000) up to the first </div> at least 100 characters on.
    title, body = article("네이트 " + NATE_GROUPS[g], n)
    return page(filler(10000) + "<div id=\"articleTextBox\"><h4>%s</h4>%s</div>\n" % (title, body))

# Every URL the sites answer, with the function that builds its page and its arguments.
ROUTES = {"http://newscomm.nate.com/etc/history/hisMostHit.asp?sec=1": (nate_list,)}
for sid in NAVER_SECTIONS:
    ROUTES["http://news.naver.com/main/list.nhn?mode=LSD&mid=sec&sid1=" + sid] = (naver_list, sid)
    for n in range(1, 21):
        ROUTES[naver_url(sid, n)] = (naver_article, sid, n)
for g in range(len(NATE_GROUPS)):
    for n in range(1, 31):
        ROUTES["http://newscomm.nate.com" + nate_path(g, n)] = (nate_article, g, n)

class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = self.path if "://" in self.path else "http://%s%s" % (self.headers.get("Host"), self.path)
        route = ROUTES.get(url)
        html = route[0](*route[1:]) if route else None
        body = (html or "not found\n").encode("utf-8")
        self.send_response(200 if html else 404)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    do_POST = do_GET

if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
