/*
 * Holds the kernel32 INI-file imports Form1 uses for its settings, the record types for collected
 * titles and contents, and the portal kinds that tag each record; eMSG gives OnShowMessage its
 * repaint kind.
 */
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NewsClipping
{
	/// <summary>
	/// Summary description for nsDef.
	/// </summary>
	public class nsDef
	{
		[DllImport("kernel32")]
		public static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);
		[DllImport("kernel32")]
		public static extern uint GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);

		[DllImport("kernel32")]
		public static extern int GetPrivateProfileString(string lpAppName, string lpKeyName,	string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

		public nsDef()
		{
		}

		public struct stContents
		{
			public int kind;
			public string subkind;
			public string title;
			public string contents;
		}
		public struct stTitle
		{
			public int kind;
			public string subkind;
			public string url;
			public string title;
		}
		public enum eKIND
		{
			/// <summary>
			/// Numbering starts at 1 so Form1 can use 0 as its "no portal yet" value in
			/// write_news_index.
			/// </summary>
			naver = 1,
			nate = 2
		}
	}
	/// <summary>
	/// Message kinds of Form1.OnShowMessage: DEBUG sets and repaints the status label.
	/// </summary>
	public enum eMSG
	{
		DEBUG = 2
	}
}
