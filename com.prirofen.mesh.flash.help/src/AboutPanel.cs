using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.prirofen.mesh.flash.help
{
	/// <summary>
	/// The About box: the program's name, with its version and copyright as the splash shows them.
	/// </summary>
	public class AboutPanel : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label versionLabel;
		private System.Windows.Forms.Label typeLabel;
		private System.Windows.Forms.Label copyrightLabel;
		private System.Windows.Forms.Button okButton;
		private System.ComponentModel.Container components = null;

		public AboutPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so it stays null and this check
				// skips it.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base form disposes the labels and button held in Controls, so they need no
			// disposal here.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.nameLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.typeLabel = new System.Windows.Forms.Label();
			this.copyrightLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// nameLabel
			// 
			this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.nameLabel.Location = new System.Drawing.Point(16, 16);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(336, 24);
			this.nameLabel.TabIndex = 0;
			this.nameLabel.Text = "Flash Resource Manager";
			// 
			// versionLabel
			// 
			this.versionLabel.Location = new System.Drawing.Point(16, 48);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(336, 16);
			this.versionLabel.TabIndex = 1;
			this.versionLabel.Text = "Version 9.3, for Flash MX 2004 (+7.2)";
			// 
			// typeLabel
			// 
			this.typeLabel.Location = new System.Drawing.Point(16, 64);
			this.typeLabel.Name = "typeLabel";
			this.typeLabel.Size = new System.Drawing.Size(336, 16);
			this.typeLabel.TabIndex = 2;
			this.typeLabel.Text = "FlashToH2HP Helpfile";
			// 
			// copyrightLabel
			// 
			this.copyrightLabel.Location = new System.Drawing.Point(16, 80);
			this.copyrightLabel.Name = "copyrightLabel";
			this.copyrightLabel.Size = new System.Drawing.Size(336, 16);
			this.copyrightLabel.TabIndex = 3;
			this.copyrightLabel.Text = "Copyright 2003 Example Software Inc.";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(277, 108);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			// 
			// AboutPanel
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(368, 144);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.copyrightLabel);
			this.Controls.Add(this.typeLabel);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.nameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutPanel";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About Flash Resource Manager";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
