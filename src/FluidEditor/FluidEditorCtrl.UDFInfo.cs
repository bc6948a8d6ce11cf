using System;

namespace SELDALIX.SSP.FluidEditor
{
    internal partial class FluidEditorCtrl
    {
        /// <summary>
        /// Whether the optional inputs panel is shown; saved with the fluid and in Settings.xml.
        /// </summary>
        bool bOptInputChecked;

        /// <summary>
        /// The description of the fluid being edited, as the form's fields give it (see GetUDFInfo).
        /// </summary>
        internal class UDFInfo
        {
            public int fluidid;
            public string helpname;
            public string category;
            public bool glide;
            public string chemicalform;
            public string reference;
            public string approvedby;
            public string group;
            public string commonname;
            public string chemicalname;
            public string condensedstructuralformula;
            public string casenumber;
            public bool enthalpy;
            public DateTime date;
            public double tk_freeze;
            public double liquidwarningvelocity;
            public double liquidmaxvelocity;
            public double vaporwarningvelocity;
            public double vapormaxvelocity;
            public double mw;
            public double tc;
            public double pc;
            public bool bOptIPChecked;
        }

        /// <summary>
        /// The header lines of a .sff sample file.
        /// </summary>
        internal struct structFluidInfo
        {
            public string FluidName;
            public string Reference;
            public string ChemicalForm;
            public string MolecularWeight;
            public string CriticalTemperature;
            public string CriticalPressure;
            public string Glide;
        }
    }
}
