// Stand-in for NJFLib.Controls.CollapsibleSplitter, a free splitter control that no registry serves: a
// plain Splitter that keeps the collapsed state, shows it with an arrow and draws its 3D border. A left
// click that is not a drag raises Click; the form sizes the collapsed panel itself.
using System.Windows.Forms;

namespace NJFLib.Controls
{
	public enum VisualStyles
	{
		XP,
	}

	public class CollapsibleSplitter : Splitter
	{
		private bool collapsed;
		private Border3DStyle borderStyle3D;
		private System.Drawing.Point pressedAt;
		private bool clicked;

		public CollapsibleSplitter()
		{
			// Wide enough to click on, with room for the arrow.
			this.Width = 8;
		}

		public VisualStyles VisualStyle { get; set; }

		public bool Collapsed
		{
			get { return this.collapsed; }
			set
			{
				this.collapsed = value;
				this.Invalidate();
			}
		}

		public Border3DStyle BorderStyle3D
		{
			get { return this.borderStyle3D; }
			set
			{
				this.borderStyle3D = value;
				this.Invalidate();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.pressedAt = e.Location;
			base.OnMouseDown(e);
		}

		protected override void OnClick(System.EventArgs e)
		{
			this.clicked = true;
		}

		/// <summary>
		/// Click is raised only after the splitter has ended its split, which would otherwise give
		/// the panel back the width it had before the click handler sized it.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (this.clicked && e.Button == MouseButtons.Left && e.Location == this.pressedAt)
			{
				base.OnClick(e);
			}
			this.clicked = false;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			ControlPaint.DrawBorder3D(e.Graphics, this.ClientRectangle, this.borderStyle3D);
			System.Drawing.Rectangle arrow = new System.Drawing.Rectangle(0, this.Height / 2 - this.Width, this.Width, 2 * this.Width);
			ControlPaint.DrawScrollButton(e.Graphics, arrow, this.collapsed ? ScrollButton.Right : ScrollButton.Left, ButtonState.Flat);
		}
	}
}
