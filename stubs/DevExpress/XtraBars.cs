// Stand-in for the DevExpress bar manager (DevExpress.XtraBars): each bar shows as a WinForms
// ToolStrip in the dock control of its dock style, one button per item link.
namespace DevExpress.XtraBars
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;

    public enum BarDockStyle
    {
        None,
        Left,
        Top,
        Right,
        Bottom
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        private readonly BarItem item;

        public ItemClickEventArgs(BarItem item)
        {
            this.item = item;
        }

        public BarItem Item
        {
            get { return item; }
        }
    }

    public class BarItem : Component
    {
        private string caption = string.Empty;
        private bool enabled = true;
        private SuperToolTip superTip;
        internal ToolStripButton Button;

        public event ItemClickEventHandler ItemClick;

        public string Name { get; set; }
        public int Id { get; set; }

        public string Caption
        {
            get { return caption; }
            set { caption = value; UpdateButton(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; UpdateButton(); }
        }

        public SuperToolTip SuperTip
        {
            get { return superTip; }
            set
            {
                superTip = value;
                if (value != null) value.Changed += delegate { UpdateButton(); };
                UpdateButton();
            }
        }

        internal virtual void UpdateButton()
        {
            if (Button == null) return;
            Button.Text = caption;
            Button.Enabled = enabled;
            Button.ToolTipText = superTip != null ? superTip.ToString() : caption;
        }

        internal void PerformClick()
        {
            if (enabled && ItemClick != null) ItemClick(this, new ItemClickEventArgs(this));
        }
    }

    public class BarLargeButtonItem : BarItem
    {
        private Image largeGlyph;

        public Size MinSize { get; set; }

        public Image LargeGlyph
        {
            get { return largeGlyph; }
            set { largeGlyph = value; UpdateButton(); }
        }

        internal override void UpdateButton()
        {
            base.UpdateButton();
            if (Button == null) return;
            Button.Image = largeGlyph;
            Button.TextImageRelation = TextImageRelation.ImageAboveText;
            Button.AutoSize = true;
            if (Button.Width < MinSize.Width)
            {
                Button.AutoSize = false;
                Button.Width = MinSize.Width;
            }
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
    }

    public class BarOptions
    {
        /// <summary>
        /// In this stub these options are only stored and nothing reads them, unlike DevExpress,
        /// where they control the quick customization button, the drag border, and whether the bar
        /// spans its whole row.
        /// </summary>
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        private readonly List<LinkPersistInfo> linksPersistInfo = new List<LinkPersistInfo>();
        private readonly BarOptions optionsBar = new BarOptions();

        public string BarName { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// DockCol and DockRow are only stored in this stub and EndInit ignores them, whereas
        /// DevExpress uses them to place a bar in a column and row of its dock site.
        /// </summary>
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }

        public List<LinkPersistInfo> LinksPersistInfo
        {
            get { return linksPersistInfo; }
        }

        public BarOptions OptionsBar
        {
            get { return optionsBar; }
        }
    }

    public class BarDockControl : Panel
    {
    }

    public class BarManager : Component, ISupportInitialize
    {
        private readonly List<Bar> bars = new List<Bar>();
        private readonly List<BarDockControl> dockControls = new List<BarDockControl>();
        private readonly List<BarItem> items = new List<BarItem>();

        public BarManager(IContainer container)
        {
            container.Add(this);
        }

        public Control Form { get; set; }
        public int MaxItemId { get; set; }

        public List<Bar> Bars
        {
            get { return bars; }
        }

        public List<BarDockControl> DockControls
        {
            get { return dockControls; }
        }

        public List<BarItem> Items
        {
            get { return items; }
        }

        public void BeginInit()
        {
        }

        /// <summary>Shows each bar as a tool strip in the dock control of its dock style.</summary>
        public void EndInit()
        {
            foreach (Bar bar in bars)
            {
                DockStyle dock = (DockStyle)Enum.Parse(typeof(DockStyle), bar.DockStyle.ToString());
                BarDockControl dockControl = dockControls.Find(d => d.Dock == dock);
                if (dockControl == null) continue;
                ToolStrip strip = new ToolStrip();
                strip.Text = bar.Text;
                strip.GripStyle = ToolStripGripStyle.Hidden;
                strip.Dock = DockStyle.Fill;
                foreach (LinkPersistInfo link in bar.LinksPersistInfo)
                {
                    if (link.BeginGroup) strip.Items.Add(new ToolStripSeparator());
                    BarItem item = link.Item;
                    item.Button = new ToolStripButton();
                    item.Button.Click += delegate { item.PerformClick(); };
                    item.UpdateButton();
                    strip.Items.Add(item.Button);
                }
                dockControl.Controls.Add(strip);
                if (dock == DockStyle.Top || dock == DockStyle.Bottom)
                    dockControl.Height = strip.PreferredSize.Height;
                else
                    dockControl.Width = strip.PreferredSize.Width;
            }
        }
    }
}
