using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SELDALIX.SSP.Properties;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.IO;

namespace SELDALIX.SSP
{
    /// <summary>
    /// Static class responsible for filling settings form and verifying settings.
    /// </summary>
    public static class SettingsTools
    {
        /// <summary>
        /// Event for unit change
        /// </summary>
        public static event OnUnitChangeHandler OnUnitChange;

        /// <summary>
        /// Event for printout default language change
        /// </summary>
        public static event OnPrintoutLanguageChangeHandler OnPrintoutLanguage;

        /// <summary>
        /// Event for Adding product to basket setting
        /// </summary>
        public static event OnAddingProductToBasketSettingHandler OnAddingProductToBasketSetting;


        public static string ExcelPathFull
        {
            get
            {
                // An empty stored value is replaced by the default and written back, so later
                // reads see the same path.
                if (string.IsNullOrEmpty(Settings.Default.ExcelExport_Path)) //If initializing
                    Settings.Default.ExcelExport_Path =
                        Environment.GetEnvironmentVariable("Temp") + @"\ExcelData.xml";
                return Settings.Default.ExcelExport_Path;
            }
            set
            {
                try
                {
                    string[] splitValue = value.Split('\\');
                    string path = "";
                    string xml = "";
                    // Only a last segment ending in ".xml" counts as a file name. Any other value
                    // is treated as a folder, and "ExcelData.xml" is appended to it.
                    if (splitValue[splitValue.Length - 1].EndsWith(".xml")) //user choose path and name
                    {
                        // Replace takes out every occurrence of the file name in the string, not
                        // only the last segment. The trailing backslash stays in the path.
                        path = value.Replace(splitValue[splitValue.Length - 1], "");
                        xml = splitValue[splitValue.Length - 1].Trim('\\');
                    }
                    else
                        path = value; //default path is exist but without file name

                    // Create also creates any missing parent folders. An invalid or inaccessible
                    // path throws, and the catch below then falls back to the temp folder.
                    if (!new DirectoryInfo(path).Exists) //check if it's exist, if not - create it.
                        new DirectoryInfo(path).Create();
                    if (string.IsNullOrEmpty(xml)) //default path, choose file name.
                        value = path + @"\ExcelData.xml";

                }
                catch
                {
                    // Any failure while parsing or creating the folder stores the temp-folder
                    // default instead of the given value. An exception from a null value ends up
                    // here too.
                    value = Environment.GetEnvironmentVariable("Temp") + @"\ExcelData.xml";
                }
                Settings.Default.ExcelExport_Path = value;
            }
        }



        public static string CalculationSavePathFull
        {
            get
            {
                // The default folder under the user's Documents folder is only stored here and is
                // not created. The setter creates folders.
                if (string.IsNullOrEmpty(Settings.Default.CalculationSave_Path)) //If initializing
                    Settings.Default.CalculationSave_Path =
                        Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\SELDALIX\SSP\Calculations\";
                return Settings.Default.CalculationSave_Path;
            }
            set
            {
                try
                {
                    string[] splitValue = value.Split('\\');
                    string path = "";
                    string xml = "";
                    if (splitValue[splitValue.Length - 1].EndsWith(".xml")) //user choose path and name
                    {
                        path = value.Replace(splitValue[splitValue.Length - 1], "");
                        xml = splitValue[splitValue.Length - 1].Trim('\\');
                    }
                    else
                        path = value; //default path is exist but without file name

                    if (!new DirectoryInfo(path).Exists) //check if it's exist, if not - create it.
                        new DirectoryInfo(path).Create();
                    // Unlike the Excel path, no file name is appended here. The value stays a
                    // folder.
                    if (string.IsNullOrEmpty(xml)) //default path, choose file name.
                        value = path;

                }
                catch
                {
                    // The fallback is the same folder that the getter gives on first use.
                    value = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\SELDALIX\SSP\Calculations\";
                }
                Settings.Default.CalculationSave_Path = value;
            }
        }



        /// <summary>
        /// With reg expressions, check is the directory is valid
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsValidPath(string path)
        {
            // This accepts either a drive letter such as "C:" or a leading backslash, followed by
            // backslash-separated segments. Each segment must not start with a backslash and must
            // not contain / : * ? < > " |. For example, "C:\Data\Out" matches and "Data\Out" does
            // not.
            var regex = new Regex(@"^(([a-zA-Z]\:)|(\\))(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*))+)$");
            return regex.IsMatch(path);
        }

        /// <summary>
        /// Gets/Sets adding product to basket setting as a local Settings enum .
        /// Fires OnAddingProductToBasketSetting event if settings is changed.
        /// </summary>
        public static AddingProductToPBSetting AddingProductToBasketSetting
        {
            get
            {
                return Settings.Default.AddingProductToBasketSetting;
            }
            set
            {
                Settings.Default.AddingProductToBasketSetting = value;
                // The event fires on every set, even when the value is the same as before. The
                // sender is always null.
                if (OnAddingProductToBasketSetting != null)  //if no receivers, no invocation
                    OnAddingProductToBasketSetting(null, new EventArgs());
            }
        }

        /// <summary>
        /// Gets/Sets printout language.
        /// Fires OnPrintoutLanguage event if settings is changed.
        /// </summary>
        public static string DefaultPrintoutLanguage
        {
            get
            {
                return Settings.Default.DefaultPrintoutLanguage;
            }
            set
            {
                Settings.Default.DefaultPrintoutLanguage = value;
                // This fires on every assignment, with a null sender, whether or not the language
                // actually changed.
                if (OnPrintoutLanguage != null)  //if no receivers, no invocation
                    OnPrintoutLanguage(null, new EventArgs());
            }
        }

        /// <summary>
        /// Gets/Sets printout language for secondary (may be empty).
        /// </summary>
        public static string SecondaryPrintoutLanguage
        {
            get
            {
                return Settings.Default.SecondaryPrintoutLanguage;
            }
            set
            {
                // No event is raised for the secondary language. Listeners only hear about changes
                // to the default language.
                Settings.Default.SecondaryPrintoutLanguage = value;
            }
        }

        /// <summary>
        /// Gets/Sets default measuring system.
        /// Fires OnUnitChange event if settings is changed.
        /// </summary>
        public static MeasuringSystem DefaultMeasuringSystem
        {
            get
            {
                return Settings.Default.DefaultMeasuringSystem;
            }
            set
            {
                Settings.Default.DefaultMeasuringSystem = value;

                // Units is updated before the event fires, so handlers already read the new
                // default units.
                Units.DefaultMeasuringSystem = value;
                foreach (UnitGroup ug in Units.AllUnitGroups)
                {
                    // Any value other than Metric or US leaves each group's default unit
                    // unchanged, but the event still fires.
                    switch ((int)value)
                    {
                        case (int)MeasuringSystem.Metric:
                            ug.DefaultUnit = ug.MetricDefault;
                            break;
                        case (int)MeasuringSystem.US:
                            ug.DefaultUnit = ug.USDefault;
                            break;
                        default:
                            break;
                    }
                }
                if (OnUnitChange != null)  //if no receivers, no invocation
                    OnUnitChange(null, new EventArgs());
            }
        }

        public static void RemoveCalculationTypeIfExist(ICalculation iCalc)
        {
            foreach (KeyValuePair<string, string[]> item in Settings.Default.CalculationUserColumns)
            {
                // Keys are calculation names with every space removed, so "Condenser Heat Pump"
                // matches the key "CondenserHeatPump".
                if (item.Key == iCalc.Name.Replace(" ", string.Empty))
                {
                    Settings.Default.CalculationUserColumns.Remove(item);
                    // The loop must stop right after the removal. Going on with the foreach after
                    // changing the list would make the enumerator throw. Only the first matching
                    // entry is removed.
                    break;
                }
            }
        }

        public static void RemoveExcelColumnIfNotDefault(ICalculation iCalc)
        {
            foreach (KeyValuePair<string, string[]> item in Settings.Default.CalculationExcelColumns)
            {
                if (item.Key == iCalc.Name.Replace(" ", string.Empty))
                {
                    Settings.Default.CalculationExcelColumns.Remove(item);
                    break;
                }
            }
        }

       
        public static void RemoveExcelColumnIfNotDefault(IApplication iApp)
        {
            foreach (KeyValuePair<string, string[]> item in Settings.Default.CalculationExcelColumns)
            {
                if (item.Key == iApp.Name.Replace(" ", string.Empty))
                {
                    Settings.Default.CalculationExcelColumns.Remove(item);
                    break;
                }
            }
        }

        public static void RemoveCalculationTypeIfExist(IApplication iApp)
        {
            foreach (KeyValuePair<string, string[]> item in Settings.Default.CalculationUserColumns)
            {
                // The key is compared with both the display name and the full type name, with
                // spaces taken out, so an entry stored under either form is removed.
                if (item.Key == iApp.Name.Replace(" ", string.Empty) || item.Key == iApp.GetType().FullName.Replace(" ", string.Empty))
                {
                    Settings.Default.CalculationUserColumns.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Gets calculation index from settings if calculation type is present, otherwise returns -1.
        /// </summary>
        /// <param name="iCalc">Calculation to be proceed</param>
        /// <returns></returns>
        public static int GetCalculationTypeIndex(ICalculation iCalc)
        {
            if (iCalc != null && Settings.Default.CalculationUserColumns != null)
            {
                // Entries are checked in list order, and the first one whose key matches wins.
                for (int i = 0; i < Settings.Default.CalculationUserColumns.Count; i++)
                {
                    KeyValuePair<string, string[]> item = Settings.Default.CalculationUserColumns[i];

                    if (item.Key == iCalc.Name.Replace(" ", string.Empty))
                        return i;

                    switch (Settings.Default.CalculationUserColumns[i].Key)
                    {
                        // Keys stored under the older names "NHPEvaporator" and "NHPCondenser" are
                        // matched to the calculations now named "EvaporatorHeatPump" and
                        // "CondenserHeatPump", so their saved columns are still found.
                        case "NHPEvaporator"://from v7 to v6.2 HACK
                            if (iCalc.Name.Replace(" ", string.Empty) == "EvaporatorHeatPump")
                                return i;
                            break;
                        case "NHPCondenser"://from v7 to v6.2 HACK
                            if (iCalc.Name.Replace(" ", string.Empty) == "CondenserHeatPump")
                                return i;
                            break;

                    }


                }
            }
            else
                return -1;
            // This is reached when no key matches, which includes an empty list.
            return -1;
        }
        /// <summary>
        ///  Gets calculation index from settings if app type is present, otherwise returns -1.
        /// </summary>
        /// <param name="iApp">App to proceed</param>
        /// <returns></returns>
        public static int GetCalculationTypeIndex(IApplication iApp)
        {
            if (iApp != null && Settings.Default.CalculationUserColumns != null)
            {
                // Only the display name without spaces is matched. The full type name that removal
                // also accepts is not checked here.
                for (int i = 0; i < Settings.Default.CalculationUserColumns.Count; i++)
                {
                    if (Settings.Default.CalculationUserColumns[i].Key == iApp.Name.Replace(" ", string.Empty))
                        return i;
                }
            }
            else
                return -1;
            return -1;
        }

        /// <summary>
        /// This is read-only here. The value can only be changed through the settings store.
        /// </summary>
        public static bool AllowMoreThanOneResultFrom_OneSubFolder
        {
            get { return Settings.Default.AllowMoreThanOneResultFrom_OneSubFolder; }
        }

        /// <summary>
        /// Check if calculations are already saved in settings
        /// </summary>
        /// <param name="iCalc">Calculation to check if saved</param>
        /// <returns></returns>
        public static bool IsCalculationTypePresent(ICalculation iCalc)
        {
            if (iCalc != null && Settings.Default.CalculationUserColumns != null)
            {
                for (int i = 0; i < Settings.Default.CalculationUserColumns.Count; i++)
                {
                    KeyValuePair<string, string[]> item = Settings.Default.CalculationUserColumns[i];

                    if (item.Key == iCalc.Name.Replace(" ", string.Empty))
                        return true;

                    // For the two heat pump names this returns true on the first entry, whatever
                    // its key, as long as the list has at least one entry. With an empty list the
                    // loop does not run and the result is false.
                    switch (iCalc.Name.Replace(" ", string.Empty))
                    {
                        case "CondenserHeatPump":
                            return true;
                        case "EvaporatorHeatPump":
                            return true;
                    }
                }
            }
            else
                return false;
            return false;
        }

        /// <summary>
        /// Check if app are already saved in settings
        /// </summary>
        /// <param name="iApp">App to check if saved</param>
        /// <returns></returns>
        public static bool IsCalculationTypePresent(IApplication iApp)
        {
            if (iApp != null && Settings.Default.CalculationUserColumns != null)
            {
                for (int i = 0; i < Settings.Default.CalculationUserColumns.Count; i++)
                {
                    if (Settings.Default.CalculationUserColumns[i].Key == iApp.Name.Replace(" ", string.Empty))
                        return true;
                }
            }
            else
                return false;
            return false;
        }



        /// <summary>
        /// The key is compared exactly as given. Unlike the lookups by calculation, spaces are not
        /// removed here.
        /// </summary>
        public static string[] GetExcelColumnsFromSettings(string _CalculationType)
        {
            // Find returns a default pair when nothing matches. Its null Value selects the global
            // export columns.
            KeyValuePair<string, string[]> kvp = Settings.Default.CalculationExcelColumns.Find(x => x.Key == _CalculationType);

            string[] columns;
            if (kvp.Value != null)
                columns = kvp.Value;
            else
                columns = Settings.Default.ExcelExport_Columns;
            return columns;

        }

        /// <summary>
        /// Get the columns belonging to calculation from settings.  Default value is CalcResult_StartHeaderText
        /// </summary>
        /// <param name="iCalc"></param>
        /// <returns></returns>
        public static string[] GetCalculationColumnsFromSettings(ICalculation iCalc)
        {
            string[] columns;
            int index = GetCalculationTypeIndex(iCalc);
            // The index check is needed because presence can be true for the heat pump names while
            // no key matches them, in which case the index is -1.
            if (IsCalculationTypePresent(iCalc) && Settings.Default.CalculationUserColumns != null && index >= 0)
                columns = Settings.Default.CalculationUserColumns[index].Value;
            else
            {
                columns = Settings.Default.CalcResult_StartHeaderText;
            }
            return columns;
            
        }

        /// <summary>
        /// Get the columns belonging to calculation from settings.  Default value is CalcResult_StartHeaderText
        /// </summary>
        /// <param name="iApp"></param>
        /// <returns></returns>
        public static string[] GetCalculationColumnsFromSettings(IApplication iApp)
        {
            string[] columns;
            if (IsCalculationTypePresent(iApp) && Settings.Default.CalculationUserColumns != null)
                columns = Settings.Default.CalculationUserColumns[GetCalculationTypeIndex(iApp)].Value;
            else 
            {
                // The district energy application gets its own default header set when no user
                // columns are stored for it.
                if(iApp!=null && iApp.GetType().FullName == "SELDALIX.SSP.DistrictEnergyApplication")
                    columns = Settings.Default.CalcResultDE_StartHeaderText;
                else
                    columns = Settings.Default.CalcResult_StartHeaderText;
            }
            return columns;
        }

        public delegate void OnAddingProductToBasketSettingHandler(object sender, EventArgs e);

        public delegate void OnPrintoutLanguageChangeHandler(object sender, EventArgs e);

        public delegate void OnUnitChangeHandler(object sender, EventArgs e);
    }
}
