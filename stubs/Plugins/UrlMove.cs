// Stand-in for the device plug-in com.playservice.UrlMove: opens the address with Application.OpenURL.
using UnityEngine;

namespace com.playservice
{
	public class UrlMove
	{
		public void MoveToUrl(object activity, string url) { Application.OpenURL(url); }
	}
}
