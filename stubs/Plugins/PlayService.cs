// Stand-in for the device plug-in com.playservice.PlayService (Google sign-in): the signed-in
// account is the setting GAME_SIGNED_IN_ACCOUNT (an environment variable), none when unset.
using System;

namespace com.playservice
{
	public class PlayService
	{
		public void Init(object activity) { }
		public void Delete(object activity) { }
		public string GetCurrentEmail(object activity) { return Environment.GetEnvironmentVariable("GAME_SIGNED_IN_ACCOUNT"); }
	}
}
