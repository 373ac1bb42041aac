// Stand-in for the UniClipboard Java plug-in jp.ne.donuts.uniclipboard.Clipboard: the clipboard is
// text kept in memory.
namespace jp.ne.donuts.uniclipboard
{
	public class Clipboard
	{
		static string ms_pText = "";

		static public void setText(string str) { ms_pText = str ?? ""; }
		static public string getText() { return ms_pText; }
	}
}
