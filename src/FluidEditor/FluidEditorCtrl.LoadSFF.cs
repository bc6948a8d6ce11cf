/*
 * Reads a semicolon-separated fluid property file into the fluid editor's text boxes and grid, and
 * picks the file layout from how many lines the file holds. LoadSFF reads the whole file once only
 * to count its lines, then reopens it and assigns each line by its position. Eight lines give a
 * single-phase fluid, sixteen a two-phase fluid and eighteen a two-phase fluid with temperature
 * glide; any other count changes no control. Each property line is split on ';', and each entry is
 * parsed with either a comma or a dot as decimal mark, scaled where needed and stored back as text
 * in a local table, one row per temperature entry. The rows are then copied into the DT member,
 * whose double-typed columns are named after the headers that CreateGridViewColumns put on
 * gvFluid; DT is bound to the grid and gvFluid_SortCompare is attached.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Design;
using System.Globalization;

using ZedGraph;

namespace SELDALIX.SSP.FluidEditor
{
    internal partial class FluidEditorCtrl : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Parsing writes into the control's members sTemperature, sDensityLiquid, sCpLiquid and
        /// the other property arrays, so they keep the last loaded values after the call. Failures
        /// to open or read the file are not caught here and reach the caller. Only the per-row
        /// conversion loops catch exceptions.
        /// </summary>
        private void LoadSFF(string SFFFilePath)
        {
            // The local is named File, which hides the System.IO.File class inside this method, so
            // every open below has to spell out System.IO.File in full.
            System.IO.StreamReader File;
            string line;
            // Scratch value shared by all conversions; double.TryParse sets it to 0 when a text
            // cannot be parsed, so an unreadable entry ends up as "0" rather than being skipped.
            double val;
            // Opened for counting only; the reader is closed again before the switch reopens the
            // same path for parsing.
            File = System.IO.File.OpenText(SFFFilePath);
            line = File.ReadLine();
            // Counts every line, blank ones included, because ReadLine returns null only at the
            // end of the file.
            int count = 0;
            while (line != null)    // Just to count no of lines in the file
            {
                count++;
                line = File.ReadLine();
            }
            // The count printed here is the value the switch below dispatches on.
            Console.WriteLine("No of lines -->" + count); File.Close();

            //Preparing the table to put in gridview
            DataTable dtLocal = new DataTable();
            // Starts with all eleven property columns as strings; each layout case removes the
            // columns its file does not carry. The zeotropic case keeps all eleven.
            DataColumn drLocal = new DataColumn("Temperature", System.Type.GetType("System.String"));
            dtLocal.Columns.Add(drLocal);
            drLocal = new DataColumn("BubPressure", System.Type.GetType("System.String"));
            dtLocal.Columns.Add(drLocal);
            drLocal = new DataColumn("DewPressure", System.Type.GetType("System.String"));
            dtLocal.Columns.Add(drLocal);
            drLocal = new DataColumn("DensityLiquid", System.Type.GetType("System.String"));
            dtLocal.Columns.Add(drLocal);
            drLocal = new DataColumn("LatentHeat", System.Type.GetType("System.String"));
            dtLocal.Columns.Add(drLocal);
            drLocal = new DataColumn("CpLiquid", System.Type.GetType("System.String"));
            dtLocal.Columns.Add(drLocal);
            drLocal = new DataColumn("CpVapor", System.Type.GetType("System.String"));
            dtLocal.Columns.Add(drLocal);
            drLocal = new DataColumn("LamLiquid", System.Type.GetType("System.String"));
            dtLocal.Columns.Add(drLocal);
            drLocal = new DataColumn("LamVapor", System.Type.GetType("System.String"));
            dtLocal.Columns.Add(drLocal);
            drLocal = new DataColumn("MuLiquid", System.Type.GetType("System.String"));
            dtLocal.Columns.Add(drLocal);
            drLocal = new DataColumn("MuVapor", System.Type.GetType("System.String"));
            dtLocal.Columns.Add(drLocal);

            // The line count is the only thing that tells the layouts apart: for example a 16-line
            // file is read as two-phase, while a 17-line file falls to default and loads nothing.
            switch (count)
            {
                //------------Single Phase .sff-------------------
                case 8: //Single Phase SFF No of lines contained = 8
                    {
                        // After these six removals the table holds Temperature, DensityLiquid,
                        // CpLiquid, LamLiquid and MuLiquid, the five columns later copied into DT.
                        dtLocal.Columns.Remove("BubPressure");
                        dtLocal.Columns.Remove("DewPressure");
                        dtLocal.Columns.Remove("LatentHeat");
                        dtLocal.Columns.Remove("CpVapor");
                        dtLocal.Columns.Remove("LamVapor");
                        dtLocal.Columns.Remove("MuVapor");

                        // Collects the scalar text fields (name, reference, chemical formula)
                        // until the text boxes are filled after the row loop.
                        structFluidInfo fluidInfo = new structFluidInfo();

                        File = System.IO.File.OpenText(SFFFilePath);
                        line = File.ReadLine();
                        count = 1;
                        int num = 0;

                        while (line != null)
                        {
                            // True only on the first pass, since count is incremented before any
                            // later test; the fluid name keeps the whole first line minus its
                            // double quotes.
                            if (count == 1)
                            {
                                line = line.Replace("\"", "");
                                fluidInfo.FluidName = line;
                            }

                            // Reading and incrementing before the tests means each branch sees the
                            // line whose number equals count. The final read returns null with
                            // count at 9; no branch handles 9 and the while condition then ends
                            // the loop.
                            line = File.ReadLine();
                            count++;

                            // Traces each line with its number to the console; the last trace
                            // shows an empty line for the null end of file.
                            Console.WriteLine(line + "-->" + count);



                            if (count == 2)
                            {

                                line = line.Replace("\"", "");
                                // The temperature line fixes num, the number of rows; every other
                                // property array is indexed from 0 to num - 1 against it.
                                sTemperature = line.Split(';');
                                num = sTemperature.Length;
                            }


                            else if (count == 3)
                            {
                                line = line.Replace("\"", "");
                                // The property lines follow the order density, viscosity, heat
                                // capacity, conductivity, which is not the column order of the
                                // table.
                                sDensityLiquid = line.Split(';');
                            }

                            else if (count == 4)
                            {
                                line = line.Replace("\"", "");
                                sMuLiquid = line.Split(';');

                            }

                            else if (count == 5)
                            {
                                line = line.Replace("\"", "");
                                sCpLiquid = line.Split(';');
                            }

                            else if (count == 6)
                            {
                                line = line.Replace("\"", "");
                                sLamLiquid = line.Split(';');
                            }

                            else if (count == 7)
                            {
                                line = line.Replace("\"", "");
                                // Reference and chemical formula are kept as whole lines without
                                // splitting; the second Replace finds no quotes left because the
                                // line was already stripped.
                                fluidInfo.Reference = line.Replace("\"", "");
                            }
                            else if (count == 8)
                            {
                                line = line.Replace("\"", "");
                                fluidInfo.ChemicalForm = line.Replace("\"", "");

                            }
                        }//end of while

                        // The reader is closed before the conversions, so a conversion failure
                        // below leaves no file open.
                        File.Close();

                        // Builds one table row per temperature entry.
                        for (int j = 0; j < num; j++)
                        {
                            // If any property line has fewer entries than the temperature line,
                            // indexing throws here and the catch returns at once. The text boxes,
                            // radio buttons, grid and DT then keep their previous contents, and
                            // the rows built so far are dropped with dtLocal.
                            try
                            {
                                DataRow dr = dtLocal.NewRow();

                                // The comma is replaced so that "12,5" and "12.5" both parse as
                                // 12.5 under the invariant culture. val.ToString() then formats
                                // with the current culture, and that text is what the table
                                // stores.
                                double.TryParse(sTemperature[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                sTemperature[j] = val.ToString();
                                dr["Temperature"] = sTemperature[j];

                                double.TryParse(sDensityLiquid[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                sDensityLiquid[j] = val.ToString();
                                dr["DensityLiquid"] = sDensityLiquid[j];

                                // The factor is applied only when parsing succeeds, for example
                                // "4,18" becomes 4.18 and then 4180; a failed parse leaves 0,
                                // which stays 0.
                                if (double.TryParse(sCpLiquid[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val)) val *= 1000;
                                sCpLiquid[j] = val.ToString();
                                dr["CpLiquid"] = sCpLiquid[j];

                                double.TryParse(sLamLiquid[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                sLamLiquid[j] = val.ToString();
                                dr["LamLiquid"] = sLamLiquid[j];

                                // For example "0,89" gives 0.89 and is stored as 0.00089; a failed
                                // parse stores 0.
                                if (double.TryParse(sMuLiquid[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val)) val /= 1000;
                                sMuLiquid[j] = val.ToString();
                                dr["MuLiquid"] = sMuLiquid[j];

                                // Rows keep the file order; no sorting happens here.
                                dtLocal.Rows.Add(dr);
                            }
                            catch
                            {
                                return;
                            }

                        } // end of for
                        // Filling in the rest of fluid info
                        tbFluidName.Text = fluidInfo.FluidName;
                        // The name was set just above; reference and formula come from the seventh
                        // and eighth lines of the file.
                        tbReference.Text = fluidInfo.Reference;
                        tbChemicalForm.Text = fluidInfo.ChemicalForm;

                        // Check which one should be selected?
                        rbSingle.Checked = true;
                        // Selects the single-phase, no-glide combination that matches an
                        // eight-line file.
                        rbWithoutTempGlide.Checked = true;

                        // This must run before DT is built, because DT takes its column names from
                        // gvFluid.Columns[0] to [4]; a grid with fewer than five columns would
                        // make that indexing throw.
                        CreateGridViewColumns("SinglePhase", false);
                        // Called directly with a placeholder sender, because setting Checked to a
                        // value it already has raises no CheckedChanged event, so the handler
                        // would not otherwise run on a repeat load.
                        rbSingle_CheckedChanged(new object(), new EventArgs());
                        rbSingle.Checked = true;
                        // copy of the original datatable in order to sort
                        DT = new DataTable();
                        // DT gets double-typed columns named by the grid headers; the text values
                        // added below are converted to double by the DataTable, and a text it
                        // cannot convert throws outside any try.
                        DataColumn dc = new DataColumn(gvFluid.Columns[0].HeaderText, System.Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[1].HeaderText, System.Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[2].HeaderText, System.Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[3].HeaderText, System.Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[4].HeaderText, System.Type.GetType("System.Double"));
                        DT.Columns.Add(dc);

                        foreach (DataRow dr in dtLocal.Rows)
                        {
                            // Values are added by position, so their order here must match the
                            // order of the grid headers used as DT's column names. Each value is
                            // passed as the format string itself; numeric text has no braces, so
                            // it comes back unchanged.
                            DT.Rows.Add(new string[]{
                                string.Format(CultureInfo.InvariantCulture, dr["Temperature"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["DensityLiquid"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["CpLiquid"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["LamLiquid"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["MuLiquid"].ToString())});
                        }
                        // The grid is bound to DT through a BindingSource, so DT rather than
                        // dtLocal becomes the grid's data.
                        BindingSource bindingSource1 = new BindingSource(DT, null);
                        gvFluid.DataSource = bindingSource1;

                        // Writes every DT value into cell [column k, row p]; p counts rows while
                        // the foreach walks DT. The grid needs at least as many rows as DT, and no
                        // more columns than DT has, or the indexing throws.
                        for (int k = 0; k < gvFluid.ColumnCount; k++)
                        {
                            int p = 0;
                            foreach (DataRow dr in DT.Rows)
                            {
                                gvFluid[k, p].Value = DT.Rows[p][k];
                                p++;
                            }
                        }
                        // The handler is attached each time a load reaches this point; nothing in
                        // this method detaches an earlier subscription.
                        gvFluid.SortCompare += new DataGridViewSortCompareEventHandler(gvFluid_SortCompare);

                    } break;

                //------------Two Phase .sff-------------------
                case 16: //Two Phase SFF No of lines contained = 16
                    {
                        {
                            // Only the dew-pressure column is removed, leaving the ten columns
                            // that DT receives below.
                            dtLocal.Columns.Remove("DewPressure");

                            // Besides name, reference and formula, this layout also fills
                            // molecular weight, critical data and the glide text.
                            structFluidInfo fluidInfo = new structFluidInfo();

                            File = System.IO.File.OpenText(SFFFilePath);
                            line = File.ReadLine();
                            count = 1;

                            // Traces the first line with number 1; the loop below traces every
                            // later one.
                            Console.WriteLine(line + "-->" + count);
                            int num = 0;
                            while (line != null)
                            {
                                // As in the single-phase case, this test holds only on the first
                                // pass.
                                if (count == 1)
                                {
                                    line = line.Replace("\"", "");
                                    fluidInfo.FluidName = line;
                                }

                                line = File.ReadLine();
                                count++;

                                Console.WriteLine(line + "-->" + count);



                                // The first eight lines follow the single-phase layout; the lines
                                // after them carry the two-phase data.
                                if (count == 2)
                                {

                                    line = line.Replace("\"", "");
                                    sTemperature = line.Split(';');
                                    num = sTemperature.Length;
                                }


                                else if (count == 3)
                                {
                                    line = line.Replace("\"", "");
                                    sDensityLiquid = line.Split(';');
                                }

                                else if (count == 4)
                                {
                                    line = line.Replace("\"", "");
                                    sMuLiquid = line.Split(';');

                                }

                                else if (count == 5)
                                {
                                    line = line.Replace("\"", "");
                                    sCpLiquid = line.Split(';');
                                }

                                else if (count == 6)
                                {
                                    line = line.Replace("\"", "");
                                    sLamLiquid = line.Split(';');
                                }

                                else if (count == 7)
                                {
                                    // Reference and formula take the raw line with quotes removed,
                                    // without going through the line variable.
                                    fluidInfo.Reference = line.Replace("\"", "");
                                }
                                else if (count == 8)
                                {

                                    fluidInfo.ChemicalForm = line.Replace("\"", "");
                                }
                                else if (count == 9)
                                {
                                    // The ninth line holds three ';'-separated numbers: molecular
                                    // weight, critical temperature and critical pressure. With
                                    // fewer than three fields, s[1] or s[2] throws here, outside
                                    // any try, and the exception reaches the caller.
                                    line = line.Replace("\"", "");
                                    string[] s = line.Split(';');

                                    double.TryParse(s[0].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    s[0] = val.ToString();
                                    fluidInfo.MolecularWeight = s[0];

                                    double.TryParse(s[1].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    // Subtracts 273, for example 369 becomes 96.
                                    val -= 273;
                                    s[1] = val.ToString();
                                    fluidInfo.CriticalTemperature = s[1];

                                    double.TryParse(s[2].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    // Divides by 100000, for example 4250000 becomes 42.5.
                                    val /= 100000;
                                    s[2] = val.ToString();
                                    fluidInfo.CriticalPressure = s[2];
                                }
                                else if (count == 10)
                                {
                                    line = line.Replace("\"", "");
                                    // Kept as text; it is compared with "No Glide" after the row
                                    // loop.
                                    fluidInfo.Glide = line;
                                }

                                else if (count == 12)
                                {
                                    // No branch tests for 11, so the eleventh line is read and
                                    // ignored.
                                    line = line.Replace("\"", "");
                                    sMuVapor = line.Split(';');
                                }

                                else if (count == 13)
                                {
                                    line = line.Replace("\"", "");
                                    sCpVapor = line.Split(';');
                                }

                                else if (count == 14)
                                {
                                    line = line.Replace("\"", "");
                                    sLamVapor = line.Split(';');
                                }

                                else if (count == 15)
                                {
                                    line = line.Replace("\"", "");
                                    // In this layout the fifteenth line holds latent heat values
                                    // directly and the sixteenth holds bubble pressure; the
                                    // 18-line layout uses the fifteenth line for dew pressure
                                    // instead.
                                    sLatentHeat = line.Split(';');
                                }

                                else if (count == 16)
                                {
                                    line = line.Replace("\"", "");
                                    sBubPressure = line.Split(';');
                                }
                            }//end of while

                            // The reader is closed before the row conversions, as in the
                            // single-phase case.
                            File.Close();

                            // Same row loop as the single-phase case, with the same early return
                            // when any property line is shorter than the temperature line.
                            for (int j = 0; j < num; j++)
                            {
                                try
                                {
                                    DataRow dr = dtLocal.NewRow();

                                    double.TryParse(sTemperature[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    sTemperature[j] = val.ToString();
                                    dr["Temperature"] = sTemperature[j];

                                    double.TryParse(sBubPressure[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    sBubPressure[j] = val.ToString();
                                    dr["BubPressure"] = sBubPressure[j];

                                    double.TryParse(sDensityLiquid[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    sDensityLiquid[j] = val.ToString();
                                    dr["DensityLiquid"] = sDensityLiquid[j];

                                    // For example "380,5" becomes 380500; a failed parse stores 0.
                                    if (double.TryParse(sLatentHeat[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val)) val *= 1000;
                                    sLatentHeat[j] = val.ToString();
                                    dr["LatentHeat"] = sLatentHeat[j];

                                    if (double.TryParse(sCpLiquid[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val)) val *= 1000;
                                    sCpLiquid[j] = val.ToString();
                                    dr["CpLiquid"] = sCpLiquid[j];

                                    if (double.TryParse(sCpVapor[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val)) val *= 1000;
                                    sCpVapor[j] = val.ToString();
                                    dr["CpVapor"] = sCpVapor[j];

                                    double.TryParse(sLamLiquid[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    sLamLiquid[j] = val.ToString();
                                    dr["LamLiquid"] = sLamLiquid[j];

                                    double.TryParse(sLamVapor[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    sLamVapor[j] = val.ToString();
                                    dr["LamVapor"] = sLamVapor[j];

                                    // Multiplying by .001 gives the same result as the division by
                                    // 1000 used in the other layouts.
                                    if (double.TryParse(sMuLiquid[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val)) val *= .001;
                                    sMuLiquid[j] = val.ToString();
                                    dr["MuLiquid"] = sMuLiquid[j];

                                    if (double.TryParse(sMuVapor[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val)) val *= .001;
                                    sMuVapor[j] = val.ToString();
                                    dr["MuVapor"] = sMuVapor[j];

                                    dtLocal.Rows.Add(dr);
                                }
                                catch
                                {
                                    return;
                                }

                            } // end of for
                            // Filling in the rest of fluid info
                            tbFluidName.Text = fluidInfo.FluidName;
                            tbReference.Text = fluidInfo.Reference;
                            tbChemicalForm.Text = fluidInfo.ChemicalForm;

                            // Builds the two-phase grid columns; it must come before DT is
                            // created, because DT reads ten headers from gvFluid.Columns.
                            CreateGridViewColumns("TwoPhase", false);

                            // Check which one should be selected?
                            if (fluidInfo.Glide == "No Glide")
                            {
                                // Runs only when the tenth line reads exactly "No Glide" after
                                // quotes are removed; any other text leaves both radio buttons as
                                // they were, though rbTwoPhase is still checked further down.
                                rbTwoPhase.Checked = true;
                                rbWithoutTempGlide.Checked = true;
                            }

                            // Parses the value a second time: it was already converted on the
                            // ninth line and stored with the current culture's decimal mark.
                            // Replacing ',' lets that text read back, for example "96,1" returns
                            // 96.1.
                            double.TryParse(fluidInfo.MolecularWeight.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                            fluidInfo.MolecularWeight = val.ToString();
                            tbMolWeight.Text = fluidInfo.MolecularWeight;

                            double.TryParse(fluidInfo.CriticalTemperature.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                            fluidInfo.CriticalTemperature = val.ToString();
                            tbCriticalTemp.Text = fluidInfo.CriticalTemperature;

                            double.TryParse(fluidInfo.CriticalPressure.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                            fluidInfo.CriticalPressure = val.ToString();
                            tbCriticalPressure.Text = fluidInfo.CriticalPressure;
                            // The grid is unbound here, before the two-phase handler runs, and it
                            // is bound again to the new DT further down.
                            gvFluid.DataSource = null;
                            // Called directly for the same reason as in the single-phase case:
                            // setting an already checked button raises no event.
                            rbTwoPhase_CheckedChanged(new object(), new EventArgs());
                            rbTwoPhase.Checked = true;
                            // copy of the original datatable in order to sort
                            DT = new DataTable();
                            // Ten double-typed columns named from gvFluid.Columns[0] to [9]; the
                            // grid must have at least ten columns, or the indexing throws.
                            DataColumn dc = new DataColumn(gvFluid.Columns[0].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[1].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[2].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[3].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[4].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[5].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[6].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[7].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[8].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[9].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);



                            // The ten values are positional and must follow the header order used
                            // for DT's column names.
                            foreach (DataRow dr in dtLocal.Rows)
                            {
                                DT.Rows.Add(new string[]{
                                    dr["Temperature"].ToString(),
                                    dr["BubPressure"].ToString(),
                                    dr["DensityLiquid"].ToString(),
                                    dr["LatentHeat"].ToString(),
                                    dr["CpLiquid"].ToString(),
                                    dr["CpVapor"].ToString(), 
                                    dr["LamLiquid"].ToString(), 
                                    dr["LamVapor"].ToString(), 
                                    dr["MuLiquid"].ToString(), 
                                    dr["MuVapor"].ToString()});
                            }
                            // DT replaces whatever source the grid had before.
                            BindingSource bindingSource1 = new BindingSource(DT, null);
                            gvFluid.DataSource = bindingSource1;


                            // Same cell-by-cell copy as in the single-phase case, with the same
                            // row and column requirements.
                            for (int k = 0; k < gvFluid.ColumnCount; k++)
                            {
                                int p = 0;
                                foreach (DataRow dr in DT.Rows)
                                {
                                    gvFluid[k, p].Value = DT.Rows[p][k];
                                    p++;
                                }
                            }
                            // Attached again on every two-phase load that reaches this point.
                            gvFluid.SortCompare += new DataGridViewSortCompareEventHandler(gvFluid_SortCompare);

                        }

                    }
                    break;

                //--------------------Zeotropic Two-Phase---------------------
                case 18: //Zeotropic Two Phase SFF No of lines contained = 18
                    {
                        {
                            // No column is removed in this layout; all eleven columns, dew
                            // pressure included, are filled.
                            structFluidInfo fluidInfo = new structFluidInfo();

                            // These two lines exist only in the 18-line layout, so they are locals
                            // rather than members of the control.
                            string[] sPressure = null;
                            string[] sPressureSat = null;
                            File = System.IO.File.OpenText(SFFFilePath);
                            line = File.ReadLine();
                            count = 1;

                            Console.WriteLine(line + "-->" + count);
                            int num = 0;
                            while (line != null)
                            {
                                if (count == 1)
                                {
                                    line = line.Replace("\"", "");
                                    fluidInfo.FluidName = line;
                                }

                                line = File.ReadLine();
                                count++;

                                Console.WriteLine(line + "-->" + count);



                                // Lines two to ten are read as in the 16-line layout; the
                                // differences start at the fifteenth line.
                                if (count == 2)
                                {

                                    line = line.Replace("\"", "");
                                    sTemperature = line.Split(';');
                                    num = sTemperature.Length;
                                }


                                else if (count == 3)
                                {
                                    line = line.Replace("\"", "");
                                    sDensityLiquid = line.Split(';');
                                }

                                else if (count == 4)
                                {
                                    line = line.Replace("\"", "");
                                    sMuLiquid = line.Split(';');

                                }

                                else if (count == 5)
                                {
                                    line = line.Replace("\"", "");
                                    sCpLiquid = line.Split(';');
                                }

                                else if (count == 6)
                                {
                                    line = line.Replace("\"", "");
                                    sLamLiquid = line.Split(';');
                                }

                                else if (count == 7)
                                {
                                    fluidInfo.Reference = line.Replace("\"", "");
                                }
                                else if (count == 8)
                                {

                                    fluidInfo.ChemicalForm = line.Replace("\"", "");
                                }
                                else if (count == 9)
                                {
                                    // Same three-field ninth line as in the two-phase case, with
                                    // the same unguarded indexing.
                                    line = line.Replace("\"", "");
                                    string[] s = line.Split(';');

                                    double.TryParse(s[0].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    s[0] = val.ToString();
                                    fluidInfo.MolecularWeight = s[0];

                                    double.TryParse(s[1].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    val -= 273;
                                    s[1] = val.ToString();
                                    fluidInfo.CriticalTemperature = s[1];

                                    double.TryParse(s[2].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    val /= 100000;
                                    s[2] = val.ToString();
                                    fluidInfo.CriticalPressure = s[2];
                                }
                                else if (count == 10)
                                {
                                    // The glide text decides further down whether the glide radio
                                    // buttons are set.
                                    line = line.Replace("\"", "");
                                    fluidInfo.Glide = line;
                                }

                                else if (count == 12)
                                {
                                    line = line.Replace("\"", "");
                                    sMuVapor = line.Split(';');
                                }

                                else if (count == 13)
                                {
                                    line = line.Replace("\"", "");
                                    sCpVapor = line.Split(';');
                                }

                                else if (count == 14)
                                {
                                    line = line.Replace("\"", "");
                                    sLamVapor = line.Split(';');
                                }

                                else if (count == 15)
                                {
                                    line = line.Replace("\"", "");
                                    // In this layout the fifteenth line is dew pressure rather
                                    // than latent heat.
                                    sDewPressure = line.Split(';');
                                }

                                else if (count == 16)
                                {
                                    line = line.Replace("\"", "");
                                    sBubPressure = line.Split(';');
                                }
                                else if (count == 17)
                                {
                                    line = line.Replace("\"", "");
                                    // Latent heat is not read from the file; the array is sized
                                    // from the seventeenth line, so that line needs at least num
                                    // entries or the row loop stops at its catch.
                                    sPressure = line.Split(';');	// Pressure to calculate the latent heat with
                                    sLatentHeat = new string[sPressure.Length];
                                }
                                else if (count == 18)
                                {
                                    line = line.Replace("\"", "");
                                    // The eighteenth line must also have at least num entries,
                                    // because it is indexed alongside the seventeenth.
                                    sPressureSat = line.Split(';');   // Corresponding saturation pressure to pressure
                                }
                            }//end of while

                            // All eighteen lines are read by now, and the reader is closed before
                            // the row loop.
                            File.Close();
                            
                            // Eleven values per row; as in the other layouts, any line with fewer
                            // than num entries stops the load through the catch.
                            for (int j = 0; j < num; j++)
                            {
                               try
                                {
                                    DataRow dr = dtLocal.NewRow();

                                    double.TryParse(sTemperature[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    sTemperature[j] = val.ToString();
                                    dr["Temperature"] = sTemperature[j];

                                    double.TryParse(sBubPressure[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    sBubPressure[j] = val.ToString();
                                    dr["BubPressure"] = sBubPressure[j];

                                    double.TryParse(sDewPressure[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    sDewPressure[j] = val.ToString();
                                    dr["DewPressure"] = sDewPressure[j];

                                    double.TryParse(sDensityLiquid[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    sDensityLiquid[j] = val.ToString();
                                    dr["DensityLiquid"] = sDensityLiquid[j];

									// calculate latent heat from enthalpies of liquid at that pressure 
									// and vapor at saturation pressure.
                                    double hp = 0.0, hs = 0.0;
									// hp and hs start at 0, and a failed parse also leaves 0, so a
									// missing entry counts as zero in the difference.
									double.TryParse(sPressure[j].Replace(',','.'), NumberStyles.Any, CultureInfo.InvariantCulture, out hp);
									double.TryParse(sPressureSat[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out hs);

									// Latent heat is the seventeenth-line value minus the
									// eighteenth-line value, for example 410.2 - 210.2 = 200,
									// stored as 200000 after scaling. Unlike the other
									// conversions, the scaling here runs even when parsing fails.
									val= hp-hs;
                                    val *= 1000; //Convert it to J/kg

                                    sLatentHeat[j] = val.ToString();
                                    dr["LatentHeat"] = sLatentHeat[j];

                                    // The heat capacities and viscosities that follow use the same
                                    // factors as in the other two layouts.
                                    if (double.TryParse(sCpLiquid[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val)) val *= 1000;
                                    sCpLiquid[j] = val.ToString();
                                    dr["CpLiquid"] = sCpLiquid[j];

                                    if (double.TryParse(sCpVapor[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val)) val *= 1000;
                                    sCpVapor[j] = val.ToString();
                                    dr["CpVapor"] = sCpVapor[j];

                                    double.TryParse(sLamLiquid[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    sLamLiquid[j] = val.ToString();
                                    dr["LamLiquid"] = sLamLiquid[j];

                                    double.TryParse(sLamVapor[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                                    sLamVapor[j] = val.ToString();
                                    dr["LamVapor"] = sLamVapor[j];

                                    if (double.TryParse(sMuLiquid[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val)) val /= 1000;
                                    sMuLiquid[j] = val.ToString();
                                    dr["MuLiquid"] = sMuLiquid[j];

                                    if (double.TryParse(sMuVapor[j].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val)) val /= 1000;
                                    sMuVapor[j] = val.ToString();
                                    dr["MuVapor"] = sMuVapor[j];

                                    dtLocal.Rows.Add(dr);
                                }
                                catch
                                {
                                    return;
                                }
                            } // end of for
                            // Filling in the rest of fluid info
                            tbFluidName.Text = fluidInfo.FluidName;
                            // Unlike the two-phase case, the chemical formula here can also switch
                            // on the optional inputs.
                            tbReference.Text = fluidInfo.Reference;
                            tbChemicalForm.Text = fluidInfo.ChemicalForm;
                            // Any formula other than "None" or an empty string switches the
                            // optional inputs on. The click handler is invoked directly because
                            // checking a ToolStripButton in code raises no Click.
                            if (fluidInfo.ChemicalForm != "None" && fluidInfo.ChemicalForm != string.Empty)
                            {
                                bOptInputChecked = true;
                                optionalInputsToolStripButton.Checked = true;
                                optionalInputsToolStripButton_Click(new object(), new EventArgs());
                            }

                            // The grid needs eleven columns here, because DT reads
                            // gvFluid.Columns[0] to [10] below.
                            CreateGridViewColumns("TwoPhase", true); // ZEOTROPIC MODE

                            // Check which one should be selected?
                            if (fluidInfo.Glide == "Glide")
                            {
                                // Only the exact text "Glide" selects two-phase with glide here;
                                // rbWithTempGlide is still checked further down regardless.
                                rbTwoPhase.Checked = true;
                                rbWithTempGlide.Checked = true;
                            }
                            // The same second parse of molecular weight and critical data as in
                            // the two-phase case.
                            double.TryParse(fluidInfo.MolecularWeight.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                            fluidInfo.MolecularWeight = val.ToString();
                            tbMolWeight.Text = fluidInfo.MolecularWeight;

                            double.TryParse(fluidInfo.CriticalTemperature.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                            fluidInfo.CriticalTemperature = val.ToString();
                            tbCriticalTemp.Text = fluidInfo.CriticalTemperature;

                            double.TryParse(fluidInfo.CriticalPressure.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
                            fluidInfo.CriticalPressure = val.ToString();
                            tbCriticalPressure.Text = fluidInfo.CriticalPressure;

                            // The glide handler is run directly and then the button is checked, so
                            // the grid setup runs even when the button was already checked.
                            rbWithTempGlide_CheckedChanged(new object(), new EventArgs());
                            rbWithTempGlide.Checked = true;
                            
                            // copy of the original datatable in order to sort
                            DT = new DataTable();
                            // Eleven double-typed columns, one per property, named from the grid
                            // headers.
                            DataColumn dc = new DataColumn(gvFluid.Columns[0].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[1].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[2].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[3].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[4].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[5].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[6].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[7].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[8].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[9].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);
                            dc = new DataColumn(gvFluid.Columns[10].HeaderText, System.Type.GetType("System.Double"));
                            DT.Columns.Add(dc);


                            foreach (DataRow dr in dtLocal.Rows)
                            {
                                // The eleven values are positional and must match the grid header
                                // order used for DT's column names.
                                DT.Rows.Add(new string[]{
                                    dr["Temperature"].ToString(),
                                    dr["BubPressure"].ToString(),
                                    dr["DewPressure"].ToString(),
                                    dr["DensityLiquid"].ToString(),
                                    dr["LatentHeat"].ToString(),
                                    dr["CpLiquid"].ToString(),
                                    dr["CpVapor"].ToString(), 
                                    dr["LamLiquid"].ToString(), 
                                    dr["LamVapor"].ToString(), 
                                    dr["MuLiquid"].ToString(), 
                                    dr["MuVapor"].ToString()});
                            }
                            // Binding DT makes it the grid's data; dtLocal is not used after this.
                            BindingSource bindingSource1 = new BindingSource(DT, null);
                            gvFluid.DataSource = bindingSource1;

                            // Same cell-by-cell copy as in the other layouts.
                            for (int k = 0; k < gvFluid.ColumnCount; k++)
                            {
                                int p = 0;
                                foreach (DataRow dr in DT.Rows)
                                {
                                    gvFluid[k, p].Value = DT.Rows[p][k];
                                    p++;
                                }
                            }
                            // Attached on each zeotropic load that reaches this point.
                            gvFluid.SortCompare += new DataGridViewSortCompareEventHandler(gvFluid_SortCompare);

                        }

                    }
                    break;

                // Any other line count leaves all controls and DT unchanged; the table built above
                // is simply dropped.
                default:
                    break;
            }

        }//LoadSFF
    }
}
