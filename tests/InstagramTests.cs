using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Social;
using Xunit;

/// <summary>Instagram's calls against the stand-in site, started in-process with a fresh state for each test.</summary>
public class InstagramTests : IDisposable
{
    /// <summary>Runs Authorization as Create does after its licence check.</summary>
    private class TestInstagram : Instagram
    {
        public Task Login() => Authorization();
    }

    private readonly InstagramSite.Site site =
        new InstagramSite.Site(TestAccount.FreePort(), Path.Combine(AppContext.BaseDirectory, "site.json"));

    public InstagramTests()
    {
        Instagram.Host = site.Url.TrimEnd('/');
    }

    public void Dispose() => site.Dispose();

    private static async Task<TestInstagram> Login(string login, string password = null, bool clearSaved = true)
    {
        var user = TestAccount.Make<TestInstagram>(login, password ?? login + "-pass");
        if (clearSaved) user.ClearCookies();
        await user.Login();
        return user;
    }

    private static FindSettingInsta Tag(string tag, int minLike = 0, int maxLike = 100, int minComment = 0, int maxComment = 100, TypePost type = TypePost.All) =>
        new FindSettingInsta
        {
            FindType = FindType.HashTag, Tag = tag, Max = 100,
            SortPost = new DataInstSortPost { MinLike = minLike, MaxLike = maxLike, MinComment = minComment, MaxComment = maxComment, TypePost = type }
        };

    private static async Task<List<string>> PostCodes(Instagram user, FindSettingInsta setting, List<string> codes = null)
    {
        codes = codes ?? new List<string>();
        await user.FindPost(p => { codes.Add(p.ShortCode); return codes.Count; }, setting);
        return codes;
    }

    private static async Task<List<string>> Follows(Instagram user, string name, FindType type)
    {
        var names = new List<string>();
        var setting = new FindSettingInsta { FindType = type, ID = name, Max = 100 };
        await user.FindUser(u => { names.Add(u.ID); return names.Count; }, setting);
        Assert.True(setting.EndFind);
        return names;
    }

    [Fact]
    public async Task Create_RefusesWithCode17BeforeAnyRequest()
    {
        int requests = 0;
        using var counter = new TestListener(c => requests++);
        Instagram.Host = counter.Url.TrimEnd('/');
        var e = await Assert.ThrowsAsync<SocialException>(() =>
            SocialUser.Create<Instagram>(new CreateData { Login = "alice", Password = "alice-pass" }, (url, type) => Task.FromResult("")));
        Assert.Equal(17, e.ErrorCod);
        Assert.Equal(0, requests);
    }

    [Fact]
    public async Task PasswordLogin_FillsAccountInfo()
    {
        var user = await Login("alice");
        Assert.Equal("alice", user.Username);
        Assert.Equal("101", user.Id);
        Assert.Equal("/pics/alice.jpg", user.PhotoUrl);
        Assert.Equal(site.Url + "alice/", user.UrlPage);
        Assert.Equal("Алиса", user.FirstName);
        Assert.Equal("Петрова", user.LastName);
    }

    [Fact]
    public async Task FindUser_SubscribersAndSubscriptions()
    {
        var user = await Login("alice");
        Assert.Equal(new[] { "alice", "carol" }, await Follows(user, "bob", FindType.Subscribers));
        Assert.Equal(new[] { "alice" }, await Follows(user, "bob", FindType.Subscriptions));
    }

    [Fact]
    public async Task FindUser_HashTagGivesPostOwners()
    {
        var user = await Login("alice");
        var owners = new List<PageUser>();
        await user.FindUser(u => { owners.Add(u); return owners.Count; }, Tag("cats"));
        Assert.Equal(11, owners.Count);
        Assert.Equal(("103", "p14"), (owners[0].NumId, owners[0].HashAction));
        Assert.All(owners.Skip(1), o => Assert.Equal("102", o.NumId));
    }

    [Fact]
    public async Task FindPost_HashTagGivesPostsNewestFirst()
    {
        var user = await Login("alice");
        var posts = new List<InstMediaInfo>();
        await user.FindPost(p => { posts.Add(p); return posts.Count; }, Tag("cats"));
        Assert.Equal(new[] { "p14", "p10", "p9", "p8", "p7", "p6", "p5", "p4", "p3", "p2", "p1" }, posts.Select(p => p.ShortCode));
        Assert.Equal("9014", posts[0].ID);
    }

    [Fact]
    public async Task Like_CountsOnThePost()
    {
        var user = await Login("alice");
        Assert.DoesNotContain("p1", await PostCodes(user, Tag("cats", minLike: 1, maxLike: 1)));
        await user.Like(new InstMediaInfo { ID = "9001", ShortCode = "p1" });
        Assert.Contains("p1", await PostCodes(user, Tag("cats", minLike: 1, maxLike: 1)));
    }

    [Fact]
    public async Task AddFriend_ShowsInFollowers()
    {
        var user = await Login("alice");
        Assert.Empty(await Follows(user, "carol", FindType.Subscribers));
        await user.AddFriend(new PageUser { ID = "carol", NumId = "103" });
        Assert.Equal(new[] { "alice" }, await Follows(user, "carol", FindType.Subscribers));
    }

    [Fact]
    public async Task Unsubscribe_LeavesFollowers()
    {
        var user = await Login("alice");
        await user.Unsubscribe(new PageUser { ID = "bob", NumId = "102" });
        Assert.Equal(new[] { "carol" }, await Follows(user, "bob", FindType.Subscribers));
    }

    [Fact]
    public async Task Comment_CountsOnThePost()
    {
        var user = await Login("alice");
        await user.Comment(new InstMediaInfo { ID = "9001", ShortCode = "p1" }, "Привет, мир & всё");
        Assert.Contains("p1", await PostCodes(user, Tag("cats", minComment: 1, maxComment: 1)));
    }

    [Fact]
    public async Task GetPhotoCodes_FirstTwelvePosts()
    {
        var user = await Login("alice");
        var codes = await user.GetPhotoCodes(new PageUser { ID = "bob", NumId = "102" });
        Assert.Equal(Enumerable.Range(2, 12).Reverse().Select(n => "p" + n), codes.Select(c => c.ShortCode));
    }

    [Fact]
    public async Task UserNameByIdAndByPostCode()
    {
        var user = await Login("alice");
        Assert.Equal("carol", user.UserNameByID("103"));
        Assert.Equal("carol", await user.UserNameByShortCodePost("p14"));
        using var plain = new TestListener(c => { });
        Instagram.Host = plain.Url.TrimEnd('/');
        Assert.Null(user.UserNameByID("103"));
    }

    [Fact]
    public async Task Login_WrongPasswordCheckpointAndTooManyTries()
    {
        Assert.Equal(7, (await Assert.ThrowsAsync<SocialException>(() => Login("bob", "wrong"))).ErrorCod);
        await Assert.ThrowsAsync<BanException>(() => Login("dave"));
        for (int i = 1; i < 5; i++)
            await Assert.ThrowsAsync<SocialException>(() => Login("bob", "wrong"));
        Assert.Equal(0, (await Assert.ThrowsAsync<SocialException>(() => Login("bob"))).ErrorCod);
    }

    [Fact]
    public async Task Login_ReplyWithoutSessionFailsWithoutLoggingInAgain()
    {
        int logins = 0;
        using var site = new TestListener(c =>
        {
            c.Response.Headers.Add("Set-Cookie", "csrftoken=t; Path=/");
            // A second login would be refused as a wrong password (code 7).
            byte[] answer = Encoding.UTF8.GetBytes(c.Request.HttpMethod != "POST" ? "<html></html>" :
                ++logins == 1 ? "{\"status\": \"ok\"}" : "{\"authenticated\": false}");
            c.Response.OutputStream.Write(answer, 0, answer.Length);
        });
        Instagram.Host = site.Url.TrimEnd('/');
        Assert.Equal(0, (await Assert.ThrowsAsync<SocialException>(() => Login("eve"))).ErrorCod);
        Assert.Equal(1, logins);
    }

    [Fact]
    public async Task Login_SavedCookiesReusedWithoutPassword()
    {
        await Login("alice");
        var again = await Login("alice", "wrong", clearSaved: false);
        Assert.Equal("101", again.Id);
    }

    [Fact]
    public async Task Login_StaleCookiesClearedAndPasswordPathTaken()
    {
        var stale = TestAccount.Make<Instagram>("alice");
        stale.ClearCookies();
        stale.SetCookies(new Cookie("sessionid", "stale", "", "127.0.0.1"));
        stale.SaveCookies();
        var user = await Login("alice", clearSaved: false);
        Assert.Equal("alice", user.Username);
        Assert.NotEqual("stale", user.GetCookieValue("sessionid"));
    }

    [Fact]
    public async Task HashTagPaging_ResumesFromAfterStopsAtMaxAndEndsOnEmptyPage()
    {
        var user = await Login("alice");
        var setting = Tag("cats");
        setting.Max = 5;
        var codes = await PostCodes(user, setting);
        Assert.Equal(9, codes.Count);
        Assert.Equal("9", setting.After);
        Assert.False(setting.EndFind);
        await PostCodes(user, setting, codes);
        Assert.Equal(new[] { "p2", "p1" }, codes.Skip(9));
        Assert.False(setting.EndFind);
        await PostCodes(user, setting, codes);
        Assert.Equal(11, codes.Count);
        Assert.True(setting.EndFind);
    }

    [Fact]
    public async Task HashTagFilters_BoundsInclusiveAndTypePost()
    {
        var user = await Login("alice");
        Assert.Equal(new[] { "p7", "p5", "p2" }, await PostCodes(user, Tag("cats", 1, 2, 0, 1, TypePost.Photo)));
        Assert.Equal(new[] { "p14", "p3" }, await PostCodes(user, Tag("cats", 1, 2, 0, 1, TypePost.Video)));
    }

    [Fact]
    public async Task LikeAndFollowOfUnknownIdThrow()
    {
        var user = await Login("alice");
        await Assert.ThrowsAsync<SocialException>(() => user.Like(new InstMediaInfo { ID = "1", ShortCode = "none" }));
        await Assert.ThrowsAsync<SocialException>(() => user.AddFriend(new PageUser { ID = "none", NumId = "1" }));
    }

    [Fact]
    public async Task ChallengeRedirect_GivesCode39()
    {
        var user = await Login("alice");
        using var challenge = new TestListener(c => { c.Response.StatusCode = 302; c.Response.RedirectLocation = "/challenge/101/"; });
        Instagram.Host = challenge.Url.TrimEnd('/');
        Assert.Equal(39, Assert.Throws<SocialException>(() => user.UserNameByID("101")).ErrorCod);
    }
}
