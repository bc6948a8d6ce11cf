using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    public class FoundationTests
    {
        // Every form's texts and the printouts go through FormTranslator: a key the engine's
        // translations hold in that language gives its translation, any other the default text.
        [Fact]
        public void TranslatorGivesTheTranslationOfAKeyOrElseTheDefaultText()
        {
            Assert.Equal("Datum", FormTranslator.PrintoutTranslate("Date", "de", "Date"));
            Assert.Equal("Seite", FormTranslator.Translate("Page", "de", "Page"));
            Assert.Equal("Absolute pressure:", FormTranslator.Translate("SELDALIX.SSP.AbsolutePressure", "de", "Absolute pressure:"));
        }

        // Program.Main reads the user's License.xml through License.CurrentLicense. A licence is only
        // as good as the vendor's signature on it: a file that lists packages and features but carries
        // no valid signature gives a demo licence that unlocks nothing, whatever its expiry date.
        [Fact]
        public void LicenseFileWithoutValidSignatureIsADemoLicenceWithNoFeatures()
        {
            string path = Path.Combine(Application.LocalUserAppDataPath, "License.xml");
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                File.WriteAllText(path,
                    "<SSPLicense><Id>0123456789abcdef0123456789abcdef</Id><Email>user@example.com</Email>" +
                    "<ExpieryDate>2099-12-31</ExpieryDate>" +
                    "<Packages><Package>Superuser</Package></Packages>" +
                    "<Features><Feature>CONNECTIONIMPACT</Feature><Feature>SINGLEPHASE</Feature></Features>" +
                    "<Signature>bm90IGEgc2lnbmF0dXJl</Signature></SSPLicense>");

                License license = License.CurrentLicense();

                Assert.Equal("user@example.com", license.Email);
                Assert.True(license.IsDemo);
                Assert.Empty(license.Features);
                Assert.Empty(license.Packages);
                Assert.Equal(LicenseStatus.Demo, license.CheckLicense());
            }
            finally
            {
                if (saved == null) File.Delete(path); else File.WriteAllText(path, saved);
            }
        }

        // At start Program checks the footprints: a licence issued for another machine is invalid.
        [Fact]
        public void LicenceOfAnotherMachineIsInvalidWhenFootprintsAreChecked()
        {
            License license = new License();
            license.GetUserLicense("<SSPLicense><Email>user@example.com</Email><Footprint>another machine</Footprint></SSPLicense>");

            license.CheckFootprints = true;
            Assert.Equal(LicenseStatus.Invalid, license.CheckLicense());

            license.Footprint = license.CurrentFootprint;
            Assert.NotEqual(LicenseStatus.Invalid, license.CheckLicense());
        }

        // The program keeps the user's choices with Settings.Default.Save. A setting still at its default
        // must read back as that value after a save, not as empty text.
        [Fact]
        public void SavedSettingsReadBackTheirValues()
        {
            Properties.Settings.Default.Reset();
            string language = Properties.Settings.Default.WorkingLanguage;
            Properties.Settings.Default.Save();

            Properties.Settings fresh = new Properties.Settings();

            Assert.NotEmpty(language);
            Assert.Equal(language, fresh.WorkingLanguage);
            Assert.Equal((string[])Properties.Settings.Default.CalcResult_StartHeaderText, (string[])fresh.CalcResult_StartHeaderText);
        }
    }
}
