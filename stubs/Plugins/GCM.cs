// Stand-in for the device plug-in com.playservice.GCM (push registration): records the account it was
// started with and whether push is on. Nothing is received.
namespace com.playservice
{
	public class GCM
	{
		static public string	Account;
		static public bool		Active;

		public void Init(object activity, string account)
		{
			Account = account;
			Active = true;
		}
		public void RemoveNotis(object activity) { }
		public void SetDiable(object activity) { Active = false; }
		public bool IsActive(object activity) { return Active; }
	}
}
