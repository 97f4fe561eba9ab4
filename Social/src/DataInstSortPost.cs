/*
 * Holds like and comment bounds plus a TypePost, used to filter posts.
 */
using Newtonsoft.Json.Linq;

namespace Social
{
	public  class DataInstSortPost
	{
		public int MinLike { get; set; }

		public int MaxLike { get; set; }

		public int MaxComment { get; set; }

		public int MinComment { get; set; }

		public TypePost TypePost { get; set; }
	}
}
