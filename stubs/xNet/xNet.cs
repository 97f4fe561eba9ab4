/*
 * Stand-in for the xNet HTTP library, which NuGet does not serve. It holds only the members that
 * Social calls and hands every request on to System.Net.Http: no redirects or cookies of the
 * handler's own, one handler per request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;

namespace xNet
{
    public enum ProxyType
    {
        Http,
        Socks5
    }

    public abstract class ProxyClient
    {
        protected ProxyClient(string scheme, string host, int port)
        {
            Address = new Uri($"{scheme}://{host}:{port}");
        }

        public Uri Address { get; }
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class HttpProxyClient : ProxyClient
    {
        public HttpProxyClient(string host, int port) : base("http", host, port) { }
    }

    public class Socks5ProxyClient : ProxyClient
    {
        public Socks5ProxyClient(string host, int port) : base("socks5", host, port) { }
    }

    /// <summary>Cookies by name; the flag is kept for the caller's form only.</summary>
    public class CookieDictionary : Dictionary<string, string>
    {
        public CookieDictionary(bool isLocked = false) { }
    }

    public class HttpRequest
    {
        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();

        public bool KeepAlive { get; set; } = true;
        public bool AllowAutoRedirect { get; set; } = true;
        public string Referer { get; set; }
        public string UserAgent { get; set; }
        public CookieDictionary Cookies { get; set; }
        public ProxyClient Proxy { get; set; }
        public bool Reconnect { get; set; }
        public int ReconnectDelay { get; set; }
        public int ReconnectLimit { get; set; }
        public bool IgnoreProtocolErrors { get; set; }

        public void AddHeader(string name, string value)
        {
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public HttpResponse Get(string url)
        {
            return Send(HttpMethod.Get, url, null, null);
        }

        public HttpResponse Post(string url, byte[] body, string contentType)
        {
            return Send(HttpMethod.Post, url, body, contentType);
        }

        private HttpResponse Send(HttpMethod method, string url, byte[] body, string contentType)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return SendOnce(method, url, body, contentType);
                }
                catch (HttpRequestException e) when (e.StatusCode == null && Reconnect && attempt < ReconnectLimit)
                {
                    Thread.Sleep(ReconnectDelay);
                }
            }
        }

        private HttpResponse SendOnce(HttpMethod method, string url, byte[] body, string contentType)
        {
            var handler = new SocketsHttpHandler { AllowAutoRedirect = AllowAutoRedirect, UseCookies = false, UseProxy = Proxy != null };
            if (Proxy != null)
            {
                var proxy = new WebProxy(Proxy.Address);
                if (Proxy.Username != null)
                    proxy.Credentials = new NetworkCredential(Proxy.Username, Proxy.Password);
                handler.Proxy = proxy;
            }
            using (var client = new HttpClient(handler))
            using (var message = new HttpRequestMessage(method, url))
            {
                message.Headers.ConnectionClose = !KeepAlive;
                if (Referer != null) message.Headers.TryAddWithoutValidation("Referer", Referer);
                if (UserAgent != null) message.Headers.TryAddWithoutValidation("User-Agent", UserAgent);
                foreach (var header in headers)
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                if (Cookies != null && Cookies.Count > 0)
                    message.Headers.TryAddWithoutValidation("Cookie", string.Join("; ", Cookies.Select(c => c.Key + "=" + c.Value)));
                if (body != null)
                {
                    message.Content = new ByteArrayContent(body);
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                }
                using (HttpResponseMessage answer = client.Send(message))
                {
                    int status = (int)answer.StatusCode;
                    if (!IgnoreProtocolErrors && status >= 400)
                        throw new HttpRequestException($"{status} {answer.ReasonPhrase}: {url}", null, answer.StatusCode);
                    return new HttpResponse(answer, Cookies);
                }
            }
        }
    }

    public class HttpResponse
    {
        private readonly List<KeyValuePair<string, string>> headers;
        private readonly byte[] body;

        internal HttpResponse(HttpResponseMessage answer, CookieDictionary requestCookies)
        {
            Address = answer.RequestMessage.RequestUri;
            headers = answer.Headers.Concat(answer.Content.Headers)
                .SelectMany(h => h.Value.Select(v => new KeyValuePair<string, string>(h.Key, v))).ToList();
            body = answer.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
            Location = answer.Headers.Location?.OriginalString ?? "";
            Cookies = new CookieDictionary(false);
            if (requestCookies != null)
                foreach (var cookie in requestCookies) Cookies[cookie.Key] = cookie.Value;
            foreach (var header in headers.Where(h => h.Key.Equals("Set-Cookie", StringComparison.OrdinalIgnoreCase)))
            {
                string pair = header.Value.Split(';')[0];
                int eq = pair.IndexOf('=');
                if (eq > 0) Cookies[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
            }
        }

        public Uri Address { get; }
        public string Location { get; }
        public CookieDictionary Cookies { get; }

        public bool ContainsHeader(string name)
        {
            return headers.Any(h => h.Key.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator<KeyValuePair<string, string>> EnumerateHeaders()
        {
            return headers.GetEnumerator();
        }

        public byte[] ToBytes()
        {
            return body;
        }
    }
}
