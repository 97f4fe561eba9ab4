/*
 * Shared list of request containers, found by host and key under one lock.
 */
using System.Collections.Generic;
using System.Linq;

namespace Social
{
	internal class RequestsCollect
	{
		private object lockCollect = new object();
		private List<RequestConteiner> conteiners = new List<RequestConteiner>();
		public void AddRequest(RequestConteiner conteiner)
		{
			lock (lockCollect)
			{
				conteiners.Add(conteiner);
			}
		}
		public RequestConteiner GetRequest(string host,string key = "base")
		{
			lock (lockCollect)
			{
				// The first match wins, so a later duplicate is never returned; null when nothing
				// matches.
				return conteiners.Where(a => a.Host == host && a.Key == key).FirstOrDefault();
			}
		}
	}
}
