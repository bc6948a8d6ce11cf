/*
 * Writes calculation inputs and outputs into worksheets of an in-memory Excel XML workbook, and
 * reads input rows back into a calculation. Output export uses one sheet per calculation named
 * with " Outdata". Each sheet gets a header block, a row of column names and a row of unit names,
 * built from the configured column list, followed by one row per result. For each sheet, the
 * column names and unit names of the last export are kept in application settings, and a new
 * header block is appended only when either changes. Input export writes a fixed layout to an "
 * Indata" sheet, which GetInputFromExcelXml parses back: calculation type, four cells per fluid,
 * heat-exchanger text, then input values. Heat-exchanger selections become "; "-separated text by
 * walking the ModelFamily and Models tables, and SetHeatExchangersFromText walks the same tables
 * to turn that text back into a selection.
 */
#region using statements

using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.IO;
using System.Data;
using System.Xml;
using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.UserControls;
using System.Collections.Specialized;
using System.Linq;
using SELDALIX.SSP.Utilities.HelpFunctions;
using SSP.CBEEngine.GENERAL;

#endregion

namespace SELDALIX.SSP
{
    /// <summary>
    /// Instances hold only the column list. The history of earlier exports lives in the workbook
    /// passed by ref and in the static application settings, so every instance writing a sheet of
    /// the same name shares that history.
    /// </summary>
    internal class ExcelXmlMethods
    {
        /// <summary>
        /// Ordered column names for output export; the order of names is the order of columns. It
        /// must be set before any output export, because every header and row builder passes it to
        /// new ArrayList, which throws ArgumentNullException on null.
        /// </summary>
        private String[] m_ColumnsToExport;
        /// <summary>
        /// Stores the caller's array reference without copying it, so later changes to that array
        /// show up in later exports.
        /// </summary>
        internal String[] ColumnsToExport
        {
            set { m_ColumnsToExport = value; }
        }

        private List<KeyValuePair<string, List<string[]>>> m_DimensionalDataForResult = new List<KeyValuePair<string, List<string[]>>>();

        public List<KeyValuePair<string, List<string[]>>> DimensionalDataForResult
        {
            set { m_DimensionalDataForResult = value; }
            get { return m_DimensionalDataForResult; }
        }

        /// <summary>
        /// Adds output rows for one calculation to its Outdata sheet, creating the sheet and header
        /// when needed. When the sheet already exists, a header block is added only if the columns
        /// or units differ from those stored in settings. Rows are written for every result or for
        /// resultIndex alone, and the settings are saved at the end.
        /// </summary>
        internal void ExportOutputToExcelXml(ICalculation calc, ref ExcelXml excelXml, int resultIndex, bool AllResults)
        {
            // A null calculation writes nothing and leaves the stored settings untouched.
            if (calc == null)
                return;

            // The same sheet name is the key into the OldExcelHeaders and OldExcelUnits settings
            // dictionaries.
            string sheetName = string.Format("{0} Outdata", Utils.GetCalculationDisplayName(calc.Name));
            ExcelXmlWorksheet sheet;
            // Column names remembered per sheet name. New sheets are recorded here, and the
            // dictionary is written back and saved at the end of the method.
            ListDictionary dictionary = (ListDictionary)Properties.Settings.Default.OldExcelHeaders;
            if (excelXml.Worksheets.ContainsKey(sheetName))
            {
                sheet = excelXml.Worksheets[sheetName];

                CreateExcelXmlOutputHeaderIfHeaderDiffers(calc, ref sheet);
            }
            else
            {
                sheet = new ExcelXmlWorksheet(sheetName);
                excelXml.Worksheets.Add(sheetName, sheet);
                // A sheet missing from this workbook can still have an entry left by an earlier
                // workbook; it is replaced so that later comparisons start from the current
                // columns.
                if (dictionary.Contains(sheetName))
                {
                    dictionary[sheetName] = new ArrayList(m_ColumnsToExport);
                }
                else
                {
                    dictionary.Add(sheetName, new ArrayList(m_ColumnsToExport));
                }
                // The new sheet is empty, so no spacer row is added: the header lands at row 0 and
                // the units at row 1, which is where the row writer reads them.
                CreateExcelXmlOutputHeader(calc, ref sheet);
            }
            if (AllResults)
            {
                // The row writer sorts results by PF, so the i-th row written here holds the
                // result with the i-th lowest PF rather than calc.Results[i].
                for (int i = 0; i < calc.Results.Count; i++)
                {
                    CreateExcelXmlOutputRown(calc, ref sheet, i);
                }
            }
            else
            {
                CreateExcelXmlOutputRown(calc, ref sheet, resultIndex);

            }
            // Written back and saved even when nothing changed, so the stored columns survive into
            // later sessions.
            Properties.Settings.Default.OldExcelHeaders = (MyListDictionary)dictionary;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Application-level version of the output export. The sheet name uses calc.Name without
        /// the display-name lookup, and each component CalculationResult of an application result
        /// becomes its own row. On the all-results path, calc.Results is reordered by PF as a side
        /// effect.
        /// </summary>
        internal void ExportOutputToExcelXml(IApplication calc, ref ExcelXml excelXml, ApplicationResult selectedResult, bool AllResults, ApplicationHelpMethods AppHelp)
        {
            if (calc == null)
                return;

            string sheetName = string.Format("{0} Outdata", calc.Name);
            ExcelXmlWorksheet sheet;
            ListDictionary dictionary = (ListDictionary)Properties.Settings.Default.OldExcelHeaders;
            // Position of the component within the current application result. Only position 1
            // gets the borrowed-units treatment below.
            int resIndex = 0;

            if (excelXml.Worksheets.ContainsKey(sheetName))
            {
                sheet = excelXml.Worksheets[sheetName];
                CreateExcelXmlOutputHeaderIfHeaderDiffers(calc, ref sheet);
            }
            else
            {
                sheet = new ExcelXmlWorksheet(sheetName);
                excelXml.Worksheets.Add(sheetName, sheet);
                if (dictionary.Contains(sheetName))
                {
                    dictionary[sheetName] = new ArrayList(m_ColumnsToExport);
                }
                else
                {
                    dictionary.Add(sheetName, new ArrayList(m_ColumnsToExport));
                }
                CreateExcelXmlOutputHeader(calc, ref sheet);
            }

            if (AllResults)
            {
                // Sorts a copy of the results by PF ascending with a selection sort. PF is read
                // from FormattedValue through Convert.ToInt32, so that text must be a whole
                // number. Example: PF texts "3", "1", "2" give the order 1, 2, 3.
                List<ApplicationResult> sortedAppList = new List<ApplicationResult>();
                foreach (ApplicationResult res in calc.Results)
                {
                    sortedAppList.Add(res);
                }

                // Each pass finds the smallest remaining PF from position i onward.
                for (int i = 0; i < calc.Results.Count - 1; i++)
                {
                    int index = i;
                    for (int j = i + 1; j < calc.Results.Count; j++)
                    {
                        if (Convert.ToInt32(sortedAppList[j].OutputValues["PF"].FormattedValue) < Convert.ToInt32(sortedAppList[index].OutputValues["PF"].FormattedValue))
                            index = j;
                    }
                    // The swap happens only when a smaller PF was found later in the list, so
                    // equal PF values keep their relative order within each pass.
                    if (index != i)
                    {
                        ApplicationResult tempResult = sortedAppList[i];
                        sortedAppList[i] = sortedAppList[index];
                        sortedAppList[index] = tempResult;
                    }
                }
                // The calculation's own result collection is refilled in sorted order, so the
                // caller sees the new order after the export.
                calc.Results.Clear();

                foreach (ApplicationResult res in sortedAppList)
                {
                    calc.Results.Add(res);
                }

                foreach (ApplicationResult mainAppResult in calc.Results)
                {
                    // Reset for each application result, so the second component of every
                    // application result borrows the units of its own first component.
                    resIndex = 0;
                    foreach (CalculationResult allCalcRes in mainAppResult.ComponentCalculationResults)
                    {
                        SSPValueCollection oldOPvals = new SSPValueCollection();

                        // The second component result borrows the units of the first component's
                        // outputs for this row, and its outputs are then restored from the copy
                        // taken beforehand. Later components are written with their own units.
                        if (resIndex == 1)
                        {
                            // The copy is assigned back as the component's OutputValues collection
                            // after the row is written. That assignment is what undoes the unit
                            // changes made below.
                            oldOPvals = mainAppResult.ComponentCalculationResults[1].OutputValues.Copy();

                            // Only outputs whose names exist in both components get a new unit;
                            // outputs of component 1 with no counterpart in component 0 keep their
                            // own unit.
                            SSPValueCollection ISSPvals = mainAppResult.ComponentCalculationResults[0].OutputValues;
                            foreach (SSPValue ISSPval in ISSPvals)
                            {
                                SSPValue CalcSSPVal = allCalcRes.OutputValues[ISSPval.Name];
                                if (CalcSSPVal != null)
                                    CalcSSPVal.Unit = ISSPval.Unit;
                            }

                            // The row is written while the borrowed units are in effect, so its
                            // values are read against the first component's units.
                            CreateExcelXmlOutputRown(calc, ref sheet, allCalcRes, AppHelp);
                            allCalcRes.OutputValues = oldOPvals;
                            resIndex++;
                        }
                        else
                        {
                            CreateExcelXmlOutputRown(calc, ref sheet, allCalcRes, AppHelp);
                            resIndex++;
                        }
                    }
                }
            }
            else
            {
                // Applies the same per-component handling to the selected result only. No sorting
                // happens here, and calc.Results is left untouched.
                foreach (CalculationResult singleCalcRes in selectedResult.ComponentCalculationResults)
                {
                    SSPValueCollection oldOPval = new SSPValueCollection();

                    // The same borrowed-units pattern as the all-results branch, with resIndex
                    // counting components of the selected result.
                    if (resIndex == 1)
                    {
                        oldOPval = selectedResult.ComponentCalculationResults[1].OutputValues.Copy();

                        SSPValueCollection ISSPval = selectedResult.ComponentCalculationResults[0].OutputValues;
                        foreach (SSPValue val in ISSPval)
                        {
                            SSPValue CalcSSPVal = singleCalcRes.OutputValues[val.Name];
                            if (CalcSSPVal != null)
                                CalcSSPVal.Unit = val.Unit;
                        }

                        CreateExcelXmlOutputRown(calc, ref sheet, singleCalcRes, AppHelp);
                        singleCalcRes.OutputValues = oldOPval;
                        resIndex++;
                    }
                    else
                    {
                        CreateExcelXmlOutputRown(calc, ref sheet, singleCalcRes, AppHelp);
                        resIndex++;
                    }
                }
            }
            Properties.Settings.Default.OldExcelHeaders = (MyListDictionary)dictionary;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Writes one row for a single result passed as object. The object must be a
        /// CalculationResult, or the casts throw InvalidCastException. The sheet and header
        /// handling match the application export.
        /// </summary>
        internal void ExportOutputToExcelXmlForDE(IApplication calc, ref ExcelXml excelXml, Object selectedResult, bool AllResults, ApplicationHelpMethods AppHelp)
        {
            if (calc == null)
                return;

            string sheetName = string.Format("{0} Outdata", calc.Name);
            ExcelXmlWorksheet sheet;
            ListDictionary dictionary = (ListDictionary)Properties.Settings.Default.OldExcelHeaders;

            if (excelXml.Worksheets.ContainsKey(sheetName))
            {
                sheet = excelXml.Worksheets[sheetName];
                CreateExcelXmlOutputHeaderIfHeaderDiffers(calc, ref sheet);
            }
            else
            {
                sheet = new ExcelXmlWorksheet(sheetName);
                excelXml.Worksheets.Add(sheetName, sheet);
                if (dictionary.Contains(sheetName))
                {
                    dictionary[sheetName] = new ArrayList(m_ColumnsToExport);
                }
                else
                {
                    dictionary.Add(sheetName, new ArrayList(m_ColumnsToExport));
                }
                CreateExcelXmlOutputHeader(calc, ref sheet);
            }

            SSPValueCollection oldOPval = new SSPValueCollection();
            // The output values are copied before the row is written and assigned back afterwards,
            // so the result ends up with a fresh collection holding the values it had before the
            // row was written.
            oldOPval = ((CalculationResult)selectedResult).OutputValues.Copy();

            SSPValueCollection ISSPval = ((CalculationResult)selectedResult).OutputValues;
            foreach (SSPValue val in ISSPval)
            {
                SSPValue CalcSSPVal = ((CalculationResult)selectedResult).OutputValues[val.Name];
                if (CalcSSPVal != null)
                    CalcSSPVal.Unit = val.Unit;
            }

            // The row writer reads units from row 1 of the sheet, which the header step above
            // guarantees.
            CreateExcelXmlOutputRown(calc, ref sheet, ((CalculationResult)selectedResult), AppHelp);
            ((CalculationResult)selectedResult).OutputValues = oldOPval;

            Properties.Settings.Default.OldExcelHeaders = (MyListDictionary)dictionary;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Appends the calculation's current inputs as one row of its Indata sheet. The header is
        /// written only when the sheet is empty, so repeated exports stack rows under a single
        /// header. No settings are consulted.
        /// </summary>
        internal void ExportInputToExcelXml(ICalculation calc, ref ExcelXml excelXml)
        {
            if (calc == null)
                return;

            string sheetName = ExcelXmlMethods.SetExcelSheetName(calc.Name, ExcelSheetDataType.Indata);
            ExcelXmlWorksheet sheet;

            if (excelXml.Worksheets.ContainsKey(sheetName))
            {
                sheet = excelXml.Worksheets[sheetName];
            }
            else
            {
                sheet = new ExcelXmlWorksheet(sheetName);
                excelXml.Worksheets.Add(sheetName, sheet);
            }

            // An empty sheet gets header and unit rows first; CreateExcelXmlInputRow writes
            // nothing unless those two rows exist.
            if (sheet.Rows.Count == 0)
                CreateExcelXmlInputHeader(calc, ref sheet);

            CreateExcelXmlInputRow(calc, ref sheet);
        }

        /// <summary>
        /// Builds "&lt;display name&gt; &lt;enum name&gt;". For example, ExcelSheetDataType.Indata
        /// gives "&lt;display name&gt; Indata". GetInputFromExcelXml builds the same name with a
        /// literal " Indata", so the two must stay in step.
        /// </summary>
        private static string SetExcelSheetName(string CalculationName, ExcelSheetDataType excelSheetDataType)
        {
            string excelSheetDataTypeString = excelSheetDataType.ToString();
            string sheetName = String.Empty;
            sheetName = String.Format("{0} {1}", Utils.GetCalculationDisplayName(CalculationName), excelSheetDataTypeString);
            return sheetName;
        }
        /// <summary>
        /// Output export that does not use the settings dictionaries. The first call writes the
        /// header. Later calls overwrite rows 0 and 1 with a header for the current columns and
        /// units, so the sheet keeps a single header block and earlier data rows stay where they
        /// are.
        /// </summary>
        internal void ExportOutputToExcelXml_MultiCalc(ICalculation calc, ref ExcelXml excelXml, int resultIndex, bool AllResults)
        {
            if (calc == null)
                return;

            string sheetName = string.Format("{0} Outdata", Utils.GetCalculationDisplayName(calc.Name));
            ExcelXmlWorksheet sheet;

            if (excelXml.Worksheets.ContainsKey(sheetName))
            {
                sheet = excelXml.Worksheets[sheetName];
            }
            else
            {
                sheet = new ExcelXmlWorksheet(sheetName);
                excelXml.Worksheets.Add(sheetName, sheet);
            }
            // An empty sheet gets a fresh header; otherwise UpdateXmlOutputHeader replaces the
            // first two rows in place.
            if (sheet.Rows.Count == 0)
            {
                CreateExcelXmlOutputHeader(calc, ref sheet);
            }
            else
            {
                UpdateXmlOutputHeader(calc, ref sheet);
            }
            if (AllResults)
            {
                for (int i = 0; i < calc.Results.Count; i++)
                {
                    CreateExcelXmlOutputRown(calc, ref sheet, i);
                }
            }
            else
            {
                CreateExcelXmlOutputRown(calc, ref sheet, resultIndex);

            }
        }


        /// <summary>
        /// Records a failure message as a one-cell row on the calculation's Outdata sheet, in
        /// column 1. If the sheet is empty, the header is written first, so the message sits below
        /// it.
        /// </summary>
        internal void ExportOutputCalculationFailure(ICalculation calc, ref ExcelXml excelXml,int i,string text)
        {
            if (calc == null)
                return;

            string sheetName=string.Empty;

            // Three calculation names map to fixed sheet titles; every other name is used as it
            // stands, without the display-name lookup used elsewhere.
            switch (calc.Name)
            {
                case "NHP Condenser":
                    sheetName = string.Format("{0} Outdata", "Condenser Heat Pump");
                    break;
                case "NHP Evaporator":
                    sheetName = string.Format("{0} Outdata", "Evaporator Heat Pump");
                    break;
                case "SingleMix":
                    sheetName = string.Format("{0} Outdata", "Two Stacks");
                    break;
                default:
                    sheetName = string.Format("{0} Outdata", calc.Name);
                    break;

            }
            
            ExcelXmlWorksheet sheet;

            if (excelXml.Worksheets.ContainsKey(sheetName))
            {
                sheet = excelXml.Worksheets[sheetName];
            }
            else
            {
                sheet = new ExcelXmlWorksheet(sheetName);
                excelXml.Worksheets.Add(sheetName, sheet);
            }
            if (sheet.Rows.Count == 0)
            {
                CreateExcelXmlOutputHeader(calc, ref sheet);
            }
            // Only column 1 is filled; every other column of this row stays empty.
            ExcelXmlRow row = new ExcelXmlRow();
            row.Cells.Add(1, new ExcelXmlCell(1, text));
            sheet.Rows.Add(row);

        }


        /// <summary>
        /// Writes the header and unit rows of an Indata sheet in a fixed layout, numbering columns
        /// from 1. With one fluid the layout is: 1 Calculation Type, 2 the fluid's text, 3
        /// Concentration, 4 Pressure, 5 Is Gas, 6 Heat exchanger(s), then inputs from column 7. A
        /// second fluid takes columns 6 to 9 and moves the heat-exchanger column to 10.
        /// </summary>
        private void CreateExcelXmlInputHeader(ICalculation calc, ref ExcelXmlWorksheet sheet)
        {
            ExcelXmlRow headerRow = new ExcelXmlRow();
            ExcelXmlRow unitRow = new ExcelXmlRow();

            int rowIndex = 1;
            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Calculation Type"));
            rowIndex++;
            // Every fluid takes exactly four columns. CreateExcelXmlInputRow and
            // GetInputFromExcelXml depend on that count.
            for (int i = 0; i < calc.FluidInputs.Count; i++)
            {
                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.FluidInputs[i].Text));

                rowIndex++;
                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Concentration"));
                // Concentration is labelled with the Percentage group's default unit and pressure
                // with the Pressure group's SI unit. The row writer converts into the unit named
                // in each cell.
                unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Percentage"].DefaultUnit.Name));

                rowIndex++;
                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Pressure"));
                unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Pressure"].SIUnit.Name));

                rowIndex++;

                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Is Gas"));
                rowIndex++;

            }
            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Heat exchanger(s)"));
            rowIndex++;
            // Inputs are taken in SortedOnIndex order; the row writer walks the same order, so
            // values line up under these names.
            SSPValueCollection InputValues = calc.InputValues.SortedOnIndex;
            for (int j = 0; j < InputValues.Count; j++)
            {
                if (!InputValues[j].Name.Equals("HeatLoad2"))// Currently no backwoard compatibility when export input for HeatLoad2
                {
                    headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, InputValues[j].Name));

                    // Only text-box inputs that have a unit get a unit cell. The group's default
                    // unit is written, not the input's current unit, so exported values are always
                    // in the defaults whatever unit the user is viewing.
                    if (InputValues[j].ControlType == "TextBoxWithUnit" && InputValues[j].Unit != null)
                    {
                        unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, InputValues[j].Unit.UnitGroup.DefaultUnit.Name));
                    }
                    rowIndex++;
                }
            }

            // Header at row 0 and units at row 1; the input row writer and the importer read them
            // at exactly these positions.
            sheet.Rows.Add(headerRow);
            sheet.Rows.Add(unitRow);
        }

        /// <summary>
        /// Filtered variant of the input header: each block is written only if its name appears in
        /// SettingColumn. The three fluid sub-columns are tested with plain names, so they appear
        /// for every fluid or for none. The list entry "Heat exchanger" produces the header text
        /// "Heat exchanger(s)".
        /// </summary>
        private void CreateExcelXmlInputHeader(ICalculation calc, ref ExcelXmlWorksheet sheet, System.Collections.ArrayList SettingColumn)
        {
            ExcelXmlRow headerRow = new ExcelXmlRow();
            ExcelXmlRow unitRow = new ExcelXmlRow();

            int rowIndex = 1;
            if (SettingColumn.Contains("Calculation Type"))
            {
                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Calculation Type"));
                rowIndex++;
            }

            for (int i = 0; i < calc.FluidInputs.Count; i++)
            {
                if (SettingColumn.Contains(calc.FluidInputs[i].Text))
                {
                    headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.FluidInputs[i].Text));
                    rowIndex++;
                }
                if (SettingColumn.Contains("Concentration"))
                {
                    headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Concentration"));
                    unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Percentage"].DefaultUnit.Name));
                    rowIndex++;
                }
                if (SettingColumn.Contains("Pressure"))
                {
                    headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Pressure"));
                    unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Pressure"].SIUnit.Name));
                    rowIndex++;
                }
                if (SettingColumn.Contains("Is Gas"))
                {
                    headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Is Gas"));
                    rowIndex++;
                }

            }
            if (SettingColumn.Contains("Heat exchanger"))
            {
                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Heat exchanger(s)"));
                rowIndex++;
            }
            SSPValueCollection InputValues = calc.InputValues.SortedOnIndex;

            for (int j = 0; j < InputValues.Count; j++)
            {
                if (SettingColumn.Contains(InputValues[j].Name))
                {
                    headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, InputValues[j].Name));

                    if (InputValues[j].ControlType == "TextBoxWithUnit" && InputValues[j].Unit != null)
                    {
                        unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, InputValues[j].Unit.UnitGroup.DefaultUnit.Name));
                    }
                    rowIndex++;
                }
            }
            sheet.Rows.Add(headerRow);
            sheet.Rows.Add(unitRow);
        }

        /// <summary>
        /// Appends one data row to an Indata sheet. It does nothing unless the header and unit rows
        /// exist. Cells follow the unfiltered header layout, and each unit-bearing value is
        /// converted from SI into the unit named in the unit row at the same column.
        /// </summary>
        private void CreateExcelXmlInputRow(ICalculation calc, ref ExcelXmlWorksheet sheet)
        {
            if (sheet.Rows.Count >= 2)
            {
                ExcelXmlRow row = new ExcelXmlRow();
                // Row 1 holds the unit names written by CreateExcelXmlInputHeader.
                ExcelXmlRow unitRow = sheet.Rows[1];
                int rowIndex = 1;
                // The import looks the calculation type up by this same text in CalculationTypes.
                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.CalculationType.Text));
                rowIndex++;

                for (int i = 0; i < calc.FluidInputs.Count; i++)
                {
                    // When a fluid is null its four columns are left empty and rowIndex still
                    // advances by four, so later cells stay under their headers.
                    // GetInputFromExcelXml assumes a fixed four cells per fluid.
                    if (calc.FluidInputs[i].Fluid!=null)
                    {
                        // The fluid name comes from GetPrintoutFluidName in the working language.
                        // On import, a non-numeric name is resolved back through
                        // Fluids.AllComboFluids.FindFluid.
                        row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.FluidInputs[i].GetPrintoutFluidName(Properties.Settings.Default.WorkingLanguage).ToString()));
                   
                    rowIndex++;
                    // unitRow[rowIndex] is the unit header of this same column. When it is null,
                    // ConvertFromSIIfUnitSpecified returns the value in SI.
                    row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, ConvertFromSIIfUnitSpecified(calc.FluidInputs[i].Fluid.Concentration, Units.AllUnitGroups["Percentage"], unitRow[rowIndex])));

                    rowIndex++;
                    row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, ConvertFromSIIfUnitSpecified(calc.FluidInputs[i].Fluid.Pressure, Units.AllUnitGroups["Pressure"], unitRow[rowIndex])));

                    rowIndex++;
                    row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.FluidInputs[i].Fluid.IsGAS.ToString()));

                    rowIndex++;
                    }
                    else
                    {
                        rowIndex += 4;
                    }
                }
                // Heat-exchanger text is built starting from the top-level families (parent 0).
                string heatExchangersText = this.GetHeatExchangerText(calc, 0);
                // An empty text leaves the cell absent, but the column still advances, so later
                // inputs stay under their headers.
                if (heatExchangersText.Length > 0)
                    row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, heatExchangersText));

                rowIndex++;
                SSPValueCollection InputValues = calc.InputValues.SortedOnIndex;
                for (int j = 0; j < InputValues.Count; j++)
                {
                    if (!InputValues[j].Name.Equals("HeatLoad2"))// Currently no backwoard compatibility when export input for HeatLoad2
                    {
                        // A null SI value leaves the cell empty but still advances the column,
                        // which keeps the alignment.
                        if (InputValues[j].SIValue != null)
                        {
                            if (InputValues[j].Unit != null)
                            {
                                // The fluid and reference temperature are passed for units whose
                                // conversion depends on density.
                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, ConvertFromSIIfUnitSpecified(InputValues[j].SIValue.Value, InputValues[j].Unit.UnitGroup, unitRow[rowIndex],InputValues[j].Fluid,InputValues[j].RefTemp)));
                            }
                            else
                            {
                                // Unitless inputs are written as their SI value unchanged.
                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, InputValues[j].SIValue.Value));
                            }
                        }
                        rowIndex++;
                    }
                }
                sheet.Rows.Add(row);
            }
        }

        /// <summary>
        /// Converts an SI value into the unit named in unitcell, looked up by name in unitGroup.
        /// SG60DegF units use the fluid; SG4DegC units use the fluid and reference temperature.
        /// Either of these falls back to the plain conversion when no fluid is given. With no unit
        /// cell, or a name that finds no unit, the value is returned as SI.
        /// </summary>
        private double ConvertFromSIIfUnitSpecified(double value, UnitGroup unitGroup, ExcelXmlCell unitcell, global::SSP.Fluids.Fluid m_Fluid, double m_RefTemp)
        {
            double returnValue = value;
            // The unit cell's value is cast to string, so a unit cell must hold text.
            Unit unit = unitcell != null ? unitGroup.GetUnits()[(string)unitcell.Value] : null;
            if (unitcell != null && unit != null)
            {
                switch (unit.DensityCalculation)
                {
                    case DensityCalculations.SG60DegF:
                        if (m_Fluid != null)
                            returnValue = unit.ConvertFromSI(value, m_Fluid);
                        else
                            returnValue = unit.ConvertFromSI(value);
                        break;
                    case DensityCalculations.SG4DegC:
                        if (m_Fluid != null)
                            returnValue = unit.ConvertFromSI(value, m_Fluid, m_RefTemp);
                        else
                            returnValue = unit.ConvertFromSI(value);
                        break;
                    default:
                        returnValue = unit.ConvertFromSI(value);
                        break;
                }
             }
            return returnValue;
        }

        /// <summary>
        /// Rebuilds the header and unit rows the same way as CreateExcelXmlOutputHeader for a
        /// calculation, but assigns them to rows 0 and 1 instead of appending. No spacer row is
        /// added, and the data rows below are not touched.
        /// </summary>
        private void UpdateXmlOutputHeader(ICalculation calc, ref ExcelXmlWorksheet sheet)
        {
            ExcelXmlRow headerRow = new ExcelXmlRow();
            ExcelXmlRow unitRow = new ExcelXmlRow();


            int rowIndex = 1;
            ArrayList alExcelSettingsColumns = new ArrayList(m_ColumnsToExport);

            if (alExcelSettingsColumns.Count > 0)
            {

                // Each configured name goes through one chain of tests, and the column number
                // advances only when a header cell is written, so a name that matches nothing
                // produces no column.
                foreach (object obj in alExcelSettingsColumns)
                {

                    if (obj.ToString().Equals("Calculation Type"))
                    {
                        headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Calculation Type"));
                        rowIndex++;
                    }
                    else if (obj.ToString().Equals("Flow Mode"))
                    {
                        headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Flow Mode"));
                        rowIndex++;
                    }
                    else
                    {
                        // Fluid index i matches the suffix "(S" + (i + 1) + ")". For example,
                        // "Pressure (S2)" matches the second fluid input.
                        for (int i = 0; i < calc.FluidInputs.Count; i++)
                        {

                            if (obj.ToString().Equals(calc.FluidInputs[i].Name))
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.FluidInputs[i].Text));
                                rowIndex++;
                            }

                            else if (obj.ToString().Equals("Concentration (S" + Convert.ToString(i + 1) + ")"))
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Concentration"));
                                unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Percentage"].DefaultUnit.Name));
                                rowIndex++;
                            }

                            else if (obj.ToString().Equals("Pressure (S" + Convert.ToString(i + 1) + ")"))
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Pressure"));
                                unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Pressure"].SIUnit.Name));
                                rowIndex++;
                            }

                            else if (obj.ToString().Equals("Is Gas (S" + Convert.ToString(i + 1) + ")"))
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Is Gas"));
                                rowIndex++;
                            }
                        }

                        // Every name that is not "Calculation Type" or "Flow Mode" reaches this
                        // chain after the fluid loop, including fluid column names. For those, the
                        // final branch adds a column only if some output value carries that same
                        // name.
                        if (obj.ToString().Equals("Heat exchanger"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Heat exchanger"));
                            rowIndex++;
                        }
                        else if (calc.Name != "Single Phase" && calc.Name != "Single Phase Dual" && obj.ToString().Equals("TemperatureApproach"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "TemperatureApproach"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Temperature Differances"].SIUnit.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("CarbonFootprint"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "CarbonFootprint"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Mass"].SIUnit.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("PPMeas"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "PPMeas"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Length"].DefaultUnit.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("Length"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Length"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Length"].DefaultUnit.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("Width"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Width"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Length"].DefaultUnit.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("Weight"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Weight"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Mass"].DefaultUnit.Name));
                            rowIndex++;
                        }
                        else
                        {
                            // Names and units come from the first result, or from EmptyResult when
                            // there are none, so the unit row reflects result 0's units.
                            SSPValueCollection outputValues = calc.Results.Count < 1 ? calc.EmptyResult.SortedOnIndex : calc.Results[0].OutputValues.SortedOnIndex;
                            if (outputValues[(string)obj] != null)
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, outputValues[(string)obj].Name));

                                if (outputValues[(string)obj].Unit != null)
                                {
                                    unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, outputValues[(string)obj].Unit.Name));
                                }
                                rowIndex++;
                            }
                        }

                    }
                }
            }
            // In-place replacement keeps exactly one header block at the top of the sheet.
            sheet.Rows[0] =  headerRow;
            sheet.Rows[1] =  unitRow;

        }

        /// <summary>
        /// Builds the "; "-separated text of the selected heat exchangers below parentId. A family
        /// is named as a whole when all its valid models are selected; otherwise the method
        /// recurses into it to list the selected subfamilies and models. Example: family F with
        /// valid models M1 and M2, only M2 selected, gives "M2"; with both selected it gives "F".
        /// </summary>
        private string GetHeatExchangerText(ICalculation calc, int parentId)
        {
            StringBuilder text = new StringBuilder();
            // Child families of parentId, in ascending Sort order, with deleted rows excluded by
            // CurrentRows.
            DataView sourceView = new DataView(Database.GetDatabase().Data.Tables["ModelFamily"], string.Format("ParentID = {0}", parentId), "Sort ASC", DataViewRowState.CurrentRows);
            for (int i = 0; i < sourceView.Count; i++)
            {
                // false is passed as the no-rows default, so a family with no valid models is
                // never named as fully selected; it is recursed into instead, which yields an
                // empty text.
                if (this.AllHeatExchangersSelected(calc, (int)sourceView[i]["ModelFamilyID"], false))
                    this.AppendHeatExchangerText(text, (string)sourceView[i]["ModelFamilyName"]);
                else
                    this.AppendHeatExchangerText(text, this.GetHeatExchangerText(calc, (int)sourceView[i]["ModelFamilyID"]));
            }

            // Models that sit directly under parentId, which are added by alias when selected.
            sourceView = new DataView(Database.GetDatabase().Data.Tables["Models"], string.Format("ParentID = {0}", parentId), "Sort ASC", DataViewRowState.CurrentRows);
            for (int i = 0; i < sourceView.Count; i++)
            {
                HeatExchanger heatExchanger = HeatExchangers.AllHeatExchangers.GetHeatExchangerById((int)sourceView[i]["ModelID"]);
                if (calc.HeatExchangers.Contains(heatExchanger))
                    this.AppendHeatExchangerText(text, (string)sourceView[i]["Alias"]);
            }

            return text.ToString();
        }

        /// <summary>
        /// Appends a name, putting "; " before it only when text already holds something. Empty
        /// names are skipped, so a branch with nothing selected leaves no stray separator.
        /// </summary>
        private void AppendHeatExchangerText(StringBuilder text, string name)
        {
            if (name.Length > 0)
            {
                if (text.Length > 0)
                    text.Append("; ");
                text.Append(name);
            }
        }

        /// <summary>
        /// Reports whether every valid model under parentId, including those in any depth of
        /// subfamilies, is in the calculation's selection. Any unselected valid model returns false
        /// at once. Models not in ValidHeatExchangers are ignored. When no valid model exists
        /// directly under parentId, the result is valueWhenNoRows.
        /// </summary>
        private bool AllHeatExchangersSelected(ICalculation calc, int parentId, bool valueWhenNoRows)
        {
            int numberOfRows = 0;

            DataView sourceView = new DataView(Database.GetDatabase().Data.Tables["ModelFamily"], string.Format("ParentID = {0}", parentId), "Sort ASC", DataViewRowState.CurrentRows);
            for (int i = 0; i < sourceView.Count; i++)
            {
                // Subfamilies are checked with true as their no-rows default, so an empty or
                // all-invalid subfamily never blocks its parent from counting as fully selected.
                if (!this.AllHeatExchangersSelected(calc, (int)sourceView[i]["ModelFamilyID"], true))
                    return false;
            }

            sourceView = new DataView(Database.GetDatabase().Data.Tables["Models"], string.Format("ParentID = {0}", parentId), "Sort ASC", DataViewRowState.CurrentRows);
            for (int i = 0; i < sourceView.Count; i++)
            {
                HeatExchanger heatExchanger = HeatExchangers.AllHeatExchangers.GetHeatExchangerById((int)sourceView[i]["ModelID"]);
                if (calc.ValidHeatExchangers.Contains(heatExchanger))
                {
                    numberOfRows++;
                    if (!calc.HeatExchangers.Contains(heatExchanger))
                        return false;
                }
            }

            // Example: three valid models directly under the family, all selected, returns true.
            // Two of three selected returns false at the first unselected one.
            if (numberOfRows > 0)
                return true;

            return valueWhenNoRows;
        }


        /// <summary>
        /// Collects every fluid definition from the XML files in the Fluids folder under the user's
        /// personal folder into one DataSet. This data set is passed when creating fluids with
        /// negative IDs.
        /// </summary>
        private System.Data.DataSet GetUserFluidDataSet()
        {

            // Directory.GetFiles raises DirectoryNotFoundException when the folder is missing; in
            // the importer this is caught, and the import returns false.
            string[] fluidFilesInDir = Directory.GetFiles(string.Format("{0}\\", Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Fluids"), "*.xml");

            System.Data.DataSet fluidsDataSet = new System.Data.DataSet();


            for (int j = 0; j < fluidFilesInDir.Length; j++)
            {
                XmlDocument myXmlDocument = new XmlDocument();
                try
                {
                    // FileShare.ReadWrite lets the file be read while another process has it open
                    // for writing.
                    using (FileStream fileStream = new FileStream(fluidFilesInDir[j], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                    using (StreamReader sr = new StreamReader(fileStream))
                    {
                        myXmlDocument.Load(sr);
                    }
                }
                catch
                {
                    continue;
                }
                // Each Fluid element under the SSP root is one fluid definition.
                XmlNodeList singleFluidNodes = myXmlDocument.SelectNodes("SSP/Fluid");
                foreach (XmlNode singleFluidNode in singleFluidNodes)
                {
                    try
                    {
                        DataSet singleFluidDataSet = new DataSet();
                        // Each fluid's inner XML is parsed as its own DataSet and merged into the
                        // result, so tables from all files accumulate into one set.
                        MemoryStream singleFluidDataSetStream = new MemoryStream(Encoding.UTF8.GetBytes(singleFluidNode.InnerXml));
                        singleFluidDataSet.ReadXml(singleFluidDataSetStream);
                        fluidsDataSet.Merge(singleFluidDataSet);
                    }
                    catch
                    {
                        continue;
                    }

                }
            }

            return fluidsDataSet;
        }

        /// <summary>
        /// Loads data row rowIndex of the calculation's Indata sheet into the calculation: type,
        /// fluids, heat exchangers and input values. It returns false when the sheet is missing,
        /// the index is out of range or any step throws. Changes made before a failure stay on the
        /// calculation.
        /// </summary>
        internal bool GetInputFromExcelXml(ICalculation calc, ExcelXml excelXml, int rowIndex)
        {
            try
            {
                string CalculationName = calc.Name;
                CalculationName = Utils.GetCalculationDisplayName(calc.Name);
                string sheetName = string.Format("{0} Indata", CalculationName);
                if (!excelXml.Worksheets.ContainsKey(sheetName))
                {
                    return false;
                }

                ExcelXmlWorksheet sheet = excelXml.Worksheets[sheetName];

                // Rows 0 and 1 are the header and unit rows, so the first data row is index 2.
                if (rowIndex < 2 || rowIndex > sheet.Rows.Count)
                    return false;

                ExcelXmlRow row = sheet.Rows[rowIndex];
                ExcelXmlRow headerRow = sheet.Rows[0];
                ExcelXmlRow unitRow = sheet.Rows[1];

                int cellIndex = 1;
                // The cell must hold the calculation-type text written by the export; any other
                // content throws and makes the import fail.
                calc.CalculationType = calc.CalculationTypes[(string)row.Cells[cellIndex].Value];
                cellIndex++;
                // Reads the fixed four cells per fluid: cellIndex holds the name or ID, +1
                // concentration, +2 pressure, +3 the Is Gas flag. With one fluid these are cells 2
                // to 5, and the heat-exchanger text is in cell 6.
                for (int i = 0; i < calc.FluidInputs.Count; i++)
                {
                    // The concentration and pressure cells must hold numbers; a text cell makes
                    // the cast throw, and the import returns false.
                    double concentration = ConvertToSIIfUnitSpecified((double)row.Cells[cellIndex + 1].Value, Units.AllUnitGroups["Percentage"], unitRow[cellIndex + 1]);
                    double pressure = ConvertToSIIfUnitSpecified((double)row.Cells[cellIndex + 2].Value, Units.AllUnitGroups["Pressure"], unitRow[cellIndex + 2]);
                    // bool.Parse accepts the "True"/"False" text written by IsGAS.ToString(), in
                    // any letter case.
                    bool isGas = bool.Parse((string)row.Cells[cellIndex + 3].Value);
                    // A numeric cell is a fluid ID, truncated to an integer: 12.0 gives ID 12.
                    // Negative IDs refer to user fluids and need the data set read from the Fluids
                    // folder.
                    if (row.Cells[cellIndex].Value is double)
                    {
                        int fluidID = (int)(double)row.Cells[cellIndex].Value;
                        if (fluidID >= 0)
                        {
                            calc.FluidInputs[i].CreateFluid(fluidID, isGas, pressure, concentration);
                        }
                        else
                        {
                            calc.FluidInputs[i].CreateFluid(fluidID, isGas, pressure, concentration, GetUserFluidDataSet());
                        }
                    }

                    else
                    {
                        // Check if fluid name is a number
                        double fluidtest;
                        // Text that parses as a number is treated as an ID too: "7" gives fluid 7,
                        // "-2" a user fluid.
                        if (double.TryParse((string)row.Cells[cellIndex].Value, out fluidtest))
                        {
                            int fluidID = (int)fluidtest;
                            if (fluidID >= 0)
                            {
                                calc.FluidInputs[i].CreateFluid(fluidID, isGas, pressure, concentration);
                            }
                            else
                            {
                                calc.FluidInputs[i].CreateFluid(fluidID, isGas, pressure, concentration, GetUserFluidDataSet());
                            }
                        }

                        // Identify fluid from name
                        else
                        {
                            // Any other text is looked up as a fluid name, and the found fluid
                            // supplies the ID.
                            int fluidID = ((ComboFluidGeneric)Fluids.AllComboFluids.FindFluid((string)row.Cells[cellIndex].Value)).ID;
                            if (fluidID >= 0)
                            {
                                calc.FluidInputs[i].CreateFluid(fluidID, isGas, pressure, concentration);
                            }
                            else
                            {
                                calc.FluidInputs[i].CreateFluid(fluidID, isGas, pressure, concentration, GetUserFluidDataSet());
                            }
                            
                        }
                    }
                    // The step is always four cells, matching the export, whichever way the fluid
                    // was identified.
                    cellIndex += 4;

                }

                // The heat-exchanger cell must hold text; it replaces the calculation's current
                // selection.
                this.SetHeatExchangersFromText(calc, (string)row.Cells[cellIndex].Value);
                cellIndex++;
                // Each remaining cell is matched to an input value through the header name in the
                // same column. Cells missing from either row are skipped, and so are values that
                // are neither numbers nor parse as one.
                for (int i = cellIndex; i <= row.MaxIndex; i++)
                {
                    if (row.Cells.ContainsKey(i) && headerRow.Cells.ContainsKey(i))
                    {
                        double v;
                        bool isValue = false;
                        if (row.Cells[i].Value is double)
                        {
                            v = (double)row.Cells[i].Value;
                            isValue = true;
                        }
                        else
                        {
                            // Text is parsed with double.TryParse in the current culture; for
                            // example "2.5" only parses where "." is the decimal separator.
                            isValue = double.TryParse(row.Cells[i].Value.ToString(), out v);
                        }

                        if (isValue)
                        {
                            SSPValue value = calc.InputValues[(string)headerRow.Cells[i].Value];
                            if (value.Unit == null)
                            {
                                // Unitless inputs take the cell value directly as SI.
                                value.SIValue = v;
                            }
                            else
                            {
                                // Values with a unit are converted from the unit named in the unit
                                // row into SI, passing the fluid and reference temperature for
                                // density-based units.
                                value.SIValue = ConvertToSIIfUnitSpecified(v, value.Unit.UnitGroup, unitRow[i], value.Fluid, value.RefTemp);
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
           
        }

        /// <summary>
        /// Converts a value in the unit named by unitcell into SI. SG60DegF units use the fluid,
        /// SG4DegC units use the fluid and reference temperature, and None uses the plain
        /// conversion. Any other DensityCalculation value, a missing unit cell or a name that finds
        /// no unit returns the value unchanged.
        /// </summary>
        private double ConvertToSIIfUnitSpecified(double value, UnitGroup unitGroup, ExcelXmlCell unitcell, global::SSP.Fluids.Fluid m_Fluid, double m_RefTemp)
        {
            double returnValue = value;
            Unit unit = unitcell != null ? unitGroup.GetUnits()[(string)unitcell.Value] : null;
            if (unitcell != null && unit != null)
            {
                switch (unit.DensityCalculation)
                {
                    case DensityCalculations.SG60DegF:
                        if (m_Fluid != null)
                            returnValue = unit.ConvertToSI(value, m_Fluid);
                        else
                            returnValue = unit.ConvertToSI(value);
                        break;
                    case DensityCalculations.SG4DegC:
                        if (m_Fluid != null)
                            returnValue = unit.ConvertToSI(value, m_Fluid, m_RefTemp);
                        else
                            returnValue = unit.ConvertToSI(value);
                        break;
                    case DensityCalculations.None:
                        returnValue = unit.ConvertToSI(value);
                        break;
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Removes every row, including the header and unit rows; the stored settings entries for
        /// the sheet are kept.
        /// </summary>
        internal void ClearExcelXmlSheet(ExcelXmlWorksheet sheet)
        {
            sheet.Rows.Clear();
        }


        /// <summary>
        /// Adds a new header block to an existing Outdata sheet when the configured columns or
        /// their units differ from those stored in settings for this sheet name, and updates the
        /// stored lists. The changed dictionaries are assigned to settings but not saved here; the
        /// calling export saves.
        /// </summary>
        private void CreateExcelXmlOutputHeaderIfHeaderDiffers(ICalculation calc, ref ExcelXmlWorksheet sheet)
        {
            ListDictionary OldHeaderdictionery = (ListDictionary)Properties.Settings.Default.OldExcelHeaders;
            ListDictionary OldUnitdictionery = (ListDictionary)Properties.Settings.Default.OldExcelUnits;
            ArrayList AlNewHeader = new ArrayList(m_ColumnsToExport);
            // Null when no columns have been stored for this sheet name.
            ArrayList AlOldHeader = (ArrayList)OldHeaderdictionery[sheet.Name];
            // With no stored list or a different column count, control goes straight to the final
            // branch, which writes a header and stores both columns and units.
            if (AlOldHeader != null && AlNewHeader.Count == AlOldHeader.Count)
            {
                for (int i = 0; i < AlNewHeader.Count; i++)
                {
                    // The first position where the names differ triggers a new header block and
                    // replaces the stored columns; the stored units stay as they were on this
                    // path.
                    if (!AlNewHeader[i].Equals(AlOldHeader[i]))
                    {
                        CreateExcelXmlOutputHeader(calc, ref sheet);
                        OldHeaderdictionery[sheet.Name] = AlNewHeader;
                        Properties.Settings.Default.OldExcelHeaders = (MyListDictionary)OldHeaderdictionery;
                        return;
                    }
                }
                // Units are compared only when the column names match exactly. GetAllExcelUnits
                // reads the first result, so the calculation must have at least one.
                ArrayList AlNewUnits = GetAllExcelUnits(calc, AlNewHeader);
                // The old units are read before the entry is overwritten below, so the comparison
                // uses the previous list.
                ArrayList AlOldUnits = (ArrayList)OldUnitdictionery[sheet.Name];
                if (OldUnitdictionery.Contains(sheet.Name))
                    OldUnitdictionery[sheet.Name] = AlNewUnits;
                else
                {
                    // Units seen for the first time are stored, and no header is added.
                    OldUnitdictionery.Add(sheet.Name, AlNewUnits);
                    Properties.Settings.Default.OldExcelUnits = (MyListDictionary)OldUnitdictionery;
                    return;
                }
                // Example: stored units ["A", "B"] against new ["A", "C"] differ at position 1 and
                // add a header block; a different unit count adds one at once.
                if (AlNewUnits.Count.Equals(AlOldUnits.Count))
                {
                    for (int i = 0; i < AlNewUnits.Count; i++)
                    {

                        if (!AlNewUnits[i].Equals(AlOldUnits[i]))
                        {
                            CreateExcelXmlOutputHeader(calc, ref sheet);
                            OldUnitdictionery[sheet.Name] = AlNewUnits;
                            Properties.Settings.Default.OldExcelUnits = (MyListDictionary)OldUnitdictionery;
                            return;
                        }
                    }
                }
                else
                {
                    CreateExcelXmlOutputHeader(calc, ref sheet);
                    OldUnitdictionery[sheet.Name] = AlNewUnits;
                    Properties.Settings.Default.OldExcelUnits = (MyListDictionary)OldUnitdictionery;
                    return;
                }
            }
            else
            {
                // A new header block is written and both the column list and the unit list are
                // stored for next time.
                CreateExcelXmlOutputHeader(calc, ref sheet);
                OldHeaderdictionery[sheet.Name] = AlNewHeader;
                Properties.Settings.Default.OldExcelHeaders = (MyListDictionary)OldHeaderdictionery;
                OldUnitdictionery[sheet.Name] = GetAllExcelUnits(calc, AlNewHeader);
                Properties.Settings.Default.OldExcelUnits = (MyListDictionary)OldUnitdictionery;
            }
        }
        /// <summary>
        /// Same comparison for an application, using the application header builder and unit
        /// lookup.
        /// </summary>
        private void CreateExcelXmlOutputHeaderIfHeaderDiffers(IApplication calc, ref ExcelXmlWorksheet sheet)
        {
            ListDictionary OldHeaderdictionery = (ListDictionary)Properties.Settings.Default.OldExcelHeaders;
            ListDictionary OldUnitdictionery = (ListDictionary)Properties.Settings.Default.OldExcelUnits;
            ArrayList AlNewHeader = new ArrayList(m_ColumnsToExport);
            ArrayList AlOldHeader = (ArrayList)OldHeaderdictionery[sheet.Name];
            if (AlOldHeader != null && AlNewHeader.Count == AlOldHeader.Count)
            {
                for (int i = 0; i < AlNewHeader.Count; i++)
                {
                    if (!AlNewHeader[i].Equals(AlOldHeader[i]))
                    {
                        CreateExcelXmlOutputHeader(calc, ref sheet);
                        OldHeaderdictionery[sheet.Name] = AlNewHeader;
                        Properties.Settings.Default.OldExcelHeaders = (MyListDictionary)OldHeaderdictionery;
                        return;
                    }
                }
                ArrayList AlNewUnits = GetAllExcelUnits(calc, AlNewHeader);
                ArrayList AlOldUnits = (ArrayList)OldUnitdictionery[sheet.Name];
                if (OldUnitdictionery.Contains(sheet.Name))
                    OldUnitdictionery[sheet.Name] = AlNewUnits;
                else
                {
                    OldUnitdictionery.Add(sheet.Name, AlNewUnits);
                    Properties.Settings.Default.OldExcelUnits = (MyListDictionary)OldUnitdictionery;
                    return;
                }
                if (AlNewUnits.Count.Equals(AlOldUnits.Count))
                {
                    for (int i = 0; i < AlNewUnits.Count; i++)
                    {

                        if (!AlNewUnits[i].Equals(AlOldUnits[i]))
                        {
                            CreateExcelXmlOutputHeader(calc, ref sheet);
                            OldUnitdictionery[sheet.Name] = AlNewUnits;
                            Properties.Settings.Default.OldExcelUnits = (MyListDictionary)OldUnitdictionery;
                            return;
                        }
                    }
                }
                else
                {
                    CreateExcelXmlOutputHeader(calc, ref sheet);
                    OldUnitdictionery[sheet.Name] = AlNewUnits;
                    Properties.Settings.Default.OldExcelUnits = (MyListDictionary)OldUnitdictionery;
                    return;
                }
            }
            else
            {
                CreateExcelXmlOutputHeader(calc, ref sheet);
                OldHeaderdictionery[sheet.Name] = AlNewHeader;
                Properties.Settings.Default.OldExcelHeaders = (MyListDictionary)OldHeaderdictionery;
                OldUnitdictionery[sheet.Name] = GetAllExcelUnits(calc, AlNewHeader);
                Properties.Settings.Default.OldExcelUnits = (MyListDictionary)OldUnitdictionery;
            }
        }
        /// <summary>
        /// Appends a header block for a calculation's output: a spacer row if the sheet already has
        /// rows, then the column names and unit names of the configured columns. Row writers must
        /// advance their column number under the same conditions, or values drift away from their
        /// headers.
        /// </summary>
        private void CreateExcelXmlOutputHeader(ICalculation calc, ref ExcelXmlWorksheet sheet)
        {
            ExcelXmlRow headerRow = new ExcelXmlRow();
            ExcelXmlRow emptyRow = new ExcelXmlRow();
            ExcelXmlRow unitRow = new ExcelXmlRow();


            int rowIndex = 1;
            ArrayList alExcelSettingsColumns = new ArrayList(m_ColumnsToExport);

            if (alExcelSettingsColumns.Count > 0)
            {

                // Each configured name yields at most one column. The column number advances only
                // when a header cell is written, so a name that matches nothing takes no column.
                foreach (object obj in alExcelSettingsColumns)
                {

                    if (obj.ToString().Equals("Calculation Type"))
                    {
                        headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Calculation Type"));
                        rowIndex++;
                    }
                    else if (obj.ToString().Equals("Flow Mode"))
                    {
                        headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Flow Mode"));
                        rowIndex++;
                    }
                    else
                    {
                        // Fluid index i matches names with the suffix "(S" + (i + 1) + ")"; the
                        // Concentration and Pressure columns also get unit cells.
                        for (int i = 0; i < calc.FluidInputs.Count; i++)
                        {

                            if (obj.ToString().Equals(calc.FluidInputs[i].Name))
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.FluidInputs[i].Text));
                                rowIndex++;
                            }

                            else if (obj.ToString().Equals("Concentration (S" + Convert.ToString(i + 1) + ")"))
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Concentration"));
                                unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Percentage"].DefaultUnit.Name));
                                rowIndex++;
                            }

                            else if (obj.ToString().Equals("Pressure (S" + Convert.ToString(i + 1) + ")"))
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Pressure"));
                                unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Pressure"].SIUnit.Name));
                                rowIndex++;
                            }

                            else if (obj.ToString().Equals("Is Gas (S" + Convert.ToString(i + 1) + ")"))
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Is Gas"));
                                rowIndex++;
                            }
                        }

                        // Every name except "Calculation Type" and "Flow Mode" is tested here
                        // after the fluid loop, so a fluid column adds a second cell only if an
                        // output value has that exact name.
                        if (obj.ToString().Equals("Heat exchanger"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Heat exchanger"));
                            rowIndex++;
                        }
                        else if (calc.Name != "Single Phase" && calc.Name != "Single Phase Dual" && obj.ToString().Equals("TemperatureApproach"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "TemperatureApproach"));
                            // The approach is a temperature difference, so it is labelled with the
                            // SI unit of the "Temperature Differances" group.
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Temperature Differances"].SIUnit.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("CarbonFootprint"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "CarbonFootprint"));
                            // CarbonFootprint is labelled with the Mass group's SI unit; Weight
                            // uses the Mass group's default unit.
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Mass"].SIUnit.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("Length"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Length"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Length"].DefaultUnit.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("Width"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Width"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Length"].DefaultUnit.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("PPMeas"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "PPMeas"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Length"].DefaultUnit.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("Weight"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Weight"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Mass"].DefaultUnit.Name));
                            rowIndex++;
                        }
                        else
                        {

                            // Units come from the first result, or from EmptyResult when there are
                            // no results yet.
                            SSPValueCollection outputValues;
                            if (calc.Results.Count < 1)
                            {
                                outputValues = calc.EmptyResult.SortedOnIndex;
                            }
                            else
                            {
                                outputValues = calc.Results[0].OutputValues.SortedOnIndex;
                            }

                            if (outputValues[(string)obj] != null)
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, outputValues[(string)obj].Name));

                                if (outputValues[(string)obj].Unit != null)
                                {
                                    unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, outputValues[(string)obj].Unit.Name));
                                }
                                rowIndex++;
                            }
                        }

                    }

                }
            }
            // A spacer row separates a new header block from earlier data. The first block
            // therefore sits at rows 0 and 1, which the row writers read.
            if (sheet.Rows.Count != 0)
            {
                sheet.Rows.Add(emptyRow);
            }
            sheet.Rows.Add(headerRow);
            sheet.Rows.Add(unitRow);
        }

        /// <summary>
        /// Application version of the header builder. "Flow Mode" is tested after the fluid and
        /// fixed columns, TemperatureApproach gets no unit cell, and Length, Width and PPMeas are
        /// labelled with the Length group's US default unit. Output names and units come from the
        /// application results through Utils.
        /// </summary>
        private void CreateExcelXmlOutputHeader(IApplication calc, ref ExcelXmlWorksheet sheet)
        {
            ExcelXmlRow headerRow = new ExcelXmlRow();
            ExcelXmlRow emptyRow = new ExcelXmlRow();
            ExcelXmlRow unitRow = new ExcelXmlRow();

            int rowIndex = 1;
            ArrayList alExcelSettingsColumns = new ArrayList(m_ColumnsToExport);

            if (alExcelSettingsColumns.Count > 0)
            {

                foreach (object obj in alExcelSettingsColumns)
                {

                    if (obj.ToString().Equals("Calculation Type"))
                    {
                        headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Calculation Type"));
                        rowIndex++;
                    }
                    else
                    {
                        for (int i = 0; i < calc.FluidInputs.Count; i++)
                        {

                            if (obj.ToString().Equals(calc.FluidInputs[i].Name))
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.FluidInputs[i].Text));
                                rowIndex++;
                            }

                            else if (obj.ToString().Equals("Concentration (S" + Convert.ToString(i + 1) + ")"))
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Concentration"));
                                unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Percentage"].DefaultUnit.Name));
                                rowIndex++;
                            }

                            else if (obj.ToString().Equals("Pressure (S" + Convert.ToString(i + 1) + ")"))
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Pressure"));
                                unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Pressure"].SIUnit.Name));
                                rowIndex++;
                            }

                            else if (obj.ToString().Equals("Is Gas (S" + Convert.ToString(i + 1) + ")"))
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Is Gas"));
                                rowIndex++;
                            }
                        }

                        if (obj.ToString().Equals("Heat exchanger"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Heat exchanger"));
                            rowIndex++;
                        }
                        else if (calc.Name != "Single Phase" && calc.Name != "Single Phase Dual" && obj.ToString().Equals("TemperatureApproach"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "TemperatureApproach"));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("CarbonFootprint"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "CarbonFootprint"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Mass"].SIUnit.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("Length"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Length"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Length"].USDefault.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("Width"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Width"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Length"].USDefault.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("PPMeas"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "PPMeas"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Length"].USDefault.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("Weight"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Weight"));
                            unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Units.AllUnitGroups["Mass"].DefaultUnit.Name));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("Flow Mode"))
                        {
                            headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "Flow Mode"));
                            rowIndex++;
                        }
                        else
                        {
                            SSPValueCollection outputValues;
                            if (calc.Results.Count < 1)
                            {
                                // With no results, the names and units come from an empty output
                                // set built for the application.
                                outputValues = SELDALIX.SSP.Utilities.Utils.GetEmptyOutputFromApplicationResults(calc);
                            }
                            else
                            {
                                outputValues = SELDALIX.SSP.Utilities.Utils.GetOutputValuesFromApplicationResults(calc.Results[0]);
                            }

                            if (outputValues[(string)obj] != null)
                            {
                                headerRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, outputValues[(string)obj].Name));

                                if (outputValues[(string)obj].Unit != null)
                                {
                                    unitRow.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, outputValues[(string)obj].Unit.Name));
                                }
                                rowIndex++;
                            }
                        }


                    }

                }
            }
            if (sheet.Rows.Count != 0)
            {
                sheet.Rows.Add(emptyRow);
            }
            sheet.Rows.Add(headerRow);
            sheet.Rows.Add(unitRow);
        }
        /// <summary>
        /// Lists the unit names of the configured columns that are output values of the first
        /// result and carry a unit. Other columns add nothing, so the list can be shorter than the
        /// column list. Example: columns [X with unit A, "Calculation Type", Y without unit] give
        /// ["A"]. The calculation must have at least one result.
        /// </summary>
        private ArrayList GetAllExcelUnits(ICalculation calc, ArrayList alExcelSettingsColumns)
        {
            ArrayList AlUnits = new ArrayList();
            SSPValueCollection outputValues = calc.Results[0].OutputValues.SortedOnIndex;
            foreach (object obj in alExcelSettingsColumns)
            {
                if (outputValues[(string)obj] != null)
                {
                    if (outputValues[(string)obj].Unit != null)
                    {
                        AlUnits.Add(outputValues[(string)obj].Unit.Name);
                    }
                }
            }
            return AlUnits;
        }
        /// <summary>
        /// Same as the calculation version, with the output values taken from the application's
        /// first result through Utils.
        /// </summary>
        private ArrayList GetAllExcelUnits(IApplication calc, ArrayList alExcelSettingsColumns)
        {
            ArrayList AlUnits = new ArrayList();
            SSPValueCollection outputValues = SELDALIX.SSP.Utilities.Utils.GetOutputValuesFromApplicationResults(calc.Results[0]);
            foreach (object obj in alExcelSettingsColumns)
            {
                if (outputValues[(string)obj] != null)
                {
                    if (outputValues[(string)obj].Unit != null)
                    {
                        AlUnits.Add(outputValues[(string)obj].Unit.Name);
                    }
                }
            }
            return AlUnits;
        }

        /// <summary>
        /// Appends the output row for one result of a calculation, laid out column by column to
        /// match CreateExcelXmlOutputHeader. It needs the header and unit rows, and writes nothing
        /// when the configured list is empty.
        /// </summary>
        private void CreateExcelXmlOutputRown(ICalculation calc, ref ExcelXmlWorksheet sheet, int resultIndex)
        {
            if (sheet.Rows.Count >= 2 && calc.Results.Count >= resultIndex)
            {
                ExcelXmlRow row = new ExcelXmlRow();
                // Always the unit row of the first header block, even after later blocks have been
                // appended.
                ExcelXmlRow unitRow = sheet.Rows[1];
                int rowIndex = 1;
                ArrayList alExcelSettingsColumns = new ArrayList(m_ColumnsToExport);
                // A local copy of the results, sorted by PF; calc.Results itself keeps its order.
                // resultIndex picks a position in the sorted list. For example, with PF values 4,
                // 2, 9, index 0 is the result with PF 2.
                List<CalculationResult> resultsList = new List<CalculationResult>();
                foreach (CalculationResult calcResult in calc.Results)
                {
                    resultsList.Add(calcResult);
                }

                if (alExcelSettingsColumns.Count > 0)
                {
                    for (int i = 0; i < calc.Results.Count - 1; i++)
                    {
                        int index = i;
                        for (int k = i + 1; k < calc.Results.Count; k++)
                        {
                            // PF is compared as Convert.ToInt32 of its SI value, which rounds to
                            // the nearest integer, so 2.4 and 2.0 tie. A null SI value converts to
                            // 0.
                            if (Convert.ToInt32(resultsList[k].OutputValues["PF"].SIValue) < Convert.ToInt32(resultsList[index].OutputValues["PF"].SIValue))
                                index = k;
                        }
                        if (index != i)
                        {
                            CalculationResult tempResult = resultsList[i];
                            resultsList[i] = resultsList[index];
                            resultsList[index] = tempResult;
                        }
                    }

                    foreach (object obj in alExcelSettingsColumns)
                    {

                        if (obj.ToString().Equals("Calculation Type"))
                        {
                            row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.CalculationType.Text));
                            rowIndex++;
                        }
                        else if (obj.ToString().Equals("Flow Mode"))
                        {
                            // The flow mode is written as text from the result's CounterCurrent
                            // flag.
                            row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, resultsList[resultIndex].CounterCurrent ? "Counter-Current" : "Co-Current"));
                            rowIndex++;

                        }
                        else
                        {
                            for (int i = 0; i < calc.FluidInputs.Count; i++)
                            {

                                // Fluid columns are written only for fluid inputs that have a
                                // fluid set.
                                if (calc.FluidInputs[i].Fluid != null)
                                {
                                    if (obj.ToString().Equals(calc.FluidInputs[i].Name))
                                    {
                                        row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.FluidInputs[i].Fluid.HelpName));
                                        rowIndex++;
                                    }

                                    else if (obj.ToString().Equals("Concentration (S" + Convert.ToString(i + 1) + ")"))
                                    {
                                        // Concentration is written as stored, without unit
                                        // conversion, when the header has a unit cell in this
                                        // column; otherwise the cell reads "N/A".
                                        if (unitRow.Cells.ContainsKey(rowIndex))
                                        {
                                            row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.FluidInputs[i].Fluid.Concentration));
                                        }
                                        else
                                        {
                                            row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "N/A"));
                                        }
                                        rowIndex++;
                                    }

                                    else if (obj.ToString().Equals("Pressure (S" + Convert.ToString(i + 1) + ")"))
                                    {
                                        if (unitRow.Cells.ContainsKey(rowIndex))
                                        {
                                            row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.FluidInputs[i].Fluid.Pressure));

                                        }
                                        else
                                        {
                                            row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "N/A"));
                                        }
                                        rowIndex++;
                                    }

                                    else if (obj.ToString().Equals("Is Gas (S" + Convert.ToString(i + 1) + ")"))
                                    {
                                        row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.FluidInputs[i].Fluid.IsGAS.ToString()));
                                        rowIndex++;
                                    }
                                }
                            }

                            if (obj.ToString().Equals("Heat exchanger"))
                            {
                                // The heat-exchanger column shows the alias of the exchanger of
                                // the sorted result.
                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, resultsList[resultIndex].HeatExchanger.Alias));
                                rowIndex++;
                            }
                            else if (calc.Name != "Single Phase" && calc.Name != "Single Phase Dual" && obj.ToString().Equals("TemperatureApproach"))
                            {
                                // The new value is cloned from InTemp1 so that it carries that
                                // value's unit and metadata, then renamed and added to the result
                                // before TemperatureApproach computes it.
                                SSPValue tempApp = new SSPValue(); ;
                                tempApp = resultsList[resultIndex].OutputValues["InTemp1"].Clone() as SSPValue;
                                tempApp.Text = "TemperatureApproach";
                                tempApp.Name = "TemperatureApproach";
                                tempApp.ShortText = "TemperatureApproach";
                                resultsList[resultIndex].OutputValues.Add(tempApp);
                                // TemperatureApproach returns a difference in degrees Celsius,
                                // computed from the result's temperatures and the calculation
                                // name.
                                resultsList[resultIndex].OutputValues["TemperatureApproach"].Value = TemperatureApproach(resultsList[resultIndex], calc);
                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, (double)resultsList[resultIndex].OutputValues["TemperatureApproach"].Value));
                                rowIndex++;
                            }
                            else if (obj.ToString().Equals("CarbonFootprint"))
                            {
                                SSPValue carbonFootprint = new SSPValue();
                                carbonFootprint.Text = "CarbonFootprint";
                                carbonFootprint.Name = "CarbonFootprint";
                                carbonFootprint.ShortText = "CarbonFootprint";
                                // The value is added only once, so repeated exports of the same
                                // result reuse it.
                                if (!resultsList[resultIndex].OutputValues.Contains("CarbonFootprint"))
                                {
                                    resultsList[resultIndex].OutputValues.Add(carbonFootprint);
                                }
                                // UserData is rebuilt from the result's exchanger before the
                                // footprint is computed; each dimension branch below does the same
                                // before its helper is called.
                                GetHeatExchangerXpcValues(resultsList[resultIndex]);

                                resultsList[resultIndex].OutputValues["CarbonFootprint"].Value = Utils.GetCarbonFootPrint(resultsList[resultIndex]);
                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, (double)resultsList[resultIndex].OutputValues["CarbonFootprint"].Value));
                                rowIndex++;
                            }
                            else
                            {


                                CalculationResult Result = resultsList[resultIndex];
                                HeatExchangerData exchangerData = (HeatExchangerData)Result.UserData;

                                if (obj.ToString().Equals("Length"))
                                {

                                    SSPValue length = new SSPValue();
                                    length.Text = "Length";
                                    length.Name = "Length";
                                    length.ShortText = "Length";
                                    if (!resultsList[resultIndex].OutputValues.Contains("Length"))
                                    {
                                        resultsList[resultIndex].OutputValues.Add(length);
                                    }

                                    GetHeatExchangerXpcValues(resultsList[resultIndex]);

                                    // Only the Length branch builds the max/min dimension list,
                                    // passing null as its second argument.
                                    Utils.CreateMaxMinDimensionList(resultsList[resultIndex], null);
                                    string length1 = Utils.GetHeatExchangerLength(resultsList[resultIndex]);
                                    if (!length1.Contains("-"))
                                    {
                                        double len1 = Convert.ToDouble(length1);
                                        row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, len1));
                                    }
                                    else
                                    {
                                        row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, length1));
                                    }
                                    rowIndex++;
                                }
                                else if (obj.ToString().Equals("Width"))
                                {
                                    string width1 = string.Empty;
                                    SSPValue width = new SSPValue();
                                    width.Text = "Width";
                                    width.Name = "Width";
                                    width.ShortText = "Width";
                                    if (!resultsList[resultIndex].OutputValues.Contains("Width"))
                                    {
                                        resultsList[resultIndex].OutputValues.Add(width);
                                    }
                                    GetHeatExchangerXpcValues(resultsList[resultIndex]);
                                    width1 = Utils.GetHeatExchangerWidth(resultsList[resultIndex]);
                                    if (!width1.Contains("-"))
                                    {
                                        double wid = Convert.ToDouble(width1);
                                        row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, wid));
                                    }
                                    else
                                    {
                                        row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, width1));
                                    }
                                    rowIndex++;
                                }

                                else if (obj.ToString().Equals("PPMeas"))
                                {
                                    SSPValue depth = new SSPValue();
                                    depth.Text = "PPMeas";
                                    depth.Name = "PPMeas";
                                    depth.ShortText = "PPMeas";
                                    if (!resultsList[resultIndex].OutputValues.Contains("PPMeas"))
                                    {
                                        resultsList[resultIndex].OutputValues.Add(depth);
                                    }
                                    GetHeatExchangerXpcValues(resultsList[resultIndex]);

                                    string depth1 = Utils.GetHeatExchangerDepth(resultsList[resultIndex]);
                                    if (!depth1.Contains("-"))
                                    {
                                        double pp = Convert.ToDouble(depth1);

                                        row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, pp));
                                    }
                                    else
                                    {
                                        row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, depth1));
                                    }
                                    rowIndex++;
                                }

                                else if (obj.ToString().Equals("Weight"))
                                {

                                    SSPValue weight = new SSPValue();
                                    weight.Text = "Weight";
                                    weight.Name = "Weight";
                                    weight.ShortText = "Weight";
                                    if (!resultsList[resultIndex].OutputValues.Contains("Weight"))
                                    {
                                        resultsList[resultIndex].OutputValues.Add(weight);
                                    }

                                    GetHeatExchangerXpcValues(resultsList[resultIndex]);

                                    // GetWeightRange gets the calculation, the sorted result and
                                    // resultIndex, and returns a number as text or a range.
                                    string weight1 = this.GetWeightRange(calc, Result, resultIndex);
                                    if (!weight1.Contains("-"))
                                    {
                                        double wei = Convert.ToDouble(weight1);

                                        row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, wei));
                                    }
                                    else
                                    {
                                        row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, weight1));
                                    }
                                    rowIndex++;

                                }

                                else
                                {
                                    // Other names are looked up among the result's outputs. The
                                    // column advances only when the name exists, which matches the
                                    // header; a null, NaN or infinite value leaves the cell empty.
                                    SSPValueCollection sortedOutput = resultsList[resultIndex].OutputValues.SortedOnIndex;
                                    if (sortedOutput[(string)obj] != null)
                                    {
                                        if (sortedOutput[(string)obj].Value != null && !double.IsNaN((double)sortedOutput[(string)obj].Value) && !double.IsInfinity((double)sortedOutput[(string)obj].Value))
                                        {
                                            try
                                            {
                                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, (double)sortedOutput[(string)obj].Value));
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }

                                        rowIndex++;
                                    }
                                }
                            }
                        }
                    }
                    // Warnings go after the configured columns, numbered from the count of
                    // configured names and not from the cells actually written. Example: 8 names
                    // and two warnings fill cells 9 and 10.
                    int j = 1;
                    foreach (Warning warning in resultsList[resultIndex].Warnings)
                    {
                        row.Cells.Add(alExcelSettingsColumns.Count + j, new ExcelXmlCell(alExcelSettingsColumns.Count + j, warning.WarningMessage));
                        j++;

                    }
                    sheet.Rows.Add(row);
                }
            }

        }
        /// <summary>
        /// Replaces the result's UserData with a new HeatExchangerData describing its exchanger.
        /// Non-empty Xpc strings are copied, along with the execution, the pass count and a link
        /// back to the result. The dimension, weight and footprint helpers are called after it.
        /// </summary>
        private void GetHeatExchangerXpcValues(CalculationResult calcResult)
        {
            object userData = new HeatExchangerData();
            if (calcResult.HeatExchanger.XpcClass != null && calcResult.HeatExchanger.XpcClass.Length > 0)
            {
                ((HeatExchangerData)userData).XpcClass = calcResult.HeatExchanger.XpcClass;
            }
            if (calcResult.HeatExchanger.XpcType != null && calcResult.HeatExchanger.XpcType.Length > 0)
            {
                ((HeatExchangerData)userData).XpcType = calcResult.HeatExchanger.XpcType;
            }
            if (calcResult.HeatExchanger.XpcSize != null && calcResult.HeatExchanger.XpcSize.Length > 0)
            {
                ((HeatExchangerData)userData).XpcSize = calcResult.HeatExchanger.XpcSize;
            }
            if (calcResult.HeatExchanger.XpcMaterial != null && calcResult.HeatExchanger.XpcMaterial.Length > 0)
            {
                ((HeatExchangerData)userData).XpcMaterial = calcResult.HeatExchanger.XpcMaterial;
            }
            if (calcResult.HeatExchanger.XpcSubtype != null && calcResult.HeatExchanger.XpcSubtype.Length > 0)
            {
                ((HeatExchangerData)userData).XpcSubtype = calcResult.HeatExchanger.XpcSubtype;
            }
            if (calcResult.HeatExchanger.XpcPressure != null && calcResult.HeatExchanger.XpcPressure.Length > 0)
            {
                ((HeatExchangerData)userData).XpcPressure = calcResult.HeatExchanger.XpcPressure;
            }
            // The pass count is the SI value of "Passes" cast to int?; 2.0 gives 2, and null stays
            // null.
            if (calcResult.OutputValues != null)
            {
                ((HeatExchangerData)userData).Passes = (int?)calcResult.OutputValues["Passes"].SIValue;

            }
            ((HeatExchangerData)userData).XpcExecution = calcResult.HeatExchanger.XpcExecution;
            ((HeatExchangerData)userData).CalculationResult = calcResult;
            // Any UserData the result held before is replaced.
            calcResult.UserData = userData;

        }


        /// <summary>
        /// Returns the temperature approach in degrees Celsius, chosen by calculation name.
        /// Condensers use CondTemp minus OutTemp2, evaporators use OutTemp2 minus EvapTemp, and
        /// Cascade uses CondTemp minus EvapTemp. Every other name returns 0.
        /// </summary>
        private double TemperatureApproach(CalculationResult Result, ICalculation calc)
        {

            double tempApp = 0;
            double tc, toc, te, toe, tcCascade, teCascade;
            if ((calc.Name == "Condenser") || (calc.Name == "Condenser Dual") || (calc.Name == "NHP Condenser"))
            {
                tc = Convert.ToDouble(Result.OutputValues["CondTemp"].Value.ToString());
                toc = Convert.ToDouble(Result.OutputValues["OutTemp2"].Value.ToString());
                if (Result.OutputValues["CondTemp"].Unit.Name == Units.AllUnitGroups["Temperatures"].USDefault.Name)
                {
                    // A value in the Temperatures group's US default unit is converted with the
                    // Fahrenheit formula. Example: 95 becomes (95 − 32) × 0.5556 ≈ 35.
                    tc = (tc - 32) * 0.555555555555;
                }
                if (Result.OutputValues["OutTemp2"].Unit.Name == Units.AllUnitGroups["Temperatures"].USDefault.Name)
                {
                    toc = (toc - 32) * 0.555555555555;
                }
                if (Result.OutputValues["CondTemp"].Unit.Name == Units.AllUnitGroups["Temperature Differances"].SIUnit.Name)
                {
                    // A value whose unit name equals the SI unit of the temperature-difference
                    // group is shifted down by 273.15, as from kelvin.
                    tc = tc - 273.15;
                }
                if (Result.OutputValues["OutTemp2"].Unit.Name == Units.AllUnitGroups["Temperature Differances"].SIUnit.Name)
                {
                    toc = toc - 273.15;
                }
                // Example: CondTemp 35 °C and OutTemp2 30 °C give an approach of 5.
                tempApp = tc - toc;

            }
            if ((calc.Name == "Evaporator") || (calc.Name == "Evaporator Dual") || calc.Name == "NHP Evaporator")
            {
                te = Convert.ToDouble(Result.OutputValues["EvapTemp"].Value.ToString());
                toe = Convert.ToDouble(Result.OutputValues["OutTemp2"].Value.ToString());
                if (Result.OutputValues["EvapTemp"].Unit.Name == Units.AllUnitGroups["Temperatures"].USDefault.Name)
                {
                    te = (te - 32) * 0.555555555555;
                }
                if (Result.OutputValues["OutTemp2"].Unit.Name == Units.AllUnitGroups["Temperatures"].USDefault.Name)
                {
                    toe = (toe - 32) * 0.555555555555;
                }
                if (Result.OutputValues["EvapTemp"].Unit.Name == Units.AllUnitGroups["Temperature Differances"].SIUnit.Name)
                {
                    te = te - 273.15;
                }
                if (Result.OutputValues["OutTemp2"].Unit.Name == Units.AllUnitGroups["Temperature Differances"].SIUnit.Name)
                {
                    toe = toe - 273.15;
                }
                // Example: EvapTemp 5 °C and OutTemp2 12 °C give an approach of 7.
                tempApp = toe - te;

            }
            if (calc.Name == "Cascade")
            {
                tcCascade = Convert.ToDouble(Result.OutputValues["CondTemp"].Value.ToString());
                teCascade = Convert.ToDouble(Result.OutputValues["EvapTemp"].Value.ToString());

                if (Result.OutputValues["CondTemp"].Unit.Name == Units.AllUnitGroups["Temperatures"].USDefault.Name)
                {
                    tcCascade = (tcCascade - 32) * 0.555555555555;
                }
                if (Result.OutputValues["EvapTemp"].Unit.Name == Units.AllUnitGroups["Temperatures"].USDefault.Name)
                {
                    teCascade = (teCascade - 32) * 0.555555555555;
                }
                if (Result.OutputValues["CondTemp"].Unit.Name == Units.AllUnitGroups["Temperature Differances"].SIUnit.Name)
                {
                    tcCascade = tcCascade - 273.15;
                }
                if (Result.OutputValues["EvapTemp"].Unit.Name == Units.AllUnitGroups["Temperature Differances"].SIUnit.Name)
                {
                    teCascade = teCascade - 273.15;
                }
                tempApp = tcCascade - teCascade;

            }
            // Falls through as 0 when the name matches none of the three groups.
            return tempApp;
        }

        /// <summary>
        /// Writes one row for a single component result of an application. Fluids come from the
        /// result's own Fluids list, and dimension and weight texts are written without parsing.
        /// The max/min dimension list is built once, before the columns are filled.
        /// </summary>
        private void CreateExcelXmlOutputRown(IApplication calc, ref ExcelXmlWorksheet sheet, CalculationResult calcResult, ApplicationHelpMethods Apphelp)
        {
            if (sheet.Rows.Count >= 2 && calcResult != null)
            {
                ExcelXmlRow row = new ExcelXmlRow();
                ExcelXmlRow unitRow = sheet.Rows[1];
                int rowIndex = 1;
                bool columnFilled = false;
                ArrayList alExcelSettingsColumns = new ArrayList(m_ColumnsToExport);
                // This object builds the dimension list for the result and is passed on to
                // GetWeightRange2S, so both use the same list.
                ApplicationCalculation_Result AppCalcRes = new ApplicationCalculation_Result();
                AppCalcRes.CreateMaxMinDimensionList(calcResult, Apphelp);
                if (alExcelSettingsColumns.Count > 0)
                {


                    foreach (object obj in alExcelSettingsColumns)
                    {
                        // The flag is reset for each name. Once a branch fills the column, the
                        // later branches skip that name, so no name writes two cells.
                        columnFilled =false;
                            
                        if (!columnFilled && obj.ToString().Equals("Calculation Type"))
                        {
                            row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.CalculationType.Text));
                            columnFilled = true;
                            rowIndex++;
                        }
                        else
                        {
                            if (!columnFilled)
                            {
                                // Fluid index i matches the suffix "(S" + (i + 1) + ")", as in the
                                // header; entries without a fluid are skipped.
                                for (int i = 0; i < calcResult.Fluids.Count; i++)
                                {

                                    if (calcResult.Fluids[i].Fluid != null)
                                    {
                                        if (!columnFilled && obj.ToString().Equals(calcResult.Fluids[i].Name))
                                        {
                                            row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calcResult.Fluids[i].Fluid.HelpName));
                                            columnFilled = true;
                                            rowIndex++;
                                        }
                                        else if (!columnFilled && obj.ToString().Equals("Concentration (S" + Convert.ToString(i + 1) + ")"))
                                        {
                                            if (unitRow.Cells.ContainsKey(rowIndex))
                                            {
                                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calcResult.Fluids[i].Fluid.Concentration));
                                            }
                                            else
                                            {
                                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "N/A"));
                                            }
                                            columnFilled =true;
                                            rowIndex++;
                                        }

                                        else if (!columnFilled && obj.ToString().Equals("Pressure (S" + Convert.ToString(i + 1) + ")"))
                                        {
                                            if (unitRow.Cells.ContainsKey(rowIndex))
                                            {
                                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calcResult.Fluids[i].Fluid.Pressure));
                                            }
                                            else
                                            {
                                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, "N/A"));
                                            }
                                            columnFilled = true;
                                            rowIndex++;
                                        }

                                        else if (!columnFilled && obj.ToString().Equals("Is Gas (S" + Convert.ToString(i + 1) + ")"))
                                        {
                                            row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calcResult.Fluids[i].Fluid.IsGAS.ToString()));
                                            columnFilled = true;
                                            rowIndex++;
                                        }
                                    }
                                }

                            }

                            if (!columnFilled && obj.ToString().Equals("Heat exchanger"))
                            {
                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calcResult.HeatExchanger.Alias));
                                columnFilled =true ;
                                rowIndex++;
                            }
                            else if(!columnFilled && obj.ToString().Equals("CarbonFootprint"))
                            {
                                double carbonFootPrint=0;
                                // An exchanger whose alias contains "/2S" uses the separate
                                // footprint calculation that takes the help methods.
                                if(calcResult.HeatExchanger.Alias.Contains("/2S"))
                                {
                                    carbonFootPrint = Utils.GetCarbonFootPrintFor2S(calcResult, Apphelp);
                                }
                                else
                                {
                                    carbonFootPrint = Utils.GetCarbonFootPrint(calcResult);
                                }

                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, carbonFootPrint));
                                columnFilled = true;
                                rowIndex++;
                             }

                            else if(obj.ToString().Equals("Length"))
                            {

                                SSPValue length = new SSPValue();
                                length.Text = "Length";
                                length.Name = "Length";
                                length.ShortText = "Length";
                                if (!calcResult.OutputValues.Contains("Length"))
                                {
                                    calcResult.OutputValues.Add(length);
                                }

                                GetHeatExchangerXpcValues(calcResult);

                                    // Unlike the calculation row writer, the dimension text is
                                    // written as it comes, so a plain number also lands as text.
                                    string Calclen = Utils.GetHeatExchangerLength(calcResult);

                                    row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, Calclen));
                                    rowIndex++;
                            }
                            
                            else if(obj.ToString().Equals("Width"))
                            {
                                SSPValue width = new SSPValue();
                                width.Text = "Width";
                                width.Name = "Width";
                                width.ShortText = "Width";
                                if (!calcResult.OutputValues.Contains("Width"))
                                {
                                    calcResult.OutputValues.Add(width);
                                }

                                GetHeatExchangerXpcValues(calcResult);
                                string W = Utils.GetHeatExchangerWidth(calcResult);
                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, W));
                                rowIndex++;
                            }
                           
                            else if(obj.ToString().Equals("PPMeas"))
                            {
                                SSPValue depth = new SSPValue();
                                depth.Text = "PPMeas";
                                depth.Name = "PPMeas";
                                depth.ShortText = "PPMeas";
                                if (!calcResult.OutputValues.Contains("PPMeas"))
                                {
                                    calcResult.OutputValues.Add(depth);
                                }
                                GetHeatExchangerXpcValues(calcResult);

                                string DP = Utils.GetHeatExchangerDepth(calcResult);
                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, DP));
                                rowIndex++;
                            }
                           
                           
                            else if(obj.ToString().Equals("Weight"))
                            {
                                
                                SSPValue weight = new SSPValue();
                                weight.Text = "Weight";
                                weight.Name = "Weight";
                                weight.ShortText = "Weight";
                                if (!calcResult.OutputValues.Contains("Weight"))
                                {
                                    calcResult.OutputValues.Add(weight);
                                }

                                GetHeatExchangerXpcValues(calcResult);

                                // The weight comes from the dimension range fetched for this
                                // result, through GetWeightRange2S.
                                string WT = GetWeightRange2S(calcResult,AppCalcRes);
                                
                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, WT));
                                rowIndex++;
                            
                            }
                            else if(obj.ToString().Equals("Flow Mode"))
                            {
                                row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calcResult.CounterCurrent ? "Counter-Current" : "Co-Current"));
                                rowIndex++;
                            }
                            
                            else 
                            {
                                SSPValueCollection sortedOutput = calcResult.OutputValues.SortedOnIndex;
                               // Here the column advances for every unmatched name, even when the
                               // output is missing or unusable; the cell is then left empty.
                               if (!columnFilled)
                               {
                                    if (sortedOutput[(string)obj] != null && sortedOutput[(string)obj].Value != null && !double.IsNaN((double)sortedOutput[(string)obj].Value) && !double.IsInfinity((double)sortedOutput[(string)obj].Value))
                                    {
                                        try
                                        {
                                            row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, (double)sortedOutput[(string)obj].Value));
                                        }
                                        catch(Exception)
                                        {
                                          
                                        }
                                    }
                                    rowIndex++;
                                }
                            }
                        }
                    }
                    // Warnings follow the configured columns, starting at the count of configured
                    // names plus one.
                    int j = 1;
                    foreach (Warning warning in calcResult.Warnings)
                    {
                        row.Cells.Add(alExcelSettingsColumns.Count + j, new ExcelXmlCell(alExcelSettingsColumns.Count + j, warning.WarningMessage));
                        j++;

                    }
                    sheet.Rows.Add(row);
                }
            }

        }
        /// <summary>
        /// Returns the weight text of a component result, using the dimension range that appCalcRes
        /// fetches. If the range has no "Weight" entry, List.Find returns a default pair with a
        /// null key, which is passed to GetBPHEWeight as it is. An empty range list returns an
        /// empty string.
        /// </summary>
        internal string GetWeightRange2S(CalculationResult calcResult, ApplicationCalculation_Result appCalcRes)
        {
            string weight = string.Empty;

            KeyValuePair<string, string> kvp = new KeyValuePair<string, string>();
            List<KeyValuePair<string, string>> dimensionalDataForResult = new List<KeyValuePair<string, string>>();
            appCalcRes.FetchDimensionRange(calcResult, dimensionalDataForResult);
            if (dimensionalDataForResult.Count > 0)
            {
                kvp = dimensionalDataForResult.Find(kvp1 => kvp1.Key == "Weight");
                weight = appCalcRes.GetBPHEWeight(calcResult, kvp);
            }
            return weight;
        }

        /// <summary>
        /// Returns the weight text of a result. The "Weight" entry of its dimension range is used
        /// when present; otherwise the weight computed from the plate count is formatted in the
        /// default unit. When no range data exists at all, "0" is returned.
        /// </summary>
        internal string GetWeightRange(ICalculation m_Calculation, CalculationResult calcResult, int resultIndex)
        {
            string weight = string.Empty;
            // UserData must be a HeatExchangerData, which GetHeatExchangerXpcValues stores; any
            // other object makes the cast throw.
            HeatExchangerData userData = (HeatExchangerData)m_Calculation.Results[resultIndex].UserData;
            double baseWeight = userData.Weight(m_Calculation.Results[resultIndex].OutputValues["Plates"].Value);
            List<KeyValuePair<string, string>> dimensionalDataForResult = new List<KeyValuePair<string, string>>();

            Calculation_Result.FetchDimensionRange(calcResult, dimensionalDataForResult);
            if (dimensionalDataForResult.Count > 0)
            {
                KeyValuePair<string, string> kvp = dimensionalDataForResult.Find(kvp1 => kvp1.Key == "Weight");
                // List.Find returns a default pair with a null key when nothing matches, so a null
                // key means "no Weight entry" and the base weight is used instead.
                weight = kvp.Key != null ? kvp.Value.ToString() : HelpFunctions.GetValueInDefaultUnit(default(MeasuringSystem), baseWeight);
            }
            if (weight != string.Empty)
            {
                return weight;
            }

            return "0";
        }

        /// <summary>
        /// Writes an output row in a fixed order: type, fluid columns, heat exchanger, then output
        /// values in SortedOnIndex order. Only names in the configured list are written. Values are
        /// converted from SI into the unit named at the same column of the unit row.
        /// </summary>
        private void CreateExcelXmlOutputRow(ICalculation calc, ref ExcelXmlWorksheet sheet, int resultIndex)
        {
            if (sheet.Rows.Count >= 2 && calc.Results.Count >= resultIndex)
            {
                ExcelXmlRow row = new ExcelXmlRow();
                ExcelXmlRow unitRow = sheet.Rows[1];
                int rowIndex = 1;
                ArrayList alExcelSettingsColumns = new ArrayList(m_ColumnsToExport);
                if (alExcelSettingsColumns.Contains("Calculation Type"))
                {
                    row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.CalculationType.Text));
                    rowIndex++;
                }

                for (int i = 0; i < calc.FluidInputs.Count; i++)
                {

                    if (calc.FluidInputs[i].Fluid != null)
                    {
                        if (alExcelSettingsColumns.Contains(calc.FluidInputs[i].Name))
                        {
                            row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.FluidInputs[i].Fluid.HelpName));
                            rowIndex++;
                        }
                        // The fluid sub-columns are checked by name with the suffix "(S" + (i + 1)
                        // + ")", and each is written only if that exact name is configured.
                        if (alExcelSettingsColumns.Contains("Concentration (S" + Convert.ToString(i + 1) + ")"))
                        {
                            row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, ConvertFromSIIfUnitSpecified(calc.FluidInputs[i].Fluid.Concentration, Units.AllUnitGroups["Percentage"], unitRow[rowIndex])));
                            rowIndex++;
                        }
                        if (alExcelSettingsColumns.Contains("Pressure (S" + Convert.ToString(i + 1) + ")"))
                        {
                            row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, ConvertFromSIIfUnitSpecified(calc.FluidInputs[i].Fluid.Pressure, Units.AllUnitGroups["Pressure"], unitRow[rowIndex])));
                            rowIndex++;
                        }
                        if (alExcelSettingsColumns.Contains("Is Gas (S" + Convert.ToString(i + 1) + ")"))
                        {
                            row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.FluidInputs[i].Fluid.IsGAS.ToString()));
                            rowIndex++;
                        }
                    }
                }

                if (alExcelSettingsColumns.Contains("Heat exchanger"))
                {
                    row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, calc.Results[resultIndex].HeatExchanger.Alias));
                    rowIndex++;
                }
                // The column order here follows the output index, not the order of the configured
                // list.
                SSPValueCollection sortedOutput = calc.Results[resultIndex].OutputValues.SortedOnIndex;
                for (int i = 0; i < sortedOutput.Count; i++)
                {
                    if (alExcelSettingsColumns.Contains(sortedOutput[i].Name))
                    {
                        // Null, NaN or infinite SI values leave the cell empty but still advance
                        // the column.
                        if (sortedOutput[i].SIValue != null && !double.IsNaN((double)sortedOutput[i].SIValue) && !double.IsInfinity((double)sortedOutput[i].SIValue))
                        {
                            try
                            {
                                if (sortedOutput[i].Unit != null)
                                {
                                    row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, ConvertFromSIIfUnitSpecified((double)sortedOutput[i].SIValue, sortedOutput[i].Unit.UnitGroup, unitRow[rowIndex])));
                                }
                                else
                                {
                                    row.Cells.Add(rowIndex, new ExcelXmlCell(rowIndex, (double)sortedOutput[i].SIValue));
                                }
                            }
                            catch(Exception)
                            {

                            }
                        }
                        rowIndex++;

                    }
                }
                sheet.Rows.Add(row);
            }
        }

        /// <summary>
        /// Converts an SI value into the unit named in unitcell. With no unit cell, or a name that
        /// finds no unit, the value is returned in SI.
        /// </summary>
        private double ConvertFromSIIfUnitSpecified(double value, UnitGroup unitGroup, ExcelXmlCell unitcell)
        {
            Unit unit = unitcell != null ? unitGroup.GetUnits()[(string)unitcell.Value] : null;
            if (unitcell != null && unit != null)
            {
                return unit.ConvertFromSI(value);
            }
            return value;
        }


        /// <summary>
        /// Converts a value in the unit named by unitcell into SI; otherwise the value is returned
        /// unchanged.
        /// </summary>
        private double ConvertToSIIfUnitSpecified(double value, UnitGroup unitGroup, ExcelXmlCell unitcell)
        {
            Unit unit = unitcell != null ? unitGroup.GetUnits()[(string)unitcell.Value] : null;
            if (unitcell != null && unit != null)
            {
                return unit.ConvertToSI(value);
            }
            return value;
        }

        /// <summary>
        /// Replaces the calculation's heat-exchanger selection with the one described by text from
        /// GetHeatExchangerText. Each "; "-separated part is trimmed and matched from the top-level
        /// families down. Example: "F; M2" selects every valid model under family F plus the model
        /// with alias M2.
        /// </summary>
        private void SetHeatExchangersFromText(ICalculation calc, string heatExchangersText)
        {
            calc.HeatExchangers.Clear();
            // Splitting on ';' alone leaves the space after each separator, which Trim removes
            // before matching.
            string[] heatExchangers = heatExchangersText.Split(';');
            for (int i = 0; i < heatExchangers.Length; i++)
                this.SetHeatExchangerFromText(calc, 0, (heatExchangers[i]).Trim(), false);
        }

        /// <summary>
        /// Walks the family tree below parentId, adding models to the selection. Once a family name
        /// matches the text (ignoring case), set stays true for everything beneath it, so all valid
        /// models in that family are added. Otherwise a model is added only when its alias equals
        /// the text exactly, including case. Only valid models are added, and a model already
        /// selected is not added twice.
        /// </summary>
        private void SetHeatExchangerFromText(ICalculation calc, int parentId, string heatExchangerText, bool set)
        {
            DataView sourceView = new DataView(Database.GetDatabase().Data.Tables["ModelFamily"], string.Format("ParentID = {0}", parentId), "Sort ASC", DataViewRowState.CurrentRows);
            for (int i = 0; i < sourceView.Count; i++)
                this.SetHeatExchangerFromText(calc, (int)sourceView[i]["ModelFamilyID"], heatExchangerText, set || ((string)sourceView[i]["ModelFamilyName"]).ToUpperInvariant() == heatExchangerText.ToUpperInvariant());

            sourceView = new DataView(Database.GetDatabase().Data.Tables["Models"], string.Format("ParentID = {0}", parentId), "Sort ASC", DataViewRowState.CurrentRows);
            for (int i = 0; i < sourceView.Count; i++)
            {
                if (calc.ValidHeatExchangers.Contains((int)sourceView[i]["ModelID"]))
                {
                    if (set || (string)sourceView[i]["Alias"] == heatExchangerText)
                    {
                        HeatExchanger heatExchanger = HeatExchangers.AllHeatExchangers.GetHeatExchangerById((int)sourceView[i]["ModelID"]);
                        if (!calc.HeatExchangers.Contains(heatExchanger))
                            calc.HeatExchangers.Add(heatExchanger);
                    }
                }
            }
        }
    }
}
