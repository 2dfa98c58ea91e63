// Stand-in for TD.SandBar, the commercial menu and toolbar toolkit that FlashHelpPanel builds its menu
// bar, toolbars and context menus with. No registry serves it, so this is a small working replacement
// on Windows Forms' own ToolStrip classes, with only the members that FlashHelpPanel uses. Toolbars
// are moved by their grip within their container; floating, closing and vertical docking are not
// offered.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace TD.SandBar
{
	/// <summary>
	/// Holds the form's toolbar containers and saves and restores where their toolbars stand: the
	/// layout text gives each toolbar's Guid with its DockLine and DockOffset.
	/// </summary>
	public class SandBarManager : Component
	{
		public Form OwnerForm { get; set; }
		public ToolBarContainer TopContainer { get; set; }
		public ToolBarContainer BottomContainer { get; set; }
		public ToolBarContainer LeftContainer { get; set; }
		public ToolBarContainer RightContainer { get; set; }
		public object ActiveRenderer { get; set; }

		private IEnumerable<ToolBar> toolBars()
		{
			foreach (ToolBarContainer container in new ToolBarContainer[] { TopContainer, BottomContainer, LeftContainer, RightContainer })
			{
				if (container == null)
				{
					continue;
				}
				foreach (Control control in container.Controls)
				{
					if (control is ToolBar)
					{
						yield return (ToolBar)control;
					}
				}
			}
		}

		public string GetLayout(bool indent)
		{
			XmlWriterSettings xmlSettings = new XmlWriterSettings();
			xmlSettings.Indent = indent;
			xmlSettings.OmitXmlDeclaration = true;
			StringWriter text = new StringWriter();
			XmlWriter writer = XmlWriter.Create(text, xmlSettings);
			writer.WriteStartElement("layout");
			foreach (ToolBar bar in toolBars())
			{
				writer.WriteStartElement("toolbar");
				writer.WriteAttributeString("guid", bar.Guid.ToString());
				writer.WriteAttributeString("dockLine", bar.DockLine.ToString());
				writer.WriteAttributeString("dockOffset", bar.DockOffset.ToString());
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.Close();
			return text.ToString();
		}

		public void SetLayout(string layout)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(layout);
			foreach (XmlElement element in document.DocumentElement.GetElementsByTagName("toolbar"))
			{
				foreach (ToolBar bar in toolBars())
				{
					if (bar.Guid == new Guid(element.GetAttribute("guid")))
					{
						bar.DockLine = int.Parse(element.GetAttribute("dockLine"));
						bar.DockOffset = int.Parse(element.GetAttribute("dockOffset"));
					}
				}
			}
		}
	}

	/// <summary>
	/// A docked strip that lays its toolbars out in rows by DockLine, each row left to right by
	/// DockOffset, and takes the height of its rows.
	/// </summary>
	public class ToolBarContainer : Control
	{
		public SandBarManager Manager { get; set; }

		protected override void OnLayout(LayoutEventArgs levent)
		{
			List<ToolBar> bars = new List<ToolBar>();
			foreach (Control control in this.Controls)
			{
				if (control is ToolBar && control.Visible)
				{
					bars.Add((ToolBar)control);
				}
			}
			bars.Sort(delegate(ToolBar a, ToolBar b)
			{
				int order = a.DockLine != b.DockLine ? a.DockLine.CompareTo(b.DockLine) : a.DockOffset.CompareTo(b.DockOffset);
				return order != 0 ? order : this.Controls.GetChildIndex(a).CompareTo(this.Controls.GetChildIndex(b));
			});
			int top = 0;
			int rowHeight = 0;
			int right = 0;
			for (int i = 0; i < bars.Count; i++)
			{
				ToolBar bar = bars[i];
				if (i > 0 && bar.DockLine != bars[i - 1].DockLine)
				{
					top += rowHeight;
					rowHeight = 0;
					right = 0;
				}
				bar.Location = new Point(Math.Max(bar.DockOffset, right), top);
				right = bar.Right;
				rowHeight = Math.Max(rowHeight, bar.Height);
			}
			this.Height = top + rowHeight;
		}
	}

	/// <summary>
	/// A toolbar of ButtonItems. A movable one is dragged by its grip onto another line or offset of
	/// its container: dropped on a toolbar it joins that toolbar's line, dropped below all of them it
	/// opens a new line.
	/// </summary>
	public class ToolBar : ToolStrip
	{
		private ToolbarItemCollection buttons;
		private int dockLine;
		private int dockOffset;
		private bool movable;
		private bool dragging;

		public ToolBar()
		{
			this.buttons = new ToolbarItemCollection(this.Items);
			this.AutoSize = false;
			this.Dock = DockStyle.None;
			this.Movable = true;
		}

		public ToolbarItemCollection Buttons
		{
			get { return this.buttons; }
		}

		public Guid Guid { get; set; }
		public bool AllowVerticalDock { get; set; }
		public bool Closable { get; set; }
		public bool Tearable { get; set; }

		public bool Movable
		{
			get { return this.movable; }
			set
			{
				this.movable = value;
				this.GripStyle = value ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;
			}
		}

		public int DockLine
		{
			get { return this.dockLine; }
			set
			{
				this.dockLine = value;
				if (this.Parent != null)
				{
					this.Parent.PerformLayout();
				}
			}
		}

		public int DockOffset
		{
			get { return this.dockOffset; }
			set
			{
				this.dockOffset = value;
				if (this.Parent != null)
				{
					this.Parent.PerformLayout();
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs mea)
		{
			base.OnMouseDown(mea);
			this.dragging = this.movable && this.GripRectangle.Contains(mea.Location);
		}

		protected override void OnMouseUp(MouseEventArgs mea)
		{
			base.OnMouseUp(mea);
			if (!this.dragging || this.Parent == null)
			{
				return;
			}
			this.dragging = false;
			Point drop = this.Parent.PointToClient(Control.MousePosition);
			int line = this.dockLine;
			int lastLine = 0;
			foreach (Control control in this.Parent.Controls)
			{
				ToolBar bar = control as ToolBar;
				if (bar == null || bar == this)
				{
					continue;
				}
				lastLine = Math.Max(lastLine, bar.DockLine);
				if (drop.Y >= bar.Top && drop.Y < bar.Bottom)
				{
					line = bar.DockLine;
				}
			}
			if (drop.Y >= this.Parent.Height)
			{
				line = lastLine + 1;
			}
			this.dockLine = line;
			this.DockOffset = Math.Max(0, drop.X);
		}
	}

	/// <summary>
	/// A toolbar whose MenuBarItems are its top-level menus; its ContextMenuBarItems are not shown on
	/// the bar. EnterMenuLoop is raised when one of its menus opens, ExitMenuLoop when all have closed.
	/// </summary>
	public class MenuBar : ToolBar
	{
		private int openMenus;

		public event EventHandler EnterMenuLoop;
		public event EventHandler ExitMenuLoop;

		internal void MenuOpened()
		{
			if (this.openMenus++ == 0 && this.EnterMenuLoop != null)
			{
				this.EnterMenuLoop(this, EventArgs.Empty);
			}
		}

		internal void MenuClosed()
		{
			if (--this.openMenus == 0 && this.ExitMenuLoop != null)
			{
				this.ExitMenuLoop(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// The items of a toolbar or a menu. Each item comes with its own separator, shown while the item
	/// is visible and begins a group.
	/// </summary>
	public class ToolbarItemCollection
	{
		private ToolStripItemCollection items;

		internal ToolbarItemCollection(ToolStripItemCollection items)
		{
			this.items = items;
		}

		public int Count
		{
			get { return this.items.Count / 2; }
		}

		public void Add(ToolbarItemBase item)
		{
			this.items.Add(item.Separator);
			this.items.Add(item);
		}

		public void AddRange(ToolbarItemBase[] items)
		{
			foreach (ToolbarItemBase item in items)
			{
				this.Add(item);
			}
		}
	}

	/// <summary>
	/// An item of a toolbar or a menu; ImageIndex points into the ImageList of the toolbar or menu
	/// bar that holds it.
	/// </summary>
	public class ToolbarItemBase : ToolStripMenuItem
	{
		private ToolStripSeparator separator = new ToolStripSeparator();
		private bool beginGroup;

		public ToolbarItemBase()
		{
			this.separator.Available = false;
		}

		internal ToolStripSeparator Separator
		{
			get { return this.separator; }
		}

		public bool BeginGroup
		{
			get { return this.beginGroup; }
			set
			{
				this.beginGroup = value;
				this.separator.Available = value && this.Available;
			}
		}

		public new bool Visible
		{
			get { return this.Available; }
			set
			{
				this.Available = value;
				this.separator.Available = this.beginGroup && value;
			}
		}
	}

	/// <summary>
	/// A toolbar button showing its image. A click raises its BuddyMenu's Activate, and the button is
	/// enabled only while its BuddyMenu is.
	/// </summary>
	public class ButtonItem : ToolbarItemBase
	{
		private MenuButtonItem buddyMenu;

		public ButtonItem()
		{
			this.DisplayStyle = ToolStripItemDisplayStyle.Image;
		}

		public MenuButtonItem BuddyMenu
		{
			get { return this.buddyMenu; }
			set
			{
				this.buddyMenu = value;
				this.buddyMenu.EnabledChanged += new EventHandler(buddyMenu_EnabledChanged);
				this.Enabled = this.buddyMenu.Enabled;
			}
		}

		private void buddyMenu_EnabledChanged(object sender, EventArgs e)
		{
			this.Enabled = this.buddyMenu.Enabled;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (this.buddyMenu != null)
			{
				this.buddyMenu.PerformActivate();
			}
		}
	}

	public class MenuPopupEventArgs : EventArgs
	{
	}

	/// <summary>
	/// An item that holds a menu of MenuItems. BeforePopup is raised before they show, and the menu
	/// takes its images from the ImageList of the toolbar or menu that holds this item.
	/// </summary>
	public class MenuItemBase : ToolbarItemBase
	{
		private ToolbarItemCollection menuItems;

		public delegate void BeforePopupEventHandler(object sender, MenuPopupEventArgs e);
		public event BeforePopupEventHandler BeforePopup;

		public MenuItemBase()
		{
			this.menuItems = new ToolbarItemCollection(this.DropDownItems);
			this.DropDown.Opening += new CancelEventHandler(dropDown_Opening);
			this.DropDown.Opened += new EventHandler(dropDown_Opened);
			this.DropDown.Closed += new ToolStripDropDownClosedEventHandler(dropDown_Closed);
		}

		public ToolbarItemCollection MenuItems
		{
			get { return this.menuItems; }
		}

		private void dropDown_Opening(object sender, CancelEventArgs e)
		{
			if (!this.Enabled)
			{
				e.Cancel = true;
				return;
			}
			this.DropDown.ImageList = this.Owner == null ? null : this.Owner.ImageList;
			if (this.BeforePopup != null)
			{
				this.BeforePopup(this, new MenuPopupEventArgs());
			}
		}

		private void dropDown_Opened(object sender, EventArgs e)
		{
			if (this.Owner is MenuBar)
			{
				((MenuBar)this.Owner).MenuOpened();
			}
		}

		private void dropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			if (this.Owner is MenuBar)
			{
				((MenuBar)this.Owner).MenuClosed();
			}
		}
	}

	/// <summary>
	/// A menu entry: a click or its Shortcut raises Activate, and Select is raised when the mouse
	/// highlights it. With MenuItems it opens a submenu instead.
	/// </summary>
	public class MenuButtonItem : MenuItemBase
	{
		private Shortcut shortcut;

		public delegate void ActivateEventHandler(object sender, EventArgs e);
		public event ActivateEventHandler Activate;
		public new event EventHandler Select;

		public MenuButtonItem()
		{
		}

		public MenuButtonItem(string text)
		{
			this.Text = text;
		}

		public Shortcut Shortcut
		{
			get { return this.shortcut; }
			set
			{
				this.shortcut = value;
				this.ShortcutKeys = (Keys)value;
				// Windows Forms on Mono only hears a shortcut that an item has when it joins its
				// menu, so an item that has joined it already joins it again.
				ToolStrip menu = this.Owner;
				if (menu != null)
				{
					int index = menu.Items.IndexOf(this);
					menu.Items.RemoveAt(index);
					menu.Items.Insert(index, this);
				}
			}
		}

		internal void PerformActivate()
		{
			if (this.Activate != null)
			{
				this.Activate(this, EventArgs.Empty);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (!this.HasDropDownItems)
			{
				this.PerformActivate();
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (this.Select != null)
			{
				this.Select(this, e);
			}
		}
	}

	/// <summary>
	/// A top-level menu of a MenuBar.
	/// </summary>
	public class MenuBarItem : MenuItemBase
	{
	}

	/// <summary>
	/// A menu kept among a MenuBar's items but not shown on the bar; Show opens it at a point in a
	/// control's client coordinates.
	/// </summary>
	public class ContextMenuBarItem : MenuBarItem
	{
		public ContextMenuBarItem()
		{
			this.Available = false;
			// The menu opens at a point, not under this hidden item, so it is not tied to the item.
			this.DropDown.OwnerItem = null;
		}

		public void Show(Control control, Point position)
		{
			this.DropDown.Show(control, position);
		}
	}
}
