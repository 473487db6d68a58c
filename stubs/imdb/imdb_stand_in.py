#!/usr/bin/env python3
"""Stand-in for the IMDB web site (www.imdb.com), for running and testing Movie Information Downloader here.

www.imdb.com cannot be reached from these machines, and its pages no longer have the layout that
src/BradaVik/IMDB/IMDBInfoProvider.cs parses. This small server answers the program's requests instead: it is used as an
HTTP proxy (request lines such as `GET http://www.imdb.com/find?s=tt&q=matrix HTTP/1.1`), bound to 127.0.0.1 only,
and renders every page from the titles in titles.xml beside it, in the HTML structure that the parser walks.

Usage: python3 imdb_stand_in.py PORT   then start the program with http_proxy=http://127.0.0.1:PORT
"""
import html
import os
import re
import struct
import sys
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit
from xml.etree import ElementTree

DATA_FILE = os.path.join(os.path.dirname(os.path.abspath(__file__)), "titles.xml")
AWARD_EVENTS = ("Academy Awards", "Golden Globes", "Cannes Film Festival", "Fajr Film Festival")
MONTHS = ("January", "February", "March", "April", "May", "June", "July", "August", "September", "October",
          "November", "December")


def load_titles():
    return {media.findtext("ID"): media for media in ElementTree.parse(DATA_FILE).getroot().findall("Media")}


def e(text):
    return html.escape(text or "", quote=True)


def items(media, category):
    node = media.find(category)
    return [] if node is None else list(node)


def minutes(duration):
    return int(re.match(r"\d+", duration.text).group(0))


def iso_date(date):
    day, month, year = date.split(" ")
    return "%s-%02d-%02d" % (year, MONTHS.index(month) + 1, int(day))


def page(body):
    return "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>IMDb</title></head>\n<body>\n%s\n</body></html>\n" % body


def main_part(content_id, content):
    return page("<div id=\"wrapper\"><div id=\"main\"><div id=\"%s\">\n%s\n</div></div></div>" % (content_id, content))


def name_spans(names):
    return " ".join("<a href=\"/name/\"><span itemprop=\"name\">%s</span></a>" % e(n.text) for n in names)


def title_page(media, tid):
    title, year, media_type = media.findtext("Title"), media.findtext("Year"), media.findtext("MediaType") or ""
    dates, durations, genres = items(media, "ReleaseDates"), items(media, "Durations"), items(media, "Genres")
    first_date = dates[0].text if dates else ""
    infobar = e(media_type) + "\n"
    infobar += "<meta itemprop=\"contentRating\" content=\"%s\">\n" % e(media.findtext("ContentRating"))
    if durations:
        infobar += "<time itemprop=\"duration\" datetime=\"PT%dM\">%d min</time> -\n" % (minutes(durations[0]), minutes(durations[0]))
    infobar += " | ".join("<a href=\"/genre/%s\"><span itemprop=\"genre\">%s</span></a>" % (e(g.text), e(g.text)) for g in genres)
    if dates:
        infobar += ("\n<span class=\"nobr\"><a href=\"/title/%s/releaseinfo?ref_=tt_ov_inf\" title=\"See all release dates\">%s"
                    "<meta itemprop=\"datePublished\" content=\"%s\"></a></span>") % (tid, e(first_date), iso_date(first_date))
    top = """<div id="main_top">
<table id="title-overview-widget-layout"><tr>
<td id="img_primary"><div class="image"><a href="/media/"><img src="%s" alt="Poster"></a></div></td>
<td id="overview-top">
<h1 class="header"><span itemprop="name">%s</span> <span class="nobr">(%s)</span></h1>
<div class="infobar">%s</div>
<div class="star-box giga-star"><div class="titlePageSprite"><span itemprop="ratingValue">%s</span></div></div>
<div itemprop="director"><h4>Director:</h4> %s</div>
<div itemprop="creator"><h4>Writers:</h4> %s</div>
<div itemprop="actors"><h4>Stars:</h4> %s <span class="see-more"><a href="fullcredits?ref_=tt_ov_st_sm">See full cast and crew</a></span></div>
</td></tr></table>
</div>""" % (e(media.findtext("Posters/URL")), e(title), e(year), infobar, e(media.findtext("Rating")),
             name_spans(items(media, "Directors")), name_spans(items(media, "Writers")), name_spans(items(media, "Cast")[:3]))
    awards = ""
    if items(media, "Awards"):
        awards = "<div id=\"titleAwardsRanks\"><span class=\"see-more\"><a href=\"awards?ref_=tt_awd\">See more awards</a></span></div>"
    cast = "".join("<tr class=\"%s\"><td itemprop=\"actor\">%s</td><td class=\"ellipsis\">...</td><td class=\"character\">%s</td></tr>"
                   % ("odd" if i % 2 == 0 else "even", e(a.text), e(a.get("Character"))) for i, a in enumerate(items(media, "Cast")))
    keywords = " | ".join("<span itemprop=\"keywords\">%s</span>" % e(k.text) for k in items(media, "PlotKeywords"))
    story_genres = " | ".join("<a href=\"/genre/%s\">%s</a>" % (e(g.text), e(g.text)) for g in genres)
    details = [("Country:", " ".join("<a itemprop=\"url\" href=\"/country/\">%s</a>" % e(c.text) for c in items(media, "Countries"))),
               ("Language:", " ".join("<a itemprop=\"url\" href=\"/language/\">%s</a>" % e(c.text) for c in items(media, "Languages"))),
               ("Release Date:", " %s (%s) <span class=\"see-more\"><a href=\"http://www.imdb.com/title/%s/releaseinfo\">See more</a></span>"
                % (e(first_date), e(dates[0].get("Country") if dates else ""), tid)),
               ("Also Known As:", " %s <span class=\"see-more\"><a href=\"releaseinfo#akas\">See more</a></span>"
                % e(items(media, "AKA")[0].text if items(media, "AKA") else title)),
               ("Production Co:", ", ".join("<span itemprop=\"creator\"><a href=\"/company/\"><span itemprop=\"name\">%s</span></a></span>" % e(c.text)
                                            for c in items(media, "Companies"))
                + " <span class=\"see-more\"><a href=\"/title/%s/companycredits?ref_=tt_dt_co\">See more</a></span>" % tid),
               ("Runtime:", "".join("<time itemprop=\"duration\" datetime=\"PT%dM\">%d min</time> %s" % (minutes(d), minutes(d), e(d.get("Description")))
                                       for d in durations)),
               ("Color:", " ".join("<a itemprop=\"url\" href=\"/color/\">%s</a>" % e(c.text) for c in items(media, "Colors")))]
    bottom = """<div id="main_bottom">
%s
<div id="titleCast"><table class="cast_list">%s</table>
<div class="see-more"><a href="fullcredits?ref_=tt_cl_sm">See full cast</a></div></div>
<div id="titleStoryLine">
<div itemprop="keywords"><h4>Plot Keywords:</h4> %s <nobr><a href="keywords?ref_=tt_stry_kw">See All</a></nobr></div>
<div itemprop="genre"><h4>Genres:</h4> %s</div>
<div class="txt-block"><h4>Motion Picture Rating</h4> <span itemprop="contentRating">Rated %s for its content</span> <span class="see-more"><a href="parentalguide">See all certifications</a></span></div>
</div>
<div id="titleDetails">
%s
</div>
</div>""" % (awards, cast, keywords, story_genres, e(media.findtext("ContentRating")),
             "\n".join("<div class=\"txt-block\"><h4 class=\"inline\">%s</h4> %s</div>" % (label, content) for label, content in details))
    return page("<div id=\"wrapper\">\n%s\n%s\n</div>" % (top, bottom))


def awards_page(media):
    content = ""
    for event in AWARD_EVENTS:
        awards = [a for a in items(media, "Awards") if a.get("Event", "").startswith(event)]
        if awards:
            rows = "".join("<tr><td class=\"title_award_outcome\"><b>%s</b><br/><span class=\"award_category\">%s</span></td>"
                           "<td class=\"award_description\">%s<br/></td></tr>" % (e(a.get("Outcome")), e(a.get("Name")), e(a.text))
                           for a in awards)
            content += "<h3>%s <a class=\"event_year\" href=\"/event/\">%s</a></h3>\n<table class=\"awards\">%s</table>\n" % (
                e(awards[0].get("Event")), e(awards[0].get("Year")), rows)
    return page("<div id=\"main\"><div class=\"article listo\">\n<h1>Awards</h1>\n%s</div></div>" % content)


def credits_table(people, table_class):
    rows = ""
    for i, person in enumerate(people):
        if table_class == "cast_list":
            rows += "<tr class=\"%s\"><td itemprop=\"actor\">%s</td><td class=\"character\">%s</td></tr>" % (
                "odd" if i % 2 == 0 else "even", e(person.text), e(person.get("Character")))
        else:
            credit = "<td class=\"credit\">%s</td>" % e(person.get("Credit")) if person.get("Credit") else ""
            rows += "<tr><td class=\"name\">%s</td><td>...</td>%s</tr>" % (e(person.text), credit)
    return "<table class=\"%s\">%s</table>" % (table_class, rows)


def fullcredits_page(media):
    content = ""
    for heading, category in (("Directed by", "Directors"), ("Writing Credits", "Writers"), ("Cast", "Cast"),
                              ("Produced by", "Producers"), ("Music by", "Music")):
        if items(media, category):
            if category == "Cast":
                content += "<h4 id=\"cast\" class=\"dataHeaderWithBorder\">Cast</h4>\n%s\n" % credits_table(items(media, category), "cast_list")
            else:
                content += "<h4 class=\"dataHeaderWithBorder\">%s</h4>\n%s\n" % (heading, credits_table(items(media, category), "simpleTable simpleCreditsTable"))
    return main_part("fullcredits_content", content)


def companycredits_page(media):
    rows = "".join("<li><a href=\"/company/\">%s</a> %s</li>" % (e(c.text), e(c.get("Description"))) for c in items(media, "Companies"))
    return main_part("company_credits_content", "<h4 class=\"dataHeaderWithBorder\">Production Companies</h4>\n<ul class=\"simpleList\">%s</ul>" % rows)


def releaseinfo_page(media):
    dates = "".join("<tr class=\"%s\"><td>%s</td><td class=\"release_date\">%s</td>%s</tr>" % (
        "odd" if i % 2 == 0 else "even", e(d.get("Country")), e(d.text),
        "<td>%s</td>" % e(d.get("Description")) if d.get("Description") is not None else "") for i, d in enumerate(items(media, "ReleaseDates")))
    akas = "".join("<tr class=\"%s\"><td>%s</td><td>%s</td></tr>" % ("odd" if i % 2 == 0 else "even", e(t.get("Description")), e(t.text))
                   for i, t in enumerate(items(media, "AKA")))
    return main_part("releaseinfo_content", "<table id=\"release_dates\">%s</table>\n<table id=\"akas\">%s</table>" % (dates, akas))


def keywords_page(media):
    cells = "".join("<td class=\"soda sodavote\"><div class=\"sodatext\">%s</div><div class=\"did-you-know-actions\">"
                    "<div class=\"interesting-count-text\">%s</div></div></td>" % (
                        e(k.text), "1 of 1 found this relevant" if k.get("Favorite") == "Yes" else "Is this relevant?")
                    for k in items(media, "PlotKeywords"))
    return main_part("keywords_content", "<table class=\"dataTable evenWidthTable2Col\"><tr>%s</tr></table>" % cells)


def parentalguide_page(media):
    return page(("<div id=\"pagecontent\"><div id=\"tn15\"><div id=\"tn15main\"><div id=\"tn15content\">\n"
                 "<div class=\"info\"><h5>MPAA</h5><div class=\"info-content\">Rated %s for its content</div></div>\n"
                 "</div></div></div></div>") % e(media.findtext("ContentRating")))


def search_page(titles, query):
    words = query.lower().split()
    found = [(tid, media) for tid, media in titles.items() if all(word in media.findtext("Title").lower() for word in words)]
    rows = ""
    for number, (tid, media) in enumerate(found, 1):
        media_type = media.findtext("MediaType")
        rows += ("<tr class=\"findResult %s\"><td class=\"primary_photo\"><a href=\"/title/%s/?ref_=fn_tt_tt_%d\"><img src=\"%s\"></a></td>"
                 "<td class=\"result_text\"> <a href=\"/title/%s/?ref_=fn_tt_tt_%d\">%s</a> (%s)%s </td></tr>") % (
            "odd" if number % 2 else "even", tid, number, e(media.findtext("Posters/URL")), tid, number,
            e(media.findtext("Title")), e(media.findtext("Year")), " (%s)" % e(media_type) if media_type else "")
    return page("<div id=\"main\"><h1 class=\"findHeader\">Results for \"%s\"</h1>\n<table class=\"findList\">%s</table></div>" % (e(query), rows))


def blank_png(width, height):
    raw = b"".join(b"\0" + b"\xff\xff\xff" * width for _ in range(height))

    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data) & 0xffffffff)
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(raw)) + chunk(b"IEND", b""))


SUB_PAGES = {"awards": awards_page, "fullcredits": fullcredits_page, "companycredits": companycredits_page,
             "releaseinfo": releaseinfo_page, "keywords": keywords_page, "parentalguide": parentalguide_page}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        titles = load_titles()
        parts = [p for p in url.path.split("/") if p]
        body, kind = None, "text/html; charset=utf-8"
        if parts == ["find"]:
            body = search_page(titles, parse_qs(url.query).get("q", [""])[0])
        elif len(parts) in (2, 3) and parts[0] == "title" and parts[1] in titles:
            if len(parts) == 2:
                body = title_page(titles[parts[1]], parts[1])
            elif parts[2] in SUB_PAGES:
                body = SUB_PAGES[parts[2]](titles[parts[1]])
        elif len(parts) == 2 and parts[0] == "images" and parts[1].endswith(".png"):
            body, kind = blank_png(67, 98), "image/png"
        if body is None:
            self.send_error(404)
            return
        data = body.encode("utf-8") if isinstance(body, str) else body
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        sys.stderr.write("imdb stand-in: %s\n" % (format % args))


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print("IMDB stand-in listening on 127.0.0.1:%d" % server.server_address[1], flush=True)
    server.serve_forever()
