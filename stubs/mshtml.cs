// Stand-in for the mshtml interop interfaces of Internet Explorer's document, which do not exist off
// Windows, and for the document of the stand-in browser (AxWebBrowser.cs): its body is the page text,
// and setting the body's innerHTML shows the new text in the browser.
using System;
using com.prirofen.mesh.flash.help;

namespace mshtml
{
	public interface IHTMLDocument2
	{
		IHTMLElement body { get; }
	}

	public interface IHTMLElement
	{
		string innerHTML { get; set; }
	}

	public class HTMLDocument : IHTMLDocument2, IOleCommandTarget
	{
		private HTMLBody bodyElement;

		internal HTMLDocument(AxSHDocVw.AxWebBrowser browser, string html)
		{
			this.bodyElement = new HTMLBody(browser, html);
		}

		public IHTMLElement body
		{
			get { return this.bodyElement; }
		}

		public void QueryStatus(ref Guid pguidCmdGroup, uint cCmds, IntPtr prgCmds, IntPtr pCmdText)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The command arrives here; there is no find dialog to open.
		/// </summary>
		public void Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, ref object pvaIn, ref object pvaOut)
		{
		}
	}

	internal class HTMLBody : IHTMLElement
	{
		private AxSHDocVw.AxWebBrowser browser;
		private string html;

		internal HTMLBody(AxSHDocVw.AxWebBrowser browser, string html)
		{
			this.browser = browser;
			this.html = html;
		}

		public string innerHTML
		{
			get { return this.html; }
			set
			{
				this.html = value;
				this.browser.ShowHtml(value);
			}
		}
	}
}
