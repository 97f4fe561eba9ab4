using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Social;
using Xunit;

public class SocialUserTests
{
    private static string[] Listed(SocialUser user) =>
        user.GetListCookies().Select(c => $"{c.Name}={c.Value}@{c.Domain}").ToArray();

    [Fact]
    public void SaveCookies_ThenLoadCookiesOnNewAccountGivesSameCookies()
    {
        var user = TestAccount.Make<Instagram>("cookie-save");
        user.SetCookies(new Cookie("sessionid", "s1", "", "site.test"));
        user.SetCookies(new Cookie("csrftoken", "t1", "", "site.test"));
        user.SaveCookies();

        var again = TestAccount.Make<Instagram>("cookie-save");
        Assert.True(again.LoadCookies());
        Assert.Equal(Listed(user), Listed(again));
    }

    [Fact]
    public void ClearCookies_EmptiesAndRemovesSavedFile()
    {
        var user = TestAccount.Make<Instagram>("cookie-clear");
        user.SetCookies(new Cookie("sessionid", "s1", "", "site.test"));
        user.SaveCookies();
        user.ClearCookies();
        Assert.Empty(user.GetListCookies());
        Assert.False(TestAccount.Make<Instagram>("cookie-clear").LoadCookies());
    }

    [Fact]
    public void CookieStore_UpdateDeleteAndXNetRules()
    {
        var user = TestAccount.Make<Instagram>("cookie-rules");
        user.SetCookies(new Cookie("a", "1", "", "site.test"));
        user.SetCookies(new Cookie("a", "2", "", "site.test"));
        Assert.Equal(new[] { "a=2@site.test" }, Listed(user));
        Assert.Equal("2", user.GetCookieValue("a"));

        user.SetCookies(new Cookie("remixq_1", "q", "", "site.test"));
        user.DeleteCookie("remixq");
        Assert.Equal("q", user.GetCookieValue("remixq_1"));
        user.DeleteCookie("remixq", true);
        Assert.Null(user.GetCookieValue("remixq_1"));
        user.DeleteCookie("a");
        Assert.Empty(user.GetListCookies());

        // Loading the saved "a=1" beside the current "a=3" holds the name twice: xNet gets the first.
        user.SetCookies(new Cookie("a", "1", "", "site.test"));
        user.SaveCookies();
        user.SetCookies(new Cookie("a", "3", "", "site.test"));
        user.LoadCookies();
        Assert.Equal(2, user.GetListCookies().Count);
        Assert.Equal("3", user.GetCookieXNET()["a"]);

        // A reply that marks a cookie deleted removes it.
        user.SetCookies(new Cookie("sid", "1", "", "127.0.0.1"));
        using var site = new TestListener(c => c.Response.Headers.Add("Set-Cookie", "sid=deleted; Path=/"));
        user.RequestXNET(new xNet.HttpRequest(), site.Url);
        Assert.Null(user.GetCookieValue("sid"));
    }

    [Fact]
    public async Task GetAndPostRequestString_SendCookiesAgentAndBody_KeepSetCookies()
    {
        using var site = new TestListener(c =>
        {
            string body = new StreamReader(c.Request.InputStream).ReadToEnd();
            c.Response.Headers.Add("Set-Cookie", "from" + c.Request.HttpMethod + "=yes; Path=/");
            byte[] answer = Encoding.UTF8.GetBytes($"{c.Request.Headers["Cookie"]}|{c.Request.UserAgent}|{body}");
            c.Response.OutputStream.Write(answer, 0, answer.Length);
        });
        var user = TestAccount.Make<Instagram>("requests");
        user.SetCookies(new Cookie("sid", "1", "/", "127.0.0.1"));

        Assert.Equal("sid=1|TestAgent/1.0|", await user.GetRequestString(WebRequest.CreateHttp(site.Url)));
        Assert.Equal("yes", user.GetCookieValue("fromGET"));

        var post = WebRequest.CreateHttp(site.Url);
        post.Method = "POST";
        string echoed = await user.PostRequestString(post, Encoding.UTF8.GetBytes("x=1"));
        Assert.StartsWith("sid=1", echoed);
        Assert.EndsWith("|TestAgent/1.0|x=1", echoed);
        Assert.Equal("yes", user.GetCookieValue("fromPOST"));
    }

    private class Recorder : IBodyInspector
    {
        public string Text;
        public Task ResponseTextInspect(string tx) { Text = tx; return Task.CompletedTask; }
    }

    [Fact]
    public async Task ResponseGetText_DecodesGzipAndWindows1251_AndHandsTextToBodyInspector()
    {
        var user = TestAccount.Make<Instagram>("text");
        var recorder = new Recorder();
        user.BodyInspector = recorder;
        using var site = new TestListener(c =>
        {
            byte[] answer;
            if (c.Request.Url.AbsolutePath == "/gzip")
            {
                var packed = new MemoryStream();
                using (var gzip = new GZipStream(packed, CompressionMode.Compress))
                    gzip.Write(Encoding.UTF8.GetBytes("Сжатый текст"));
                answer = packed.ToArray();
                c.Response.Headers.Add("Content-Encoding", "gzip");
            }
            else
            {
                answer = Encoding.GetEncoding(1251).GetBytes("Привет");
                c.Response.ContentType = "text/html; charset=windows-1251";
            }
            c.Response.OutputStream.Write(answer, 0, answer.Length);
        });

        Assert.Equal("Сжатый текст", await user.GetRequestString(WebRequest.CreateHttp(site.Url + "gzip")));
        Assert.Equal("Сжатый текст", recorder.Text);
        Assert.Equal("Привет", await user.GetRequestString(WebRequest.CreateHttp(site.Url + "cp1251")));
        Assert.Equal("Привет", recorder.Text);
    }

    [Fact]
    public async Task RequestControll_TriesAgainThenThrowsTheFailure()
    {
        int calls = 0;
        using var site = new TestListener(c => { calls++; c.Response.StatusCode = 500; });
        var user = TestAccount.Make<Instagram>("retry");
        var e = await Assert.ThrowsAsync<WebException>(() => user.RequestControll(() => WebRequest.CreateHttp(site.Url)));
        Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)e.Response).StatusCode);
        Assert.Equal(3, calls);
    }

    [Fact]
    public async Task GetUnixTimeServer_AsksTimeServerThroughProxy_ThenComputesFromKeptValue()
    {
        IWebProxy saved = WebRequest.DefaultWebProxy;
        int first;
        using (var server = new TimeServer.TimeServer(0))
        {
            WebRequest.DefaultWebProxy = new WebProxy($"http://127.0.0.1:{server.Port}");
            try { first = await SocialUser.GetUnixTimeServer(); }
            finally { WebRequest.DefaultWebProxy = saved; }
        }
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        Assert.InRange(first, now - 5, now);
        // The server is gone and no proxy is set, so this value can only come from the kept one.
        int second = await SocialUser.GetUnixTimeServer();
        Assert.InRange(second - first, 0, 5);
    }
}
