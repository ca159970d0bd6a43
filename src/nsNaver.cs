/*
 * Scrapes Naver news list pages into title entries on the form's m_artitle, downloads each listed
 * article into m_arContents, and writes the Naver contents out as numbered HTML files through
 * nsFile. The methods share no state except the form's lists. naver_news_title must fill m_artitle
 * before naver_news_contents runs, and that must run before naver_news_write.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Sockets;

namespace NewsClipping
{
    public class nsNaver
    {
         /// <summary>
         /// The form owns the shared lists and provides download_html and OnShowMessage to the
         /// methods below.
         /// </summary>
         Form1 m_frm = null;
        public nsNaver(Form1 nsfrm)
        {
            m_frm = nsfrm;
        }
        /// <summary>
        /// subkind labels all 20 entries taken from this page. Returns false when the list marker
        /// is not found twice or the list holds fewer than 20 entries.
        /// </summary>
        public bool naver_news_title(string subkind, string html)
        {
            int i = 0;
            int key = 0;
            string st = null;

            // The first marker must lie at or after offset 10000, or at the page end for shorter
            // pages. The text before it is then dropped, so later offsets count from the marker.
            key = html.IndexOf("전체기사 리스트", Math.Min(10000, html.Length));
            if (key <= 0)
                return false;
            html = html.Remove(0, key);
            // Searching from offset 7000 skips the marker now at index 0, so the closing marker
            // must sit at least 7000 characters further on. Everything from it onward is cut off,
            // leaving only the list.
            key = html.IndexOf("전체기사 리스트", Math.Min(7000, html.Length));
            if (key <= 0)
                return false;
            html = html.Remove(key, html.Length - key);

            if (key <= 0)
                return false;

            for (i = 0; i < 20; i++)
            {
                key = html.IndexOf("<dt>", 0);
                if (key < 0)
                    return false;
                html = html.Remove(0, key);

                key = html.IndexOf("href=", 0);
                // Removing key + 6 drops href= and its opening quote, so the URL starts at index
                // 0. The Substring below ends one character before > to drop the closing quote.
                html = html.Remove(0, key + 6);
                key = html.IndexOf(">", 0);
                st = html.Substring(0, key - 1);

                nsDef.stTitle stitle = new nsDef.stTitle();
                stitle.kind = (int)nsDef.eKIND.naver;
                stitle.url = st;
                // Once the URL is removed, the text starts with the closing quote and >, which is
                // why the title Substring starts at 2. For x">Headline</a>, the URL is x and the
                // title is Headline.
                html = html.Remove(0, st.Length);

                key = html.IndexOf("</a>", 5);
                st = html.Substring(2, key - 2);
                stitle.title = st;
                stitle.subkind = subkind;
                m_frm.m_artitle.Add(stitle);

                m_frm.OnShowMessage((int)eMSG.DEBUG, @"[제목] " + st);
                System.Diagnostics.Debug.WriteLine(i.ToString() + ": " + stitle.url);
                System.Diagnostics.Debug.WriteLine(i.ToString() + ":    " + stitle.title);
                

            }

            return true;
        }
        public void naver_news_contents()
        {
            int key = 0;
            string html = null;

          
            // News 가져오기
            foreach (nsDef.stTitle title in m_frm.m_artitle)
            {
                // Every entry in m_artitle is downloaded, whatever its kind, and a null result
                // skips the entry.
                html = m_frm.download_html(title.url);

                if (html == null)
                {
                    continue;
                }

                // Text from this marker onward is dropped only when the marker appears at or after
                // offset 15000.
                key = html.IndexOf("//기사 내용", Math.Min(15000, html.Length));
                if (key > 0)
                    html = html.Remove(key, html.Length - key);

                // The last <div id= left in the text marks where the article block starts.
                key = html.LastIndexOf("<div id=");
                if (key > 0)
                    html = html.Remove(0, key);

                // Text up to and including the first /div> is removed, and then everything from
                // the last </div> on, so the stored contents keep only what lies between.
                key = html.IndexOf("/div>", 0);
                html = html.Remove(0, key + 5);

                key = html.LastIndexOf("</div>");
                if (key > 0)
                    html = html.Remove(key, html.Length - key);

                nsDef.stContents stcont = new nsDef.stContents();
                stcont.kind = (int)nsDef.eKIND.naver;
                stcont.title = title.title;
                stcont.subkind = title.subkind;
                stcont.contents = html;
                m_frm.m_arContents.Add(stcont);

                m_frm.OnShowMessage((int)eMSG.DEBUG, @"[내용] " + html);
            }
        }

        public void naver_news_write()
        {
            int i = 0;
            string html = null;
            nsFile nsfile = new nsFile();

            
            // i counts only Naver entries, so files are named 0.htm, 1.htm and so on in list
            // order.
            i = 0;
            foreach (nsDef.stContents contents in m_frm.m_arContents)
            {
                if (contents.kind != (int)nsDef.eKIND.naver)
                    continue;

                html = "<html><head><meta http-equiv='Content-Type' content='text/html; charset=utf-8'></head><body>";
                // writefile replaces any earlier file of the same name and creates the folder that
                // the appends below need. Any non-null error result ends the whole loop and leaves
                // later entries unwritten.
                if (nsfile.writefile((int)nsDef.eKIND.naver, i.ToString() + ".htm", html) != null)
                    return;
                html = "<h1>" + contents.title + "</h1><br><br>";
                if (nsfile.appendfile((int)nsDef.eKIND.naver, i.ToString() + ".htm", html) != null)
                    return;
                if (nsfile.appendfile((int)nsDef.eKIND.naver, i.ToString() + ".htm", contents.contents) != null)
                    return;
                html = "</body></html>";
                if (nsfile.appendfile((int)nsDef.eKIND.naver, i.ToString() + ".htm", html) != null)
                    return;

                m_frm.OnShowMessage((int)eMSG.DEBUG, @"[파일생성] " + i.ToString() + ".htm");
                i++;
            }
        }
    }
}
