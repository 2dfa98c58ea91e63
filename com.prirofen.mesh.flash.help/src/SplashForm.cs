/*
 * Shows a borderless splash window with fixed caption labels and one status label. The main form
 * runs it on its own thread, updates the status through Invoke into SetStatus, and closes it the
 * same way when startup ends.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.prirofen.mesh.flash.help
{
	public class SplashForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The only label changed at run time; the others keep their designer text.
		/// </summary>
		private System.Windows.Forms.Label statusLabel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label copyrightLabel;
		private System.Windows.Forms.Label typeLabel;
		private System.Windows.Forms.Label versionLabel;

		public SplashForm()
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
			// Components are released only on an explicit Dispose, not from a finalizer.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SplashForm));
            this.statusLabel = new System.Windows.Forms.Label();
            this.copyrightLabel = new System.Windows.Forms.Label();
            this.typeLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // statusLabel
            // 
            this.statusLabel.BackColor = System.Drawing.Color.Transparent;
            this.statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusLabel.Location = new System.Drawing.Point(4, 168);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(440, 16);
            this.statusLabel.TabIndex = 0;
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.BackColor = System.Drawing.Color.Transparent;
            this.copyrightLabel.Location = new System.Drawing.Point(88, 56);
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.Size = new System.Drawing.Size(336, 16);
            this.copyrightLabel.TabIndex = 1;
            this.copyrightLabel.Text = "Copyright 2003 Example Software Inc.";
            // 
            // typeLabel
            // 
            this.typeLabel.BackColor = System.Drawing.Color.Transparent;
            this.typeLabel.Location = new System.Drawing.Point(88, 72);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new System.Drawing.Size(336, 16);
            this.typeLabel.TabIndex = 2;
            this.typeLabel.Text = "FlashToH2HP Helpfile";
            // 
            // versionLabel
            // 
            this.versionLabel.BackColor = System.Drawing.Color.Transparent;
            this.versionLabel.Location = new System.Drawing.Point(88, 88);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(336, 16);
            this.versionLabel.TabIndex = 3;
            this.versionLabel.Text = "Version 9.3, for Flash MX 2004 (+7.2)";
            // 
            // SplashForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(200)), ((System.Byte)(250)));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(446, 192);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.statusLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Splash";
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs on the splash thread by way of SetSplashStatus; each Refresh forces a repaint
		/// because that thread gets few idle cycles.
		/// </summary>
		public void SetStatus(object sender, object e)
		{
			SplashFormEventArgs args = (SplashFormEventArgs)e;
			this.Refresh();
			this.statusLabel.Text = args.Message;
			this.statusLabel.Refresh();
		}
	}
}
