/*
 * Exercises the Naver and Nate cutting code against pages built in memory or served from a
 * loopback HttpListener, then the writers that turn cut articles into files under C:\NewsClipping.
 * Each portal class wraps one Form1 and appends to that form's m_artitle and m_arContents lists,
 * so earlier results stay in place and later entries land after them. Title cutting fills
 * m_artitle, content cutting reads it back and fills m_arContents, and the writers read
 * m_arContents.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace NewsClipping.Tests
{
	public class ClippingTests
	{
		// Spaces that push a marker past the offset that the cutting code searches from.
		static string Pad(int length)
		{
			return new string(' ', length);
		}

		/// <summary>
		/// Builds a Naver list of 10000 spaces, a start marker, one dt link per entry and 7000
		/// spaces, with the closing marker only when endMarker is set; the tests show that 20
		/// entries pass and 19 fail.
		/// </summary>
		static string NaverList(int entries, bool endMarker)
		{
			StringBuilder page = new StringBuilder(Pad(10000) + "전체기사 리스트");
			for (int n = 0; n < entries; n++)
				page.Append("<dt><a href=\"http://news.naver.com/read?aid=" + n + "\">네이버 기사 " + n + "</a></dt>\n");
			return page + Pad(7000) + (endMarker ? "전체기사 리스트" : "");
		}

		static string NateList(bool endMarker)
		{
			// Nate pages always hold 90 links between MostHitDataStart and MostHitDataEnd, with
			// the start marker pushed 35000 characters in.
			StringBuilder page = new StringBuilder(Pad(35000) + "MostHitDataStart");
			for (int n = 0; n < 90; n++)
				page.Append("<li><a href=\"http://news.nate.com/view/" + n + "\" title=\"네이트 기사 " + n + "\">기사</a></li>\n");
			return page + Pad(15000) + (endMarker ? "MostHitDataEnd" : "");
		}

		static nsDef.stTitle Title(Form1 form, int index)
		{
			// m_artitle hands back object, so each read needs the cast.
			return (nsDef.stTitle)form.m_artitle[index];
		}

		[Fact]
		public void TitlesAreCutFromBothListPages()
		{
			using (Form1 form = new Form1())
			{
				Assert.True(new nsNaver(form).naver_news_title("IT", NaverList(20, true)));
				Assert.Equal(20, form.m_artitle.Count);
				Assert.Equal("http://news.naver.com/read?aid=19", Title(form, 19).url);
				Assert.Equal("네이버 기사 19", Title(form, 19).title);
				Assert.Equal("IT", Title(form, 19).subkind);
				Assert.Equal(1, Title(form, 19).kind);

				// Nate titles are appended after the 20 Naver ones, so Nate entry 0 sits at index
				// 20 and the count reaches 20 + 90 = 110.
				Assert.True(new nsNate(form).nate_news_title(NateList(true)));
				Assert.Equal(110, form.m_artitle.Count);
				// The link's host is expected to be rewritten from news.nate.com to
				// newscomm.nate.com.
				Assert.Equal("http://newscomm.nate.com/view/0", Title(form, 20).url);
				Assert.Equal("네이트 기사 0", Title(form, 20).title);
				Assert.Equal(2, Title(form, 20).kind);
				// Subkind follows position: entry 29 at index 49 is still 종합, entry 30 at index 50
				// starts 스포츠, and the last entry, 89 at index 109, is 연예.
				Assert.Equal("종합", Title(form, 49).subkind);
				Assert.Equal("스포츠", Title(form, 50).subkind);
				Assert.Equal("연예", Title(form, 109).subkind);
				Assert.Equal("http://newscomm.nate.com/view/89", Title(form, 109).url);
			}
		}

		[Fact]
		public void ShortOrIncompleteListsFailTheTitles()
		{
			using (Form1 form = new Form1())
			{
				Assert.False(new nsNaver(form).naver_news_title("IT", NaverList(20, false)));
				Assert.False(new nsNate(form).nate_news_title(NateList(false)));
				// A missing closing marker fails before any title is added.
				Assert.Empty(form.m_artitle);
				// A page too short for the first search, then one too short after the first marker.
				foreach (string page in new string[] { "<html>짧은 페이지</html>", Pad(35000) + "MostHitDataStart 전체기사 리스트" })
				{
					Assert.False(new nsNaver(form).naver_news_title("IT", page));
					Assert.False(new nsNate(form).nate_news_title(page));
				}
				// Nineteen entries fail even with both markers, yet the final count shows those 19
				// titles stay in the list.
				Assert.False(new nsNaver(form).naver_news_title("IT", NaverList(19, true)));
				// The last of the 90 entries lacks its link, then its title.
				Assert.False(new nsNate(form).nate_news_title(NateList(true).Replace("href=\"http://news.nate.com/view/89\"", "")));
				Assert.False(new nsNate(form).nate_news_title(NateList(true).Replace("title=\"네이트 기사 89\"", "")));
				// Failures after cutting began keep what was cut: 19 Naver titles plus 89 from
				// each broken Nate page, and nothing from the pages that failed earlier.
				Assert.Equal(19 + 89 + 89, form.m_artitle.Count);
			}
		}

		[Fact]
		public void ContentsAreCutFromArticlesServedOnLoopback()
		{
			string nateBody = "<p>" + new string('본', 120) + "</p>";
			string table = "<table><tr><td>" + new string('표', 40) + "</td></tr>";
			// Binding port 0 lets the system pick a free port; the probe is stopped so the
			// HttpListener can take that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			string site = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			HttpListener server = new HttpListener();
			server.Prefixes.Add(site);
			server.Start();
			// The server thread answers exactly five requests, one for each article queued below.
			new Thread(delegate()
			{
				try
				{
					for (int n = 0; n < 5; n++)
					{
						HttpListenerContext context = server.GetContext();
						string path = context.Request.Url.AbsolutePath;
						// Only /naver carries the padding and the //기사 내용 끝 line; /naver-short
						// shows the body is still cut without them, and /nate-short has no
						// articleTextBox at all.
						string page = path == "/naver"
							? Pad(15000) + "<div id=\"title\">제목</div><p>네이버 본문</p></div>\n//기사 내용 끝"
							: path == "/naver-short" ? "<div id=\"title\">제목</div><p>짧은 본문</p></div>"
							: path == "/nate-short" ? "<html>기사 없음</html>"
							: Pad(10000) + "<div id=\"articleTextBox\">" + nateBody + (path == "/nate-table" ? table : "") + "</div>";
						byte[] body = Encoding.UTF8.GetBytes(page);
						context.Response.OutputStream.Write(body, 0, body.Length);
						context.Response.Close();
					}
				}
				catch (Exception)
				{
					// The listener was closed before every article was asked for.
				}
			}).Start();
			try
			{
				using (Form1 form = new Form1())
				{
					nsDef.stTitle title = new nsDef.stTitle();
					title.kind = 1;
					title.subkind = "IT";
					title.title = "네이버 기사";
					title.url = site + "naver";
					form.m_artitle.Add(title);
					title.url = site + "naver-short";
					form.m_artitle.Add(title);
					new nsNaver(form).naver_news_contents();

					// Only kind changes here; subkind and title carry over from the Naver entries.
					title.kind = 2;
					foreach (string path in new string[] { "nate", "nate-short", "nate-table" })
					{
						title.url = site + path;
						form.m_artitle.Add(title);
					}
					new nsNate(form).nate_news_contents();

					// Five articles give four contents: /nate-short yields no entry, and the
					// others keep their request order.
					Assert.Equal(4, form.m_arContents.Count);
					Assert.Equal("<p>네이버 본문</p>", ((nsDef.stContents)form.m_arContents[0]).contents);
					Assert.Equal("<p>짧은 본문</p>", ((nsDef.stContents)form.m_arContents[1]).contents);
					// Nate contents keep the closing </div> and any table inside the text box.
					Assert.Equal(nateBody + "</div>", ((nsDef.stContents)form.m_arContents[2]).contents);
					Assert.Equal(nateBody + table + "</div>", ((nsDef.stContents)form.m_arContents[3]).contents);
				}
			}
			finally
			{
				// Closing the listener makes a pending GetContext throw, and the thread's empty
				// catch absorbs it.
				server.Close();
			}
		}

		static void Add(Form1 form, int kind, string subkind, string title)
		{
			nsDef.stContents contents = new nsDef.stContents();
			contents.kind = kind;
			contents.subkind = subkind;
			contents.title = title;
			contents.contents = "<p>" + title + " 본문</p>";
			form.m_arContents.Add(contents);
		}

		[Fact]
		public void PagesAndIndexAreWrittenForBothPortals()
		{
			// The writers expect this folder to exist.
			Directory.CreateDirectory(@"C:\NewsClipping");
			using (Form1 form = new Form1())
			{
				Add(form, 1, "IT", "n0");
				Add(form, 1, "IT", "n1");
				Add(form, 1, "정치", "n2");
				Add(form, 2, "종합", "t0");
				Add(form, 2, "스포츠", "t1");
				// write_news_index is private, so it is called through reflection.
				Private.Call(form, "write_news_index");
				new nsNaver(form).naver_news_write();
				new nsNate(form).nate_news_write();
			}
			string index = File.ReadAllText(@"C:\NewsClipping\index.htm");
			int at = 0;
			foreach (string part in new string[] { "[Naver]<br>", "[IT]<br>", "<a href=./naver/0.htm>n0</a>",
				"<a href=./naver/1.htm>n1</a>", "[정치]<br>", "<a href=./naver/2.htm>n2</a>", "[Nate]<br>",
				"[종합]<br>", "<a href=./nate/0.htm>t0</a>", "[스포츠]<br>", "<a href=./nate/1.htm>t1</a>", "</body></html>" })
			{
				// Each search starts where the previous part was found, so the parts must appear
				// in this order.
				at = index.IndexOf(part, at);
				Assert.True(at > 0, part);
			}
			string naver = File.ReadAllText(@"C:\NewsClipping\naver\2.htm");
			// Naver pages put the title in an h1 before the body; the Nate page is checked to have
			// none.
			Assert.Contains("<h1>n2</h1><br><br>\n\r<p>n2 본문</p>", naver);
			string nate = File.ReadAllText(@"C:\NewsClipping\nate\1.htm");
			Assert.Contains("<p>t1 본문</p>", nate);
			Assert.DoesNotContain("<h1>", nate);
		}
	}
}
