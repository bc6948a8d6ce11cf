using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using SELDALIX.SSP.UserControls;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    public class EngineDataTests
    {
        public EngineDataTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        private static SSPValue Value(string group, string unit, double siValue)
        {
            var value = new SSPValue("v", 0, "v", "v", null, "v", Units.AllUnitGroups[group].GetUnits()[unit], "DualTextBox", 1);
            value.SIValue = siValue;
            return value;
        }

        // The dual box binds each box to its value's FormattedValue: the SI value shown in the value's own
        // unit, rounded to the unit group's significant digits.
        [Fact]
        public void DualTextBoxShowsEachValueInItsOwnUnit()
        {
            var box = new DualTextBox();
            box.Value1 = Value("Pressure", "bar", 250000);
            box.Value2 = Value("Temperatures", "°F", 20);
            var form = new Form();
            form.Controls.Add(box);
            form.CreateControl();

            Assert.Equal("2.50", box.Controls["tbValue1"].Text);
            Assert.Equal("68.0", box.Controls["tbValue2"].Text);
        }
    }
}
