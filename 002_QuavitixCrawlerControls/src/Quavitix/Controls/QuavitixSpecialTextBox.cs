namespace Quavitix.Controls
{
    using System.Windows.Forms;

    /// <summary>
    /// The text box that the crawler's screens place.
    /// </summary>
    public class QuavitixSpecialTextBox : TextBox
    {
    }
}
