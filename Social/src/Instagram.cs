/*
 * Drives a logged-in web session on the photo-sharing site with xNet, keeping the CSRF cookie
 * value in a field that every GET refreshes and every POST sends back as a header. Authorization
 * either reuses saved cookies or posts the login form, and GetInfo then reads the account's name,
 * id and photo. The search methods page through hashtag or follower results with a cursor kept in
 * the setting object, so a later call resumes where the previous one stopped. The parsers filter
 * each JSON node and pass it to a caller callback whose return value steers paging, while
 * ResponseInspectorInst turns challenge redirects and checkpoint bodies into exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using xNet;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;

namespace Social
{
    public class Instagram : SocialUser
    {
        /// <summary>
        /// Copied from the "csrftoken" cookie after every GET in BaseRequestGetResponse and sent by
        /// every POST, so at least one GET must come before any POST; Authorization does this by
        /// loading the home page before posting the login form.
        /// </summary>
        private string csrftoken;

        /// <summary>
        /// Адрес сайта без завершающей "/", из него строятся все адреса запросов.
        /// </summary>
        public static string Host { get; set; } = "https://www.instagram.com";

         public string Username { get; private set; }

        /// <summary>
        /// With saved cookies the password is never sent: GetInfo checks the session, and if it is
        /// stale GetInfo clears the cookies and calls back here, which then takes the login path
        /// below. After the login path no session is an error, not another login.
        /// </summary>
        protected override async Task Authorization()
        {
            // The inspector is created only once, so repeated calls through GetInfo keep the same
            // instance.
            // The same instance also inspects bodies, so a checkpoint body raises BanException
            // before the code 39 check below.
            if (ResponseInspector == null)
            {
                var inspector = new ResponseInspectorInst(this);
                ResponseInspector = inspector;
                BodyInspector = inspector;
            }
            if (LoadCookies())
            {
                await GetInfo();
                return;
            }
            // This GET is what sets the csrftoken cookie and field that the login POST below must
            // send as a header.
            await BaseGetRequest(Host + "/");
            await Task.Delay(2000);
            string body = $"username={WebUtility.UrlEncode(UserCreateData.Login)}&password={WebUtility.UrlEncode(UserCreateData.Password)}";
            // ignoreError is true so that error responses still come back as text and can be
            // checked for the markers below; redirects are off so the JSON answer itself is read.
            string tx = await BasePostRequest(Host + "/accounts/login/ajax/", Encoding.UTF8.GetBytes(body), Host + "/", false, true);
            // Error codes used here: 7 for a rejected password, 39 for a checkpoint (carrying this
            // user and the full checkpoint address), 0 for too many attempts; the text checks
            // depend on the exact spacing of the response.
            if (tx.Contains("authenticated\": false")) throw new SocialException("Не верный пароль.", 7);
            if (tx.Contains("checkpoint_required"))
            {
                // The checkpoint address in the response is site-relative, so the host is put in
                // front of it.
                string urlCheck = Host + tx.FindValue("checkpoint_url\": \"", "\"");
                throw new SocialException("Требует подтверждения.", 39, this, urlCheck);
            }
            if (tx.Contains("Please wait a few minutes before you try again")) throw new SocialException("Превышено число попыток авторизации, подождите несколько минут.", 0);
            await GetInfo(false);

        }

        /// <summary>
        /// The session counts as logged in only if the home page contains the "username":" key;
        /// without it the saved cookies are dropped and Authorization starts over, while right
        /// after a password login (fromCookies false) it fails with code 0.
        /// </summary>
        private async Task GetInfo(bool fromCookies = true)
        {
            string tx = await BaseGetRequest(Host + "/", null, false);
            string keyName = "\"username\":\"";
            if (!tx.Contains(keyName))
            {
                if (!fromCookies) throw new SocialException("Не удалось авторизоваться.", 0);
                ClearCookies();
                await Authorization();
                return;
            }
            // Each value is taken from the text following its key in the home page, and UrlPage
            // built from the name is then fetched for the full name.
            Username = tx.FindValue(keyName);
            PhotoUrl = tx.FindValue("profile_pic_url\":\"", "\"");
            UrlPage = $"{Host}/{Username}/";
            Id = tx.FindValue("id\":\"");
            await Task.Delay(1000);
            string tx_inf = await BaseGetRequest(UrlPage);
            string fullName = tx_inf.FindValue("\"full_name\":\"");
            // The full name is JSON-escaped in the page, so escape sequences are turned back into
            // characters before splitting on spaces; "A B C" gives FirstName "A" and LastName "B",
            // a single word leaves LastName unchanged.
            string[] names = Regex.Unescape(fullName).Split(' ');

            FirstName = names[0];
            if (names.Length > 1) LastName = names[1];
        }

        public override Task<string> Publication(PublicationData data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sends the text as a form-encoded comment_text field with the post page as referer; the
        /// response is not inspected, so failures are not reported.
        /// </summary>
        public async Task Comment(InstMediaInfo post, string message)
        {
           string body =  $"comment_text={WebUtility.UrlEncode(message)}";
            string url = $"{Host}/web/comments/{post.ID}/add/";
           await BasePostRequest(url,Encoding.UTF8.GetBytes(body),$"{Host}/p/{post.ShortCode}/");
        }


        /// <summary>
        /// Поиск пользователей
        /// </summary>
        /// <param name="funcAdd"></param>
        /// <param name="setting"></param>
        /// <returns></returns>
        public override async Task FindUser(Func<PageUser, int> funcAdd, FindSetting setting)
        {
            // Both follower directions go to FindSubscribers, which picks the query id from
            // FindType; hashtag search yields PageUser objects holding each post's owner.
            FindSettingInsta _setting = setting as FindSettingInsta;
            if (_setting.FindType == FindType.Subscribers || _setting.FindType == FindType.Subscriptions) await FindSubscribers(funcAdd, _setting);
            else if (_setting.FindType == FindType.HashTag) await FindUserHashTag(funcAdd, _setting);
        }


        /// <summary>
        /// Reuses the hashtag search with InstMediaInfo as the page type, so the callback receives
        /// posts rather than their owners.
        /// </summary>
        public async Task FindPost(Func<InstMediaInfo, int> funcAdd, FindSettingInsta setting)
        {
            await FindUserHashTag(funcAdd, setting);
        }

        /// <summary>
        /// The first call (After null) reads the tag page JSON, later pages come from the GraphQL
        /// query nine at a time; the cursor is stored in setting.After so a repeated call continues
        /// from the last page.
        /// </summary>
        private async Task FindUserHashTag<T>(Func<T, int> funcAdd,FindSettingInsta setting) where T : SocialPage, new()
        {
            int count = 0;
            string tx = string.Empty;
            string url_query = string.Empty;
            if (setting.After == null)
            {
                url_query = $"{Host}/explore/tags/{WebUtility.UrlEncode(setting.Tag)}/?__a=1";
                tx = await BaseGetRequest(url_query);
                setting.After = tx.FindValue("end_cursor\":\"");
                // The first page goes through the simpler parser; an empty result here raises code
                // 41 out of this method because this call is outside the try block.
                count = GetUserTagFromJson<T>(tx, funcAdd,setting.SortPost);
            }
            // Counts consecutive pages whose parser result is 0 (no node passed the filters, or
            // the callback returned 0); twenty such pages in a row end the search.
            int max0Iteration = 20;
            int iteration0 = 0;
            // count is the last callback result, not a running total, so the loop ends when the
            // callback itself returns at least Max.
            while (!setting.EndFind && count < setting.Max)
            {
                if (iteration0 >= max0Iteration)
                {
                    setting.EndFind = true;
                    break;
                }
                await Task.Delay(1000);
                // Doubled braces give literal JSON braces: tag "cats" and cursor "X" produce
                // {"tag_name":"cats","first":9,"after":"X"}, which is then URL-encoded as a whole.
                string variables = $"{{\"tag_name\":\"{setting.Tag}\",\"first\":9,\"after\":\"{setting.After}\"}}";
                url_query = Host + "/graphql/query/?query_id=17875800862117404&variables=" +
                            WebUtility.UrlEncode(variables);
                try
                {
                    // A failed request leaves the loop without setting EndFind, so the next call
                    // retries from the same cursor; a checkpoint or ban is passed on.
                    tx = await BaseGetRequest(url_query);
                }
                catch (Exception e) when (!(e is SocialException || e is BanException))
                {
                    break;
                }

                try
                {
                    count = GetUserTagFromQueryJson<T>(tx, funcAdd, setting.SortPost);
                    // Example: pages returning 0, 0, 5 leave iteration0 at 0 after the third page,
                    // since any nonzero result resets it.
                    iteration0 = count == 0 ? iteration0 + 1 : 0;
                   
                }
                catch (SocialException se)
                {
                    // Code 41 is the parsers' signal for an empty edge list, taken here as the end
                    // of results; any other code is passed on.
                    if (se.ErrorCod == 41)
                    {
                        setting.EndFind = true;
                        break;
                    }
                    else throw se;
                }
                string keyAfter = "end_cursor\":\"";
                // A response without a cursor is treated as the last page.
                if (!tx.Contains(keyAfter))
                {
                    setting.EndFind = true;
                    break;
                }
                setting.After = tx.FindValue(keyAfter);
            }
        }

        /// <summary>
        /// Поиск подписчиков или подписок
        /// </summary>
        /// <param name="funcAdd"></param>
        /// <param name="setting"></param>
        /// <returns></returns>
        private async Task FindSubscribers(Func<PageUser, int> funcAdd,FindSettingInsta setting)
        {
            // Which query is used depends on FindType; both return pages of accounts in the same
            // shape that GetPageFromJson reads.
            string id_subscribers = "17851374694183129";
            string id_subscriptions = "17874545323001329";
            string queryId = string.Empty;
            if (setting.FindType == FindType.Subscribers) queryId = id_subscribers;
            else if (setting.FindType == FindType.Subscriptions) queryId = id_subscriptions;
            int lastResult = 0;
            string tx_r;
            string url_query;

            // On the first call setting.ID is a profile name; the numeric id is read from the
            // profile page and kept in NumId, so resumed calls skip this step.
            if (setting.After == null)
            {
                string url = $"{Host}/{setting.ID}/";
                string tx = await BaseGetRequest(url, null, false);
                await Task.Delay(1000);
                setting.NumId = tx.FindValue("profilePage_","\"");
                // Requests twenty accounts per page; later pages add the after cursor to the same
                // variables.
                url_query = $"{Host}/graphql/query/?query_id={queryId}&variables={{\"id\":\"{setting.NumId}\",\"first\":20}}";
                tx_r = await BaseGetRequest(url_query);
            }
            else
            {
                url_query =
                $"{Host}/graphql/query/?query_id={queryId}&variables={{\"id\":\"{setting.NumId}\",\"first\":20,\"after\":\"{setting.After}\"}}";
                tx_r = await BaseGetRequest(url_query);
            }
         
            
            while (true)
            {
                await Task.Delay(1000);
                // The cursor is saved before parsing, so when the loop stops the next call starts
                // after this page.
                setting.After = tx_r.FindValue("end_cursor\":\"");

                try
                { lastResult = GetPageFromJson(tx_r, funcAdd); }
                catch (SocialException se)
                {
                    if (se.ErrorCod == 41)
                    {
                        setting.EndFind = true;
                        break;
                    }
                    else throw se;
                }
                // The callback's last return value is compared with Max: with Max 100, a callback
                // returning 100 ends the search after that page.
                if (setting.Max <= lastResult) break;
                url_query =
                $"{Host}/graphql/query/?query_id={queryId}&variables={{\"id\":\"{setting.NumId}\",\"first\":20,\"after\":\"{setting.After}\"}}";

                try
                {
                    // A failed request ends the search quietly, leaving EndFind unchanged so a
                    // later call can resume from the saved cursor; a checkpoint or ban is passed on.
                    tx_r = await BaseGetRequest(url_query);
                }
                catch (Exception e) when (!(e is SocialException || e is BanException))
                {
                    break;
                }
            }
        }




        public override Task FindGroup(Func<PageGroup, int> funcAdd, FindSetting setting)
        {
            throw new NotImplementedException();
        }

        public override Task<VisitResponse> Visit(PageUser url)
        {
            throw new NotImplementedException();
        }

        public override Task Like(string url)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Постановка лайка
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public async Task Like(InstMediaInfo info)
        {
            // Posts an empty body to the like endpoint with the post page as referer; only a JSON
            // reply whose status is "ok" counts as success, and anything else throws code 0.
            string url = $"{Host}/web/likes/{info.ID}/like/";
          string  tx = await BasePostRequest(url, new byte[0], $"{Host}/p/{info.ShortCode}/");
            JToken res = JToken.Parse(tx);
            JToken status = res["status"];
            if (status == null) throw new SocialException("Не удалось поставить лайк", 0);
            if ((string)status != "ok") throw new SocialException("Не удалось поставить лайк", 0);

        }

        public override Task<Geodata> GetGeodata(string contry, string region, string city)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Подписаться
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public override async Task AddFriend(PageUser user)
        {
            // user.ID holds the profile name, as GetPageFromJson fills it, and is used only for
            // the referer; the follow endpoint takes the numeric NumId.
            string url = $"{Host}/web/friendships/{user.NumId}/follow/";
            string tx = await BasePostRequest(url, new byte[0], $"{Host}/{user.ID}");
            JToken res = JToken.Parse(tx);
            JToken status = res["status"];
            // A missing status and a status other than "ok" both raise the same code 0 exception.
            if (status == null) throw new SocialException("Не удалось подписаться.", 0);
            if ((string)status != "ok") throw new SocialException("Не удалось подписаться.", 0);
        }

        public override Task InviteFriends(PageGroup users, string message)
        {
            throw new NotImplementedException();
        }

        public override Task<DataCheckAddFriends> CheckNewFriend()
        {
            throw new NotImplementedException();
        }

        public override Task JoinGroup(PageGroup page)
        {
            throw new NotImplementedException();
        }

        public override Task NewPassword(string password)
        {
            throw new NotImplementedException();
        }


        public override Task SendMessage(PublicationData data)
        {
            throw new NotImplementedException();
        }

        public override Task<PageUser> GetUserInfo(SocialPage page)
        {
            throw new NotImplementedException();
        }

        public override Task<IncMessage> GetNewMessage()
        {
            throw new NotImplementedException();
        }

        public override Task ClearSubs(PageGroup club)
        {
            throw new NotImplementedException();
        }

        public override Task<PageGroup[]> GetMyGroups()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Получение коротких кодов записей на странице пользователя
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public async Task<InstMediaInfo[]> GetPhotoCodes(PageUser user)
        {
            // Fetches only the first twelve timeline posts of the numeric NumId in one request;
            // there is no paging.
            string tx = await BaseGetRequest($"{Host}/graphql/query/?query_id=17888483320059182&variables={{\"id\":\"{user.NumId}\",\"first\":12}}");
            return GetShortCodeContentFromPageUser(tx);
        }

        /// <summary>
        /// Отписаться от пользователя
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public async Task Unsubscribe(PageUser user)
        {
            // Puts the numeric user.NumId into the unfollow path, as AddFriend does, and posts an
            // empty body; the reply is not checked.
            string url = $"{Host}/web/friendships/{user.NumId}/unfollow/";
            await BasePostRequest(url, new byte[0], $"{Host}/{Username}/folloving");
        }


        public override Task<IncMessage[]> GetNewMessages()
        {
            throw new NotImplementedException();
        }

        //------------------ Parsing -------------------------

        /// <summary>
        /// Пролучение короткой ссылки записи в базовом списке ответа на поиск в json
        /// </summary>
        /// <param name="json"></param>
        /// <param name="funcAdd"></param>
        /// <param name="sortPost"></param>
        /// <returns></returns>
        private int GetUserTagFromJson<T>(string json,Func<T,int> funcAdd,DataInstSortPost sortPost) where T : SocialPage, new()
        {
            // Reads the tag page shape graphql.hashtag.edge_hashtag_to_media.edges; an empty edge
            // list throws code 41, which callers treat as the end of results.
            JObject jsonO = JObject.Parse(json);

            JToken graphql = jsonO["graphql"];
            JToken hashtag = graphql["hashtag"];
            JArray nodes = (JArray)hashtag["edge_hashtag_to_media"]["edges"];
            if (nodes.Count == 0) throw new SocialException("Нет объектов в поиске",41);
            int lastResult = 0;
            foreach (JToken jt in nodes)
            {
                JToken node = jt["node"];
                bool isVideo = (bool)node["is_video"];
                TypePost tp = isVideo ? TypePost.Video : TypePost.Photo;
                if (sortPost.TypePost != TypePost.All)
                { 
                    if (tp != sortPost.TypePost) continue;
                }
                int countlikes = (int)node["edge_liked_by"]["count"];
                // Bounds are inclusive: with MinLike 10 and MaxLike 50, a post with 9 likes is
                // skipped while 10 and 50 are kept; comments are filtered the same way.
                if ((countlikes < sortPost.MinLike)||(countlikes > sortPost.MaxLike)) continue;
                int countComments = (int)node["edge_media_to_comment"]["count"];
                if ((countComments < sortPost.MinComment) || (countComments > sortPost.MaxComment)) continue;
                // What is filled in depends on T: a post gets its id and shortcode, other page
                // types get the owner's numeric id, and a PageUser also keeps the post's shortcode
                // in HashAction.
                T page = new T();
                if (page is InstMediaInfo)
                {
                    (page as InstMediaInfo).ShortCode = (string)node["shortcode"];
                    page.ID = (string)node["id"];
                }
                else
                {
                    page.NumId = (string)node["owner"]["id"];
                    if (page is PageUser)
                    {
                        PageUser user = page as PageUser;
                        user.HashAction = (string)node["shortcode"];
                    }
                }
                lastResult = funcAdd(page);
            }
            // Returns the last callback result, or 0 if no node passed the filters, which
            // FindUserHashTag counts as an empty page.
            return lastResult;

        }

        /// <summary>
        /// Пролучение короткой ссылки записи в расширенном списке ответа
        /// </summary>
        /// <param name="json"></param>
        /// <param name="funcAdd"></param>
        /// <param name="sortPost"></param>
        /// <returns></returns>
        private int GetUserTagFromQueryJson<T>(string json, Func<T, int> funcAdd, DataInstSortPost sortPost) where T : SocialPage, new()
        {
             // Same filtering and page building as GetUserTagFromJson, but for the GraphQL shape
             // data.hashtag.edge_hashtag_to_media.edges.
             JObject jsonO = JObject.Parse(json);

            JArray jNodes = (JArray)jsonO["data"]["hashtag"]["edge_hashtag_to_media"]["edges"];
            if (jNodes.Count == 0) throw new SocialException("Нет объектов в поиске", 41);
            int lastResult = 0;
            foreach (JToken jt in jNodes)
            {
                // The video flag is read only when a media type filter is set, so with
                // TypePost.All it is never looked at.
                if (sortPost.TypePost != TypePost.All)
                {
                    TypePost tp = ((bool)jt["node"]["is_video"]) ? TypePost.Video : TypePost.Photo;
                    if (tp != sortPost.TypePost) continue;
                }
                int countlikes = (int)jt["node"]["edge_liked_by"]["count"];
                if ((countlikes < sortPost.MinLike) || (countlikes > sortPost.MaxLike)) continue;
                int countComments = (int)jt["node"]["edge_media_to_comment"]["count"];
                if ((countComments < sortPost.MinComment) || (countComments > sortPost.MaxComment)) continue;
                T page = new T();
                if (page is InstMediaInfo)
                {
                    page.ID = (string)jt["node"]["id"];
                    (page as InstMediaInfo).ShortCode = (string)jt["node"]["shortcode"];
                }
                else
                {
                    page.NumId = (string)jt["node"]["owner"]["id"];
                    if (page is PageUser)
                    {
                        PageUser user = page as PageUser;
                        user.HashAction = (string)jt["node"]["shortcode"];
                    }
                }
                lastResult = funcAdd(page);
            }
            return lastResult;
        }

        /// <summary>
        /// Получение списка подписчиков или подписок
        /// </summary>
        /// <param name="json"></param>
        /// <param name="funcAdd"></param>
        /// <returns></returns>
        private int GetPageFromJson(string json,Func<PageUser,int> funcAdd)
        {
            // A follower reply has edge_followed_by and a following reply has edge_follow, so the
            // first is tried and the second used when it is missing.
            JObject jsonO = JObject.Parse(json);
            string instSubscribers = "edge_followed_by";
            string instSubscriptions = "edge_follow";
            JToken userNode = jsonO["data"]["user"];
            JToken followEdge = userNode[instSubscribers];
            if (followEdge == null) followEdge = userNode[instSubscriptions];
            JArray edges = (JArray)followEdge["edges"];

            int lastResult = 0;
            int count = 0;
            foreach (JToken jt in edges)
            {
                
                    // Maps id to NumId, username to ID and full_name to FirstName, which is what
                    // AddFriend and the subscriber search rely on.
                    PageUser user = new PageUser();
                    user.NumId = (string)jt["node"]["id"];
                    user.ID = (string)jt["node"]["username"];
                    user.FirstName = (string)jt["node"]["full_name"];
                    lastResult = funcAdd(user);
                    count++;
                
            }
            // An empty page throws code 41, which FindSubscribers treats as the end of the list.
            if (count == 0) throw new SocialException("Список поиска пуст", 41);
            return lastResult;
        }



        /// <summary>
        /// Получние коротких кодов из страниц юзера
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        private InstMediaInfo[] GetShortCodeContentFromPageUser(string json)
        {
            JObject jsonO = JObject.Parse(json);
         
            // Reads the user timeline shape data.user.edge_owner_to_timeline_media.edges; the list
            // is sized to the edge count beforehand.
            JArray edges = (JArray)jsonO["data"]["user"]["edge_owner_to_timeline_media"]["edges"];
            List<InstMediaInfo> instMediaInfos = new List<InstMediaInfo>(edges.Count);
            foreach (JToken edge in edges)
            {
                InstMediaInfo page = new InstMediaInfo();
                page.ShortCode = (string) edge["node"]["shortcode"];
                page.ID = (string) edge["node"]["id"];
                instMediaInfos.Add(page);
                
            }
            return instMediaInfos.ToArray();
        }

        /// <summary>
        /// Reads an older tag shape, tag.media.nodes, putting each node's owner id into ID and its
        /// code into ShortCode.
        /// </summary>
        private InstMediaInfo[] GetMediaInfo(string json)
        {
            JObject jsonO = JObject.Parse(json);
             JToken tag = jsonO["tag"];
              JToken media = tag["media"];
            JToken nodes = media["nodes"];
            List<InstMediaInfo>  medias = new List<InstMediaInfo>();
            foreach (JToken p in nodes)
            {
                InstMediaInfo m = new InstMediaInfo();
                m.ID = (string) p["owner"]["id"];
                m.ShortCode = (string) p["code"];
                medias.Add(m);
            }
            return medias.ToArray();

        }
        
        //------------------------ Request ------------------------

        /// <summary>
        /// Базовый метод ДБ запроса на строку 
        /// </summary>
        /// <param name="url"></param>
        /// <param name="referer"></param>
        /// <param name="redirect"></param>
        /// <param name="isToken"></param>
        /// <returns></returns>
        public async Task<string> BaseGetRequest(string url, string referer = null, bool redirect = true, bool isToken = false)
        {
            // The request itself runs synchronously in BaseRequestGetResponse, which also
            // refreshes csrftoken; only the body read is awaited.
            HttpResponse res = BaseRequestGetResponse(url, referer, redirect, isToken);
            return await ResponseGetTextXNet(res);
        }

        /// <summary>
        ///Базовый метод POST запроса на строку 
        /// </summary>
        /// <param name="url"></param>
        /// <param name="body"></param>
        /// <param name="referer"></param>
        /// <param name="redirect"></param>
        /// <param name="ignoreError"></param>
        /// <returns></returns>
        public async Task<string> BasePostRequest(string url, byte[] body, string referer = null, bool redirect = false, bool ignoreError = false)
        {
            // A new request object per call carries the site's AJAX headers and the current
            // csrftoken; redirects are off unless asked for, and the body is sent as
            // form-urlencoded.
            HttpRequest request = new HttpRequest();
            request.KeepAlive = true;
            request.AddHeader("X-Requested-With", "XMLHttpRequest");
            request.AddHeader("X-CSRFToken", csrftoken);
            request.AddHeader("X-Instagram-AJAX", "1");
            request.AllowAutoRedirect = redirect;
            if (referer!= null) request.Referer = referer;
            HttpResponse res = PostRequestXNET(request, url, body, "application/x-www-form-urlencoded", ignoreError);
            return await ResponseGetTextXNet(res);
        }
        
        /// <summary>
        /// Базовый метод GET запроса на ответ xNet
        /// </summary>
        /// <param name="url"></param>
        /// <param name="referer"></param>
        /// <param name="redirect"></param>
        /// <param name="isToken"></param>
        /// <returns></returns>
        public HttpResponse BaseRequestGetResponse(string url, string referer = null, bool redirect = true, bool isToken = false)
        {
            // Each GET builds a fresh request, so session state between calls comes from the
            // cookies held by the base class, not from this object.
            HttpRequest request = new HttpRequest();
            request.KeepAlive = true;
            request.AllowAutoRedirect = redirect;
            // The CSRF header is added to a GET only when isToken is set; POSTs always send it.
            if (isToken) request.AddHeader("X-CSRFToken", csrftoken);
            request.Referer = referer;
            HttpResponse response= RequestXNET(request, url);
            // The token is re-read from the cookie list after every GET, so POSTs use the value
            // the last GET left behind.
            csrftoken = GetListCookies().Find(a => a.Name == "csrftoken").Value;
            return response;
        }

        /// <summary>
        /// A GET on the follow address with redirects off answers with a redirect to the profile,
        /// so the first path segment of Location is the name; null when there is no redirect
        /// (xNet gives an empty Location then).
        /// </summary>
        public string UserNameByID(string id)
        {
            string url = $"{Host}/web/friendships/{id}/follow/";
            HttpResponse res = BaseRequestGetResponse(url, null,false);
            string location = res.Location;
            if (string.IsNullOrEmpty(location)) return null;

            Uri uri = new Uri(location);
            // Example: a Location ending in "/name/" has Segments "/" and "name/", so the result
            // is "name".
            return uri.Segments[1].Replace("/", "");
        }

        public async Task<string> UserNameByShortCodePost(string shortCode)
        {
            // Scans the post page for the first "(@" and returns the text up to the next ")", so
            // "(@name)" gives "name"; null when the marker is absent.
            string tx = await BaseGetRequest($"{Host}/p/{shortCode}/");
            string key = "(@";
            if (tx.Contains(key))
            {
                return tx.FindValue(key,")");
            }
            return null;
        }


    }

    /// <summary>
    /// Created by Authorization; it keeps the account so that the exceptions it throws can carry it
    /// to the caller.
    /// </summary>
    class ResponseInspectorInst : IResponseInspector,IBodyInspector
    {
        private SocialUser user;
        public ResponseInspectorInst(SocialUser user)
        {
            this.user = user;
        }
        /// <summary>
        /// A redirect whose Location contains "challenge/" aborts the request with code 39, the
        /// same code Authorization uses for a checkpoint.
        /// </summary>
        public void ResponseInspect(HttpResponse response)
        {
            string location = response.Location;
            if (location.Contains("challenge/"))
            {
                throw new SocialException("Требует подтверждения.", 39, user, location);
            }
        }
        /// <summary>
        /// Анализ содержимого ответа на наличие бана
        /// </summary>
        /// <param name="tx"></param>
        /// <returns></returns>
        public async Task ResponseTextInspect(string tx)
        {
            // A body carrying the checkpoint challenge marker raises BanException for this account
            // rather than a SocialException.
            if (tx.Contains("checkpoint_url\": \"/challenge/"))
            {
             throw new BanException("Необходимо привязать телефон", user);
            }
        }
    }
}
