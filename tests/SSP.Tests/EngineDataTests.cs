using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using SELDALIX.SSP.Exchangers;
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

        // The unit converter passes the typed number through SI: from the left unit to SI, then from SI to the
        // right unit, shown with the target group's digits.
        [Fact]
        public void UnitConverterConvertsBetweenTwoUnitsOfAGroup()
        {
            using (var form = new UnitConverter())
            {
                form.Show();
                var groups = (ComboBox)form.Controls["cbUnitGroups"];
                var from = (ComboBox)form.Controls["cbFromUnit"];
                var to = (ComboBox)form.Controls["cbToUnit"];
                groups.SelectedItem = Units.AllUnitGroups["Pressure"];
                from.SelectedItem = Units.AllUnitGroups["Pressure"].GetUnits()["bar"];
                to.SelectedItem = Units.AllUnitGroups["Pressure"].GetUnits()["psi"];
                form.Controls["tbInput"].Text = "2";

                Assert.Equal("29.0", form.Controls["lblResult"].Text);

                groups.SelectedItem = Units.AllUnitGroups["Temperatures"];
                from.SelectedItem = Units.AllUnitGroups["Temperatures"].GetUnits()["°F"];
                to.SelectedItem = Units.AllUnitGroups["Temperatures"].GetUnits()["K"];
                form.Controls["tbInput"].Text = "212";

                Assert.Equal("373", form.Controls["lblResult"].Text);
            }
        }

        // A text box with unit follows the measuring system: when it changes, the value is shown in the
        // group's default unit of the new system, the number converted.
        [Fact]
        public void TextBoxWithUnitShowsItsValueInTheOtherUnitAfterTheMeasuringSystemChanges()
        {
            MeasuringSystem before = SettingsTools.DefaultMeasuringSystem;
            try
            {
                SettingsTools.DefaultMeasuringSystem = MeasuringSystem.Metric;
                var box = new TextBoxWithUnit();
                var form = new Form();
                form.Controls.Add(box);
                form.CreateControl();
                box.Value = Value("Temperatures", "°C", 100);
                Assert.Equal("100", box.Controls["tbValue"].Text);
                Assert.Equal("°C", box.Controls["lblUnit"].Text);

                SettingsTools.DefaultMeasuringSystem = MeasuringSystem.US;

                Assert.Equal("212", box.Controls["tbValue"].Text);
                Assert.Equal("°F", box.Controls["lblUnit"].Text);
                Assert.Equal(100, box.Value.SIValue);
            }
            finally
            {
                SettingsTools.DefaultMeasuringSystem = before;
            }
        }

        // The model picker builds its tree from the families and models of the data file; a typed alias checks
        // that model, a family name checks every model under it, an unknown name marks the choice invalid.
        [Fact]
        public void ExchangerTextBoxSelectsModelsByAliasAndFamily()
        {
            HeatExchangerCollection chosen = Choose("B25T");
            Assert.True(chosen.ValidExchangers);
            Assert.Equal(new[] { "B25T" }, Aliases(chosen));

            chosen = Choose("B-series; DB300H");
            Assert.True(chosen.ValidExchangers);
            Assert.Equal(new[] { "B10T", "B25T", "B25T/2S", "B25TM", "B56H", "DB300H" }, Aliases(chosen));

            chosen = Choose("B99");
            Assert.False(chosen.ValidExchangers);
            Assert.True(chosen.Warning);
            Assert.Empty(Aliases(chosen));
        }

        private static HeatExchangerCollection Choose(string text)
        {
            var chosen = new HeatExchangerCollection();
            var box = new ExchangerTextBox(chosen, HeatExchangers.AllHeatExchangers);
            box.Text = text;
            return chosen;
        }

        private static string[] Aliases(HeatExchangerCollection exchangers)
        {
            var aliases = new System.Collections.Generic.List<string>();
            foreach (HeatExchanger exchanger in exchangers)
                aliases.Add(exchanger.Alias);
            aliases.Sort(System.StringComparer.Ordinal);
            return aliases.ToArray();
        }
    }
}
