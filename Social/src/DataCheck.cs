/*
 * Holds the result of adding friends, and a dialog's peerId and hash.
 */
namespace Social
{
	public  class DataCheckAddFriends
	{
		public bool IsSucces;
		public int CountFriends;
	}
	public class DialogData
	{
		public string peerId;
		public string hash;
	}
}
