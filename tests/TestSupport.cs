using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Social;

/// <summary>What SocialUser.Create does after the licence check, done by reflection for the tests.</summary>
static class TestAccount
{
    public static T Make<T>(string login, string password = "pw") where T : SocialUser, new()
    {
        var user = new T();
        typeof(SocialUser).GetProperty(nameof(SocialUser.UserCreateData))
            .SetValue(user, new CreateData { Login = login, Password = password, UserAgent = "TestAgent/1.0" });
        return user;
    }

    public static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }
}

/// <summary>A small HTTP listener on 127.0.0.1 that answers each request with the given handler.</summary>
sealed class TestListener : IDisposable
{
    private readonly HttpListener listener = new HttpListener();

    public TestListener(Action<HttpListenerContext> handle)
    {
        Url = $"http://127.0.0.1:{TestAccount.FreePort()}/";
        listener.Prefixes.Add(Url);
        listener.Start();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                try { handle(context); } finally { context.Response.Close(); }
            }
        });
    }

    public string Url { get; }

    public void Dispose() => listener.Close();
}
