using System;
using System.Runtime.InteropServices;

namespace com.prirofen.mesh.flash.help
{
	/// <summary>
	/// The COM command interface of the browser's document; findInDocMenu_Activate sends it the Find
	/// command. QueryStatus is declared first, as in the COM interface, so that Exec has its own slot.
	/// </summary>
	[ComImport, Guid("b722bccb-4e68-101b-a2bc-00aa00404770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleCommandTarget
	{
		void QueryStatus(ref Guid pguidCmdGroup, uint cCmds, IntPtr prgCmds, IntPtr pCmdText);

		void Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, ref object pvaIn, ref object pvaOut);
	}
}
