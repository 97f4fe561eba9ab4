/*
 * Stand-in for the photo-sharing site that Social's Instagram class drives. It listens on
 * http://127.0.0.1:PORT/ only, loads its state from a small JSON file (site.json beside it:
 * accounts, posts with tags, likes and comments, and follows; a later post in the file is a newer
 * one), computes each answer from that state and the request, and changes the state on likes,
 * follows, unfollows and comments. Nothing is written back to the file.
 * Run: dotnet run --project stubs/InstagramSite -- PORT [data file]
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace InstagramSite
{
    public sealed class Site : IDisposable
    {
        private class Account
        {
            public string username, password, id, full_name, profile_pic_url;
            public bool checkpoint;
        }

        private class Comment
        {
            public string id, from, text;
        }

        private class Post
        {
            public string id, shortcode, owner;
            public bool is_video;
            public List<string> tags = new List<string>();
            public List<string> likes = new List<string>();
            public List<Comment> comments = new List<Comment>();
        }

        private class Follow
        {
            public string from, to;
        }

        private class State
        {
            public List<Account> accounts = new List<Account>();
            public List<Post> posts = new List<Post>();
            public List<Follow> follows = new List<Follow>();
        }

        private const string TagQuery = "17875800862117404";
        private const string FollowersQuery = "17851374694183129";
        private const string FollowingQuery = "17874545323001329";
        private const string TimelineQuery = "17888483320059182";

        private readonly HttpListener listener = new HttpListener();
        private readonly State state;
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        private readonly Dictionary<string, int> wrongPasswords = new Dictionary<string, int>();

        public Site(int port, string dataFile)
        {
            state = JsonConvert.DeserializeObject<State>(File.ReadAllText(dataFile));
            Url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The site's address, ending in "/".</summary>
        public string Url { get; }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(context.Request, context.Response); }
                catch (Exception e) { Answer(context.Response, 500, "text/plain", e.Message); }
                finally { context.Response.Close(); }
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            string csrf = request.Cookies["csrftoken"]?.Value;
            string session = request.Cookies["sessionid"]?.Value;
            Account me = session != null && sessions.TryGetValue(session, out string myId) ? ById(myId) : null;
            string[] path = request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries)
                .Select(Uri.UnescapeDataString).ToArray();

            if (request.HttpMethod == "GET")
            {
                if (csrf == null)
                    response.AppendHeader("Set-Cookie", $"csrftoken={NewToken()}; Path=/");
                Get(path, request.QueryString, me, response);
                return;
            }
            if (request.HttpMethod != "POST")
            {
                Answer(response, 405, "text/plain", "GET or POST");
                return;
            }
            NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
            if (csrf == null || request.Headers["X-CSRFToken"] != csrf)
                Answer(response, 403, "text/plain", "CSRF token missing or incorrect.");
            else if (Is(path, "accounts", "login", "ajax"))
                Login(form["username"], form["password"], response);
            else if (me == null)
                Answer(response, 403, "text/plain", "Login required.");
            else
                PostAction(path, form, me, response);
        }

        private void Get(string[] path, NameValueCollection query, Account me, HttpListenerResponse response)
        {
            if (path.Length == 0)
            {
                string viewer = me == null ? "null" :
                    $"{{\"username\":\"{me.username}\",\"profile_pic_url\":\"{me.profile_pic_url}\",\"id\":\"{me.id}\"}}";
                Html(response, 200, $"<html><head><title>Site</title></head><body><script>window._sharedData = {{\"config\":{{\"viewer\":{viewer}}}}};</script></body></html>");
            }
            else if (Is(path, "explore", "tags", "*") && query["__a"] == "1")
                Json(response, new JObject { ["graphql"] = new JObject { ["hashtag"] = TagMedia(path[2], 0, 9) } });
            else if (Is(path, "graphql", "query"))
                GraphQuery(query["query_id"], JObject.Parse(query["variables"] ?? "{}"), response);
            else if (Is(path, "web", "friendships", "*", "follow"))
            {
                Account user = ById(path[2]);
                if (user == null)
                    Html(response, 404, "<html><body>Page not found</body></html>");
                else
                {
                    response.RedirectLocation = $"{Url}{user.username}/";
                    Html(response, 302, "");
                }
            }
            else if (Is(path, "p", "*"))
            {
                Post post = state.posts.Find(p => p.shortcode == path[1]);
                Account owner = post == null ? null : ById(post.owner);
                if (owner == null)
                    Html(response, 404, "<html><body>Page not found</body></html>");
                else
                    Html(response, 200, $"<html><head><title>{WebUtility.HtmlEncode(owner.full_name)} (@{owner.username})</title></head><body></body></html>");
            }
            else if (path.Length == 1 && state.accounts.Find(a => a.username == path[0]) is Account user)
            {
                string fullName = JsonConvert.ToString(user.full_name, '"', StringEscapeHandling.EscapeNonAscii);
                Html(response, 200, $"<html><head><title>@{user.username}</title></head><body><script>window._sharedData = {{\"entry_data\":{{\"ProfilePage\":[{{\"logging_page_id\":\"profilePage_{user.id}\",\"graphql\":{{\"user\":{{\"full_name\":{fullName},\"username\":\"{user.username}\"}}}}}}]}}}};</script></body></html>");
            }
            else
                Html(response, 404, "<html><body>Page not found</body></html>");
        }

        private void GraphQuery(string queryId, JObject variables, HttpListenerResponse response)
        {
            int first = (int?)variables["first"] ?? 12;
            int.TryParse((string)variables["after"], out int after);
            string id = (string)variables["id"];
            JObject data;
            if (queryId == TagQuery)
                data = new JObject { ["hashtag"] = TagMedia((string)variables["tag_name"], after, first) };
            else if (queryId == FollowersQuery)
                data = User("edge_followed_by", Page(state.follows.Where(f => f.to == id).Select(f => ById(f.from)).ToList(), after, first, UserNode));
            else if (queryId == FollowingQuery)
                data = User("edge_follow", Page(state.follows.Where(f => f.from == id).Select(f => ById(f.to)).ToList(), after, first, UserNode));
            else if (queryId == TimelineQuery)
                data = User("edge_owner_to_timeline_media", Page(Newest(p => p.owner == id), after, first,
                    p => new JObject { ["id"] = p.id, ["shortcode"] = p.shortcode }));
            else
            {
                Answer(response, 400, "application/json", "{\"message\": \"unknown query\", \"status\": \"fail\"}");
                return;
            }
            Json(response, new JObject { ["data"] = data, ["status"] = "ok" });
        }

        private void Login(string username, string password, HttpListenerResponse response)
        {
            Account account = state.accounts.Find(a => a.username == username);
            wrongPasswords.TryGetValue(username ?? "", out int wrong);
            if (wrong >= 5)
                Answer(response, 400, "application/json", "{\"message\": \"Please wait a few minutes before you try again.\", \"status\": \"fail\"}");
            else if (account == null || account.password != password)
            {
                wrongPasswords[username ?? ""] = wrong + 1;
                Answer(response, 200, "application/json", $"{{\"authenticated\": false, \"user\": {(account != null ? "true" : "false")}, \"status\": \"ok\"}}");
            }
            else
            {
                wrongPasswords.Remove(username);
                if (account.checkpoint)
                {
                    Answer(response, 400, "application/json", $"{{\"message\": \"checkpoint_required\", \"checkpoint_url\": \"/challenge/{account.id}/\", \"status\": \"fail\"}}");
                    return;
                }
                string session = NewToken();
                sessions[session] = account.id;
                response.AppendHeader("Set-Cookie", $"sessionid={session}; Path=/; HttpOnly");
                Answer(response, 200, "application/json", "{\"authenticated\": true, \"user\": true, \"status\": \"ok\"}");
            }
        }

        private void PostAction(string[] path, NameValueCollection form, Account me, HttpListenerResponse response)
        {
            string fail = "{\"status\": \"fail\"}";
            if (Is(path, "web", "likes", "*", "like"))
            {
                Post post = state.posts.Find(p => p.id == path[2]);
                if (post != null && !post.likes.Contains(me.id)) post.likes.Add(me.id);
                Answer(response, 200, "application/json", post == null ? fail : "{\"status\": \"ok\"}");
            }
            else if (Is(path, "web", "friendships", "*", "follow"))
            {
                Account user = ById(path[2]);
                if (user != null && !state.follows.Any(f => f.from == me.id && f.to == user.id))
                    state.follows.Add(new Follow { from = me.id, to = user.id });
                Answer(response, 200, "application/json", user == null ? fail : "{\"result\": \"following\", \"status\": \"ok\"}");
            }
            else if (Is(path, "web", "friendships", "*", "unfollow"))
            {
                state.follows.RemoveAll(f => f.from == me.id && f.to == path[2]);
                Answer(response, 200, "application/json", "{\"status\": \"ok\"}");
            }
            else if (Is(path, "web", "comments", "*", "add"))
            {
                Post post = state.posts.Find(p => p.id == path[2]);
                if (post == null)
                {
                    Answer(response, 200, "application/json", fail);
                    return;
                }
                var comment = new Comment { id = (state.posts.SelectMany(p => p.comments).Select(c => int.Parse(c.id)).DefaultIfEmpty().Max() + 1).ToString(), from = me.id, text = form["comment_text"] };
                post.comments.Add(comment);
                Json(response, new JObject { ["id"] = comment.id, ["text"] = comment.text, ["from"] = new JObject { ["id"] = me.id, ["username"] = me.username }, ["status"] = "ok" });
            }
            else
                Answer(response, 404, "text/plain", "Not found");
        }

        private JObject TagMedia(string tag, int after, int first)
        {
            return new JObject
            {
                ["name"] = tag,
                ["edge_hashtag_to_media"] = Page(Newest(p => p.tags.Contains(tag)), after, first, p => new JObject
                {
                    ["id"] = p.id,
                    ["shortcode"] = p.shortcode,
                    ["is_video"] = p.is_video,
                    ["edge_liked_by"] = new JObject { ["count"] = p.likes.Count },
                    ["edge_media_to_comment"] = new JObject { ["count"] = p.comments.Count },
                    ["owner"] = new JObject { ["id"] = p.owner }
                })
            };
        }

        private List<Post> Newest(Func<Post, bool> filter)
        {
            return state.posts.Where(filter).Reverse().ToList();
        }

        /// <summary>A page of items from the offset after; end_cursor is the offset after the page.</summary>
        private static JObject Page<T>(List<T> items, int after, int first, Func<T, JObject> node)
        {
            List<T> page = items.Skip(after).Take(first).ToList();
            int end = after + page.Count;
            return new JObject
            {
                ["count"] = items.Count,
                ["page_info"] = new JObject { ["has_next_page"] = end < items.Count, ["end_cursor"] = end.ToString() },
                ["edges"] = new JArray(page.Select(item => new JObject { ["node"] = node(item) }))
            };
        }

        private static JObject UserNode(Account account)
        {
            return new JObject { ["id"] = account.id, ["username"] = account.username, ["full_name"] = account.full_name };
        }

        private static JObject User(string edge, JObject page)
        {
            return new JObject { ["user"] = new JObject { [edge] = page } };
        }

        private Account ById(string id)
        {
            return state.accounts.Find(a => a.id == id);
        }

        /// <summary>The path has the expected segments; "*" stands for any one segment.</summary>
        private static bool Is(string[] path, params string[] expected)
        {
            return path.Length == expected.Length && path.Zip(expected).All(p => p.Second == "*" || p.First == p.Second);
        }

        private static string NewToken()
        {
            return Guid.NewGuid().ToString("N");
        }

        private static void Json(HttpListenerResponse response, JObject body)
        {
            Answer(response, 200, "application/json", body.ToString(Formatting.None));
        }

        private static void Html(HttpListenerResponse response, int status, string body)
        {
            Answer(response, status, "text/html; charset=utf-8", body);
        }

        private static void Answer(HttpListenerResponse response, int status, string contentType, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        public static void Main(string[] args)
        {
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "site.json");
            using (var site = new Site(int.Parse(args[0]), dataFile))
            {
                Console.WriteLine($"Site on {site.Url}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
