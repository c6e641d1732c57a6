#!/usr/bin/env python3
"""Stand-in for the social-network API, ads API, upload API and OAuth sign-in, for tests and the
example only. It answers, on 127.0.0.1, each endpoint the component's procedures call, computing
every reply from the request: followed users and direct messages are kept in memory, lists page
with cursors, uploads keep their chunks. Requests come as /<host label>/<path>, e.g.
/api/1.1/friendships/create.json (see CONNECTOR_API_BASE_URL in README.md), also with that path
in an absolute URL when the stand-in is the request's HTTP proxy. An access token named
limited-N gets N replies of 429 before it is served. Usage: api_server.py [port] (default 8765)."""
import json, sys, time, zlib
from datetime import datetime
from http.server import ThreadingHTTPServer, BaseHTTPRequestHandler
from urllib.parse import urlsplit, parse_qs, unquote, urlencode

STATE = {"followed": {}, "uploads": {}, "limited": {}, "calls": {}, "next_media": 1000, "likes": set(),
         "callbacks": {}, "verifiers": {}}


def user(uid=None, screen_name=None):
    uid = uid or str(zlib.crc32(screen_name.encode()) % 100000000)
    screen_name = screen_name or "user" + uid
    return {"id": int(uid), "id_str": uid, "screen_name": screen_name, "name": screen_name.title(),
            "location": "City of " + screen_name, "followers_count": len(screen_name) * 10}


def entities(text):
    words = text.split()
    return {"hashtags": [{"text": w[1:]} for w in words if w[0] == "#"], "user_mentions": [{"screen_name": w[1:]} for w in words if w[0] == "@"], "urls": []}


def tweet(tid, author, text, retweets=0):
    return {"id": tid, "id_str": str(tid), "created_at": time.strftime("%a %b %d %H:%M:%S +0000 %Y", time.gmtime(1767225600 + tid * 60)),
            "full_text": text, "text": text, "lang": "en", "source": "web", "retweet_count": retweets, "retweeted": False,
            "user": user(screen_name=author), "entities": entities(text)}


STATE["tweets"] = {101 + i: tweet(101 + i, *t) for i, t in enumerate([
    ("alice", "Hello #world"), ("bob", "@me have a look", 2), ("me", "My first tweet", 3),
    ("carol", "#world news for @me"), ("alice", "Second from alice", 1), ("me", "Another one from me", 1)])}
STATE["likes"].update((102, 105))


def message(mid, text, recipient, sender="me", media=None):
    """A direct message event: its text and entities, sender and recipient under message_create."""
    data = {"text": text, "entities": entities(text)}
    if media:
        data["attachment"] = {"type": "media", "media": {"id_str": media, "type": "photo", "expanded_url": "https://twitter.com/media/" + media}}
    return {"type": "message_create", "id": mid, "created_timestamp": str(1767225600000 + int(mid) * 60000),
            "message_create": {"target": {"recipient_id": recipient}, "sender_id": user(screen_name=sender)["id_str"], "message_data": data}}


STATE["messages"] = {str(i): message(str(i), "message %d" % i, user(screen_name="me")["id_str"], "user%d" % i) for i in range(1, 8)}


def tweets(items, q):
    """Newest first, between since_id and max_id, at most count; favorited says whether it is liked."""
    items = sorted(items, key=lambda t: -t["id"])
    items = [t for t in items if t["id"] > int(q.get("since_id") or 0) and t["id"] <= int(q.get("max_id") or 1 << 62)]
    return [dict(t, favorited=t["id"] in STATE["likes"], favorite_count=int(t["id"] in STATE["likes"]))
            for t in items[:int(q.get("count") or 20)]]


def twitter_list(lid, owner):
    return {"id": int(lid), "id_str": str(lid), "name": "List %s" % lid, "slug": "list-%s" % lid, "full_name": "@%s/list-%s" % (owner, lid),
            "description": "Members of list %s" % lid, "member_count": 5, "subscriber_count": 4, "mode": "public",
            "created_at": "Thu Jan 01 00:00:00 +0000 2026", "following": False, "uri": "/%s/lists/list-%s" % (owner, lid), "user": user(screen_name=owner)}


def members(lid, kind):
    return [user(screen_name="alice"), user(screen_name="bob")] + [user(str(int(lid) * 10 + i)) for i in range(kind, kind + 3)]


def place(pid, lat, lng, kind):
    return {"id": pid, "name": "Place %s" % pid, "full_name": "Place %s, Land" % pid, "country": "Land", "country_code": "LD",
            "place_type": kind, "centroid": [lng, lat], "url": "https://api.twitter.com/1.1/geo/id/%s.json" % pid}


METRICS = {"ENGAGEMENT": ["impressions", "engagements", "clicks", "retweets", "replies", "likes", "follows"],
           "BILLING": ["billed_engagements", "billed_charge_local_micro"], "VIDEO": ["video_total_views"], "MEDIA": ["media_views"]}


def page(items, cursor, count):
    start = 0 if cursor in (None, "-1", "0") else int(cursor)
    end = start + count
    return items[start:end], (str(end) if end < len(items) else "0")


class Handler(BaseHTTPRequestHandler):
    # Connections stay open between requests, as the client expects of an HTTP/1.1 server.
    protocol_version = "HTTP/1.1"

    def log_message(self, *args):
        pass

    def reply(self, status, body, reason=None):
        data = (body if isinstance(body, str) else json.dumps(body)).encode()
        self.send_response(status, reason)
        if status == 302:
            self.send_header("Location", body)
        self.send_header("Content-Type", "text/plain" if isinstance(body, str) else "application/json")
        reset = int(time.time()) + 3
        self.send_header("x-rate-limit-limit", "15")
        self.send_header("x-rate-limit-remaining", "0" if status == 429 else str(15 - self.server_calls()))
        self.send_header("x-rate-limit-reset", str(reset))
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def server_calls(self):
        return min(STATE["calls"].get(self.token, 0), 14)

    def handle_any(self, method):
        url = urlsplit(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        length = int(self.headers.get("Content-Length") or 0)
        raw = self.rfile.read(length) if length else b""
        ctype = self.headers.get("Content-Type", "")
        if "json" in ctype or raw[:1] == b"{":
            body = json.loads(raw or b"{}")
        elif "multipart" in ctype:
            body = {"_multipart": raw}
        else:
            body = {k: v[0] for k, v in parse_qs(raw.decode(), keep_blank_values=True).items()}
        q.update({k: v for k, v in body.items() if isinstance(v, str)})
        auth = self.headers.get("Authorization", "")
        self.oauth_params = {k.strip(): unquote(v.strip('" ')) for k, _, v in (p.partition("=") for p in auth.replace("OAuth ", "").split(","))}
        self.token = self.oauth_params.get("oauth_token", "")
        if auth.startswith("Bearer "):
            self.token = auth[7:]
        STATE["calls"][self.token] = STATE["calls"].get(self.token, 0) + 1
        if not auth and url.path != "/api/oauth/authorize":
            return self.reply(401, {"errors": [{"code": 215, "message": "Bad Authentication data."}]})
        if self.token.startswith("limited-"):
            left = STATE["limited"].setdefault(self.token, int(self.token.split("-")[1]))
            if left > 0:
                STATE["limited"][self.token] = left - 1
                return self.reply(429, {"errors": [{"code": 88, "message": "Rate limit exceeded"}]}, "Too Many Requests")
        try:
            status, result = self.route(method, url.path, q, body)
        except KeyError as missing:
            status, result = 400, {"errors": [{"code": 38, "message": "%s parameter is missing." % missing}]}
        self.reply(status, result)

    def route(self, method, path, q, body):
        if path == "/api/1.1/friendships/create.json":
            u = user(q.get("user_id"), q.get("screen_name"))
            STATE["followed"][u["id_str"]] = u
            u["following"] = True
            return 200, u
        if path == "/api/1.1/friendships/destroy.json":
            u = STATE["followed"].pop(user(q.get("user_id"), q.get("screen_name"))["id_str"], None)
            return (200, dict(u, following=False)) if u else (404, {"errors": [{"code": 34, "message": "Not followed."}]})
        if path == "/api/1.1/followers/ids.json":
            who = q.get("user_id") or q.get("screen_name") or "me"
            seed = zlib.crc32(who.encode()) % 1000
            ids = [seed * 100 + i for i in range(1, 8)]
            chunk, nxt = page(ids, q.get("cursor"), int(q["count"]))
            return 200, {"ids": chunk, "next_cursor": nxt}
        if path == "/api/1.1/users/lookup.json":
            return 200, [STATE["followed"].get(i) or user(i) for i in q.get("user_id", "").split(",") if i] + \
                [user(screen_name=n) for n in q.get("screen_name", "").split(",") if n]
        if path == "/api/1.1/friends/ids.json":
            who = q.get("user_id") or q.get("screen_name")
            ids = [int(i) for i in STATE["followed"]] if not who else [zlib.crc32(who.encode()) % 1000 * 100 + 50 + i for i in range(1, 5)]
            chunk, nxt = page(ids, q.get("cursor"), int(q["count"]))
            return 200, {"ids": chunk, "next_cursor": nxt}
        if path.startswith("/api/1.1/lists/"):
            return self.lists(path[len("/api/1.1/lists/"):], q)
        if path.startswith("/api/1.1/trends/"):
            return self.trends(path, q)
        if path.startswith("/api/1.1/geo/"):
            lat, lng = float(q.get("lat") or 10), float(q.get("long") or 20)
            base = q.get("query") or q.get("ip") or q.get("contained_within") or "%s,%s" % (lat, lng)
            kind = q.get("granularity") or "neighborhood"
            count = int(q.get("max_results") or 2)
            return 200, {"result": {"places": [place("%08x" % (zlib.crc32((base + str(i)).encode())), lat + i, lng - i, kind) for i in range(count)]}}
        if path.startswith("/api/1.1/statuses/") or path.startswith("/api/1.1/favorites/") or "search" in path:
            return self.statuses(method, path, q)
        if path == "/api/1.1/application/rate_limit_status.json":
            reset = int(time.time()) + 900
            return 200, {"resources": {r: {"/%s/%s" % (r, e): {"limit": 15, "remaining": 15 - self.server_calls(), "reset": reset}
                                           for e in ("show", "lookup")} for r in (q.get("resources") or "statuses").split(",")}}
        if path in ("/stream/1.1/statuses/filter.json", "/stream/1.1/statuses/sample.json"):
            found = [t for t in sorted(STATE["tweets"].values(), key=lambda t: t["id"])
                     if (not q.get("track") or any(w.lower() in t["text"].lower() for w in q["track"].split(",")))
                     and (not q.get("follow") or t["user"]["id_str"] in q["follow"].split(","))]
            return 200, "".join(json.dumps(t) + "\r\n" for t in found)
        if path == "/api/1.1/account/settings.json":
            return 200, {"screen_name": "me" + self.token[:4], "language": "en", "protected": False,
                         "time_zone": {"name": "UTC", "tzinfo_name": "Etc/UTC", "utc_offset": 0},
                         "trend_location": [{"name": "Worldwide", "woeid": 1, "placeType": {"code": 19, "name": "Supername"}}]}
        if path.startswith("/api/1.1/direct_messages/events/"):
            return self.messages(method, path.rsplit("/", 1)[1], q, body)
        if path.startswith("/api/oauth"):
            return self.oauth(path, q, body)
        if path.startswith("/ads-api/3/"):
            return self.ads(method, path[len("/ads-api/3/"):].strip("/").split("/"), q, body)
        if path == "/upload/1.1/media/upload.json":
            return self.upload(q, body)
        return 404, {"errors": [{"code": 34, "message": "Sorry, that page does not exist."}]}

    def statuses(self, method, path, q):
        every = STATE["tweets"].values()
        name = path.rsplit("/", 1)[1]
        if path == "/api/1.1/statuses/update.json" or path.startswith("/api/1.1/statuses/retweet/"):
            tid = max(STATE["tweets"]) + 1
            text = q.get("status")
            if text is None:
                original = STATE["tweets"][int(name.split(".")[0])]
                original["retweet_count"] += 1
                text = "RT @%s: %s" % (original["user"]["screen_name"], original["full_text"])
            STATE["tweets"][tid] = tweet(tid, "me", text)
            if q.get("media_ids"):
                STATE["tweets"][tid]["entities"]["media"] = [{"id_str": m} for m in q["media_ids"].split(",")]
            return 200, tweets([STATE["tweets"][tid]], {})[0]
        if path.startswith("/api/1.1/statuses/destroy/") or path.startswith("/api/1.1/favorites/") and name != "list.json":
            tid = int(q.get("id") or name.split(".")[0])
            if tid not in STATE["tweets"]:
                return 404, {"errors": [{"code": 144, "message": "No status found with that ID."}]}
            STATE["likes"].add(tid) if name == "create.json" else STATE["likes"].discard(tid)
            found = tweets([STATE["tweets"].pop(tid) if "/statuses/" in path else STATE["tweets"][tid]], {})[0]
            return 200, found
        if name == "home_timeline.json":
            return 200, tweets(every, q)
        if name == "mentions_timeline.json":
            return 200, tweets([t for t in every if "@me" in t["full_text"]], q)
        if name == "retweets_of_me.json":
            return 200, tweets([t for t in every if t["user"]["screen_name"] == "me" and t["retweet_count"]], q)
        if name == "user_timeline.json":
            return 200, tweets([t for t in every if q.get("user_id") == t["user"]["id_str"] or q.get("screen_name") == t["user"]["screen_name"]], q)
        if path == "/api/1.1/lists/statuses.json":
            return 200, tweets([t for t in every if t["user"]["screen_name"] in ("alice", "bob")], q)
        if path == "/api/1.1/favorites/list.json":
            return 200, tweets([t for t in every if t["id"] in STATE["likes"]], q)
        if path == "/api/1.1/search/tweets.json":
            return 200, {"statuses": tweets([t for t in every if q["q"].lower() in t["full_text"].lower()], q), "search_metadata": {"query": q["q"]}}
        if path.startswith("/api/1.1/tweets/search/"):
            found = tweets([t for t in every if q["query"].lower() in t["full_text"].lower()], {"count": 1 << 20})
            chunk, nxt = page(found, q.get("next"), int(q["maxResults"]))
            return 200, dict({"results": chunk}, **({"next": nxt} if nxt != "0" else {}))
        if path == "/api/1.1/users/search.json":
            start = (int(q.get("page") or 1) - 1) * int(q["count"])
            found = [user(screen_name="%s%d" % (q["q"], i)) for i in range(1, 6)]
            return 200, found[start:start + int(q["count"])]
        return 404, {"errors": [{"code": 34, "message": "Sorry, that page does not exist."}]}

    def lists(self, name, q):
        owner = q.get("screen_name") or q.get("user_id") or "me"
        if name == "list.json":
            return 200, [twitter_list(zlib.crc32(owner.encode()) % 1000 * 10 + i, owner) for i in (1, 2)]
        if name in ("subscriptions.json", "memberships.json", "ownerships.json"):
            found = [twitter_list(zlib.crc32((owner + name).encode()) % 1000 * 10 + i, owner if name[0] == "o" else "user%d" % i) for i in range(1, 4)]
            chunk, nxt = page(found, q.get("cursor"), int(q.get("count") or 20))
            return 200, {"lists": chunk, "next_cursor": nxt}
        if name in ("members.json", "subscribers.json"):
            lid = q.get("list_id") or str(zlib.crc32((q["slug"] + q.get("owner_screen_name", "")).encode()) % 1000)
            chunk, nxt = page(members(lid, 1 if name[0] == "m" else 4), q.get("cursor"), int(q.get("count") or 20))
            return 200, {"users": chunk, "next_cursor": nxt}
        return self.statuses("GET", "/api/1.1/lists/" + name, q)

    def trends(self, path, q):
        if path.endswith("closest.json"):
            lat, lng = float(q["lat"]), float(q["long"])
            return 200, [{"woeid": int(abs(lat * 1000) + abs(lng)), "name": "Town at %s,%s" % (lat, lng), "country": "Land", "countryCode": "LD"}]
        woeid = q["id"]
        return 200, [{"as_of": "2026-01-01T00:00:00Z", "created_at": "2026-01-01T00:00:00Z", "locations": [{"name": "Place " + woeid, "woeid": int(woeid)}],
                      "trends": [{"name": "#topic%d_%s" % (i, woeid), "url": "http://twitter.com/search?q=topic%d" % i, "promoted_content": None,
                                  "query": "topic%d" % i, "events": None, "tweet_volume": 100 * i} for i in (1, 2, 3)]}]

    def messages(self, method, action, q, body):
        msgs = STATE["messages"]
        if action == "list.json":
            ids = sorted(msgs, key=int, reverse=True)
            chunk, nxt = page(ids, q.get("cursor"), 3)
            return 200, {"events": [msgs[i] for i in chunk], "next_cursor": nxt}
        if action == "new.json":
            create = body["event"]["message_create"]
            mid = str(max(map(int, msgs), default=0) + 1)
            media = create["message_data"].get("attachment", {}).get("media", {}).get("id")
            msgs[mid] = message(mid, create["message_data"]["text"], create["target"]["recipient_id"], media=media)
            return 200, {"event": msgs[mid]}
        if q["id"] not in msgs:
            return 404, {"errors": [{"code": 34, "message": "No message with id %s." % q["id"]}]}
        if action == "destroy.json" and method == "DELETE":
            msgs.pop(q["id"])
            return 204, ""
        return 200, {"event": msgs[q["id"]]}

    def oauth(self, path, q, body):
        if path == "/api/oauth2/token":
            return 200, {"token_type": "bearer", "access_token": "app%2B" + q["grant_type"]}
        if path == "/api/oauth/request_token":
            token = "req-%d" % (len(STATE["callbacks"]) + 100)
            STATE["callbacks"][token] = self.oauth_params.get("oauth_callback", "oob")
            return 200, "oauth_token=%s&oauth_token_secret=reqsecret&oauth_callback_confirmed=true" % token
        if path == "/api/oauth/authorize":
            # The user signs in and allows the app (or cancels); the page redirects to the callback.
            token = q["oauth_token"]
            STATE["verifiers"][token] = "verified-%d" % len(STATE["verifiers"])
            answer = {"denied": token} if "cancel" in q else {"oauth_token": token, "oauth_verifier": STATE["verifiers"][token]}
            return 302, STATE["callbacks"][token] + "?" + urlencode(answer)
        if path == "/api/oauth/access_token":
            if STATE["verifiers"].get(self.token, self.oauth_params.get("oauth_verifier")) != self.oauth_params.get("oauth_verifier"):
                return 401, {"errors": [{"code": 89, "message": "Invalid request token or verifier."}]}
            user_name = q.get("x_auth_username") or self.token
            return 200, "oauth_token=access-%s&oauth_token_secret=secret-%s" % (user_name, user_name)
        return 404, "unknown"

    def ads(self, method, parts, q, body):
        if parts == ["accounts"]:
            return 200, {"data": [{"id": "acc-" + self.token[:6], "name": "Account of " + self.token, "timezone": "Etc/UTC"}]}
        if parts[0] == "accounts" and len(parts) == 3:
            kind = parts[2]
            items = [{"id": "%s-%s-%d" % (parts[1], kind, i), "name": "%s %d" % (kind, i)} for i in range(1, 5)]
            chunk, nxt = page(items, q.get("cursor"), 2)
            return 200, {"data": chunk, "next_cursor": nxt}
        if parts[0] == "accounts" and parts[2:] == ["audience_intelligence", "conversations"]:
            return 200, {"data": [{"targeting_type": t["targeting_type"], "localized_targeting_value": t["targeting_value"],
                                   "conversation_type": body["conversation_type"]} for t in body.get("targeting_inputs", [])] +
                         [{"targeting_type": "TOTAL", "conversation_type": body["conversation_type"]}], "next_cursor": "0"}
        if parts[0] == "accounts" and parts[2:] == ["audience_intelligence", "demographics"]:
            data = {t["targeting_type"].lower(): {"match_rate": "0.5", "source": body["audience_definition"],
                    "results": [{"name": t["targeting_value"] + "-" + str(i), "value": str(i), "percentage": str(i * 10)} for i in (1, 2)]}
                    for t in body.get("targeting_inputs", [])}
            return 200, {"data": data}
        if parts[0] == "insights" and parts[3:] == ["available_audiences"]:
            return 200, {"data": [{"audience_type": "ORGANIC", "account": parts[2]}, {"audience_type": "DEVICES", "account": parts[2]}]}
        if parts[0] == "insights":
            return 200, {"data": {"interests": {"results": [{"name": q["audience_type"] + " fans", "percentage": "0.7", "value": "70"},
                                                            {"name": "News", "percentage": "0.3", "value": "30"}]}}}
        if parts[0] == "stats":
            # One value per DAY or HOUR of the window (one for TOTAL) of each metric of the groups asked.
            if len(q["entity_ids"].split(",")) > 20:
                return 400, {"errors": [{"code": "INVALID_PARAMETER", "message": "At most 20 entity_ids may be given."}]}
            span = datetime.fromisoformat(q["end_time"]) - datetime.fromisoformat(q["start_time"])
            count = 1 if q["granularity"] == "TOTAL" else -(-int(span.total_seconds()) // (86400 if q["granularity"] == "DAY" else 3600))
            names = [m for g in q["metric_groups"].split(",") for m in METRICS.get(g, [])]
            return 200, {"request": {"params": {k: q.get(k) for k in ("start_time", "end_time", "entity", "placement")}},
                         "data": [{"id": e, "id_data": {"metrics": {m: [len(e) * (k + 1) + i for i in range(count)] for k, m in enumerate(names)}}}
                                  for e in q["entity_ids"].split(",")]}
        return 404, {"errors": [{"code": 34, "message": "Unknown ads path."}]}

    def upload(self, q, body):
        if "_multipart" in body:
            raw = body["_multipart"]
            if b'name="command"' in raw:
                media = raw.split(b'name="media_id"\r\n\r\n')[1].split(b"\r\n")[0].decode()
                STATE["uploads"][media] += raw.split(b"application/octet-stream\r\n\r\n")[1].rsplit(b"\r\n--", 1)[0]
                return 200, {}
            STATE["next_media"] += 1
            size = len(raw.split(b"application/octet-stream\r\n\r\n")[1].rsplit(b"\r\n--", 1)[0])
            return 200, {"media_id_string": "%d" % STATE["next_media"], "size": size}
        if q["command"] == "INIT":
            STATE["next_media"] += 1
            media = "%d" % STATE["next_media"]
            STATE["uploads"][media] = b""
            return 200, {"media_id_string": media, "total_bytes": q["total_bytes"]}
        if q["command"] == "FINALIZE":
            return 200, {"media_id_string": q["media_id"], "size": len(STATE["uploads"][q["media_id"]])}
        return 400, {"errors": [{"code": 38, "message": "Unknown command."}]}

    def do_GET(self):
        self.handle_any("GET")

    def do_POST(self):
        self.handle_any("POST")

    def do_DELETE(self):
        self.handle_any("DELETE")


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8765), Handler)
    print("listening on", server.server_address, flush=True)
    server.serve_forever()
