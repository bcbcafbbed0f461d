// Stand-in for the DevExpress WinForms library (commercial, not served by any registry here):
// only the types and members the clock's main form uses, working on plain Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static readonly UserLookAndFeel Default = new UserLookAndFeel();
        public string SkinName { get; private set; }
        public bool UseDefaultLookAndFeel { get; set; }
        /// <summary>
        /// This stub only records the name. In DevExpress, SetSkinStyle also restyles every form
        /// that follows the default look and feel.
        /// </summary>
        public void SetSkinStyle(string skinName) { SkinName = skinName; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Ellipsis, Combo }

    public class EditorButton
    {
        public EditorButton() { }
        /// <summary>
        /// The kind is ignored here. In DevExpress it chooses the button's predefined glyph and
        /// behaviour.
        /// </summary>
        public EditorButton(ButtonPredefines kind) { }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; }
        public bool UseParentBackground { get; set; }
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        /// <summary>
        /// Both do nothing in this stub. In DevExpress they hold back layout and change
        /// notifications until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemDateEdit : RepositoryItem
    {
        public DefaultBoolean VistaEditTime { get; set; }
        public RepositoryItem VistaTimeProperties { get; } = new RepositoryItem();
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum ShowPageHeadersMode { Default, Show, Hide }
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; }
    }

    /// <summary>Holds the bar items; never shown.</summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        public string ApplicationButtonText { get; set; }
        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public int MaxItemId { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public bool ShowCategoryInCaption { get; set; }
        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public bool TransparentEditors { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public abstract class BarItem : Component
    {
        public string Caption { get; set; }
        public Image Glyph { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public event ItemClickEventHandler ItemClick;

        /// <summary>The menu entry a popup menu shows for this item.</summary>
        internal virtual ToolStripItem CreateMenuItem()
        {
            return new ToolStripMenuItem(Caption, Glyph, (s, e) => ItemClick?.Invoke(this, new ItemClickEventArgs(this)));
        }
    }

    public class BarButtonItem : BarItem { }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item, bool beginGroup = false) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; }

        internal static ToolStripItem[] CreateMenuItems(IEnumerable<LinkPersistInfo> links)
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            foreach (LinkPersistInfo link in links)
            {
                if (link.BeginGroup) items.Add(new ToolStripSeparator());
                items.Add(link.Item.CreateMenuItem());
            }
            return items.ToArray();
        }
    }

    public class BarItemLinks : List<LinkPersistInfo>
    {
        public void Add(BarItem item, bool beginGroup = false) { Add(new LinkPersistInfo(item, beginGroup)); }
    }

    public class BarSubItem : BarItem
    {
        public BarItemLinks LinksPersistInfo { get; } = new BarItemLinks();
        readonly List<LinkPersistInfo> added = new List<LinkPersistInfo>();

        public void AddItem(BarItem item) { added.Add(new LinkPersistInfo(item)); }
        /// <summary>Drops the items added with AddItem.</summary>
        public void Reset() { added.Clear(); }

        internal override ToolStripItem CreateMenuItem()
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(Caption, Glyph);
            menu.DropDownItems.AddRange(LinkPersistInfo.CreateMenuItems(LinksPersistInfo));
            menu.DropDownItems.AddRange(LinkPersistInfo.CreateMenuItems(added));
            return menu;
        }
    }

    /// <summary>An editor in a menu; with a RepositoryItemDateEdit a date box whose date is EditValue.</summary>
    public class BarEditItem : BarItem
    {
        public RepositoryItem Edit { get; set; }
        public int Width { get; set; }
        public object EditValue { get; set; }

        /// <summary>
        /// Always builds a DateTimePicker, whatever repository item Edit holds. DevExpress chooses
        /// the in-menu editor from that repository item.
        /// </summary>
        internal override ToolStripItem CreateMenuItem()
        {
            DateTimePicker picker = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = Width };
            if (EditValue != null) picker.Value = DateTime.Parse(EditValue.ToString());
            picker.ValueChanged += (s, e) => EditValue = picker.Value.Date;
            return new ToolStripControlHost(picker) { ToolTipText = Caption };
        }
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        ContextMenuStrip menu;

        public PopupMenu(IContainer container) { container.Add(this); }
        public BarItemLinks ItemLinks { get; } = new BarItemLinks();
        public string Name { get; set; }
        public RibbonControl Ribbon { get; set; }

        /// <summary>Shows the item links as a context menu at a screen point.</summary>
        public void ShowPopup(Point point)
        {
            menu?.Dispose();
            menu = new ContextMenuStrip();
            menu.Items.AddRange(LinkPersistInfo.CreateMenuItems(ItemLinks));
            menu.Show(point);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
