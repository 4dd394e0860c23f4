/*
 * Opens url in one of three ways: Unity's OpenURL, JavaScript evaluated in the page, or a native
 * openWindow function.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class UrlLink : MonoBehaviour
{
	public string url;

	[DllImport("__Internal", EntryPoint = "openWindow")]
	private static extern void openWindow(string url);

	public void OpenLink()
	{
		Application.OpenURL(url);
	}

	public void OpenLinkJS()
	{
		Application.ExternalEval("window.open('" + EscapeForJs(url) + "');");
	}

	public void OpenLinkJSPlugin()
	{
		openWindow(url);
	}

	static string EscapeForJs(string value)
	{
		if (value == null)
		{
			return string.Empty;
		}
		// Backslashes are doubled first so the escapes added afterwards are not doubled again; a'b
		// becomes a\'b inside the quoted call.
		return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
	}
}
