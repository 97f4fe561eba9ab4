/*
 * Value-type pair of a content type and a content id.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using xNet;

namespace Social
{
	public struct ContentData
	{
		public string TypeContent { get; set; }
		public string ContentId { get; set; }
	}
}
