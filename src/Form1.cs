/*
 * Main window: clicking Clipping downloads list pages from Naver and Nate news for the checked
 * sections and hands each page to nsNaver or nsNate. It then writes an index.htm that links every
 * entry in m_arContents, has those helpers write their article files, and starts an iSilo
 * converter. Checkbox states are saved to and restored from an INI file as thirteen 0/1 flags.
 * When copying is on, timer1 calls nsFile.findfile once a second and then copies into an iSilo
 * folder under the user's documents before disposing the form; otherwise the form is disposed at
 * the end of the click.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.IO;

using Microsoft.Win32;

namespace NewsClipping
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnClipping;
		private System.Windows.Forms.Label lblstate;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chiSiloXC;
		private System.Windows.Forms.CheckBox chiSiloX;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox chSub5;
		private System.Windows.Forms.CheckBox chSub4;
		private System.Windows.Forms.CheckBox chSub3;
		private System.Windows.Forms.CheckBox chSub2;
		private System.Windows.Forms.CheckBox chSub1;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Button btnAbout;
		private System.Windows.Forms.CheckBox chiSiloNot;
		private System.Windows.Forms.CheckBox chSub7;
		private System.Windows.Forms.CheckBox chSub6;
		private System.Windows.Forms.CheckBox chiSiloXCopy;
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Both lists are cleared at the start of every clipping run. The nsNaver and nsNate
		/// helpers receive this form, and write_news_index then reads m_arContents as
		/// nsDef.stContents entries grouped by portal kind and then by section.
		/// </summary>
		public ArrayList m_artitle = new ArrayList();
		public ArrayList m_arContents = new ArrayList();

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent because the CheckedChanged handlers are already
			// wired, so the enable/disable and iSilo exclusivity rules also apply to the restored
			// values.
			read_config();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.btnClipping = new System.Windows.Forms.Button();
			this.lblstate = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chiSiloXCopy = new System.Windows.Forms.CheckBox();
			this.chiSiloNot = new System.Windows.Forms.CheckBox();
			this.chiSiloXC = new System.Windows.Forms.CheckBox();
			this.chiSiloX = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.chSub6 = new System.Windows.Forms.CheckBox();
			this.chSub7 = new System.Windows.Forms.CheckBox();
			this.chSub5 = new System.Windows.Forms.CheckBox();
			this.chSub4 = new System.Windows.Forms.CheckBox();
			this.chSub3 = new System.Windows.Forms.CheckBox();
			this.chSub2 = new System.Windows.Forms.CheckBox();
			this.chSub1 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.btnAbout = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnClipping
			// 
			this.btnClipping.Location = new System.Drawing.Point(480, 16);
			this.btnClipping.Name = "btnClipping";
			this.btnClipping.Size = new System.Drawing.Size(112, 56);
			this.btnClipping.TabIndex = 0;
			this.btnClipping.Text = "Clipping";
			this.btnClipping.Click += new System.EventHandler(this.btnClipping_Click);
			// 
			// lblstate
			// 
			this.lblstate.Location = new System.Drawing.Point(8, 144);
			this.lblstate.Name = "lblstate";
			this.lblstate.Size = new System.Drawing.Size(584, 24);
			this.lblstate.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.chiSiloXCopy,
																					this.chiSiloNot,
																					this.chiSiloXC,
																					this.chiSiloX});
			this.groupBox1.Location = new System.Drawing.Point(8, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(464, 48);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " iSilo ";
			// 
			// chiSiloXCopy
			// 
			this.chiSiloXCopy.Location = new System.Drawing.Point(224, 16);
			this.chiSiloXCopy.Name = "chiSiloXCopy";
			this.chiSiloXCopy.TabIndex = 14;
			this.chiSiloXCopy.Text = "변환파일복사";
			// 
			// chiSiloNot
			// 
			this.chiSiloNot.Location = new System.Drawing.Point(336, 16);
			this.chiSiloNot.Name = "chiSiloNot";
			this.chiSiloNot.TabIndex = 13;
			this.chiSiloNot.Text = "변환안함";
			this.chiSiloNot.CheckedChanged += new System.EventHandler(this.chiSiloNot_CheckedChanged);
			// 
			// chiSiloXC
			// 
			this.chiSiloXC.Location = new System.Drawing.Point(112, 16);
			this.chiSiloXC.Name = "chiSiloXC";
			this.chiSiloXC.TabIndex = 12;
			this.chiSiloXC.Text = "iSiloXC 실행";
			this.chiSiloXC.CheckedChanged += new System.EventHandler(this.chiSiloXC_CheckedChanged);
			// 
			// chiSiloX
			// 
			this.chiSiloX.Checked = true;
			this.chiSiloX.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chiSiloX.Location = new System.Drawing.Point(8, 16);
			this.chiSiloX.Name = "chiSiloX";
			this.chiSiloX.TabIndex = 11;
			this.chiSiloX.Text = "iSiloX 실행";
			this.chiSiloX.CheckedChanged += new System.EventHandler(this.chiSiloX_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.chSub6,
																					this.chSub7,
																					this.chSub5,
																					this.chSub4,
																					this.chSub3,
																					this.chSub2,
																					this.chSub1,
																					this.checkBox2,
																					this.checkBox1});
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(464, 72);
			this.groupBox2.TabIndex = 12;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " NEWS ";
			// 
			// chSub6
			// 
			this.chSub6.Checked = true;
			this.chSub6.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chSub6.Location = new System.Drawing.Point(352, 16);
			this.chSub6.Name = "chSub6";
			this.chSub6.Size = new System.Drawing.Size(48, 24);
			this.chSub6.TabIndex = 17;
			this.chSub6.Text = "세계";
			// 
			// chSub7
			// 
			this.chSub7.Checked = true;
			this.chSub7.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chSub7.Location = new System.Drawing.Point(408, 12);
			this.chSub7.Name = "chSub7";
			this.chSub7.Size = new System.Drawing.Size(48, 32);
			this.chSub7.TabIndex = 16;
			this.chSub7.Text = "생활문화";
			// 
			// chSub5
			// 
			this.chSub5.Checked = true;
			this.chSub5.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chSub5.Location = new System.Drawing.Point(304, 16);
			this.chSub5.Name = "chSub5";
			this.chSub5.Size = new System.Drawing.Size(48, 24);
			this.chSub5.TabIndex = 15;
			this.chSub5.Text = "연예";
			// 
			// chSub4
			// 
			this.chSub4.Checked = true;
			this.chSub4.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chSub4.Location = new System.Drawing.Point(256, 16);
			this.chSub4.Name = "chSub4";
			this.chSub4.Size = new System.Drawing.Size(48, 24);
			this.chSub4.TabIndex = 14;
			this.chSub4.Text = "사회";
			// 
			// chSub3
			// 
			this.chSub3.Checked = true;
			this.chSub3.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chSub3.Location = new System.Drawing.Point(208, 16);
			this.chSub3.Name = "chSub3";
			this.chSub3.Size = new System.Drawing.Size(48, 24);
			this.chSub3.TabIndex = 13;
			this.chSub3.Text = "경제";
			// 
			// chSub2
			// 
			this.chSub2.Checked = true;
			this.chSub2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chSub2.Location = new System.Drawing.Point(160, 16);
			this.chSub2.Name = "chSub2";
			this.chSub2.Size = new System.Drawing.Size(48, 24);
			this.chSub2.TabIndex = 12;
			this.chSub2.Text = "정치";
			// 
			// chSub1
			// 
			this.chSub1.Checked = true;
			this.chSub1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chSub1.Location = new System.Drawing.Point(112, 16);
			this.chSub1.Name = "chSub1";
			this.chSub1.Size = new System.Drawing.Size(40, 24);
			this.chSub1.TabIndex = 11;
			this.chSub1.Text = "IT";
			// 
			// checkBox2
			// 
			this.checkBox2.Checked = true;
			this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox2.Location = new System.Drawing.Point(8, 40);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.TabIndex = 10;
			this.checkBox2.Text = "Nate News";
			// 
			// checkBox1
			// 
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.Location = new System.Drawing.Point(8, 16);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.TabIndex = 9;
			this.checkBox1.Text = "Naver news";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// btnAbout
			// 
			this.btnAbout.Location = new System.Drawing.Point(480, 80);
			this.btnAbout.Name = "btnAbout";
			this.btnAbout.Size = new System.Drawing.Size(112, 56);
			this.btnAbout.TabIndex = 13;
			this.btnAbout.Text = "About";
			this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(600, 174);
			this.Controls.Add(this.btnAbout);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblstate);
			this.Controls.Add(this.btnClipping);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = "NewsClipping [Ver1.1]";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}


		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Section boxes only matter for Naver; unchecking Naver greys them out but keeps their
			// checked state, which write_config still saves.
			chSub1.Enabled = checkBox1.Checked;
			chSub2.Enabled = checkBox1.Checked;
			chSub3.Enabled = checkBox1.Checked;
			chSub4.Enabled = checkBox1.Checked;
			chSub5.Enabled = checkBox1.Checked;
			chSub6.Enabled = checkBox1.Checked;
			chSub7.Enabled = checkBox1.Checked;
		}

		private void chiSiloX_CheckedChanged(object sender, System.EventArgs e)
		{
			// chiSiloX and chiSiloXC are kept mutually exclusive; setting the other box fires its
			// handler, which assigns this box the value it already has, so no further
			// CheckedChanged is raised and the exchange stops.
			chiSiloXC.Checked = !chiSiloX.Checked;
		}

		private void chiSiloXC_CheckedChanged(object sender, System.EventArgs e)
		{
			chiSiloX.Checked = !chiSiloXC.Checked;
		}

		private void chiSiloNot_CheckedChanged(object sender, System.EventArgs e)
		{
			// 변환안함 disables the converter choices and the copy option; isilo_copy also tests it
			// directly, so copying stays off even while chiSiloXCopy is still checked.
			chiSiloX.Enabled = !chiSiloNot.Checked;
			chiSiloXC.Enabled = !chiSiloNot.Checked;
			chiSiloXCopy.Enabled = !chiSiloNot.Checked;
		}

		private void btnAbout_Click(object sender, System.EventArgs e)
		{
			// ShowDialog blocks, so the browser is started only after the about box closes.
			new frmAbout().ShowDialog(this);
			Process.Start("iexplore", "http://blog.example/author/50042855753");
		}

		private void btnClipping_Click(object sender, System.EventArgs e)
		{
			string url = null;
			string html = null;
			string title = null;

			// Set when the loop index matches a checked section, so the !bFlag test skips
			// unchecked sections; it is reset after each fetch so the next index starts
			// unselected.
			bool bFlag = false;

			nsNaver naver = new nsNaver(this);
			nsNate nate = new nsNate(this);

			m_arContents.Clear();
			m_artitle.Clear();


			if (checkBox1.Checked)
			{
				// Index i maps to chSub1..chSub7 in order; each checked section gets its own list
				// page download and title parse before any contents are fetched.
				for (int i=0; i<7; i++)
				{
					if (i == 0 && chSub1.Checked)
					{
						title = "IT";
						url = "http://news.naver.com/main/list.nhn?mode=LSD&mid=sec&sid1=105";
						bFlag = true;
					}
					else if (i == 1 && chSub2.Checked)
					{
						title = "정치";
						url = "http://news.naver.com/main/list.nhn?mode=LSD&mid=sec&sid1=100";
						bFlag = true;
					}
					else if (i == 2 && chSub3.Checked)
					{
						title = "경제";
						url = "http://news.naver.com/main/list.nhn?mode=LSD&mid=sec&sid1=101";
						bFlag = true;
					}
					else if (i == 3 && chSub4.Checked)
					{
						title = "사회";
						url = "http://news.naver.com/main/list.nhn?mode=LSD&mid=sec&sid1=102";
						bFlag = true;
					}
					else if (i == 4 && chSub5.Checked)
					{
						title = "연예";
						url = "http://news.naver.com/main/list.nhn?mode=LSD&mid=sec&sid1=106";
						bFlag = true;
					}
					else if (i == 5 && chSub6.Checked)
					{
						title = "세계";
						url = "http://news.naver.com/main/list.nhn?mode=LSD&mid=sec&sid1=104";
						bFlag = true;
					}
					else if (i == 6 && chSub7.Checked)
					{
						title = "생활문화";
						url = "http://news.naver.com/main/list.nhn?mode=LSD&mid=sec&sid1=103";
						bFlag = true;
					}

					if (!bFlag)
						continue;
					
					html = download_html(url);
					// download_html has already shown an error and disposed the form when it
					// returns null, so the run stops here.
					if (html == null) return;
					if (!naver.naver_news_title( title, html))
					{
						lblstate.Text = "News Title read fail [" + title + "]";
						return;
					}
					bFlag = false;
				}
				// Called once after all sections are parsed, so contents are fetched for every
				// selected section together.
				naver.naver_news_contents();
			}

			if (checkBox2.Checked)
			{
				url = "http://newscomm.nate.com/etc/history/hisMostHit.asp?sec=1";
				html = download_html(url);
				if (html == null) return;
				if (!nate.nate_news_title(html))
				{
					lblstate.Text = "News Title read fail";
					return;
				}
				nate.nate_news_contents();
			}

		
			lblstate.Text = "index.htm file 생성";
			// Refresh repaints the label at once; the whole run executes on the UI thread, so
			// otherwise the status text would not show until the handler returns.
			this.lblstate.Refresh();
			// The index is built from whatever m_arContents holds after both portals were read,
			// before the per-portal files are written.
			write_news_index();

			if (checkBox1.Checked)
			{
				lblstate.Text = "Naver News 생성";
				this.lblstate.Refresh();
				naver.naver_news_write();
			}
			if (checkBox2.Checked)
			{
				lblstate.Text = "Nate News 생성";
				this.lblstate.Refresh();
				nate.nate_news_write();
			}

			if (chiSiloNot.Checked)
				MessageBox.Show("완료 되었습니다");
			else
				isilo_run();

			// Saved only when the run reaches this point; an early return on a download or parse
			// failure leaves the previous settings file unchanged.
			write_config();
			// With copying off or 변환안함 checked, the form closes right away; otherwise
			// timer1_Tick closes it after the copy.
			if (isilo_copy() == false)
				this.Dispose();
		}
		void isilo_run()
		{
			// iSiloX is started from a fixed install path, iSiloXC by bare name left to Windows to
			// resolve; both get the same newsclipping.ixl argument.
			if (chiSiloX.Checked)
				Process.Start("C:\\Program Files\\iSilo\\iSiloX\\iSiloX.exe", "-x newsclipping.ixl");
			else
				Process.Start("iSiloXC.exe", "-x newsclipping.ixl");
		}
		bool isilo_copy()
		{
			// With 변환안함 checked nothing is converted, so there is nothing to wait for.
			if (chiSiloXCopy.Checked == false || chiSiloNot.Checked)
				return false;
			// Returning true tells btnClipping_Click not to dispose the form, because timer1_Tick
			// still has to run.
			timer1.Start();
			return true;
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			nsFile nsfile = new nsFile();
			// Until findfile succeeds each tick just returns and the timer fires again a second
			// later; the code sets no limit on how long this repeats.
			if (!nsfile.findfile())
				return;

			string folder = null;
			// The Personal value of the Shell Folders key gives the user's documents folder; the
			// copy target is that folder plus \iSilo, created first by makedirectory.
			RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders", true);
			if (regKey != null)
			{

				folder = regKey.GetValue("Personal", "").ToString().Trim();
				folder += "\\iSilo";
				nsfile.makedirectory(folder);
				nsfile.copyfile(folder);
				regKey.Close();
			}
			// Runs even when the registry key cannot be opened, in which case nothing is copied.
			this.Dispose();
		}

		void read_config()
		{
			StringBuilder sb = new StringBuilder(128);
		
			// The default "error" marks a missing file or key; the 128-character buffer fits the
			// 26-character string write_config produces.
			nsDef.GetPrivateProfileString("config", "value", "error", sb, 128, "C:\\NewsClipping\\config.ini");
			if (sb.ToString() != "error")
			{
				// write_config ends every flag with '|', so the split yields 14 parts and the
				// empty last one matches no case. Fields map by position, and any text other than
				// "0", empty included, counts as checked. Example: "1|0|1|..." checks Naver,
				// unchecks Nate and checks IT.
				string[] aryNum = sb.ToString().Split('|');
				int n;
				for (n=0; n<aryNum.Length; n++)
				{
					switch(n)
					{
						case 0:
							checkBox1.Checked = ((aryNum[n] == "0") ? false:true);
							break;
						case 1:
							checkBox2.Checked = ((aryNum[n] == "0") ? false:true);
							break;
						case 2:
							chSub1.Checked = ((aryNum[n] == "0") ? false:true);
							break;
						case 3:
							chSub2.Checked = ((aryNum[n] == "0") ? false:true);
							break;
						case 4:
							chSub3.Checked = ((aryNum[n] == "0") ? false:true);
							break;
						case 5:
							chSub4.Checked = ((aryNum[n] == "0") ? false:true);
							break;
						case 6:
							chSub5.Checked = ((aryNum[n] == "0") ? false:true);
							break;
						case 7:
							chSub6.Checked = ((aryNum[n] == "0") ? false:true);
							break;
						case 8:
							chSub7.Checked = ((aryNum[n] == "0") ? false:true);
							break;
						// Indexes 9 and 10 are applied in order and each fires the exclusivity
						// handler, so index 10 decides which converter box ends up checked.
						case 9:
							chiSiloX.Checked = ((aryNum[n] == "0") ? false:true);
							break;
						case 10:
							chiSiloXC.Checked = ((aryNum[n] == "0") ? false:true);
							break;
						case 11:
							chiSiloNot.Checked = ((aryNum[n] == "0") ? false:true);
							break;
						case 12:
							chiSiloXCopy.Checked = ((aryNum[n] == "0") ? false:true);
							break;
					}
				}
			}
		}
		void write_config()
		{
			string basepath = "C:\\NewsClipping";
			if (!Directory.Exists(basepath))
				Directory.CreateDirectory(basepath);

			string str = null;
			// Field order must match the case numbers in read_config; a new box means appending
			// here and adding the next case there.
			str = (checkBox1.Checked ? "1|" : "0|"); 
			str += (checkBox2.Checked ? "1|" : "0|");
			str += (chSub1.Checked ? "1|" : "0|");
			str += (chSub2.Checked ? "1|" : "0|");
			str += (chSub3.Checked ? "1|" : "0|");
			str += (chSub4.Checked ? "1|" : "0|");
			str += (chSub5.Checked ? "1|" : "0|");
			str += (chSub6.Checked ? "1|" : "0|");
			str += (chSub7.Checked ? "1|" : "0|");
			str += (chiSiloX.Checked ? "1|" : "0|");
			str += (chiSiloXC.Checked ? "1|" : "0|");
			str += (chiSiloNot.Checked ? "1|" : "0|");
			str += (chiSiloXCopy.Checked ? "1|" : "0|");


			nsDef.WritePrivateProfileString("config", "value", str, "C:\\NewsClipping\\config.ini");
		}
	

		public string download_html(string url)
		{
			try
			{
				// The list pages are requested with an empty form POST, and the body is decoded
				// with Encoding.Default, the system ANSI code page, not a charset from the
				// response.
				WebRequest request = WebRequest.Create(url);
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				request.ContentLength = 0;
		
				WebResponse response = request.GetResponse();
				Encoding enc = Encoding.Default;
				Stream stream = response.GetResponseStream();
				StreamReader sr = new StreamReader(stream, enc);
				string html = sr.ReadToEnd();
				sr.Close();
				response.Close();
				return html;
			}
			catch(Exception exp)
			{
				// On any failure the user sees the message, the form is disposed and null goes
				// back to the caller.
				MessageBox.Show("WebPage를 읽어오지 못 했습니다\n\r"+ exp.Message, "Naver News Clipping");
				this.Dispose();
			}
			return null;
		}

		void write_news_index()
		{
			// pkind starts at 0, which is no eKIND value, so the first entry always writes a
			// portal header.
			int pkind = 0;
			int subnum = 0;
			string portal = null;
			string str = null;
			string subkind = null;

			nsFile nsfile = new nsFile();
			// Old output is deleted before index.htm is recreated; every later step appends, and
			// any non-null result from nsFile ends the index early.
			nsfile.deletefile();


			str = "<html><head><meta http-equiv='Content-Type' content='text/html; charset=utf-8'></head><body>";
			if (nsfile.writefile(0, "index.htm", str) != null)
				return;
		
			foreach(nsDef.stContents cont in m_arContents)
			{
				if (pkind != cont.kind)
				{
					if (cont.kind == (int)nsDef.eKIND.naver)
					{
						subnum = 0;
						portal = "naver";
						if (nsfile.appendfile(0, "index.htm", "[Naver]<br>") != null)
							return;
					}
					else if (cont.kind == (int)nsDef.eKIND.nate)
					{
						subnum = 0;
						portal = "nate";
						if (nsfile.appendfile(0, "index.htm", "<br><br>[Nate]<br>") != null)
							return;
					}
					pkind = cont.kind;
				}

				// subkind is not reset when the portal changes, so a Nate section named like the
				// last Naver section gets no new header.
				if (subkind != cont.subkind)
				{
					subkind = cont.subkind;
					if (nsfile.appendfile(0, "index.htm", "[" + cont.subkind + "]<br>") != null)
						return;
				}

				// subnum numbers entries within a portal and resets only on a portal change, not
				// per section. Example: two Naver IT entries, one Naver 정치 entry, then one Nate
				// entry give ./naver/0.htm, ./naver/1.htm, ./naver/2.htm and ./nate/0.htm.
				str = "<a href=./" + portal + "/" + subnum + ".htm>" + cont.title + "</a><br>";
				if (nsfile.appendfile(0, "index.htm", str) != null)
					return;
				subnum++;
			}
			str = "</body></html>";
			if (nsfile.appendfile(0, "index.htm", str) != null)
				return;
			
			return;
		}

		public void OnShowMessage(int kind, string msg)
		{
			lblstate.Text = msg;
			// Kind 1 also shows a message box and eMSG.DEBUG forces a repaint; any other kind only
			// sets the text, which appears once the UI thread gets back to painting.
			if (kind == 1)
				MessageBox.Show(msg);
			else if (kind == (int)eMSG.DEBUG)
			{
				lblstate.Text = msg;
				this.lblstate.Refresh();
			}
		}
	}
}
