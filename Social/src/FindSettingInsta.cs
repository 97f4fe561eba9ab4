/*
 * Extends FindSetting with After, ID, NumId, Tag and a post filter for searches.
 */
namespace Social
{
	public class FindSettingInsta : FindSetting
	{
		public string After { get; set; }
		public string ID { get; set; }
		public string NumId { get; set; }
		public string Tag { get; set; }
		public DataInstSortPost SortPost { get; set; }
	}
}
