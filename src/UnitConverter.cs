/*
 * Converts a typed number between units of one group: loading binds the group list, choosing a
 * group rebinds both unit lists, and edits to the text or either unit recompute the result.
 */
using System;

namespace SELDALIX.SSP
{

	partial class UnitConverter : System.Windows.Forms.Form
	{
		public UnitConverter() {

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		private void UnitConverter_Load(object sender, System.EventArgs e) {
			this.cbUnitGroups.DataSource		= Units.AllUnitGroups;
			this.cbUnitGroups.DisplayMember		= "Name";
		}
		/// <summary>
		/// A null group selection makes GetUnits throw, so the result shows "0" instead.
		/// </summary>
		private void cbUnitGroups_SelectedIndexChanged(object sender, System.EventArgs e) {
			try {
				// Set unit in left ComboBox
				this.cbFromUnit.DataSource		= ((UnitGroup)this.cbUnitGroups.SelectedValue).GetUnits();
				this.cbFromUnit.DisplayMember	= "Name";

				// Set unit in right ComboBox
				this.cbToUnit.DataSource		= ((UnitGroup)this.cbUnitGroups.SelectedValue).GetUnits();
				this.cbToUnit.DisplayMember		= "Name"; 
			} catch {
				this.lblResult.Text = "0";
			}
		}
		private void Unit_SelectedIndexChanged(object sender, System.EventArgs e) {
			this.CalculateOutput();
		}
		/// <summary>
		/// Converts through SI, from unit to SI and then SI to target unit, formatted with the
		/// target group's Offset and SignDigits. Unparsable text or no target unit leaves the label
		/// unchanged.
		/// </summary>
		private void CalculateOutput() {
			try {
				double input;
				if (Double.TryParse(this.tbInput.Text, out input) && this.cbToUnit.SelectedValue != null)
					this.lblResult.Text = String.Format(new SSPValueFormatProvider(((Unit)cbToUnit.SelectedValue).UnitGroup.Offset, ((Unit)cbToUnit.SelectedValue).UnitGroup.SignDigits), "{0}", ((Unit)cbToUnit.SelectedValue).ConvertFromSI(((Unit)cbFromUnit.SelectedValue).ConvertToSI(input)));
			} catch {
				this.lblResult.Text = "0";
			}
		}
		private void tbInput_TextChanged(object sender, System.EventArgs e) {
			this.CalculateOutput();
		}
	}
}
