// Stand-in for AxSHDocVw.AxWebBrowser, the ActiveX wrapper of Internet Explorer, and for the SHDocVw
// command enums it takes; neither exists off Windows. It renders nothing: a local file's text is shown
// as it is, markup and all, and any other URL as its address only, since there is no network. It keeps
// the back and forward history, and paints the spans that the program wraps around a search term on
// their background colour. Print and find reach it and do nothing, for it has no dialogs of its own.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);

	public class DWebBrowserEvents2_DocumentCompleteEvent
	{
	}

	public class AxWebBrowser : ScrollableControl, ISupportInitialize
	{
		private const TextFormatFlags format = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.ExpandTabs;
		private static readonly Regex highlight = new Regex("<span\\s+style=\"background-color:\\s*([^\"]+)\">(.*?)</span>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
		private ArrayList history = new ArrayList();
		private int position = -1;
		private mshtml.HTMLDocument document;
		private string html = "";

		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

		public AxWebBrowser()
		{
			this.AutoScroll = true;
			this.BackColor = SystemColors.Window;
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public ContainerControl ContainingControl { get; set; }
		public AxHost.State OcxState { get; set; }

		public string LocationURL
		{
			get { return this.position < 0 ? null : (string)this.history[this.position]; }
		}

		public object Document
		{
			get { return this.document; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			this.history.RemoveRange(this.position + 1, this.history.Count - this.position - 1);
			this.history.Add(URL);
			this.position++;
			this.load();
		}

		public void GoBack()
		{
			if (this.position < 1)
			{
				throw new InvalidOperationException("There is no page to go back to.");
			}
			this.position--;
			this.load();
		}

		public void GoForward()
		{
			if (this.position >= this.history.Count - 1)
			{
				throw new InvalidOperationException("There is no page to go forward to.");
			}
			this.position++;
			this.load();
		}

		public void Refresh2(ref object level)
		{
			this.load();
		}

		public void Stop()
		{
		}

		public void ExecWB(SHDocVw.OLECMDID cmdID, SHDocVw.OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut)
		{
		}

		/// <summary>
		/// Shows the current page and raises DocumentComplete once, after the caller has returned.
		/// </summary>
		private void load()
		{
			string url = this.LocationURL;
			string html = url;
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile)
			{
				try
				{
					html = File.ReadAllText(uri.LocalPath);
				}
				catch (IOException e)
				{
					html = e.Message;
				}
			}
			this.document = new mshtml.HTMLDocument(this, html);
			this.ShowHtml(html);
			Timer complete = new Timer();
			complete.Interval = 1;
			complete.Tick += delegate
			{
				complete.Dispose();
				if (this.DocumentComplete != null)
				{
					this.DocumentComplete(this, new DWebBrowserEvents2_DocumentCompleteEvent());
				}
			};
			complete.Start();
		}

		internal void ShowHtml(string html)
		{
			this.html = html;
			string[] lines = html.Split('\n');
			int width = 0;
			foreach (string line in lines)
			{
				width = Math.Max(width, TextRenderer.MeasureText(line, this.Font, Size.Empty, format).Width);
			}
			this.AutoScrollMinSize = new Size(width, lines.Length * this.FontHeight);
			this.AutoScrollPosition = Point.Empty;
			this.Invalidate();
		}

		/// <summary>
		/// Draws the text as it is, line by line, and fills the background of each span that the
		/// program wrapped around a search term with that span's colour.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Point at = this.AutoScrollPosition;
			int start = 0;
			foreach (Match match in highlight.Matches(this.html))
			{
				Group term = match.Groups[2];
				at = this.drawText(e.Graphics, this.html.Substring(start, term.Index - start), at, Color.Empty);
				at = this.drawText(e.Graphics, term.Value, at, ColorTranslator.FromHtml(match.Groups[1].Value.Trim()));
				start = term.Index + term.Length;
			}
			this.drawText(e.Graphics, this.html.Substring(start), at, Color.Empty);
		}

		private Point drawText(Graphics graphics, string text, Point at, Color back)
		{
			string[] lines = text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				if (i > 0)
				{
					at = new Point(this.AutoScrollPosition.X, at.Y + this.FontHeight);
				}
				string line = lines[i].TrimEnd('\r');
				Size size = TextRenderer.MeasureText(graphics, line, this.Font, Size.Empty, format);
				if (back != Color.Empty)
				{
					using (SolidBrush brush = new SolidBrush(back))
					{
						graphics.FillRectangle(brush, new Rectangle(at, size));
					}
				}
				TextRenderer.DrawText(graphics, line, this.Font, at, this.ForeColor, format);
				at.X += size.Width;
			}
			return at;
		}
	}
}

namespace SHDocVw
{
	public enum OLECMDID
	{
		OLECMDID_PRINT = 6,
	}

	public enum OLECMDEXECOPT
	{
		OLECMDEXECOPT_PROMPTUSER = 1,
	}
}
