namespace Quavitix.Forms
{
    using System.Windows.Forms;

    /// <summary>
    /// The form that the crawler's dialogs derive from.
    /// </summary>
    public class QuavitixScalingForm : Form
    {
    }
}
