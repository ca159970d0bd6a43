using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NewsClipping
{
    /// <summary>
    /// Cuts headline links out of the Nate page, downloads each article and writes it to
    /// C:\NewsClipping\nate.
    /// </summary>
    public class nsNate
    {
        Form1 m_frm = null;
        public nsNate(Form1 nsfrm)
        {
            m_frm = nsfrm;
        }
        /// <summary>
        /// Takes the page HTML and adds exactly 90 entries to m_artitle. Returns false only when a
        /// marker, a link or a title is missing, and entries added before a later failure stay in
        /// the list.
        /// </summary>
        public bool nate_news_title(string html)
        {
            int i = 0;
            int key = 0;
            string st = null;
            // The search starts at offset 35000, so a marker earlier in the page, or in a shorter
            // page, is not found.
            key = html.IndexOf("MostHitDataStart", Math.Min(35000, html.Length));
            if (key <= 0)
                return false;
            html = html.Remove(0, key);
            // This search is relative to the trimmed text, so the end marker must lie at least
            // 15000 characters after the start marker.
            key = html.IndexOf("MostHitDataEnd", Math.Min(15000, html.Length));
            if (key <= 0)
                return false;
            html = html.Remove(key, html.Length - key);

            if (key <= 0)
                return false;

            for (i = 0; i < 90; i++)
            {
                key = html.IndexOf("href=", 0);
                if (key < 0)
                    return false;
                html = html.Remove(0, key + 6);

                key = html.IndexOf("title", 0);
                if (key < 0)
                    return false;
                st = html.Substring(0, key);
                // When another href comes before the next "title", the link is taken from that
                // last href instead.
                key = st.LastIndexOf("href=");

                if (key > 0)
                {
                    html = html.Remove(0, key+6);
                    key = html.IndexOf("title", 0);
                    st = html.Substring(0, key);
                }

                key = st.LastIndexOf("\"");
                if (key > 0)
                    st = st.Substring(0, key);
                key = st.IndexOf("news.nate.com", 0);
                // Drops the first 20 characters when the domain appears inside the link, leaving a
                // path that is appended to the base URL below.
                if (key > 0)
                    st = st.Remove(0, 20);

                nsDef.stTitle stitle = new nsDef.stTitle();
                stitle.kind = (int)nsDef.eKIND.nate;
                // Items 0 to 29, 30 to 59 and 60 to 89 get the three category labels in order.
                if(i >= 60)
                    stitle.subkind = "연예";
                else if(i >= 30)
                    stitle.subkind = "스포츠";
                else
                    stitle.subkind = "종합";
                stitle.url = "http://newscomm.nate.com" + st;
                html = html.Remove(0, st.Length);

                key = html.IndexOf("title", 0);
                html = html.Remove(0, key + 7);
                key = html.IndexOf(">", 5);
                st = html.Substring(0, key - 1);
                stitle.title = st;
                m_frm.m_artitle.Add(stitle);

                m_frm.OnShowMessage((int)eMSG.DEBUG, @"[제목] " + st);
                System.Diagnostics.Debug.WriteLine(i.ToString() + ": " + stitle.url);

            }

            return true;
        }
        /// <summary>
        /// Only Nate entries are fetched. Failed downloads (null) and pages without the article
        /// marker are skipped without a message.
        /// </summary>
        public void nate_news_contents()
        {
            int i = 0;
            int key = 0;
            string html = null;

            // News 가져오기
            foreach (nsDef.stTitle title in m_frm.m_artitle)
            {
                if (title.kind != (int)nsDef.eKIND.nate)
                    continue;

                html = m_frm.download_html(title.url);

                if (html == null)
                {
                    continue;
                }

                // A page without the article marker past offset 10000 is skipped like a failed
                // download.
                key = html.IndexOf("articleTextBox", Math.Min(10000, html.Length));
                if (key < 0)
                    continue;
                key = html.IndexOf(">", key);
                // The closing div is searched from at least 100 characters past the opening tag.
                i = html.IndexOf("/div>", key + 100);
                html = html.Substring(key + 1, i + 4 - key);

                // Only the first table in the extracted block is removed, and only when it is closed.
                key = html.IndexOf("<table", 0);
                if (key > 0)
                {
                    i = html.IndexOf("/table>", key + 30);
                    if (i > 0)
                        html = html.Remove(key, i + 7 - key);
                }

                nsDef.stContents stcont = new nsDef.stContents();
                stcont.kind = (int)nsDef.eKIND.nate;
                stcont.subkind = title.subkind;
                stcont.title = title.title;
                stcont.contents = html;
                m_frm.m_arContents.Add(stcont);

                m_frm.OnShowMessage((int)eMSG.DEBUG, @"[내용] " + html);
            }
        }

        /// <summary>
        /// Files are numbered from 0 over Nate entries only. The first failed write stops the loop,
        /// leaving later articles unwritten.
        /// </summary>
        public void nate_news_write()
        {
            int i = 0;
            string html = null;
            nsFile nsfile = new nsFile();

            i = 0;

            foreach (nsDef.stContents contents in m_frm.m_arContents)
            {
                if (contents.kind != (int)nsDef.eKIND.nate)
                    continue;

                // A fresh header overwrites any file of the same number from an earlier run.
                html = "<html><head><meta http-equiv='Content-Type' content='text/html; charset=utf-8'></head><body>";
                if (nsfile.writefile((int)nsDef.eKIND.nate, i.ToString() + ".htm", html) != null)
                    return;
                if (nsfile.appendfile((int)nsDef.eKIND.nate, i.ToString() + ".htm", contents.contents) != null)
                    return;
                html = "</body></html>";
                if (nsfile.appendfile((int)nsDef.eKIND.nate, i.ToString() + ".htm", html) != null)
                    return;

                m_frm.OnShowMessage((int)eMSG.DEBUG, @"[파일생성] " + i.ToString() + ".htm");
                i++;
            }
        }
    }
}
