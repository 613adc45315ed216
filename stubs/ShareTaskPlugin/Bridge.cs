// Stand-in for the phone's share sheet (ShareTaskPlugin): it prints what would be shared.
using UnityEngine;

namespace ShareTaskPlugin
{
	public class Bridge
	{
		public static void Share(string title, string link, string text)
		{
			Debug.Log("share \"" + title + "\" " + link + " : " + text);
		}
	}
}
