/*
 * Product-related helpers on the shared Utils class: they compute a thickness range from article
 * rows, load the product basket XML from the data folder, test whether a file can be opened
 * exclusively, build a seven-part star-separated product code and produce a district energy
 * disclaimer. The LMTD helpers share state through the static ProductData.SystemLMTDValues and
 * ProductData.SystemLMTDUnits lists. GetBasketLMTDDetailsForDE or GetResultLMTDDetailsForDE must
 * fill those lists before GetDisclaimerInfoForDE can produce text. If the values list is still
 * null, the disclaimer comes back empty. SetXPCOnProductSelected also writes ProductData.ExXPC,
 * but only when it builds the code from separate fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Xml;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Properties;
using static SELDALIX.SSP.UserControls.Calculation_Basket;
using SELDALIX.SSP.Utilities.ProductBasket;
namespace SELDALIX.SSP.Utilities
{
    public static partial class Utils
    {
        #region DelegatesAndEvents

        /// <summary>
        /// Handler signatures with the standard sender and EventArgs shape; nothing in this file
        /// raises or subscribes to them.
        /// </summary>
        public delegate void FilterdropdownCloseHandler(object sender, EventArgs e);
        public delegate void FluidAutoCloseHandler(object sender, EventArgs e);

        #endregion

        #region Public Methods
        /// <summary>
        /// Each row's thickness is F_Start + F_Plate × (PlateCount − F_LessChpl) + F_Add, and the
        /// method tracks the lowest and highest of these. Example: F_Start 10, F_Plate 2.4,
        /// PlateCount 20, F_LessChpl 2, F_Add 1 gives 10 + 2.4 × 18 + 1 = 54.2, and a second row
        /// with F_Plate 2.5 gives 56. The result is then {"54.2", "56", negTol, posTol}. An empty
        /// table returns an empty array.
        /// </summary>
        public static string[] GetCBEThicknessRange(object PlateCount, DataTable dtAvlArticle)
        {
            string[] strArrThicknessRange = new string[0];
            decimal decFarticleThickness = Convert.ToDecimal(0);
            decimal decMaxThickness = Convert.ToDecimal(0);
            string strFarticleNbr = string.Empty;
            string strFarticleNbr1 = string.Empty;
            bool isValueTaken = false;
            decimal tempvalue;
            foreach (DataRow dr in dtAvlArticle.Rows)
            {
                // A single row with any of the four inputs null aborts the whole calculation,
                // returning an empty array even if earlier rows were valid.
                if (dr["F_Start"] is DBNull || dr["F_Plate"] is DBNull || dr["F_LessChpl"] is DBNull || dr["F_Add"] is DBNull)
                    return strArrThicknessRange;
                // F_LessChpl and F_Add pass through Convert.ToInt32, so any fractional value in
                // those columns is rounded to a whole number before use.
                tempvalue = Convert.ToDecimal((Convert.ToDouble(dr["F_Start"]) + (Convert.ToDouble(dr["F_Plate"]) * (Convert.ToDouble(PlateCount) - Convert.ToInt32(dr["F_LessChpl"])))) + Convert.ToInt32(dr["F_Add"]));
                // The first valid row seeds both extremes, so later rows are compared against a
                // real value instead of the zero initialisers.
                if (!isValueTaken)
                {
                    decFarticleThickness = Math.Round(Convert.ToDecimal(tempvalue), 1);
                    decMaxThickness = Math.Round(Convert.ToDecimal(tempvalue), 1);
                    isValueTaken = true;
                }
                // The comparisons use the unrounded value, while the stored extremes are rounded
                // to one decimal.
                if (tempvalue < decFarticleThickness)
                {
                    decFarticleThickness = Math.Round(Convert.ToDecimal(tempvalue), 1);
                }
                if (tempvalue > decMaxThickness)
                {
                    decMaxThickness = Math.Round(Convert.ToDecimal(tempvalue), 1);
                }
            }

            decimal tolPositivePercentage = 0;
            decimal tolNegativePercentage = 0;
            string tpPercentage=string.Empty;
            string tnPercentage = string.Empty;
            // DataTable.Compute returns DBNull when there are no rows or the column holds only
            // nulls. In that case the matching percentage string stays empty.
            object maxValuePosTol = dtAvlArticle.Compute("Max(Tol_F_pos_percent)", "");

            if (maxValuePosTol != DBNull.Value)
            {
                tolPositivePercentage = Convert.ToDecimal(maxValuePosTol);            
            }
            object maxValueNegTol = dtAvlArticle.Compute("Max(Tol_F_neg_percent)", "");
            if (maxValueNegTol != DBNull.Value)
            {
                tolNegativePercentage = Convert.ToDecimal(maxValueNegTol);
            }
            if (maxValuePosTol != DBNull.Value)
            {               
                
                tpPercentage = Convert.ToString(Math.Round(tolPositivePercentage, 1));
            }
            if (maxValueNegTol != DBNull.Value)
            {               
                tnPercentage = Convert.ToString(Math.Round(tolNegativePercentage, 1));
            }

            // Distinct nonzero extremes give a four-element array: minimum, maximum, negative
            // tolerance, then positive tolerance. The negative tolerance comes before the positive
            // one.
            if ((decFarticleThickness != decMaxThickness) && (decFarticleThickness != 0) && (decMaxThickness != 0))
            {
                strArrThicknessRange = new string[] { Convert.ToString(decFarticleThickness), Convert.ToString(decMaxThickness), tnPercentage, tpPercentage};
            }
            else if ((decMaxThickness == decFarticleThickness) && (decMaxThickness != 0) && (decFarticleThickness != 0))
            {
                // Equal nonzero extremes give a one-element array with no tolerances. Zero in
                // either extreme falls through and returns the empty array.
                strArrThicknessRange = new string[] { Convert.ToString(decMaxThickness) };
            }
            return strArrThicknessRange;
        }
        /// <summary>
        /// To get Product Basket source
        /// </summary>
        /// <returns></returns>
        public static XmlDocument GetProductBasketXmlDocument()
        {
            // The file name is appended to the configured data folder with a backslash separator.
            string strSdfPath = string.Format("{0}\\ProductBasket.xml", Settings.Default.SDFDataPath);
            XmlDocument xmlDoc = null;
            FileStream objFileStream = null;
            try
            {
                if (File.Exists(strSdfPath))
                {
                    xmlDoc = new XmlDocument();
                    // With no resolver, external resources such as DTDs or entities referenced by
                    // the file are not fetched during Load.
                    xmlDoc.XmlResolver = null;
                    // The file is opened with read/write access and read/write sharing, so other
                    // handles on the same file are not blocked while it is read.
                    using (objFileStream = new FileStream(strSdfPath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        using (var sr = new StreamReader(objFileStream))
                        {
                            xmlDoc.Load(sr);
                            sr.Close();
                        }
                        objFileStream.Close();
                    }
                }
                else
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.UnableToFindThePBSource", Settings.Default.WorkingLanguage, "Unable to find the Product Basket source. \nPlease restart the SSP G7 and try again..."), "Export to IFS", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (FileLoadException) { MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.UnableToLoadPBSource", Settings.Default.WorkingLanguage, "Unable to load the Product Basket source. \nPlease restart the SSP G7 and try again..."), "Export to IFS", MessageBoxButtons.OK, MessageBoxIcon.Information); }
            finally
            {
                // The stream is already disposed by the using block, so this extra Close has no
                // further effect on the normal path.
                if (objFileStream != null)
                    objFileStream.Close();
            }
            return xmlDoc;
        }
        /// <summary>
        /// To check whether the file is in Lock state or not.
        /// </summary>
        /// <param name="FileFullPath">File path</param>
        /// <returns></returns>
		public static bool IsFileLocked(string FileFullPath)
        {            
            // The check opens the file with FileShare.None; failing with IOException means another
            // handle holds it.
            FileInfo file = new FileInfo(FileFullPath);
            FileStream stream = null;           
            
            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)           
               return true;
            }
            finally
            {
                // A successful open is closed at once, so the check itself leaves no lock behind.
                // The result can change as soon as this method returns.
                if (stream != null)
                    stream.Close();
            }
            
            //file is not locked
            return false;
        }

        /// <summary>
        /// Process-wide static value shared by every caller of Utils, starting as an empty string.
        /// </summary>
        internal static string CalculationName = String.Empty;
        
        /// <summary>
        /// To convert the product to XPC.
        /// </summary>
        /// <param name="calcFilters">Filters</param>
        /// <param name="data">FHeat Exchanger</param>
        /// <returns></returns>

        public static string SetXPCOnProductSelected(FilterCollection calcFilters, HeatExchangerData data)
        {
            // There are two paths. An existing Xpc code keeps its parts 0, 1, 2, 4 and 5, and
            // parts 3 and 6 are replaced by the material and pressure filter selections. Example:
            // "A*B*C*D*E*F*G" with material "X" and pressure "Y" gives "A*B*C*X*E*F*Y". With no
            // filters the result is "A*B*C**E*F*".
            try
            {
                if (data.Xpc != null)
                {
                    // The code must have at least six star-separated parts, because indices up to
                    // 5 are read. A shorter code throws, and the catch below returns null.
                    string[] xpcNumber = data.Xpc.Split('*');
                    string strMaterial = string.Empty;
                    string strPressure = string.Empty;
                    if (calcFilters.Count > 0)
                    {
                        // A filter that is not present contributes an empty part instead of
                        // failing.
                        strMaterial = (calcFilters["SELDALIX.SSP.Filters.MaterialFilter"] != null) ? calcFilters["SELDALIX.SSP.Filters.MaterialFilter"].SelectedText : string.Empty;
                        strPressure = (calcFilters["SELDALIX.SSP.Filters.PressureFilter"] != null) ? calcFilters["SELDALIX.SSP.Filters.PressureFilter"].SelectedText : string.Empty;
                    }
                    else
                    {
                        strMaterial = string.Empty;
                        strPressure = string.Empty;
                    }

                    return string.Format("{0}*{1}*{2}*{3}*{4}*{5}*{6}", xpcNumber[0], xpcNumber[1], xpcNumber[2], strMaterial, xpcNumber[4], xpcNumber[5], strPressure);
                }
                else
                {
                    // Without an Xpc code, the seven parts come from the separate fields in fixed
                    // order, and null fields become empty parts.
                    var strXpc = string.Format("{0}*{1}*{2}*{3}*{4}*{5}*{6}",
                        data.XpcClass != null ? data.XpcClass : string.Empty,
                        data.XpcType != null ? data.XpcType : string.Empty,
                        data.XpcSize != null ? data.XpcSize : string.Empty,
                        data.XpcMaterial != null ? data.XpcMaterial : string.Empty,
                        data.XpcSubtype != null ? data.XpcSubtype : string.Empty,
                        data.XpcExecution != null ? data.XpcExecution : string.Empty,
                        data.XpcPressure != null ? data.XpcPressure : string.Empty);
                    // Only this branch updates the shared ExXPC value; the Xpc branch leaves it
                    // unchanged.
                    ProductData.ExXPC = strXpc;
                    return strXpc;
                }
            }
            catch (Exception)
            {
                // Any failure yields null, so callers must handle a null code.
                return null;
            }

        }

        #endregion
        #region Internal Methods

        /// <summary>
        /// For District Energy
        /// </summary>
        /// <returns></returns>
        internal static string GetDisclaimerInfoForDE()
        {
            String printDisclaimerText= string.Empty;
            try
            {
                // Text is produced only when the LMTD lists have been filled and the weighted load
                // condition flag is set; otherwise the result is empty.
                if (ProductData.SystemLMTDValues != null && ApplicationCalculation_Input.bIsWeightedLoadCondition)
                {
                    // The arguments fill placeholders {0} to {13}: the part-load type at {0} and
                    // {13}, LMTD value/unit pairs at {1} to {8}, and Reynolds values at {9} to
                    // {12}. The default text uses only {1} to {12}. A key missing from a list
                    // makes Find return a default pair whose null Value formats as empty.
                    printDisclaimerText = string.Format(FormTranslator.PrintoutTranslate("DisclaimerForDE", Settings.Default.WorkingLanguage, "Selections based thermally on ESEER cycle and hydraulically on theoretical peak load. (LMTD performance 100%: {1}{2}, 75% {3}{4}, 50%: {5}{6}, 25%: {7}{8}). Reynolds numbers: 100%: {9}, 75%: {10}, 50%: {11}, 25%: {12}"),
                    ApplicationCalculation_Input.strPartLoadType,
                    ProductData.SystemLMTDValues.Find(x => x.Key.Equals("LMTDStandard")).Value,
                    ProductData.SystemLMTDUnits.Find(x => x.Key.Equals("LMTDStandardUnit")).Value,
                    ProductData.SystemLMTDValues.Find(x => x.Key.Equals("LMTDPartLoad1")).Value,
                    ProductData.SystemLMTDUnits.Find(x => x.Key.Equals("LMTDPartLoad1")).Value,
                    ProductData.SystemLMTDValues.Find(x => x.Key.Equals("LMTDPartLoad2")).Value,
                    ProductData.SystemLMTDUnits.Find(x => x.Key.Equals("LMTDPartLoad2")).Value,
                    ProductData.SystemLMTDValues.Find(x => x.Key.Equals("LMTDPartLoad3")).Value,
                    ProductData.SystemLMTDUnits.Find(x => x.Key.Equals("LMTDPartLoad3")).Value,
                    ProductData.SystemLMTDValues.Find(x => x.Key.Equals("MinReStandard")).Value,
                    ProductData.SystemLMTDValues.Find(x => x.Key.Equals("MinRePartLoad1")).Value,
                    ProductData.SystemLMTDValues.Find(x => x.Key.Equals("MinRePartLoad2")).Value,
                    ProductData.SystemLMTDValues.Find(x => x.Key.Equals("MinRePartLoad3")).Value,
                    ApplicationCalculation_Input.strPartLoadType);
                }
                else
                    printDisclaimerText = string.Empty;
            }
            catch (Exception)
            {
                // Any failure, such as a null units list or a placeholder beyond the supplied
                // arguments, results in an empty disclaimer instead of an exception.
                printDisclaimerText = string.Empty;
            }
            return printDisclaimerText;
        }
        
        /// <summary>
        /// To set the product basket LMTD details for District Energy
        /// </summary>
        /// <param name="productAttribute"></param>
        internal static void GetBasketLMTDDetailsForDE(object productAttribute)
        {
            // The exact, case-sensitive display name gates the fill. For other products the lists
            // keep whatever a previous call stored.
            if (ProductData.DisplayName.Equals("District Energy Application"))
            {
                // Fresh lists replace the old ones, so repeated calls never accumulate duplicate
                // keys.
                ProductData.SystemLMTDValues = new List<KeyValuePair<string, string>>();
                // Each value is read from an attribute under MiscData/LMTD of the stored basket
                // entry, one element per load level.
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("LMTDStandard", ProductBasketDataBase.GetCalResultValueFromProductBasket(@"MiscData/LMTD/StandardLoad/@LMTDStandard", productAttribute)));
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("LMTDPartLoad1", ProductBasketDataBase.GetCalResultValueFromProductBasket(@"MiscData/LMTD/PartLoad1/@LMTDPartLoad1", productAttribute)));
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("LMTDPartLoad2", ProductBasketDataBase.GetCalResultValueFromProductBasket(@"MiscData/LMTD/PartLoad2/@LMTDPartLoad2", productAttribute)));
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("LMTDPartLoad3", ProductBasketDataBase.GetCalResultValueFromProductBasket(@"MiscData/LMTD/PartLoad3/@LMTDPartLoad3", productAttribute)));
                ProductData.SystemLMTDUnits = new List<KeyValuePair<string, string>>();
                // The standard unit uses the key "LMTDStandardUnit", while part-load unit keys
                // reuse the value key names. GetDisclaimerInfoForDE looks them up with exactly
                // these keys.
                ProductData.SystemLMTDUnits.Add(new KeyValuePair<string, string>("LMTDStandardUnit", ProductBasketDataBase.GetCalResultValueFromProductBasket(@"MiscData/LMTD/StandardLoad/@Unit", productAttribute)));
                ProductData.SystemLMTDUnits.Add(new KeyValuePair<string, string>("LMTDPartLoad1", ProductBasketDataBase.GetCalResultValueFromProductBasket(@"MiscData/LMTD/PartLoad1/@Unit", productAttribute)));
                ProductData.SystemLMTDUnits.Add(new KeyValuePair<string, string>("LMTDPartLoad2", ProductBasketDataBase.GetCalResultValueFromProductBasket(@"MiscData/LMTD/PartLoad2/@Unit", productAttribute)));
                ProductData.SystemLMTDUnits.Add(new KeyValuePair<string, string>("LMTDPartLoad3", ProductBasketDataBase.GetCalResultValueFromProductBasket(@"MiscData/LMTD/PartLoad3/@Unit", productAttribute)));
                // The minimum Reynolds numbers go into the values list alongside the LMTD values
                // and are found by key, so their position in the list does not matter.
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("MinReStandard", ProductBasketDataBase.GetCalResultValueFromProductBasket(@"MiscData/LMTD/StandardLoad/@MinReStandard", productAttribute)));
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("MinRePartLoad1", ProductBasketDataBase.GetCalResultValueFromProductBasket(@"MiscData/LMTD/PartLoad1/@MinRePartLoad1", productAttribute)));
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("MinRePartLoad2", ProductBasketDataBase.GetCalResultValueFromProductBasket(@"MiscData/LMTD/PartLoad2/@MinRePartLoad2", productAttribute)));
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("MinRePartLoad3", ProductBasketDataBase.GetCalResultValueFromProductBasket(@"MiscData/LMTD/PartLoad3/@MinRePartLoad3", productAttribute)));
            }
        }

        /// <summary>
        /// To set the result LMTD details for District Energy
        /// </summary>
        /// <param name="productData"></param>
        internal static void GetResultLMTDDetailsForDE(ProductData productData)
        {
            // This fills the same static lists with the same keys as GetBasketLMTDDetailsForDE,
            // but from a live calculation result and without the display name check. The
            // disclaimer therefore reads either source identically.
            if (productData.SystemOutputValues != null)
            {
                ProductData.SystemLMTDValues = new List<KeyValuePair<string, string>>();
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("LMTDStandard", productData.SystemOutputValues["LMTDStandard"].FormattedValue));
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("LMTDPartLoad1", productData.SystemOutputValues["LMTDPartLoad1"].FormattedValue));
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("LMTDPartLoad2", productData.SystemOutputValues["LMTDPartLoad2"].FormattedValue));
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("LMTDPartLoad3", productData.SystemOutputValues["LMTDPartLoad3"].FormattedValue));
                ProductData.SystemLMTDUnits = new List<KeyValuePair<string, string>>();
                // Units come from each output's unit name, while values use the already formatted
                // text.
                ProductData.SystemLMTDUnits.Add(new KeyValuePair<string, string>("LMTDStandardUnit", productData.SystemOutputValues["LMTDStandard"].Unit.Name));
                ProductData.SystemLMTDUnits.Add(new KeyValuePair<string, string>("LMTDPartLoad1", productData.SystemOutputValues["LMTDPartLoad1"].Unit.Name));
                ProductData.SystemLMTDUnits.Add(new KeyValuePair<string, string>("LMTDPartLoad2", productData.SystemOutputValues["LMTDPartLoad2"].Unit.Name));
                ProductData.SystemLMTDUnits.Add(new KeyValuePair<string, string>("LMTDPartLoad3", productData.SystemOutputValues["LMTDPartLoad3"].Unit.Name));
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("MinReStandard", productData.SystemOutputValues["MinReStandard"].FormattedValue));
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("MinRePartLoad1", productData.SystemOutputValues["MinRePartLoad1"].FormattedValue));
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("MinRePartLoad2", productData.SystemOutputValues["MinRePartLoad2"].FormattedValue));
                ProductData.SystemLMTDValues.Add(new KeyValuePair<string, string>("MinRePartLoad3", productData.SystemOutputValues["MinRePartLoad3"].FormattedValue));
            }
        }

        /// <summary>
        /// To check whether a form of the given type is already open
        /// </summary>
        /// <param name="formType"></param>
        /// <returns></returns>
        internal static bool IsThisFormOpen(Type formType)
        {
            // Forms are matched by short type name only, so two form classes with the same name in
            // different namespaces count as the same form.
            foreach (Form openForm in Application.OpenForms)
                if (openForm.GetType().Name == formType.Name)
                {
                    return true;
                }
            return false;
        }
        #endregion
    }
}
