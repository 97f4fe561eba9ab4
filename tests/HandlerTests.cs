using System;
using DataNortevia;
using Newtonsoft.Json.Linq;
using Xunit;

public class HandlerTests
{
    [Fact]
    public void GetJson_WritesRuntimeTypePropertiesAndKod()
    {
        Message message = new BagReport { Message = "crash", IdPath = 3, IsAlert = true };
        JObject json = JObject.Parse(Handler.GetJson(message));
        Assert.Equal(7, (int)json["Kod"]);
        Assert.Equal("crash", (string)json["Message"]);
        Assert.Equal(3, (int)json["IdPath"]);
        Assert.True((bool)json["IsAlert"]);
    }

    [Fact]
    public void GetMessage_RebuildsTypeOfKodWithValues()
    {
        var message = Assert.IsType<Authorization>(Handler.GetMessage("{\"Kod\":1,\"HWID\":\"A1\",\"Version\":\"2.0\",\"AddValue\":5}"));
        Assert.Equal("A1", message.HWID);
        Assert.Equal("2.0", message.Version);
        Assert.Equal(5, message.AddValue);
    }

    [Fact]
    public void GetMessage_RoundTripsEveryKod()
    {
        Message[] all = { new Authorization(), new License(), new AuthorizationResponse(), new LicensResponse(),
            new DeactivateLicense(), new DeactivateLicensResponse(), new BagReport(), new BagReportResponse(),
            new DataUpdate(), new GetDataCountAccount(), new GetDataCountAccountResponse(), new DataNotificationUser(),
            new DataNotificationUserResponse(), new LicensInfo(), new Authorization2(), new UserAgent(),
            new UserAgentResponse(), new Statistic(), new StatusRequest() };
        for (int i = 0; i < all.Length; i++)
        {
            Assert.Equal(i + 1, all[i].Kod);
            // Subclasses that replace an inherited code (LicensInfo 14, Authorization2 15) come back as themselves.
            Assert.IsType(all[i].GetType(), Handler.GetMessage(Handler.GetJson(all[i])));
        }
    }

    [Theory]
    [InlineData("not json")]
    [InlineData("{\"HWID\":\"A1\"}")]
    public void GetMessage_InvalidJsonOrNoKodThrows(string text)
    {
        Assert.ThrowsAny<Exception>(() => Handler.GetMessage(text));
    }

    [Fact]
    public void GetMessage_UnknownKodThrowsWithCodeAndText()
    {
        string text = "{\"Kod\":42}";
        var e = Assert.Throws<Exception>(() => Handler.GetMessage(text));
        Assert.Contains("42", e.Message);
        Assert.Contains(text, e.Message);
    }
}
