using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.UserControls.FunctionalUtilities.ConnectionImpact;

namespace SELDALIX.SSP
{
    /// <summary>
    /// MainForm.onConnectionImpactLoadClicked: the Connection Impact button asks its listener
    /// (ConnectionImpactWrapper.ShowConnectionImpact) to open the connection impact for the active
    /// calculation's result.
    /// </summary>
    internal delegate void ConnectionImpactLoadHandler(ConnectionImpactCaller caller, CalculationResult result, CalculationBase calculation, MainForm parent);
}
