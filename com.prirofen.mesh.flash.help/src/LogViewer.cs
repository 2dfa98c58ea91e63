using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.prirofen.mesh.flash.help
{
	/// <summary>
	/// The Error Log window: the log file's text as the Logger reads it, read-only.
	/// </summary>
	public class LogViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox logText;
		private System.ComponentModel.Container components = null;

		public LogViewer(com.prirofen.mesh.log.Logger log)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.logText.Text = log.GetLogContents();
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
			this.logText = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// logText
			// 
			this.logText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logText.Multiline = true;
			this.logText.Name = "logText";
			this.logText.ReadOnly = true;
			this.logText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.logText.TabIndex = 0;
			this.logText.WordWrap = false;
			// 
			// LogViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.logText);
			this.Name = "LogViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Error Log";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
