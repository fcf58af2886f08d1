namespace Quavitix.Lib
{
    using System.Windows.Forms;

    /// <summary>
    /// The running program's version facts.
    /// </summary>
    public class QuavitixVersion
    {
        public string ProductName()
        {
            return Application.ProductName;
        }
    }
}
