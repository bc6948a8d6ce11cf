using System.Drawing;
using System.Globalization;
using System.Resources;

namespace SELDALIX.SSP.Properties
{
    /// <summary>
    /// The program's images, from Properties/Resources.resx (every one the same blank placeholder).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("SELDALIX.SSP.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        private static Bitmap GetImage(string name)
        {
            return (Bitmap)ResourceManager.GetObject(name, Culture);
        }

        internal static Bitmap Arrow_down { get { return GetImage("Arrow_down"); } }

        internal static Bitmap Arrow_left { get { return GetImage("Arrow_left"); } }

        internal static Bitmap Arrow_right { get { return GetImage("Arrow_right"); } }

        internal static Bitmap Arrow_up { get { return GetImage("Arrow_up"); } }

        internal static Bitmap BlueInlet { get { return GetImage("BlueInlet"); } }

        internal static Bitmap BlueOutlet { get { return GetImage("BlueOutlet"); } }

        internal static Bitmap CBERotation { get { return GetImage("CBERotation"); } }

        internal static Bitmap Calculator { get { return GetImage("Calculator"); } }

        internal static Bitmap CheckBoxGreen_Checked { get { return GetImage("CheckBoxGreen_Checked"); } }

        internal static Bitmap CheckBoxGreen_Unchecked { get { return GetImage("CheckBoxGreen_Unchecked"); } }

        internal static Bitmap CloseButton { get { return GetImage("CloseButton"); } }

        internal static Bitmap ConStat_Green { get { return GetImage("ConStat_Green"); } }

        internal static Bitmap ConStat_Grey { get { return GetImage("ConStat_Grey"); } }

        internal static Bitmap ConStat_Red { get { return GetImage("ConStat_Red"); } }

        internal static Bitmap ConnectionImpact { get { return GetImage("ConnectionImpact"); } }

        internal static Bitmap Del { get { return GetImage("Del"); } }

        internal static Bitmap Document { get { return GetImage("Document"); } }

        internal static Bitmap DoubleArrowLeft { get { return GetImage("DoubleArrowLeft"); } }

        internal static Bitmap DoubleArrowRight { get { return GetImage("DoubleArrowRight"); } }

        internal static Bitmap Empty_sketch { get { return GetImage("Empty_sketch"); } }

        internal static Bitmap ExportToSSP { get { return GetImage("ExportToSSP"); } }

        internal static Bitmap Filter16x16 { get { return GetImage("Filter16x16"); } }

        internal static Bitmap FilterRed16x16 { get { return GetImage("FilterRed16x16"); } }

        internal static Bitmap Help { get { return GetImage("Help"); } }

        internal static Bitmap Info_16x16 { get { return GetImage("Info_16x16"); } }

        internal static Bitmap InputSettings { get { return GetImage("InputSettings"); } }

        internal static Bitmap Manual { get { return GetImage("Manual"); } }

        internal static Bitmap New16x16 { get { return GetImage("New16x16"); } }

        internal static Bitmap Open16x16 { get { return GetImage("Open16x16"); } }

        internal static Bitmap OptInputs { get { return GetImage("OptInputs"); } }

        internal static Bitmap Paste { get { return GetImage("Paste"); } }

        internal static Bitmap Port { get { return GetImage("Port"); } }

        internal static Bitmap Pressure { get { return GetImage("Pressure"); } }

        internal static Bitmap Print { get { return GetImage("Print"); } }

        internal static Bitmap Print16x16 { get { return GetImage("Print16x16"); } }

        internal static Bitmap ProductBrowser16x16 { get { return GetImage("ProductBrowser16x16"); } }

        internal static Bitmap ProductSelector16x16 { get { return GetImage("ProductSelector16x16"); } }

        internal static Bitmap Quote16x16 { get { return GetImage("Quote16x16"); } }

        internal static Bitmap RedInlet { get { return GetImage("RedInlet"); } }

        internal static Bitmap RedOutlet { get { return GetImage("RedOutlet"); } }

        internal static Bitmap Restore { get { return GetImage("Restore"); } }

        internal static Bitmap SELDALIXLogo_Red { get { return GetImage("SELDALIXLogo_Red"); } }

        internal static Bitmap SELDALIX_LOGO_MINI { get { return GetImage("SELDALIX_LOGO_MINI"); } }

        internal static Bitmap SSP24x24 { get { return GetImage("SSP24x24"); } }

        internal static Bitmap SSP_background { get { return GetImage("SSP_background"); } }

        internal static Bitmap Save { get { return GetImage("Save"); } }

        internal static Bitmap Save16x16 { get { return GetImage("Save16x16"); } }

        internal static Bitmap Settings { get { return GetImage("Settings"); } }

        internal static Bitmap Settings16x16 { get { return GetImage("Settings16x16"); } }

        internal static Bitmap SingleArrowDown { get { return GetImage("SingleArrowDown"); } }

        internal static Bitmap TabCloseDefaultX { get { return GetImage("TabCloseDefaultX"); } }

        internal static Bitmap TabCloseHover { get { return GetImage("TabCloseHover"); } }

        internal static Bitmap Table16x16 { get { return GetImage("Table16x16"); } }

        internal static Bitmap Tools16x16 { get { return GetImage("Tools16x16"); } }

        internal static Bitmap addnewcalc { get { return GetImage("addnewcalc"); } }

        internal static Bitmap addnewcalc_hover { get { return GetImage("addnewcalc_hover"); } }

        internal static Bitmap copy { get { return GetImage("copy"); } }

        internal static Bitmap createfluid { get { return GetImage("createfluid"); } }

        internal static Bitmap delete_16x16 { get { return GetImage("delete_16x16"); } }

        internal static Bitmap email1 { get { return GetImage("email1"); } }

        internal static Bitmap error { get { return GetImage("error"); } }

        internal static Bitmap i28 { get { return GetImage("i28"); } }

        internal static Bitmap info { get { return GetImage("info"); } }

        internal static Bitmap keys { get { return GetImage("keys"); } }

        internal static Bitmap mini_info { get { return GetImage("mini_info"); } }

        internal static Bitmap mini_warning { get { return GetImage("mini_warning"); } }

        internal static Bitmap plot { get { return GetImage("plot"); } }

        internal static Bitmap potion2 { get { return GetImage("potion2"); } }

        internal static Bitmap stop { get { return GetImage("stop"); } }

        internal static Bitmap warning_16x16 { get { return GetImage("warning_16x16"); } }

        internal static Bitmap plates_32x32 { get { return GetImage("plates_32x32"); } }
    }
}
