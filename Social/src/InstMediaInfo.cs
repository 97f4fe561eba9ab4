/*
 * Adds an Instagram post short code, and a link built from it, to SocialPage.
 */
using xNet;
using Newtonsoft.Json;

namespace Social
{
	public class InstMediaInfo : SocialPage
	{
		private string instUrl;

		public string ShortCode { get; set; } // Short code instagram post
		public string InstUrl
		{
			get
			{
				// Built once and then cached; a link set by hand is kept, and with no short code
				// the result stays null.
				if (instUrl == null && ShortCode != null)
					instUrl = string.Format(@"https://www.instagram.com/p/{0}/", ShortCode);
				return instUrl;
			}
			set { instUrl = value; }
		}
	}
}
