// Stand-in for the DevExpress editors that the crawler's controls use (ListBoxControl,
// SimpleButton), built on the WinForms ListBox and Button.
namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// This stub's BorderStyles has only Default and Simple; the DevExpress enum has more styles,
    /// such as NoBorder and Style3D.
    /// </summary>
    public enum BorderStyles
    {
        Default,
        Simple
    }
}

namespace DevExpress.XtraEditors
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Controls;

    public enum ImageLocation
    {
        MiddleLeft,
        MiddleCenter
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        private BorderStyles borderStyle;

        public ListBoxControl()
        {
            IntegralHeight = false;
        }

        public int ItemCount
        {
            get { return Items.Count; }
        }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.Simple ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.Fixed3D;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SimpleButton : Button
    {
        private ImageLocation imageLocation;

        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                ImageAlign = value == ImageLocation.MiddleLeft ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
                TextImageRelation = value == ImageLocation.MiddleLeft ? TextImageRelation.ImageBeforeText : TextImageRelation.Overlay;
            }
        }
    }
}
