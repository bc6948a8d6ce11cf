using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls
{
    /// <summary>
    /// The splitter used between the input, result and tab panes of the calculation screens.
    /// </summary>
    public class SplitterEx : Splitter
    {
    }
}
