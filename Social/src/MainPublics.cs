/*
 * Holds account login, password, proxy, user agent and proxy type, plus one cookie as domain, name
 * and value.
 */
using xNet;

namespace Social
{
	public class CreateData
	{
		public string Login { get; set; }

		public string Password { get; set; }

		public System.Net.WebProxy Proxy { get; set; }

		public string UserAgent { get; set; }

		public ProxyType ProxyType { get; set; }
	}

	public class SoCookies
	{
		public string Domain { get; set; }
		public string Name { get; set; }
		public string Value { get; set; }
	}
}
