// Stand-in for DevExpress.Utils.SuperToolTip: a title and contents that a bar item shows as its
// button's tool tip.
namespace DevExpress.Utils
{
    using System;

    public class ToolTipItem
    {
        public string Text { get; set; }
    }

    public class SuperToolTipSetupArgs
    {
        private readonly ToolTipItem title = new ToolTipItem();
        private readonly ToolTipItem contents = new ToolTipItem();

        public ToolTipItem Title
        {
            get { return title; }
        }

        public ToolTipItem Contents
        {
            get { return contents; }
        }
    }

    public class SuperToolTip
    {
        private string text = string.Empty;

        internal event EventHandler Changed;

        public void Setup(SuperToolTipSetupArgs args)
        {
            text = (args.Title.Text + Environment.NewLine + args.Contents.Text).Trim();
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        /// <summary>The title, then the contents on the next line.</summary>
        public override string ToString()
        {
            return text;
        }
    }
}
