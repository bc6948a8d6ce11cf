/*
 * Carries the tab button that just became selected to handlers of a tab-change event.
 */
using System;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls
{
    public class SelectedTabChangedEventArgs : EventArgs
    {
        public readonly TabStripButton SelectedTab;

        public SelectedTabChangedEventArgs(TabStripButton tab)
        {
            SelectedTab = tab;
        }
    }
    
}
