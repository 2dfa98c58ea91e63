using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.prirofen.mesh.flash.help
{
	/// <summary>
	/// The Find Node tool window. Find, or Enter in the term field, raises OnFindNode with the term
	/// and the Match case choice. Closing the window only hides it, so the same instance shows again.
	/// </summary>
	public class FindPanel : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label termLabel;
		private System.Windows.Forms.TextBox termField;
		private System.Windows.Forms.CheckBox matchCaseCheck;
		private System.Windows.Forms.Button findButton;
		private System.ComponentModel.Container components = null;
		public event FindeNodeEventHandler OnFindNode;

		public FindPanel()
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
			this.termLabel = new System.Windows.Forms.Label();
			this.termField = new System.Windows.Forms.TextBox();
			this.matchCaseCheck = new System.Windows.Forms.CheckBox();
			this.findButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// termLabel
			// 
			this.termLabel.Location = new System.Drawing.Point(8, 10);
			this.termLabel.Name = "termLabel";
			this.termLabel.Size = new System.Drawing.Size(40, 16);
			this.termLabel.TabIndex = 0;
			this.termLabel.Text = "Find:";
			// 
			// termField
			// 
			this.termField.Location = new System.Drawing.Point(48, 8);
			this.termField.Name = "termField";
			this.termField.Size = new System.Drawing.Size(184, 20);
			this.termField.TabIndex = 1;
			this.termField.Text = "";
			// 
			// matchCaseCheck
			// 
			this.matchCaseCheck.Location = new System.Drawing.Point(48, 36);
			this.matchCaseCheck.Name = "matchCaseCheck";
			this.matchCaseCheck.Size = new System.Drawing.Size(96, 24);
			this.matchCaseCheck.TabIndex = 2;
			this.matchCaseCheck.Text = "Match case";
			// 
			// findButton
			// 
			this.findButton.Location = new System.Drawing.Point(157, 36);
			this.findButton.Name = "findButton";
			this.findButton.Size = new System.Drawing.Size(75, 23);
			this.findButton.TabIndex = 3;
			this.findButton.Text = "Find";
			this.findButton.Click += new System.EventHandler(this.findButton_Click);
			// 
			// FindPanel
			// 
			this.AcceptButton = this.findButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(240, 68);
			this.Controls.Add(this.findButton);
			this.Controls.Add(this.matchCaseCheck);
			this.Controls.Add(this.termField);
			this.Controls.Add(this.termLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FindPanel";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Find Node";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindPanel_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion

		private void findButton_Click(object sender, System.EventArgs e)
		{
			if (OnFindNode != null)
			{
				OnFindNode(this, new FindNodeEventArgs(this.termField.Text, this.matchCaseCheck.Checked));
			}
		}

		/// <summary>
		/// A user's close only hides the window; closing with the owner or the application still
		/// closes it.
		/// </summary>
		private void FindPanel_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
		}

		public delegate void FindeNodeEventHandler(object sender, FindNodeEventArgs e);
	}
}
