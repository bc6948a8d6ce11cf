using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using SELDALIX.SSP.Utilities;

namespace SELDALIX.SSP.Properties
{
    /// <summary>
    /// The program's settings: the user's choices (saved per user by Save) and the application's
    /// web-service addresses. Every setting the program reads, with plain defaults.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the new instance so that reads, writes and Save all lock on it.
        /// Default always returns this one wrapper, so every form shares the same values and a
        /// single Save writes every change made anywhere.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Mono's settings provider saves a setting that still holds its default value as empty
        /// text, which then reads back empty; each value is set again so that it is written.
        /// </summary>
        public override void Save()
        {
            // Reading PropertyValue loads the stored value, or the default text converted to the
            // setting's type. Writing it straight back marks the value as changed and no longer a
            // default, which is what makes the provider write it out.
            foreach (SettingsPropertyValue value in PropertyValues)
            {
                value.PropertyValue = value.PropertyValue;
            }
            // This must run after the loop. Called first, it would write values that had not yet
            // been marked.
            base.Save();
        }

        #region Languages and printouts

        /// <summary>
        /// Language settings hold codes as plain text. All three default to "en", so with nothing
        /// saved the working language and both printout languages agree.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("en")]
        public string WorkingLanguage
        {
            get { return (string)this["WorkingLanguage"]; }
            set { this["WorkingLanguage"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("en")]
        public string DefaultPrintoutLanguage
        {
            get { return (string)this["DefaultPrintoutLanguage"]; }
            set { this["DefaultPrintoutLanguage"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("en")]
        public string SecondaryPrintoutLanguage
        {
            get { return (string)this["SecondaryPrintoutLanguage"]; }
            set { this["SecondaryPrintoutLanguage"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool BilingualPrintoutSupport
        {
            get { return (bool)this["BilingualPrintoutSupport"]; }
            set { this["BilingualPrintoutSupport"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string PrintoutDisclaimerNote
        {
            get { return (string)this["PrintoutDisclaimerNote"]; }
            set { this["PrintoutDisclaimerNote"] = value; }
        }

        /// <summary>
        /// The default text becomes the enum value by member name, so "Metric" must stay the exact
        /// name of a MeasuringSystem member; renaming that member breaks loading the default. The
        /// same holds for the other enum settings below, such as "Appending", "Normal" and
        /// "NotSet".
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Metric")]
        public MeasuringSystem DefaultMeasuringSystem
        {
            get { return (MeasuringSystem)this["DefaultMeasuringSystem"]; }
            set { this["DefaultMeasuringSystem"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool DisplayResult_Dimensional
        {
            get { return (bool)this["DisplayResult_Dimensional"]; }
            set { this["DisplayResult_Dimensional"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool DisplayResult_Totals
        {
            get { return (bool)this["DisplayResult_Totals"]; }
            set { this["DisplayResult_Totals"] = value; }
        }

        #endregion

        #region Result and export columns

        /// <summary>
        /// This is one semicolon-separated string of column keys, seven by default.
        /// CalcResultDE_StartHeaderText starts with the same list, so a change meant for both
        /// defaults has to be made twice.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("HeatLoad;Plates;HeatTransferArea;DP1;DP2;OS;Stock")]
        public MyListOfStrings CalcResult_StartHeaderText
        {
            get { return (MyListOfStrings)this["CalcResult_StartHeaderText"]; }
            set { this["CalcResult_StartHeaderText"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("HeatLoad;Plates;HeatTransferArea;DP1;DP2;OS;Stock")]
        public MyListOfStrings CalcResultDE_StartHeaderText
        {
            get { return (MyListOfStrings)this["CalcResultDE_StartHeaderText"]; }
            set { this["CalcResultDE_StartHeaderText"] = value; }
        }

        /// <summary>
        /// "Calculation Type" contains a space, so items in these lists are separated by semicolons
        /// only. ExcelExport_DefaultColumns starts as the same list.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Calculation Type;HeatLoad;Plates;HeatTransferArea;DP1;DP2;OS")]
        public MyListOfStrings ExcelExport_Columns
        {
            get { return (MyListOfStrings)this["ExcelExport_Columns"]; }
            set { this["ExcelExport_Columns"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Calculation Type;HeatLoad;Plates;HeatTransferArea;DP1;DP2;OS")]
        public MyListOfStrings ExcelExport_DefaultColumns
        {
            get { return (MyListOfStrings)this["ExcelExport_DefaultColumns"]; }
            set { this["ExcelExport_DefaultColumns"] = value; }
        }

        /// <summary>
        /// An empty default gives these collection settings nothing to read. What comes back from
        /// empty text depends on the type's own conversion, so readers should allow for an empty or
        /// null value until something has been saved.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public MyListOfKeyValuePairStrings CalculationUserColumns
        {
            get { return (MyListOfKeyValuePairStrings)this["CalculationUserColumns"]; }
            set { this["CalculationUserColumns"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public MyListOfKeyValuePairStrings CalculationExcelColumns
        {
            get { return (MyListOfKeyValuePairStrings)this["CalculationExcelColumns"]; }
            set { this["CalculationExcelColumns"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public MyListDictionary OldExcelHeaders
        {
            get { return (MyListDictionary)this["OldExcelHeaders"]; }
            set { this["OldExcelHeaders"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public MyListDictionary OldExcelUnits
        {
            get { return (MyListDictionary)this["OldExcelUnits"]; }
            set { this["OldExcelUnits"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ExcelExport_Path
        {
            get { return (string)this["ExcelExport_Path"]; }
            set { this["ExcelExport_Path"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DontAskXLFileLocation
        {
            get { return (bool)this["DontAskXLFileLocation"]; }
            set { this["DontAskXLFileLocation"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AllowMoreThanOneResultFrom_OneSubFolder
        {
            get { return (bool)this["AllowMoreThanOneResultFrom_OneSubFolder"]; }
            set { this["AllowMoreThanOneResultFrom_OneSubFolder"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("20")]
        public int NumberOfResults
        {
            get { return (int)this["NumberOfResults"]; }
            set { this["NumberOfResults"] = value; }
        }

        #endregion

        #region Files and folders

        [UserScopedSetting, DefaultSettingValue("")]
        public string CalculationSave_Path
        {
            get { return (string)this["CalculationSave_Path"]; }
            set { this["CalculationSave_Path"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SDFDataPath
        {
            get { return (string)this["SDFDataPath"]; }
            set { this["SDFDataPath"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("SDFData.xml")]
        public string SDFDataFileName
        {
            get { return (string)this["SDFDataFileName"]; }
            set { this["SDFDataFileName"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("ProductBasket.xml")]
        public string ProductBasketFileName
        {
            get { return (string)this["ProductBasketFileName"]; }
            set { this["ProductBasketFileName"] = value; }
        }

        #endregion

        #region Product basket, selector and quotes

        [UserScopedSetting, DefaultSettingValue("Appending")]
        public AddingProductToPBSetting AddingProductToBasketSetting
        {
            get { return (AddingProductToPBSetting)this["AddingProductToBasketSetting"]; }
            set { this["AddingProductToBasketSetting"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool QuoteShortVersion
        {
            get { return (bool)this["QuoteShortVersion"]; }
            set { this["QuoteShortVersion"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string HeaderTextQuote
        {
            get { return (string)this["HeaderTextQuote"]; }
            set { this["HeaderTextQuote"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string FooterTextQuote
        {
            get { return (string)this["FooterTextQuote"]; }
            set { this["FooterTextQuote"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string UserLogoQuote
        {
            get { return (string)this["UserLogoQuote"]; }
            set { this["UserLogoQuote"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public MySortedListOfStringBool AccDataCatExp
        {
            get { return (MySortedListOfStringBool)this["AccDataCatExp"]; }
            set { this["AccDataCatExp"] = value; }
        }

        /// <summary>
        /// Unlike the column lists, this is a plain string. The semicolon-separated group codes
        /// come back as one piece of text and must be split by whoever reads them.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("INS;MB;WB")]
        public string AccessoriesGroupOrder
        {
            get { return (string)this["AccessoriesGroupOrder"]; }
            set { this["AccessoriesGroupOrder"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SetWarehouseFilterAutomatically
        {
            get { return (bool)this["SetWarehouseFilterAutomatically"]; }
            set { this["SetWarehouseFilterAutomatically"] = value; }
        }

        /// <summary>
        /// These are empty by default, so the main form's filters start with no stored choice.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string MainForm_FilterSettings_Material
        {
            get { return (string)this["MainForm_FilterSettings_Material"]; }
            set { this["MainForm_FilterSettings_Material"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string MainForm_FilterSettings_Pressure
        {
            get { return (string)this["MainForm_FilterSettings_Pressure"]; }
            set { this["MainForm_FilterSettings_Pressure"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string MainForm_FilterSettings_Warehouse
        {
            get { return (string)this["MainForm_FilterSettings_Warehouse"]; }
            set { this["MainForm_FilterSettings_Warehouse"] = value; }
        }

        #endregion

        #region Fluids and the pressure-drop tool

        [UserScopedSetting, DefaultSettingValue("")]
        public MyLimitedDistinctQueueOfRecentlyUsedFluid RecentlyUsedFluids
        {
            get { return (MyLimitedDistinctQueueOfRecentlyUsedFluid)this["RecentlyUsedFluids"]; }
            set { this["RecentlyUsedFluids"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("B10T")]
        public string PDDefaultHE
        {
            get { return (string)this["PDDefaultHE"]; }
            set { this["PDDefaultHE"] = value; }
        }

        /// <summary>
        /// This is a string, not a number, so the default "1" has to be compared or parsed as text.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public string PDDefaultFluid
        {
            get { return (string)this["PDDefaultFluid"]; }
            set { this["PDDefaultFluid"] = value; }
        }

        #endregion

        #region Connection impact window

        /// <summary>
        /// The text is parsed as x, y, width and height. All zero is what a window that was never
        /// saved gets, so a zero width shows there is no stored position to restore.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0, 0, 0, 0")]
        public Rectangle ConnectionImpact_WindowSize
        {
            get { return (Rectangle)this["ConnectionImpact_WindowSize"]; }
            set { this["ConnectionImpact_WindowSize"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Normal")]
        public FormWindowState ConnectionImpact_WindowState
        {
            get { return (FormWindowState)this["ConnectionImpact_WindowState"]; }
            set { this["ConnectionImpact_WindowState"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ConnectionImpact_WarningsFilter_Error
        {
            get { return (bool)this["ConnectionImpact_WarningsFilter_Error"]; }
            set { this["ConnectionImpact_WarningsFilter_Error"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ConnectionImpact_WarningsFilter_Warning
        {
            get { return (bool)this["ConnectionImpact_WarningsFilter_Warning"]; }
            set { this["ConnectionImpact_WarningsFilter_Warning"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ConnectionImpact_WarningsFilter_Information
        {
            get { return (bool)this["ConnectionImpact_WarningsFilter_Information"]; }
            set { this["ConnectionImpact_WarningsFilter_Information"] = value; }
        }

        #endregion

        #region Start, notices and help

        [UserScopedSetting, DefaultSettingValue("")]
        public string ApplicationVersion
        {
            get { return (string)this["ApplicationVersion"]; }
            set { this["ApplicationVersion"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NotSet")]
        public AddDesktopShortcutSettings AddDesktopShortcut
        {
            get { return (AddDesktopShortcutSettings)this["AddDesktopShortcut"]; }
            set { this["AddDesktopShortcut"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool WordChecked
        {
            get { return (bool)this["WordChecked"]; }
            set { this["WordChecked"] = value; }
        }

        /// <summary>
        /// These three are kept as text, including the day count. Whoever reads them parses them
        /// and must handle the empty default.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string VersionCheckNotifyDate
        {
            get { return (string)this["VersionCheckNotifyDate"]; }
            set { this["VersionCheckNotifyDate"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string PostponeDate
        {
            get { return (string)this["PostponeDate"]; }
            set { this["PostponeDate"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string NoOfDaysAferNotification
        {
            get { return (string)this["NoOfDaysAferNotification"]; }
            set { this["NoOfDaysAferNotification"] = value; }
        }

        /// <summary>
        /// Application-scoped settings have no setter, so the running program only reads them.
        /// Their values come from the application's configuration file, or from these defaults when
        /// the file holds none.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1:8765/Help/SSPG7HelpDoc.chm")]
        public string DownloadHelp
        {
            get { return (string)this["DownloadHelp"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1:8765/Help/SSPG7HelpDoc.pdf")]
        public string OnlinePDFHelp
        {
            get { return (string)this["OnlinePDFHelp"]; }
        }

        #endregion

        #region Web services (the stand-in server on this machine)

        /// <summary>
        /// SpecialSetting.WebServiceUrl marks each of these as a web-service endpoint. Each address
        /// must lead to the service whose operations the matching proxy calls, since those
        /// operations are invoked by name.
        /// </summary>
        [ApplicationScopedSetting, SpecialSetting(SpecialSetting.WebServiceUrl), DefaultSettingValue("http://127.0.0.1:8765/Licensing.asmx")]
        public string SSP_SSPWebServices_Licensing_Licensing
        {
            get { return (string)this["SSP_SSPWebServices_Licensing_Licensing"]; }
        }

        [ApplicationScopedSetting, SpecialSetting(SpecialSetting.WebServiceUrl), DefaultSettingValue("http://127.0.0.1:8765/Updating.asmx")]
        public string SSP_SSPWebServices_Updating_Updating
        {
            get { return (string)this["SSP_SSPWebServices_Updating_Updating"]; }
        }

        [ApplicationScopedSetting, SpecialSetting(SpecialSetting.WebServiceUrl), DefaultSettingValue("http://127.0.0.1:8765/ErrorReporting.asmx")]
        public string SSP_SSPWebServices_ErrorReporting_ErrorReporting
        {
            get { return (string)this["SSP_SSPWebServices_ErrorReporting_ErrorReporting"]; }
        }

        [ApplicationScopedSetting, SpecialSetting(SpecialSetting.WebServiceUrl), DefaultSettingValue("http://127.0.0.1:8765/IFS.asmx")]
        public string SSP_IFSIntegrationService_BizTalkServiceInstance
        {
            get { return (string)this["SSP_IFSIntegrationService_BizTalkServiceInstance"]; }
        }

        #endregion
    }
}
