/*
 * Shows the results of an application calculation as a two-level tree grid, with one parent row
 * per ApplicationResult and one child row per component CalculationResult. CreateResult builds
 * dtResult from the first result's output names, fills it, copies the user's chosen columns
 * through a sorted view into treeGridViewResults, then styles headers, icons and the PFRating
 * column. Selecting a row fills the shared Calculation_Basket system or product data, derives
 * dimension ranges from the CBEMeas table and raises OnSystemSelect or OnProductSelect. The row
 * menu raises basket and quote events with the stored appResult or crResult, and unit changes
 * rebuild the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using global::System.Drawing;
using System.Text;
using global::System.Windows.Forms;
using global::SSP.CBEEngine.GENERAL;
using SELDALIX.SSP.DataGridViewInput;
using SELDALIX.SSP.ErrorHandling;
using SELDALIX.SSP.Forms;
using SELDALIX.SSP.Properties;
using SELDALIX.SSP.UserControls.ExpandableGridView;
using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.Utilities.HelpFunctions;

namespace SELDALIX.SSP.UserControls
{
    /// <summary>
    /// UserControl that hosts treeGridViewResults and a hidden dgvCopy grid. Owners react to its
    /// events and read SelectedRowData, while much of the selection state is handed on through the
    /// shared Calculation_Basket data instead of being returned.
    /// </summary>
    public class ApplicationCalculation_Result : UserControl
    {
        /// <summary>
        /// Signature of OnAddSystemToBasket; its third argument is the ApplicationResult of the
        /// selected parent row, passed by tsmiAddToBasket_Click.
        /// </summary>
        public delegate void OnAddSystemToBasketHandler(object sender, EventArgs e, ApplicationResult result);

        /// <summary>
        /// Signature of OnAddToBasket; it carries crResult, the CalculationResult of the last
        /// selected child row.
        /// </summary>
        public delegate void OnAddToBasketHandler(object sender, EventArgs e, CalculationResult result);

        /// <summary>
        /// Signature of OnProductSelect, raised by resultGridRowSelect and by the column dialog
        /// handler with a child row's CalculationResult.
        /// </summary>
        public delegate void OnProductSelectHandler(object sender, EventArgs e, CalculationResult result);

        /// <summary>
        /// Signature of OnQuoteCreate, raised from the Quote item of the row menu with crResult.
        /// </summary>
        public delegate void OnQuoteCreateHandler(object sender, EventArgs e, CalculationResult result);

        /// <summary>
        /// Signature of OnSystemSelect, raised by resultGridRowSelect when a parent row is chosen.
        /// </summary>
        public delegate void OnSystemSelectHandler(object sender, EventArgs e, ApplicationResult result);

        /// <summary>
        /// The calculation being displayed. It is cast to IApplicationOutput for its Results and to
        /// IApplicationInput for its components, and its Name or runtime type name chooses the
        /// district energy, two-stage or default branches throughout the class.
        /// </summary>
        private IApplication m_Calculation;

        private Font m_TextFont = new Font("Microsoft Sans Serif", 8.25f);

        private Color BackColorInput = Color.FromArgb(220, 220, 220);

        private Color ForeColorInput = Color.Black;

        private Color ForeColorDisabled = Color.Gray;

        /// <summary>
        /// True while CreateResult loads the grid. resultGridRowSelect does nothing while it is
        /// set, so selection changes caused by loading do not touch the basket or raise events.
        /// </summary>
        private bool m_UpdatingResult;

        /// <summary>
        /// Name in the BPHE column of row 0, recorded after the last rebuild.
        /// </summary>
        private string sOldClickedRow = "";

        private List<string> AllHeaders = new List<string>();

        public event EventHandler ClearResultData;

        /// <summary>
        /// Raised by tsmiQuote_Click only when a handler is attached.
        /// </summary>
        public event OnQuoteCreateHandler OnQuoteCreate;

        /// <summary>
        /// Raised by tsmiAddToBasket_Click for evaporator or district energy results, and only when
        /// OnAddSystemToBasket also has a handler.
        /// </summary>
        public event OnAddToBasketHandler OnAddToBasket;

        /// <summary>
        /// Checked first by tsmiAddToBasket_Click: without a handler here, the add-to-basket menu
        /// item does nothing for any result.
        /// </summary>
        public event OnAddSystemToBasketHandler OnAddSystemToBasket;

        /// <summary>
        /// Invoked without a null check by resultGridRowSelect and the column dialog handler, so a
        /// handler must be attached before a child row can be selected.
        /// </summary>
        public event OnProductSelectHandler OnProductSelect;

        /// <summary>
        /// Invoked without a null check when a parent row is selected, and CreateResult selects row
        /// 0 that way, so a handler must be attached before results are loaded.
        /// </summary>
        public event OnSystemSelectHandler OnSystemSelect;

        /// <summary>
        /// Static, so every instance of this control shares one license; setting License on any
        /// instance changes it for all of them. CreateResult reads its Features for the PF column
        /// and the column dialog receives it.
        /// </summary>
        private static License m_License;

        internal License License
        {
            get => m_License;
            set => m_License = value;
        }

        private DataTable dtGrid;

        /// <summary>
        /// Full result table with every output column and every helper column. It is kept after
        /// loading because resultGridRowSelect finds rows in it through the ID primary key and
        /// CreateResult reads its column ExtendedProperties for formats, tooltips and headers.
        /// </summary>
        private DataTable dtResult;

        /// <summary>
        /// Sorted view over dtResult from which the displayed column subset is copied.
        /// </summary>
        private DataView dvResult;
        
        /// <summary>
        /// Result of the last selected child row, set by resultGridRowSelect and the column dialog
        /// handler. The basket and quote handlers use it as it stands and do not reread the grid.
        /// </summary>
        internal CalculationResult crResult;
        /// <summary>
        /// Result of the last selected parent row. ReloadSelectedRow also sets it, and the district
        /// energy branch of the child-row path reads its system output values.
        /// </summary>
        internal ApplicationResult appResult;

        private int ifoundRowIndex = 0;

        /// <summary>
        /// BPHE text of the row selected at the last mouse click; after a sort the first row with
        /// this text is selected and scrolled into view.
        /// </summary>
        private string SelectedRowForSorting = "";

        /// <summary>
        /// Set by CreateResult when the user's columns include PFRating; the Layout handler then
        /// recomputes the PFRating values on every layout.
        /// </summary>
        private bool AddPriceToColumns = false;

        /// <summary>
        /// Helper passed in through ApplicationHelper. CreateMaxMinDimensionList and
        /// GetDimensionMaxMinRangeCalculated replace it with the helper they receive as an
        /// argument.
        /// </summary>
        private ApplicationHelpMethods m_ApplicationHelper;

        private System.ComponentModel.IContainer components;
        private DataGridViewInputs dgvCopy;
        private ContextMenuStrip columnsMenuStrip;
        private ToolStripMenuItem columnsToolStripMenuItem;
        private ToolStripMenuItem restoreColumnsToolStripMenuItem;
        private FormTranslator formTranslator1;
        private ContextMenuStrip cmsResultRows;
        private ToolStripMenuItem tsmiAddToBasket;
        private ToolStripMenuItem tsmiQuote;
        /// <summary>
        /// Tree grid that shows the results. Each row's Tag holds its ApplicationResult (parent,
        /// Level 1) or its CalculationResult (child), and the selection, warning and basket code
        /// all depend on these Tags.
        /// </summary>
        private TreeGridView treeGridViewResults;

        /// <summary>
        /// Sets double buffering before the designer code runs and subscribes to
        /// SettingsTools.OnUnitChange, so a unit change rebuilds the grid; Dispose removes that
        /// subscription again.
        /// </summary>
        public ApplicationCalculation_Result()
        {
	        this.DoubleBuffered = true;
	        // Optimized double buffering together with painting only in WM_PAINT lets the grid
	        // redraw from a back buffer instead of painting straight to the screen.
	        this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
	        // ResizeRedraw is off so resizing does not invalidate the whole control; the Resize
	        // handler calls Refresh itself.
	        this.SetStyle(ControlStyles.ResizeRedraw, false);
	        this.UpdateStyles();
	        InitializeComponent();
	        SettingsTools.OnUnitChange += SettingsTools_OnUnitChange;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the menus and the grid exist before
        /// this constructor uses them.
        /// </summary>
        public ApplicationCalculation_Result(IApplication appCalculation) : this()
        {
            m_Calculation = appCalculation;
            // Adds a plain column per configured name, but only when the grid already holds rows.
            SetStartColumnsOfResult();
            // Article number choices made elsewhere update the heat exchanger data of the selected
            // product through this handler.
            Calculation_Articles.OnArtNoSelected += Calculation_Articles_OnArtNoSelected;
            // The Quote row menu item is shown only for the calculation named District Energy
            // Application and hidden for every other name.
            if (appCalculation.Name.Equals("District Energy Application"))
            {
                cmsResultRows.Items["tsmiQuote"].Visible = true;
            }
            else
            {
                cmsResultRows.Items["tsmiQuote"].Visible = false;
            }
        }

        /// <summary>
        /// Setting the calculation rebuilds the grid at once, so ApplicationHelper and License must
        /// be assigned beforehand whenever the new calculation has results.
        /// </summary>
        internal IApplication Calculation
        {
            get => m_Calculation;
            set
            {
                m_Calculation = value;
                CreateResult();
            }
        }

        /// <summary>
        /// Row index and Tag of the current cell's row; the Tag is an ApplicationResult, a
        /// CalculationResult or null. A current cell is required.
        /// </summary>
        public KeyValuePair<int, object> SelectedRowData
        {
            get
            {
                object selectedResult = GetSelectedResult(treeGridViewResults, treeGridViewResults.CurrentCell.RowIndex);
                return new KeyValuePair<int, object>(treeGridViewResults.CurrentCell.RowIndex, selectedResult);
            }
        }

        /// <summary>
        /// Write-only. CreateResult calls Clear on this helper before anything else and the row and
        /// weight code pass it on, so it has to be set before results are loaded.
        /// </summary>
        public ApplicationHelpMethods ApplicationHelper
        {
            set => m_ApplicationHelper = value;
        }

        /// <summary>
        /// True once the grid holds at least one row.
        /// </summary>
        public bool HasResults()
        {
            return treeGridViewResults.Rows.Count > 0;
        }

        /// <summary>
        /// Rebuilds the whole grid from the calculation's Results. With no calculation or no
        /// results it clears the columns instead. Otherwise it builds dtResult, copies the chosen
        /// columns into the grid, styles each column, sets the icons and the PFRating values,
        /// sorts, selects row 0 and adjusts the fill column.
        /// </summary>
        public void CreateResult()
        {
            // Results is read through IApplicationOutput, so m_Calculation must implement it; an
            // empty Results collection takes the clearing branch.
            if (m_Calculation != null && ((IApplicationOutput)m_Calculation).Results != null && ((IApplicationOutput)m_Calculation).Results.Count != 0)
            {
                // Cleared first because GetOutputValuesNamesFromResults may build a fresh
                // two-stage mapping in it.
                m_ApplicationHelper.Clear();
                dtResult = new DataTable();

                System.Collections.Specialized.StringCollection columnsByName = new System.Collections.Specialized.StringCollection();
                // The user's saved column names for this calculation, in display order.
                string[] columnsByNameList = SettingsTools.GetCalculationColumnsFromSettings(m_Calculation);
                columnsByName.AddRange(columnsByNameList);
                bool showPFColumn = true;
                // PFRating copies its values from PF in SetupPFRatingValues, so PF is inserted
                // just before PFRating when the user chose only PFRating, and showPFColumn then
                // keeps PF hidden. Example: BPHE, PFRating, Plates becomes BPHE, PF, PFRating,
                // Plates.
                if (columnsByName.Contains("PFRating") && !columnsByName.Contains("PF"))
                {
                    columnsByName.Insert(columnsByName.IndexOf("PFRating"), "PF");
                    showPFColumn = false;
                }

                columnsByNameList = new string[columnsByName.Count];
                columnsByName.CopyTo(columnsByNameList, 0);

                // Blocks resultGridRowSelect until loading has finished.
                m_UpdatingResult = true;

                // cInformation is the first table column and holds the warning or info image of
                // each row.
                AddImageColumns(dtResult);

                // BPHE holds the row name and is marked as the tree column through its ColumnType
                // property.
                DataColumn dcName = new DataColumn("", System.Type.GetType("System.String"));
                dcName.ColumnName = "BPHE";
                dcName.ExtendedProperties.Add("ColumnType", "TreeColumn");
                dtResult.Columns.Add(dcName);

                System.Data.DataColumn[] dcPrimaryKey = new System.Data.DataColumn[1];

                // ID is a unique Int16 that becomes the primary key, so resultGridRowSelect can
                // find a row with Rows.Find; AddRowsToDataTable numbers IDs from 0.
                dcName = new DataColumn("", System.Type.GetType("System.Int16"));
                dcName.ColumnName = "ID";
                dcName.Unique = true;
                dtResult.Columns.Add(dcName);

                dcPrimaryKey[0] = dcName;

                // Update output value based on user selected "unit" for output value
                SELDALIX.SSP.Utilities.Utils.UpdateOutputValueBasedOnInputUnit(m_Calculation);

                List<String> listOutputValues = new List<string>();
                System.Collections.Specialized.StringCollection resFiltOutputValues = new System.Collections.Specialized.StringCollection();
                // Column names come from the first result only: its system outputs followed by any
                // new component output names. Rows of later results write their values into these
                // columns by name.
                resFiltOutputValues = GetOutputValuesNamesFromResults(((IApplicationOutput)m_Calculation).Results[0]);
                CreateDataColumnsFromOutputs(dtResult, ((IApplicationOutput)m_Calculation).Results[0], resFiltOutputValues);

                // Runs after the output columns so that existing Length, Width and PPMeas columns
                // can be switched to strings, and before any row is added, because a DataColumn's
                // type can only change while the table holds no data.
                AddExtraColumns(dtResult);

                // Set once every column exists; AddRowsToDataTable then rejects any duplicate ID.
                dtResult.PrimaryKey = dcPrimaryKey;

                // Fills parent and child rows, numbering IDs in insertion order.
                AddRowsToDataTable(dtResult, ((IApplicationOutput)m_Calculation).Results);

                dvResult = new DataView(dtResult);
                // ParallelUnits is the second sort key after ID.
                string sortString = "ParallelUnits";

                // The sort needs ParallelUnits and PF columns in dtResult. ID is unique, so rows
                // come out in ID order, which keeps each parent directly before its own children.
                dvResult.Sort = "ID asc," + sortString + ",PF asc";
                AddPriceToColumns = false;
                // This list collects the columns to keep: these helper columns first, then each
                // user column found in dtResult.
                System.Collections.ArrayList columnsToBeRemoved = new System.Collections.ArrayList();
                columnsToBeRemoved.Add("cInformation");
                columnsToBeRemoved.Add("BPHE");
                columnsToBeRemoved.Add("ResultNumber");
                columnsToBeRemoved.Add("ResultWarningsPresent");
                columnsToBeRemoved.Add("ExportStatusColumn");
                columnsToBeRemoved.Add("Restricted");
                columnsToBeRemoved.Add("FillColumn");
                columnsToBeRemoved.Add("ID");
                columnsToBeRemoved.Add("ParentID");
                columnsToBeRemoved.Add("Tag");

                // Appends the user's columns in their saved order, skipping helpers already listed
                // and names that have no column in dtResult.
                for (int i = 0; i < columnsByNameList.Length; i++)
                {
                    if (columnsToBeRemoved.Contains(columnsByNameList[i]))
                    {
                        continue;
                    }

                    // Only names with a column in dtResult are kept, because ToTable below needs
                    // every listed column to exist.
                    if (dtResult.Columns.Contains(columnsByNameList[i]))
                    {
                        columnsToBeRemoved.Add(columnsByNameList[i]);
                    }
                    
                    // A chosen PFRating column turns on the PFRating refresh in the Layout
                    // handler.
                    if (columnsByNameList[i].Equals("PFRating"))
                    {
                        AddPriceToColumns = true;
                    }
                }

                // Example: user columns PF, PFRating, Plates give cInformation, BPHE,
                // ResultNumber, ResultWarningsPresent, ExportStatusColumn, Restricted, FillColumn,
                // ID, ParentID, Tag, PF, PFRating, Plates, when Plates exists in dtResult.
                columnsByNameList = (string[])(columnsToBeRemoved.ToArray(typeof(string)));
                // Layout is suspended while the columns are rebuilt and styled; ResumeLayout
                // follows near the end.
                treeGridViewResults.SuspendLayout();
                treeGridViewResults.Columns.Clear();
                               
                // Copies only the chosen columns in view order; distinct rows are requested, but
                // ID makes every row unique, so no row is dropped.
                System.Data.DataTable dt = dvResult.ToTable(true, columnsByNameList);
                treeGridViewResults.LoadDataTable(dt);
                treeGridViewResults.ClearSelection();
                // Cleared before selecting rows so the later resultGridRowSelect call fills the
                // basket and raises events.
                m_UpdatingResult = false;
                if (treeGridViewResults.Rows.Count != 0)
                {
                    treeGridViewResults.Rows[0].Selected = true;
                }

                // Every column gets the header menu and cannot be sorted by the user; some columns
                // get extra settings below.
                foreach (DataGridViewColumn c in treeGridViewResults.Columns)
                {
                    c.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    c.SortMode = DataGridViewColumnSortMode.NotSortable;

                    c.HeaderCell.ContextMenuStrip = this.columnsMenuStrip;

                    // FillColumn is blank, placed last and takes the spare width;
                    // RecalculateResultWindow hides it when the other columns overflow.
                    if (c.Name.Equals("FillColumn"))
                    {
                        c.HeaderText = "";
                        c.DisplayIndex = treeGridViewResults.Columns.Count - 1;
                        c.HeaderCell.SortGlyphDirection = SortOrder.None;
                        c.SortMode = DataGridViewColumnSortMode.NotSortable;
                        c.FillWeight = 50;
                        c.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    }

                    // PF is shown only when the user chose it and the license lists the PF
                    // feature, so License must be set before this runs.
                    if (c.Name.Equals("PF"))
                    {
                        c.SortMode = DataGridViewColumnSortMode.Programmatic;
                        if (showPFColumn && this.License.Features.Contains("PF"))
                        {
                            c.Visible = true;
                        }
                        else
                        {
                            c.Visible = false;
                        }
                    }

                    // PF is in the list whenever PFRating is, through the insertion above, so PF's
                    // sort glyph can be copied to keep both headers in step.
                    if (c.Name.Equals("PFRating"))
                    {
                        c.HeaderCell.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Result.ToolTip.PriceFactorRating", Settings.Default.WorkingLanguage, "Result price-Price Factor Rating indicator based on your current calculation");
                        c.SortMode = DataGridViewColumnSortMode.Programmatic;
                        c.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                        c.Resizable = DataGridViewTriState.True;
                        c.HeaderCell.SortGlyphDirection = treeGridViewResults.Columns["PF"].HeaderCell.SortGlyphDirection;
                    }

                    // Decimals was taken from the formatted output value, so the grid shows the
                    // same precision: Decimals 2 gives format N2, which shows 1234.5 as 1,234.50
                    // in a culture with comma grouping.
                    if (dtResult.Columns[c.Name] != null)
                    {
                        if (dtResult.Columns[c.Name].ExtendedProperties["Decimals"] != null)
                        {
                            c.DefaultCellStyle.Format = "N" + dtResult.Columns[c.Name].ExtendedProperties["Decimals"];
                        }
                    }

                    // A column gets tooltip text only when its ExtendedProperties hold an entry
                    // under its own name: an output's Text, or the CarbonFootprint label.
                    if (dtResult.Columns[c.Name] != null)
                    {
                        if (dtResult.Columns[c.Name].ExtendedProperties[c.Name] != null && !c.Name.Equals("FillColumn"))
                        {
                            c.HeaderCell.ToolTipText = dtResult.Columns[c.Name].ExtendedProperties[c.Name].ToString();

                            // Headers become the short text with the unit in parentheses, or the
                            // short text alone when the unit is empty; the CarbonFootprint column
                            // is the one that carries a short text.
                            if (dtResult.Columns[c.Name].ExtendedProperties["ColumnUnit"] != null)
                            {
                                if (dtResult.Columns[c.Name].ExtendedProperties["TextShort"] != null)
                                {
                                    if (dtResult.Columns[c.Name].ExtendedProperties["ColumnUnit"].ToString().Equals(""))
                                    {
                                        c.HeaderCell.Value = dtResult.Columns[c.Name].ExtendedProperties["TextShort"];
                                    }
                                    else
                                    {
                                        c.HeaderCell.Value = dtResult.Columns[c.Name].ExtendedProperties["TextShort"] + " (" + dtResult.Columns[c.Name].ExtendedProperties["ColumnUnit"].ToString() + ")";
                                    }
                                }
                                else
                                {
                                    // Without a short text, a non-empty unit is appended to the
                                    // existing header, so Capacity would become Capacity (kW); an
                                    // empty unit adds nothing.
                                    c.HeaderCell.Value += !dtResult.Columns[c.Name].ExtendedProperties["ColumnUnit"].ToString().Equals(string.Empty) ? " (" + dtResult.Columns[c.Name].ExtendedProperties["ColumnUnit"].ToString() + ")" : string.Empty;
                                }
                            }
                        }
                    }
                }

                // These helper columns stay in the grid but hidden, because other code reads them
                // by name: ID for table lookups, ExportStatusColumn for painting, ResultNumber,
                // ID, ParentID and Restricted for the icons.
                treeGridViewResults.Columns["ResultNumber"].Visible = false;
                treeGridViewResults.Columns["ResultWarningsPresent"].Visible = false;
                treeGridViewResults.Columns["ExportStatusColumn"].Visible = false;
                treeGridViewResults.Columns["Restricted"].Visible = false;
                treeGridViewResults.Columns["ID"].Visible = false;
                treeGridViewResults.Columns["ParentID"].Visible = false;

                // Runs after the columns are styled and hidden, because it shows the icon column
                // only when some row needs an icon.
                Add_Restricted_Warnings_Switch_InfoToRowsIfExists();

                treeGridViewResults.RowsDefaultCellStyle.ForeColor = Color.Black;

                // The icon column is left out so it can stay narrower than 50 pixels.
                foreach (DataGridViewColumn tgi in treeGridViewResults.Columns)
                {
                    if (!tgi.Name.Equals("cInformation"))
                    {
                        tgi.MinimumWidth = 50;
                    }
                }

                // BPHE and the icon column are frozen so the names stay in view while scrolling
                // sideways.
                treeGridViewResults.Columns["BPHE"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                treeGridViewResults.Columns["BPHE"].Frozen = true;
                treeGridViewResults.Columns["cInformation"].Frozen = true;
               
                treeGridViewResults.Invalidate();

                // PFRating gets PF's values and the progress bar scale; DoEvents then processes
                // the queued window messages before the sort.
                SetupPFRatingValues();
                System.Windows.Forms.Application.DoEvents();

                // Results are ordered by PFRating except for the district energy application,
                // which keeps the ID order from the view.
                if (treeGridViewResults.Columns["PFRating"] != null && !m_Calculation.Name.Equals("District Energy Application"))
                {
                    SortColumn("PFRating");
                }

                // Selects row 0 through the normal selection routine, filling the basket and
                // raising OnSystemSelect; the column index 1 only has to be non-negative.
                if (treeGridViewResults.Rows.Count != 0)
                {
                    resultGridRowSelect(1, 0);
                    // Recorded from the BPHE cell of row 0 after the sort, not from the first
                    // table row.
                    sOldClickedRow = treeGridViewResults["BPHE", 0].Value.ToString();
                }

                // Runs after styling so the widths used for the fill-column decision are the final
                // ones.
                RecalculateResultWindow();

                treeGridViewResults.ResumeLayout();
                // Removing before adding leaves exactly one subscription however often the grid is
                // rebuilt, on top of the one made in the constructor.
                SettingsTools.OnUnitChange -= SettingsTools_OnUnitChange;
                SettingsTools.OnUnitChange += SettingsTools_OnUnitChange;

                treeGridViewResults.Rows[0].Selected = true;
                // The name cell of row 0 becomes the current cell, which SelectedRowData reads.
                treeGridViewResults.CurrentCell = treeGridViewResults["BPHE", 0];
            }
            else
            {
                // Without results only the columns are reset.
                ClearResultTable();
            }
        }

        /// <summary>
        /// Collects column names in first-seen order: the system output names, then each component
        /// output name not seen yet. Example: system output Capacity and components with Plates,
        /// Capacity and Plates, Passes give Capacity, Plates, Passes. A null result gives an empty
        /// collection.
        /// </summary>
        private System.Collections.Specialized.StringCollection GetOutputValuesNamesFromResults(ApplicationResult applicationResult)
        {
            System.Collections.Specialized.StringCollection namesFromValues = new System.Collections.Specialized.StringCollection();

            if (applicationResult != null)
            {
                foreach (SSPValue value in applicationResult.OutputValues)
                {
                    namesFromValues.Add(value.Name);
                }

                // Compares Calculation.ToString() with the type name; for the two-stage
                // application the helper's output value mapping is built from the components
                // before the names are gathered.
                if ((Calculation).ToString().Equals("SELDALIX.SSP.TwoStageApplication"))
                {
                    m_ApplicationHelper.Create2SOutputValueMapping(applicationResult.ComponentCalculationResults);
                }

                foreach (CalculationResult result in applicationResult.ComponentCalculationResults)
                {
                    foreach (SSPValue value in result.OutputValues)
                    {
                        if (!namesFromValues.Contains(value.Name))
                        {
                            namesFromValues.Add(value.Name);
                        }
                    }
                }
            }
            return namesFromValues;
        }

        /// <summary>
        /// Adds one Double column per name. A system output value is used when present; otherwise
        /// the value comes from component 0, or from component 1 when component 0 lacks it, so such
        /// names need at least two components.
        /// </summary>
        private void CreateDataColumnsFromOutputs(DataTable dtResult, ApplicationResult applicationResult, System.Collections.Specialized.StringCollection columnsByName)
        {
            SSPValue outputValue = null;
            string unitName;

            foreach (string s in columnsByName)
            {
                // The OutputValues indexer is expected to give null for a missing name, which
                // sends the lookup to the components.
                outputValue = applicationResult.OutputValues[s];
                unitName = string.Empty;


                // For a name missing from the system outputs: both components with different unit
                // names give a combined unit such as kW | W, equal names give one name, a value
                // found in one component only uses its own unit, and a missing unit leaves the
                // text empty.
                if (outputValue == null)
                {
                    CalculationResult preStageResult = applicationResult.ComponentCalculationResults[0];
                    CalculationResult afterStageResult = applicationResult.ComponentCalculationResults[1];

                    // Component 0 is preferred; component 1 supplies the value only when component
                    // 0 has none.
                    outputValue = preStageResult.OutputValues[s];

                    if (preStageResult.OutputValues[s] != null)
                    {
                        if (preStageResult.OutputValues[s] != null && afterStageResult.OutputValues[s] != null)
                        {
                            if (preStageResult.OutputValues[s].Unit != null && afterStageResult.OutputValues[s].Unit != null)
                            {
                                if (preStageResult.OutputValues[s].Unit.Name != afterStageResult.OutputValues[s].Unit.Name)
                                {
                                    unitName = string.Format("{0} | {1}", preStageResult.OutputValues[s].Unit.Name, afterStageResult.OutputValues[s].Unit.Name);
                                }
                                else
                                {
                                    unitName = preStageResult.OutputValues[s].Unit.Name;
                                }
                            }
                        }
                        else if (preStageResult.OutputValues[s].Unit != null)
                        {
                            unitName = preStageResult.OutputValues[s].Unit.Name;
                        }
                    }
                    else if (afterStageResult.OutputValues[s] != null)
                    {
                        // Component 1's own unit is used when only it has the value.
                        outputValue = afterStageResult.OutputValues[s];
                        if (outputValue.Unit != null)
                        {
                            unitName = outputValue.Unit.Name;
                        }
                    }

                    CreateDataColumnsFromOutputs(dtResult, outputValue, unitName);
                }
                else
                {

                    if (outputValue.Unit != null)
                    {
                        unitName = outputValue.Unit.Name;
                    }
                    CreateDataColumnsFromOutputs(dtResult, outputValue, unitName);
                }
            }
        }

        /// <summary>
        /// Creates one Double column for an output value. The caption is the short text or, when
        /// that is empty, the name. ColumnUnit is stored only when the value has a unit, so the
        /// header code leaves unitless columns alone.
        /// </summary>
        private void CreateDataColumnsFromOutputs(DataTable dtResult, SSPValue value, string UnitName)
        {
            DataColumn dataColumn = new DataColumn("", System.Type.GetType("System.Double"));
            if (value.Unit != null)
            {
                dataColumn.ColumnName = value.Name;
                // The unit text passed in may differ from value.Unit.Name, as with the combined
                // unit of two components.
                dataColumn.Caption = value.ShortText.Equals("") ? value.Name : value.ShortText;
                dataColumn.ExtendedProperties.Add("ColumnUnit", UnitName);
            }
            else
            {
                dataColumn.ColumnName = value.Name;
                dataColumn.Caption = value.ShortText.Equals("") ? value.Name : value.ShortText;
            }

            // A _PreStage or _AfterStage suffix is added when the name has that marker and the
            // caption lacks it, so captions of the two stages differ.
            if (!dataColumn.Caption.Contains("PreStage") && value.Name.Contains("PreStage"))
            {
                dataColumn.Caption = dataColumn.Caption + "_PreStage";
            }
            else
            {
                if (!dataColumn.Caption.Contains("AfterStage") && value.Name.Contains("AfterStage"))
                {
                    dataColumn.Caption = dataColumn.Caption + "_AfterStage";
                }
            }

            // The value's Text is stored under its own name; CreateResult uses it as the header
            // tooltip.
            dataColumn.ExtendedProperties.Add(value.Name, value.Text);

            //set decimals in result grid from the formatted value
            char decimalDivideChar = Convert.ToChar(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            // Counts the digits after the current culture's decimal separator in the formatted
            // value: 12.345 gives 3 and 120 gives 0. The separator must be a single character for
            // Convert.ToChar.
            string[] formatString = value.FormattedValue.Split(decimalDivideChar);
            int decimals = 0;
            if (formatString.Length > 1)
            {
                decimals = formatString[1].Length;
            }
            dataColumn.ExtendedProperties.Add("Decimals", decimals);
            // Columns.Add throws DuplicateNameException for a name already present; the names
            // passed here were deduplicated beforehand.
            dtResult.Columns.Add(dataColumn);
        }

        /// <summary>
        /// Adds the helper columns that are not outputs. Weight, Length, Width, PPMeas and Flow
        /// Mode are strings because rows store display text in them; ParentID links a child to its
        /// parent; Tag holds the result object; PFRating is a Double drawn as a progress bar.
        /// </summary>
        private void AddExtraColumns(DataTable dtResult)
        {
            DataColumn dataColumn = new DataColumn("", System.Type.GetType("System.Int16"));
            dataColumn.ColumnName = "ResultNumber";
            dtResult.Columns.Add(dataColumn);

            dataColumn = new DataColumn("", System.Type.GetType("System.Int16"));
            dataColumn.ColumnName = "ResultWarningsPresent";
            dtResult.Columns.Add(dataColumn);

            dataColumn = new DataColumn("", System.Type.GetType("System.Boolean"));
            dataColumn.ColumnName = "ExportStatusColumn";
            dtResult.Columns.Add(dataColumn);

            dataColumn = new DataColumn("", System.Type.GetType("System.String"));
            dataColumn.ColumnName = "Weight";
            dtResult.Columns.Add(dataColumn);

            dataColumn = new DataColumn("", System.Type.GetType("System.Boolean"));
            dataColumn.ColumnName = "Restricted";
            dtResult.Columns.Add(dataColumn);

            dataColumn = new DataColumn("", System.Type.GetType("System.String"));
            dataColumn.ColumnName = "FillColumn";
            dtResult.Columns.Add(dataColumn);

            dataColumn = new DataColumn("", System.Type.GetType("System.Double"));
            // CarbonFootprint gets an empty unit and a short text so its header reads Carbon
            // Footprint, with kg CO2e/BPHE as its tooltip.
            dataColumn.ColumnName = "CarbonFootprint";
            dataColumn.ExtendedProperties.Add("ColumnUnit", "");
            dataColumn.ExtendedProperties.Add("CarbonFootprint", "kg CO2e/BPHE");
            dataColumn.ExtendedProperties.Add("TextShort", "Carbon Footprint");
            dtResult.Columns.Add(dataColumn);

            dataColumn = new DataColumn("", System.Type.GetType("System.Int16"));
            dataColumn.ColumnName = "ParentID";
            dtResult.Columns.Add(dataColumn);

            dataColumn = new DataColumn("", System.Type.GetType("System.Double"));
            dataColumn.ColumnName = "PFRating";
            dataColumn.Caption = "PF Rating";
            dataColumn.ExtendedProperties.Add("ColumnType", "ProgressColumn");
            dtResult.Columns.Add(dataColumn);

            dataColumn = new DataColumn("", System.Type.GetType("System.Object"));
            dataColumn.ColumnName = "Tag";
            dtResult.Columns.Add(dataColumn);


            // Flow Mode is added only when no output column of that name exists.
            if (!dtResult.Columns.Contains("Flow Mode"))
            {
                dataColumn = new DataColumn("", System.Type.GetType("System.String"));
                dataColumn.ColumnName = "Flow Mode";
                dtResult.Columns.Add(dataColumn);
            }

            // Length, Width and PPMeas may already exist as output columns; they are retyped to
            // String because rows store range text from FetchDimensionRange in them.
            if (!dtResult.Columns.Contains("Length"))
            {
                dataColumn = new DataColumn("", System.Type.GetType("System.String"));
                dataColumn.ColumnName = "Length";
                dtResult.Columns.Add(dataColumn);
            }
            else
            {
                // Changing DataType works here only because the table still has no rows.
                dtResult.Columns["Length"].DataType = System.Type.GetType("System.String");
            }

            if (!dtResult.Columns.Contains("Width"))
            {
                dataColumn = new DataColumn("", System.Type.GetType("System.String"));
                dataColumn.ColumnName = "Width";
                dtResult.Columns.Add(dataColumn);
            }
            else
            {
                dtResult.Columns["Width"].DataType = System.Type.GetType("System.String");
            }

            if (!dtResult.Columns.Contains("PPMeas"))
            {
                dataColumn = new DataColumn("", System.Type.GetType("System.String"));
                dataColumn.ColumnName = "PPMeas";
                dtResult.Columns.Add(dataColumn);
            }
            else
            {
                dtResult.Columns["PPMeas"].DataType = System.Type.GetType("System.String");
            }
        }

        /// <summary>
        /// Adds cInformation, an object column marked as an image column, as the first column of
        /// the table.
        /// </summary>
        private void AddImageColumns(DataTable dtResult)
        {
            DataColumn dataColumn = new DataColumn("", System.Type.GetType("System.Object"));
            dataColumn.ColumnName = "cInformation";
            dataColumn.Caption = "";
            dataColumn.ExtendedProperties.Add("ColumnType", "ImageColumn");
            dtResult.Columns.Add(dataColumn);
        }

        /// <summary>
        /// Adds one parent row per ApplicationResult followed by one child row per component. IDs
        /// run through both levels: two results with two components each give parents 0 and 3 and
        /// children 1, 2 and 4, 5. A parent's ParentID equals its own ID, which is how later code
        /// recognises parents.
        /// </summary>
        private void AddRowsToDataTable(DataTable dtResult, ApplicationResultCollection applicationResultCollection)
        {
            DataRow row = null;
            DataRow parent = null;
            List<DataRow> rows = new List<DataRow>();
            double weightTotalForAppResult = 0;
            int parentId = 0;
            int resultNumber = 0;
            int warningsCounter = 0;
            string weight = string.Empty;

            // Totals are reset for each application result; weight keeps the last component's text
            // for the district energy parent.
            foreach (ApplicationResult appRes in applicationResultCollection)
            {
                weight = String.Empty;
                weightTotalForAppResult = 0;
                warningsCounter = 0;
                // The parent's name is built from the whole application result and the
                // calculation.
                parent = dtResult.NewRow();
                parent["BPHE"] = SELDALIX.SSP.Utilities.Utils.GetSystemBPHENameForTGV(m_ApplicationHelper, appRes, Calculation);

                foreach (SSPValue v in appRes.OutputValues)
                {
                    if (SELDALIX.SSP.Utilities.Utils.IsAlpha(v.FormattedValue))
                    {
                        // Alphabetic formatted values cannot go into a Double column, so they are
                        // stored as 0.
                        parent[v.Name] = 0;
                    }
                    else
                    {
                        parent[v.Name] = v.FormattedValue;
                    }
                }

                // ResultNumber and ID share the running counter, which moves on once per row of
                // either level.
                parent["ResultNumber"] = resultNumber;
                parent["ID"] = resultNumber;
                parentId = resultNumber;
                parent["ParentID"] = resultNumber;
                resultNumber++;
                parent["Tag"] = appRes;

                // Each component becomes a child row that points to its parent through ParentID.
                foreach (CalculationResult calcRes in appRes.ComponentCalculationResults)
                {
                    row = dtResult.NewRow();

                    // Two-stage components take their name from the helper's mapping, others from
                    // the heat exchanger alone.
                    if (ApplicationHelpMethods.IsTwoStage(calcRes))
                    {
                        row["BPHE"] = SELDALIX.SSP.Utilities.Utils.Get2SHeatExchangerNameForResult(m_ApplicationHelper, calcRes);
                    }
                    else
                    {
                        row["BPHE"] = SELDALIX.SSP.Utilities.Utils.GetHeatExchangerNameForResult(calcRes);
                    }

                    foreach (SSPValue v in calcRes.OutputValues)
                    {
                        if (SELDALIX.SSP.Utilities.Utils.IsAlpha(v.FormattedValue))
                        {
                            row[v.Name] = 0;
                        }
                        else
                        {
                            
                            row[v.Name] = v.FormattedValue;
                        }
                    }

                    row["ResultNumber"] = resultNumber;
                    row["ID"] = resultNumber;
                    // Children link to the parent's ID, not to their own.
                    row["ParentID"] = parentId;
                    resultNumber++;
                    row["Tag"] = calcRes;

                    // ResultWarningsPresent is set only when a child has more than one warning;
                    // the later block sets it again under the same condition.
                    if (calcRes.Warnings != null && calcRes.Warnings.Count > 1)
                    {
                        row["ResultWarningsPresent"] = calcRes.Warnings.Count;
                    }

                    // Read later to decide whether a child row gets an icon and tooltip.
                    row["Restricted"] = calcRes.RestrictedHeatExchanger;

                    // Weight, Length, Width and PPMeas texts come from FetchDimensionRange. Find
                    // returns a default pair with null Key and Value when a key is missing, so the
                    // ?? turns that into an empty string.
                    List<KeyValuePair<string, string>> listDimRange = new List<KeyValuePair<string, string>>();
                    FetchDimensionRange(calcRes, listDimRange);

                    if (listDimRange.Count > 0)
                    {
                        KeyValuePair<string, string> kvpDim = listDimRange.Find(kvp => kvp.Key == "Weight");
                        // GetBPHEWeight uses the found Weight range text and falls back to a
                        // weight computed from the plate count.
                        weight = GetBPHEWeight(calcRes, kvpDim);
                        row["Weight"] = weight;
                        kvpDim = listDimRange.Find(kvp => kvp.Key == "Length");
                        row["Length"] = kvpDim.Value ?? string.Empty;
                        kvpDim = listDimRange.Find(kvp => kvp.Key == "Width");
                        row["Width"] = kvpDim.Value ?? string.Empty;
                        kvpDim = listDimRange.Find(kvp => kvp.Key == "PPMeas");
                        row["PPMeas"] = kvpDim.Value ?? string.Empty;
                    }

                    // The child shows its footprint rounded to one decimal while the parent total
                    // adds the unrounded values: 12.34 and 5.66 show as 12.3 and 5.7, and the
                    // parent shows 18.0.
                    double carbonFootPrintForResult = 0;
                    if (ApplicationHelpMethods.IsTwoStage(calcRes))
                    {
                        carbonFootPrintForResult = SELDALIX.SSP.Utilities.Utils.GetCarbonFootPrintFor2S(calcRes, m_ApplicationHelper);
                    }
                    else 
                    {
                        carbonFootPrintForResult = SELDALIX.SSP.Utilities.Utils.GetCarbonFootPrint(calcRes);
                    }
                    // Rounding happens only for display; the sum below keeps full precision.
                    row["CarbonFootprint"] = Math.Round(carbonFootPrintForResult, 1);
                    weightTotalForAppResult += carbonFootPrintForResult;

                    if (calcRes.Warnings != null)
                    {
                        warningsCounter += calcRes.Warnings.Count;

                        if (calcRes.Warnings.Count > 1)
                        {
                            row["ResultWarningsPresent"] = calcRes.Warnings.Count;
                        }
                    }

                    
                    // CounterCurrent false is shown as Co-Current.
                    string flowMode = (calcRes.CounterCurrent) ? "Counter-Current" : "Co-Current";
                    row["Flow Mode"] = flowMode;
                    rows.Add(row);
                }

                // The parent's warning count is the sum over all components, single warnings
                // included.
                parent["ResultWarningsPresent"] = warningsCounter;

                // Compared by runtime type name: district energy parents show the last component's
                // weight text and no carbon footprint, other parents show the rounded footprint
                // total.
                if (Calculation.GetType().FullName != "SELDALIX.SSP.DistrictEnergyApplication")
                {
                    parent[@"CarbonFootprint"] = Math.Round(weightTotalForAppResult, 1);
                }
                else
                {
                    parent["Weight"] = weight;
                }

                // The parent goes in first and then its children, matching the ID order; the list
                // is cleared for the next result.
                dtResult.Rows.Add(parent);

                foreach (DataRow r in rows)
                {
                    dtResult.Rows.Add(r);
                }
                rows.Clear();
            }
        }

        /// <summary>
        /// Builds three hidden, fixed 16-pixel image columns named cRestricted, cWarning and
        /// cSwitch at positions 0, 1 and 2, each with a blank 12 by 12 bitmap as its default image.
        /// </summary>
        private void CreateImageColumn(TreeGridView treeGridViewResults)
        {
            DataGridViewImageColumn imgRestricted = new DataGridViewImageColumn();
            imgRestricted.Name = "cRestricted";
            imgRestricted.HeaderText = "";
            imgRestricted.Image = new Bitmap(12, 12);
            imgRestricted.ImageLayout = DataGridViewImageCellLayout.Normal;
            imgRestricted.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            imgRestricted.Width = 16;
            imgRestricted.Resizable = DataGridViewTriState.False;
            imgRestricted.SortMode = DataGridViewColumnSortMode.NotSortable;
            imgRestricted.Visible = false;
            treeGridViewResults.Columns.Insert(0, imgRestricted);

            DataGridViewImageColumn imgWarning = new DataGridViewImageColumn();
            imgWarning.Name = "cWarning";
            imgWarning.HeaderText = "";
            imgWarning.Image = new Bitmap(12, 12);
            imgWarning.ImageLayout = DataGridViewImageCellLayout.Normal;
            imgWarning.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            imgWarning.Width = 16;
            imgWarning.Resizable = DataGridViewTriState.False;
            imgWarning.SortMode = DataGridViewColumnSortMode.NotSortable;
            imgWarning.Visible = false;
            treeGridViewResults.Columns.Insert(1, imgWarning);

            DataGridViewImageColumn imgSwitched = new DataGridViewImageColumn();
            imgSwitched.Name = "cSwitch";
            imgSwitched.HeaderText = "";
            imgSwitched.Image = new Bitmap(12, 12);
            imgSwitched.ImageLayout = DataGridViewImageCellLayout.Normal;
            imgSwitched.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            imgSwitched.Width = 16;
            imgSwitched.Resizable = DataGridViewTriState.False;
            imgSwitched.SortMode = DataGridViewColumnSortMode.NotSortable;
            imgSwitched.Visible = false;
            treeGridViewResults.Columns.Insert(2, imgSwitched);
        }

        /// <summary>
        /// Returns the weight text for a result. When UserData is HeatExchangerData, the given
        /// Weight range text is used if its Key is set; otherwise the weight for the plate count,
        /// the total over both stages for two-stage results, is converted to the default mass unit.
        /// Other UserData gives an empty string.
        /// </summary>
        internal string GetBPHEWeight(CalculationResult cr, KeyValuePair<string, string> kvpDim)
        {
            string bphsWeight = string.Empty;
            List<KeyValuePair<string, string>> listDimRange = new List<KeyValuePair<string, string>>();
            // FetchDimensionRange also writes A and B tolerances into the heat exchanger data when
            // it finds ranges.
            FetchDimensionRange(cr, listDimRange);
            HeatExchangerData extraData = cr.UserData as HeatExchangerData;
            if (extraData != null)
            {
                double weight;
                if (ApplicationHelpMethods.IsTwoStage(cr))
                {
                    weight = extraData.Weight(m_ApplicationHelper.Get2STotalPlates(cr));
                }
                else
                {
                    weight = extraData.Weight(cr.OutputValues["Plates"].Value);
                }
                KeyValuePair<string, string> kvp = listDimRange.Find(kvpNew => kvpNew.Key == "Weight");

                // kvpDim.Key is null only when the caller's Find missed, so the computed weight is
                // the fallback.
                bphsWeight = (kvpDim.Key != null) ? kvpDim.Value.ToString() : SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetValueInDefaultUnit(MeasuringSystem.Mass, weight);
            }
            return bphsWeight;
        }

        /// <summary>
        /// Updates the unit in one header after a unit change: the grid column at the same index as
        /// the value's name in the saved column list has its text between parentheses replaced by
        /// the new unit name, so Capacity (kW) becomes Capacity (W).
        /// </summary>
        public void UpdateResultGVHeaderTextUnit(SSPValue ChangedValue)
        {
            try
            {
                string[] columnsByNameList = SettingsTools.GetCalculationColumnsFromSettings(this.m_Calculation);
                if (treeGridViewResults.Columns.Count > 0)
                {
                    for (int n = 0; n < columnsByNameList.Length; n++)
                    {
                        if (columnsByNameList[n] == ChangedValue.Name)
                        {
                            // String.Replace changes every occurrence of the old unit text in that
                            // header. A header without parentheses makes Substring throw, which
                            // the empty catch swallows, leaving the headers as they were.
                            treeGridViewResults.Columns[n].HeaderText = treeGridViewResults.Columns[n].HeaderText.Replace(treeGridViewResults.Columns[n].HeaderText.Substring(treeGridViewResults.Columns[n].HeaderText.IndexOf('(') + 1, treeGridViewResults.Columns[n].HeaderText.IndexOf(')') - treeGridViewResults.Columns[n].HeaderText.IndexOf('(') - 1), ChangedValue.Unit.Name);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes all columns and re-adds the configured ones, which SetStartColumnsOfResult does
        /// only while rows exist.
        /// </summary>
        public void ClearResultTable()
        {
            this.treeGridViewResults.Columns.Clear();
            SetStartColumnsOfResult();
        }
        public void UpdateWarningsAndProgressbar()
        {
        }

        /// <summary>
        /// Chooses between a fill column and a horizontal scroll bar. Example: visible columns of
        /// 300, 250 and 150 pixels need 700; a 638-pixel grid with a 17-pixel vertical bar leaves
        /// 621, so both scroll bars are shown and FillColumn is hidden.
        /// </summary>
        public void RecalculateResultWindow()
        {
            int totalWidth = 0;
            int availableWidth;
            foreach (DataGridViewColumn dgvc in treeGridViewResults.Columns)
            {
                // FillColumn and hidden columns do not count toward the needed width.
                if (dgvc.Name.Equals("FillColumn") || !dgvc.Visible)
                    continue;

                totalWidth += dgvc.Width;
            }

            // Nothing changes when the grid has no FillColumn, as after ClearResultTable.
            if (treeGridViewResults.Columns["FillColumn"] != null)
            {
                // The visible vertical bar's width is taken off because it covers part of the
                // client area.
                availableWidth = treeGridViewResults.Width - VerticalScrollBarVisible(treeGridViewResults);

                if (totalWidth > availableWidth)
                {
                    treeGridViewResults.ScrollBars = ScrollBars.Both;
                    treeGridViewResults.Columns["FillColumn"].Visible = false;
                }
                else
                {
                    treeGridViewResults.ScrollBars = ScrollBars.Vertical;
                    treeGridViewResults.Columns["FillColumn"].Visible = true;
                }
            }
        }
        /// <summary>
        /// Re-runs selection for the current row. For Two Stage Application it first looks for /2S
        /// in the heat exchanger alias and, when found, shows a message instead of selecting. The
        /// returned flag is true when the row was re-selected and false when that check stopped it.
        /// </summary>
        public bool ReloadSelectedRow()
        {
            bool FlagForTwoStageError = true;
            switch (m_Calculation.Name)
            {
                case "Two Stage Application":
                    // A parent row checks its first component only, since the loop breaks after
                    // one pass.
                    appResult = GetSelectedApplicationResult(treeGridViewResults, treeGridViewResults.CurrentCell.RowIndex);
                    if (appResult != null)
                    {
                        foreach (CalculationResult calRes in appResult.ComponentCalculationResults)
                        {
                            if (calRes.HeatExchanger.Alias.Contains("/2S"))
                            {
                                FlagForTwoStageError = false;
                            }
                            break;
                        }
                    }
                    else
                    {
                        // For a child row, index 0 checks crResult, the last selected child
                        // result; other indexes pass the check.
                        int index = ((TreeGridNode)treeGridViewResults.SelectedRows[0]).Index;
                        switch (index)
                        {
                            case 0:
                                if (crResult.HeatExchanger.Alias.Contains("/2S"))
                                {
                                    FlagForTwoStageError = false;
                                }
                                break;
                            case 1:
                                break;
                            default:
                                break;
                        }
                    }
                    // The flag starts true and turns false only on a /2S alias.
                    if (FlagForTwoStageError)
                    {
                        resultGridRowSelect(treeGridViewResults.CurrentCell.ColumnIndex, treeGridViewResults.CurrentCell.RowIndex);
                    }
                    else
                    {
                        MessageBox.Show("Two-Stage models cannot be used on radiator side.\nSet a non Two-Stage model and try again.", "Two-Stage", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    break;
                default:
                    resultGridRowSelect(treeGridViewResults.CurrentCell.ColumnIndex, treeGridViewResults.CurrentCell.RowIndex);
                    break;
            }
            return FlagForTwoStageError;

        }

        /// <summary>
        /// Gets the parent main form.
        /// </summary>
        /// <returns></returns>
        private MainForm GetParentForm()
        {
            // Walks up the Parent chain until a MainForm is found and returns null when there is
            // none.
            Control control = this.Parent;
            while (control != null && !(control is MainForm))
            {
                control = control.Parent;
            }
            return control as MainForm;
        }

        /// <summary>
        /// Central selection routine. It ignores negative indexes and calls made while
        /// m_UpdatingResult is set. A parent row refills Calculation_Basket.SystemData with one
        /// ProductData per component and raises OnSystemSelect; a child row refills
        /// Calculation_Basket.ProductData and its dimension list and raises OnProductSelect.
        /// </summary>
        private void resultGridRowSelect(int _col, int _row)
        {
            // The control's layout is suspended during the basket updates and resumed at the end,
            // whichever branch runs.
            this.SuspendLayout();

            if (_col >= 0 && _row >= 0 && !m_UpdatingResult)
            {
                // The cast gives null for a row that is not a TreeGridNode, and such a row is
                // skipped.
                TreeGridNode row = treeGridViewResults.Rows[_row] as TreeGridNode;

                if (row != null)
                {
                    // Named on every selection, not only on a click: the totals built below read it,
                    // and another tab's name left here drops the total weight.
                    Calculation_Basket.ProductData.DisplayName = this.m_Calculation.Name;
                    // Level 1 rows are parents whose Tag is an ApplicationResult.
                    if (row.Level == 1)
                    {
                        appResult = GetSelectedApplicationResult(treeGridViewResults, _row);


                        if (appResult != null)
                        {
                            // SystemData is cleared and rebuilt from scratch on each parent
                            // selection; CalculationType comes from the first component.
                            Calculation_Basket.SystemData.Clear();
                            Calculation_Basket.SystemData.SystemSelCalcResult = appResult;
                            // Every product shares the products data set of the database.
                            Calculation_Basket.SystemData.ProductSelectorDataSet = Database.GetDatabase().Products;
                            Calculation_Basket.SystemData.DisplayName = SELDALIX.SSP.Utilities.Utils.GetSystemBPHEName(m_ApplicationHelper, appResult, this.Calculation);
                            Calculation_Basket.SystemData.CalculationType = appResult.ComponentCalculationResults[0].CalculationType.Text;
                            Calculation_Basket.SystemData.DisplayAppName = this.m_Calculation.Name.ToString();
                            Calculation_Basket.SystemData.Products.Clear();

                            // Products are keyed by the component index as text: "0", "1" and so
                            // on.
                            int i = 0;
                            foreach (CalculationResult calRes in appResult.ComponentCalculationResults)
                            {
                                ProductData tempData = new ProductData();
                                // GetComponentData returns null on any exception; the empty
                                // ProductData is then kept so the remaining fields can still be
                                // set.
                                tempData = GetComponentData(calRes, row, i) ?? tempData;
                                tempData.ProdSelDataSet = Database.GetDatabase().Products;
                                tempData.ProdSelCalcResult = calRes;
                                // The input set per component depends on the runtime type:
                                // district energy uses StandardLoad for every component plus the
                                // system outputs, two-stage uses Radiator for component 0 and
                                // Two-Stage for the rest, and any other type uses RefToAir for
                                // component 0 and AirToAir for the rest.
                                switch (this.Calculation.GetType().FullName)
                                {
                                    case "SELDALIX.SSP.DistrictEnergyApplication":
                                        tempData.CalculationInputs = ((ApplicationBPHEComponent)((IApplicationInput)this.Calculation).ApplicationComponents["StandardLoad"]).Inputs;
                                        tempData.SystemOutputValues = appResult.OutputValues;
                                        break;
                                    case "SELDALIX.SSP.TwoStageApplication":
                                        tempData.CalculationInputs = (i == 0) ? ((ApplicationBPHEComponent)((IApplicationInput)this.Calculation).ApplicationComponents["Radiator"]).Inputs : ((ApplicationBPHEComponent)((IApplicationInput)this.Calculation).ApplicationComponents["Two-Stage"]).Inputs;
                                        break;
                                    default:
                                        tempData.CalculationInputs = (i == 0) ? ((ApplicationBPHEComponent)((IApplicationInput)this.Calculation).ApplicationComponents["RefToAir"]).Inputs : ((ApplicationBPHEComponent)((IApplicationInput)this.Calculation).ApplicationComponents["AirToAir"]).Inputs;
                                        break;
                                }
                                Calculation_Basket.SystemData.Products.Add(i.ToString(), tempData);
                                i++;
                            }
                            
                            // The row menu is attached only when the first component's method is
                            // not Evaporator. In this parent branch row.Level is 1, so the
                            // district energy test attaches no menu here; its child rows get one
                            // in the other branch.
                            if (!appResult.ComponentCalculationResults[0].CalculationMethod.Equals("Evaporator"))
                            {
                                if (this.Calculation.GetType().FullName.Equals("SELDALIX.SSP.DistrictEnergyApplication"))
                                {
                                    if (treeGridViewResults.HasChildren && treeGridViewResults.Rows.Count > 1 && row.Level != 1)
                                    {
                                        row.ContextMenuStrip = this.cmsResultRows;
                                    }
                                }
                                else
                                {
                                    // Other types attach the menu to the parent row itself.
                                    treeGridViewResults.Rows[_row].ContextMenuStrip = this.cmsResultRows;
                                }
                            }
                            // MainForm.m_MainForm is reached through the type name, so it is the
                            // one shared main window whose buttons are updated after the event.
                            OnSystemSelect(this, new EventArgs(), appResult);
                            MainForm.m_MainForm.thisCalc_ActivateButtons(null, new EventArgs(), false);
                        }
                    }
                    else
                    {
                        // Child row: the product data is cleared before it is filled from the
                        // row's CalculationResult.
                        Calculation_Basket.ProductData.Clear();
                        crResult = GetSelectedCalculationResult(treeGridViewResults, _row);
                        // For district energy the child row gets the row menu, and the basket
                        // product takes the StandardLoad inputs and the output values of
                        // appResult, the last selected parent result.
                        if (this.Calculation.Name.Equals("District Energy Application"))
                        {
                            ProductData productData = new ProductData();
                            productData = GetComponentData(crResult, row, _row - 1) ?? productData;
                            productData.ProdSelDataSet = Database.GetDatabase().Products;
                            productData.ProdSelCalcResult = crResult;
                            row.ContextMenuStrip = this.cmsResultRows;
                            Calculation_Basket.ProductData.CalculationInputs = ((ApplicationBPHEComponent)((IApplicationInput)this.Calculation).ApplicationComponents["StandardLoad"]).Inputs;
                            Calculation_Basket.ProductData.SystemOutputValues = appResult.OutputValues;
                        }


                        if (crResult != null)
                        {   
                            // The row's ID finds its dtResult row by primary key; CarbonFootprint
                            // is set for every child row, so the cast to double holds for them.
                            int rowId = Convert.ToInt32(treeGridViewResults["ID", _row].Value);
                            Calculation_Basket.ProductData.HEDisplayName = treeGridViewResults["BPHE", _row].Value.ToString();
                            Calculation_Basket.ProductData.GWP100Value = (double)dtResult.Rows.Find(rowId)["CarbonFootprint"];
                            // The basket keeps the heat exchanger's plate limit with the product.
                            Calculation_Basket.ProductData.MaxAllowedNoOfPlates = crResult.HeatExchanger.MaxPlates;
                            Calculation_Basket.ProductData.ProdSelCalcResult = crResult;
                            Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Clear();
                            // Fills the product's dimension list, which was cleared on the line
                            // before.
                            CreateMaxMinDimensionList(crResult, m_ApplicationHelper);
                           
                            EventArgs eArgs = new EventArgs();
                            // Raised only when the Tag held a CalculationResult.
                            OnProductSelect(this, eArgs, crResult);
                        }
                    }
                }
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Builds the basket ProductData for one component: display name from the selected row's
        /// BPHE cell, XPC, carbon footprint, plate counts, flow direction and a copy of the
        /// dimension list. Any exception returns null.
        /// </summary>
        private ProductData GetComponentData(CalculationResult calRes, TreeGridNode selectedRow, int componentIndex)
        {
            try
            {
                ExcelXmlMethods classExcel = new ExcelXmlMethods();

                ProductData tempData = new ProductData();
                tempData.HEDisplayName = selectedRow.Cells["BPHE"].Value.ToString();
                tempData.ExXPC = ((HeatExchangerData)calRes.UserData).Xpc;
                // Two-stage aliases with Plates_PreStage get both stage plate counts and the
                // two-stage footprint; without it they are treated like a single unit.
                if (calRes.HeatExchanger.Alias.Contains("/2S"))
                {
                    if (calRes.OutputValues.Contains("Plates_PreStage"))
                    {
                        tempData.GWP100Value = Math.Round(SELDALIX.SSP.Utilities.Utils.GetCarbonFootPrintFor2S(calRes, m_ApplicationHelper), 1);
                        tempData.ExNoOfPlates[0] = Convert.ToInt32(calRes.OutputValues["Plates_PreStage"].FormattedValue);
                        tempData.ExNoOfPlates[1] = Convert.ToInt32(calRes.OutputValues["Plates_AfterStage"].FormattedValue);
                    }
                    else
                    {
                        tempData.GWP100Value = Math.Round(SELDALIX.SSP.Utilities.Utils.GetCarbonFootPrint(calRes), 1);
                        tempData.ExNoOfPlates[0] = Convert.ToInt32(calRes.OutputValues["Plates"].FormattedValue);
                    }
                }
                else
                {
                    tempData.GWP100Value = Math.Round(SELDALIX.SSP.Utilities.Utils.GetCarbonFootPrint(calRes), 1);
                    tempData.ExNoOfPlates[0] = Convert.ToInt32(calRes.OutputValues["Plates"].FormattedValue);
                }

                // CoCurrent is the inverse of CounterCurrent.
                if (!calRes.CounterCurrent)
                    tempData.CoCurrent = true;
                else
                    tempData.CoCurrent = false;

                // CreateMaxMinDimensionList returns the shared basket list, refilled for each
                // component, so the copy keeps each component's own entries; a null return makes
                // the copy throw and this method return null.
                List<KeyValuePair<string, List<string[]>>> lkvpDims = new List<KeyValuePair<string, List<string[]>>>(CreateMaxMinDimensionList(calRes, m_ApplicationHelper));
                classExcel.DimensionalDataForResult = lkvpDims;
                tempData.DimensionalDataForSelectedResult = lkvpDims;
                return tempData;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the row's Tag when it is a CalculationResult, otherwise null.
        /// </summary>
        private CalculationResult GetSelectedCalculationResult(TreeGridView tgv, int row)
        {
            CalculationResult tempResult = null;
            if (tgv.Rows[row].Tag != null && tgv.Rows[row].Tag is CalculationResult)
            {
                tempResult = tgv.Rows[row].Tag as CalculationResult;
            }
            return tempResult;
        }
        /// <summary>
        /// Returns the row's Tag when it is an ApplicationResult, otherwise null.
        /// </summary>
        private ApplicationResult GetSelectedApplicationResult(TreeGridView tgv, int row)
        {
            ApplicationResult tempResult = null;
            if (tgv.Rows[row].Tag != null && tgv.Rows[row].Tag is ApplicationResult)
            {
                tempResult = tgv.Rows[row].Tag as ApplicationResult;
            }
            return tempResult;
        }
        /// <summary>
        /// Returns the row's Tag of either kind, or null.
        /// </summary>
        private object GetSelectedResult(TreeGridView tgv, int row)
        {
            object tempResult = null;
            if (tgv.Rows[row].Tag != null)
            {
                tempResult = tgv.Rows[row].Tag;
            }
            return tempResult;
        }

        /// <summary>
        /// Copies PF into PFRating for every row and sets the progress bar scale. Empty PF values
        /// become 0 in both columns; others are converted to Int16 and raise
        /// DataGridViewProgressCell.MaxValue. Example: PF values 12, 40 and empty give MaxValue 40
        /// and 0 in the empty row.
        /// </summary>
        private void SetupPFRatingValues()
        {
            if (this.treeGridViewResults.Columns.Contains("PFRating") && this.treeGridViewResults.Columns["PFRating"] != null)
            {
                short smallest = Int16.MaxValue;

                // MaxValue is static on the cell type, so it is shared by all progress cells and
                // is never below 1 after this reset.
                DataGridViewProgressCell.MaxValue = 1;

                for (int i = 0; i < this.treeGridViewResults.Rows.Count; i++)
                {
                    this.treeGridViewResults["PFRating", i].Value = this.treeGridViewResults["PF", i].Value;

                    if (this.treeGridViewResults["PFRating", i].Value.ToString().Equals(""))
                    {
                        this.treeGridViewResults["PFRating", i].Value = 0;
                        this.treeGridViewResults["PF", i].Value = 0;
                    }
                    else
                    {
                        // For a numeric value Convert.ToInt16 rounds to the nearest whole number,
                        // halves to even, and throws above 32767.
                        short curVal = Convert.ToInt16(this.treeGridViewResults["PFRating", i].Value);
                        if (curVal > DataGridViewProgressCell.MaxValue)
                            DataGridViewProgressCell.MaxValue = curVal;

                        if (curVal < smallest)
                        {
                            if (curVal == 0)
                            {
                                smallest = 1;
                            }
                            else
                            {
                                smallest = curVal;
                            }
                        }
                    }
                }

                // Each node's OrderValue becomes the PFRating cell parsed as an integer when the
                // cell holds a parsable string, otherwise 0.
                for (int i = 0; i < this.treeGridViewResults.Rows.Count; i++)
                {
                    int orderValue = 0;
                    if (!Int32.TryParse(this.treeGridViewResults["PFRating", i].Value as String, out orderValue))
                        this.treeGridViewResults.GetNodeForRow(i).OrderValue = 0;

                    this.treeGridViewResults.GetNodeForRow(i).OrderValue = orderValue;
                }

                this.treeGridViewResults.Invalidate();
            }
        }

        /// <summary>
        /// Sets the cInformation icon and tooltip per row and shows that column only when some row
        /// needs it. Parent rows, whose ID equals ParentID, are flagged when any child has
        /// warnings, a restricted heat exchanger or a switched port. Child rows are checked for the
        /// same conditions. Exceptions are logged, not thrown.
        /// </summary>
        private void Add_Restricted_Warnings_Switch_InfoToRowsIfExists()
        {
            try
            {
                if (treeGridViewResults != null && treeGridViewResults.ColumnCount > 0)
                {
                    if (treeGridViewResults.Columns["cInformation"] != null)
                    {
                        // Hidden first; any flagged row below makes it visible again.
                        treeGridViewResults.Columns["cInformation"].Visible = false;
                    }

                    bool restr = false;
                    bool warning = false;

                    if (treeGridViewResults.Rows.Count > 0)
                    {
                        foreach (DataGridViewRow dgvRow in treeGridViewResults.Rows)
                        {
                            warning = false;
                            // Rows without a ResultNumber are skipped.
                            if (dgvRow.Cells["ResultNumber"].Value != null)
                            {

                                if (System.Convert.ToInt16(dgvRow.Cells["ID"].Value) == System.Convert.ToInt16(dgvRow.Cells["ParentID"].Value))
                                {
                                    TreeGridNode rootNode = dgvRow as TreeGridNode;
                                    // Only the parent's direct child nodes are checked.
                                    if (CheckChildWarningsRec(rootNode.Nodes, 0))
                                    {
                                        treeGridViewResults.Columns["cInformation"].Visible = true;

                                        // The parent icon shows only when the first child has
                                        // warnings: the warning image if any has type Warning,
                                        // else the info image. Flagging by restriction or a
                                        // switched port alone sets only the tooltip.
                                        if (((CalculationResult)rootNode.Nodes[0].Tag).Warnings.Count != 0)
                                        {
                                            foreach (global::SSP.CBEEngine.GENERAL.Warning warningElement in ((CalculationResult)rootNode.Nodes[0].Tag).Warnings)
                                            {
                                                if (warningElement.WarningType == CoreWarningType.Warning)
                                                    warning = true;
                                            }

                                            if (warning)
                                            {
                                                dgvRow.Cells["cInformation"].Value = Properties.Resources.mini_warning;
                                            }
                                            else
                                            {
                                                dgvRow.Cells["cInformation"].Value = Properties.Resources.mini_info;
                                            }
                                        }

                                        dgvRow.Cells["cInformation"].ToolTipText = FormTranslator.Translate("SELDALIX.SSP.ApplicationCalculation_Result.ParentRow.ToolTip", Properties.Settings.Default.WorkingLanguage, "The result contains information and warnings, select child row for detailed information.");
                                    }
                                }


                                // Child rows: the Restricted cell counts only when its type is
                                // Boolean and its value is true.
                                if (System.Convert.ToInt16(dgvRow.Cells["ID"].Value) != System.Convert.ToInt16(dgvRow.Cells["ParentID"].Value))
                                {
                                    CalculationResult calcResult = dgvRow.Tag as CalculationResult;

                                    if (dgvRow.Cells["Restricted"] != null && dgvRow.Cells["Restricted"].ValueType == System.Type.GetType("System.Boolean") && Convert.ToBoolean(dgvRow.Cells["Restricted"].Value))
                                    {
                                        restr = true;
                                    }

                                    if (calcResult.Warnings.Count != 0)
                                    {
                                        restr = true;
                                    }

                                    // Port switching is checked only for heat exchangers that are
                                    // not two-stage.
                                    if (!SELDALIX.SSP.Utilities.Utils.IsTwoStage(calcResult.HeatExchanger))
                                    {
                                        if (SELDALIX.SSP.Utilities.Utils.IsPortswitched(calcResult))
                                        {
                                            restr = true;
                                        }
                                    }

                                    if (restr)
                                    {
                                        treeGridViewResults.Columns["cInformation"].Visible = true;

                                        // As for parents, the image is set only when the child has
                                        // warnings.
                                        if (calcResult.Warnings.Count != 0)
                                        {
                                            foreach (global::SSP.CBEEngine.GENERAL.Warning warningElement in calcResult.Warnings)
                                            {
                                                if (warningElement.WarningType == CoreWarningType.Warning)
                                                    warning = true;
                                            }

                                            if (warning)
                                            {
                                                dgvRow.Cells["cInformation"].Value = Properties.Resources.mini_warning;
                                            }
                                            else
                                            {
                                                dgvRow.Cells["cInformation"].Value = Properties.Resources.mini_info;
                                            }
                                        }
                                        dgvRow.Cells["cInformation"].ToolTipText = FormTranslator.Translate("SELDALIX.SSP.ApplicationCalculation_Result.ChildRow.ToolTip", Properties.Settings.Default.WorkingLanguage, "Select row for detailed information below.");
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (InvalidCastException ex)
            {
                ErrHandler.LogError(ex);
            }
            catch (Exception ex)
            {
                ErrHandler.LogError(ex);
            }
        }

        /// <summary>
        /// Checks nodes from index onwards and returns true at the first level-2 node with
        /// warnings, a restricted heat exchanger or, when not two-stage, a switched port. Example:
        /// a node without and then one with warnings give false for index 0 and true from the call
        /// for index 1. Recursion depth grows with the number of children.
        /// </summary>
        private bool CheckChildWarningsRec(TreeGridNodeCollection nodes, int index)
        {
            bool warning = false;
            if (index < nodes.Count)
            {
                TreeGridNode node = nodes[index];
                // Nodes at other levels never set the flag.
                if (node.Level == 2)
                {
                    CalculationResult cr = node.Tag as CalculationResult;

                    if (cr.Warnings.Count > 0)
                    {
                        warning = true;
                    }
                    else if (cr.RestrictedHeatExchanger)
                    {
                        warning = true;
                    }
                    else if (!SELDALIX.SSP.Utilities.Utils.IsTwoStage(cr.HeatExchanger))
                    {
                        if (SELDALIX.SSP.Utilities.Utils.IsPortswitched(cr))
                        {
                            warning = true;
                        }
                    }
                }

                if (!warning)
                {
                    warning = CheckChildWarningsRec(nodes, ++index);
                }
            }
            return warning;
        }

        /// <summary>
        /// Adds a plain column named after each saved column name, but only when the grid already
        /// has rows.
        /// </summary>
        private void SetStartColumnsOfResult()
        {
            string[] columnsByName = SettingsTools.GetCalculationColumnsFromSettings(this.m_Calculation);
            if (treeGridViewResults.Rows.Count != 0)
            {
                foreach (string s in columnsByName)
                {
                    DataGridViewColumn dgvTextColumn = new DataGridViewColumn();
                    dgvTextColumn.HeaderText = s;
                    dgvTextColumn.Name = s;
                    treeGridViewResults.Columns.Add(dgvTextColumn);
                }
                treeGridViewResults.Invalidate();
            }
        }

        /// <summary>
        /// Marks the selected row, or every row, as exported; CellPainting then shades those rows
        /// silver. With AllResults false a selected row is required.
        /// </summary>
        public void SetExportMarking(bool AllResults)
        {
            if (!AllResults)
            {
                treeGridViewResults["ExportStatusColumn", treeGridViewResults.SelectedRows[0].Index].Value = true;
            }
            else
            {
                for (int i = 0; i < treeGridViewResults.Rows.Count; i++)
                {
                    treeGridViewResults["ExportStatusColumn", i].Value = true;
                }
            }
            // Refresh repaints at once so the shading shows.
            treeGridViewResults.Refresh();
        }

        /// <summary>
        /// Walks up the Parent chain to the enclosing CalculationBase, or returns null.
        /// </summary>
        private CalculationBase GetParentCalculationFlow()
        {
            Control control = this.Parent;
            while (control != null && !(control is CalculationBase))
            {
                control = control.Parent;
            }
            return control as CalculationBase;
        }


        /// <summary>
        /// Returns the width of the first visible VScrollBar among the control's child controls, or
        /// 0 when none is visible.
        /// </summary>
        private int VerticalScrollBarVisible(Control aControl)
        {
            foreach (Control ctr in aControl.Controls)
            {
                if (ctr.GetType().Equals(typeof(VScrollBar)) && ctr.Visible)
                {
                    return ctr.Width;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the ApplicationResult of the current row's parent node, or null when that
        /// parent's Tag is anything else.
        /// </summary>
        public ApplicationResult GetSelectedRowsParent()
        {
            ApplicationResult appResult = null;
            TreeGridNode row = treeGridViewResults.Rows[SelectedRowData.Key] as TreeGridNode;

            if (row.Parent.Tag is ApplicationResult)
            {
                appResult = row.Parent.Tag as ApplicationResult;
            }

            return appResult;
        }

        /// <summary>
        /// Copies each row's value in the named column into its node's OrderValue.
        /// </summary>
        private void AssigneValueFromCellToNodeOrderValue(string columnName)
        {
            foreach (DataGridViewRow dataGridRow in treeGridViewResults.Rows)
            {
                TreeGridNode treeGridRow = treeGridViewResults.GetNodeForRow(dataGridRow);

                if (treeGridRow != null)
                {
                    treeGridRow.OrderValue = dataGridRow.Cells[columnName].Value;
                }

            }
        }

        /// <summary>
        /// OrderValue is filled from the column before the tree grid is asked to sort by that
        /// column's index.
        /// </summary>
        private void SortColumn(string columnName)
        {
            AssigneValueFromCellToNodeOrderValue(columnName);
            treeGridViewResults.SortColumn(treeGridViewResults.Columns.IndexOf(treeGridViewResults.Columns[columnName]));
        }

        //Events:

        private void SettingsTools_OnUnitChange(object sender, EventArgs e)
        {
            // Any unit change rebuilds the whole grid, including the basket data set by the row 0
            // selection.
            CreateResult();
        }

        private void ApplicationCalculation_Result_Resize(object sender, EventArgs e)
        {
            // The control is repainted on every resize.
            this.Refresh();
        }

        /// <summary>
        /// When an article is chosen for the selected product, looks up its BaseArtNo in
        /// BaseArticleNumbers_c, splits the XPC of the first match on '*' and writes it into both
        /// the heat exchanger data and the basket product, then refreshes the enclosing
        /// calculation's dimension values and tab. Nothing happens without a selected product or a
        /// match.
        /// </summary>
        private void Calculation_Articles_OnArtNoSelected(object sender, EventArgs e, DataGridViewRow SelectedRow, bool AddToBasket)
        {
            if (Calculation_Basket.ProductData.ProdSelCalcResult != null)
            {
                DataTable dtBaseArtNoC = Database.GetDatabase().Products.Tables["BaseArticleNumbers_c"];
                DataRow[] matchedBaseNoRows = dtBaseArtNoC.Select("BaseArtNo='" + SelectedRow.Cells["BaseArtNo"].Value + "'");

                string strBaseArtNoC = string.Empty;

                if (matchedBaseNoRows.Length > 0)
                {
                    strBaseArtNoC = matchedBaseNoRows[0]["XPC"].ToString();
                    ((HeatExchangerData)Calculation_Basket.ProductData.ProdSelCalcResult.UserData).FillData(strBaseArtNoC.Split('*'));
                    Calculation_Basket.ProductData.UpdateXPC(strBaseArtNoC.Split('*'));
                    // The dimension values and the tab are refreshed only inside a
                    // CalculationBase.
                    if (GetParentCalculationFlow() != null)
                    {
                        GetParentCalculationFlow().CreateSSPDimValuesForPS();
                        GetParentCalculationFlow().FillTabWithData();
                    }
                }
            }
        }

        private void AllSettings_OnWorkingLanguageChange(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A new export path clears every export mark, so no row stays shaded.
        /// </summary>
        private void AllSettings_OnExcelPathChange(object sender, EventArgs e)
        {
            for (int i = 0; i < treeGridViewResults.Rows.Count; i++)
            {
                treeGridViewResults["ExportStatusColumn", i].Value = false;
            }
        }

        /// <summary>
        /// Sets every printout of the parent CalculationBase to the default printout language;
        /// nothing happens when the parent is another control.
        /// </summary>
        private void AllSettings_OnDefaultLanguageChange(object sender, EventArgs e)
        {
            if (this.Parent is CalculationBase)
            {
                for (int i = 0; i < ((CalculationBase)this.Parent).PrintOuts.Count; i++)
                {
                    ((CalculationBase)this.Parent).PrintOuts[i].Language = Settings.Default.DefaultPrintoutLanguage;
                }
            }
        }

        /// <summary>
        /// Opens the column dialog and, after OK with rows present, rebuilds the grid and reselects
        /// the row with the same ID. The same results get the same IDs because AddRowsToDataTable
        /// numbers rows in a fixed order.
        /// </summary>
        private void columnsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainForm mf = new MainForm();
            mf = GetParentForm();
            ColumnsSelection cs = new ColumnsSelection(m_License, "UserColumns", mf.PermittedCalculation);
            if (this.m_Calculation != null)
                cs.SelectedCalculationType = m_Calculation.Name;
            DialogResult result = cs.ShowDialog();
            if (result == DialogResult.OK && treeGridViewResults.Rows.Count != 0)
            {
                int rowIndexBeforeSelect = 0;
                // Without a selected row, row 0's ID is used.
                if (treeGridViewResults.SelectedRows.Count != 0)
                {
                    rowIndexBeforeSelect = Convert.ToInt32(treeGridViewResults.SelectedRows[0].Cells["ID"].Value);
                }
                else
                {
                    rowIndexBeforeSelect = Convert.ToInt32(treeGridViewResults.Rows[0].Cells["ID"].Value);
                }
                // The rebuild selects row 0 itself; the selection is cleared right after so only
                // the remembered row stays selected.
                CreateResult();
                treeGridViewResults.ClearSelection();

                for (int i = 0; i < treeGridViewResults.Rows.Count; i++)
                {
                    if (Convert.ToInt32(treeGridViewResults["ID", i].Value) == rowIndexBeforeSelect)
                    {
                        treeGridViewResults.Rows[i].Selected = true;
                        // Scrolls the remembered row to the top of the view.
                        treeGridViewResults.FirstDisplayedScrollingRowIndex = i;

                        object selectedResult = GetSelectedResult(treeGridViewResults, i);

                        // The Tag decides which stored result is updated; OnProductSelect is
                        // raised when crResult is set.
                        if (selectedResult is CalculationResult) crResult = selectedResult as CalculationResult;
                        else appResult = selectedResult as ApplicationResult;

                        if (crResult != null)
                        {
                            EventArgs eArgs = new EventArgs();
                            OnProductSelect(this, eArgs, crResult);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the saved columns for this calculation with the defaults: the district energy
        /// type gets CalcResultDE_StartHeaderText, every other type CalcResult_StartHeaderText,
        /// stored under the name with spaces removed, so Two Stage Application becomes
        /// TwoStageApplication.
        /// </summary>
        private void restoreColumnsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SettingsTools.RemoveCalculationTypeIfExist(this.m_Calculation);
            if (this.m_Calculation.GetType().FullName.Equals("SELDALIX.SSP.DistrictEnergyApplication"))
            {
                ((List<KeyValuePair<String, String[]>>)Settings.Default.CalculationUserColumns).Add(new KeyValuePair<String, String[]>(m_Calculation.Name.Replace(" ", string.Empty), (String[])Settings.Default.CalcResultDE_StartHeaderText));
            }
            else
            {
                ((List<KeyValuePair<String, String[]>>)Settings.Default.CalculationUserColumns).Add(new KeyValuePair<String, String[]>(m_Calculation.Name.Replace(" ", string.Empty), (String[])Settings.Default.CalcResult_StartHeaderText));
            }

            // Settings are saved before the rebuild, which reads the restored columns back.
            Settings.Default.Save();
            CreateResult();
        }

        /// <summary>
        /// Does nothing without an OnAddSystemToBasket handler. Non-evaporator results outside
        /// district energy add the whole system with appResult; otherwise the product crResult is
        /// added after clearing the base article number and setting the inputs, plus the system
        /// outputs for district energy. Exceptions are caught and dropped.
        /// </summary>
        private void tsmiAddToBasket_Click(object sender, EventArgs e)
        {
            try
            {
                if (OnAddSystemToBasket != null)
                {
                    // The method name is compared in upper case, so any casing of Evaporator
                    // matches.
                    if (!appResult.ComponentCalculationResults[0].CalculationMethod.ToUpperInvariant().Equals("EVAPORATOR")
                        && !this.m_Calculation.Name.Equals("District Energy Application"))
                    {
                        OnAddSystemToBasket(sender, e, appResult);
                    }
                    else if (OnAddToBasket != null)
                    {
                        Calculation_Basket.ProductData.ExBasicArtNo = string.Empty;
                        Calculation_Basket.ProductData.CalculationInputs = ((IApplicationInput)m_Calculation).InputValues;

                        if (this.m_Calculation.Name.Equals("District Energy Application"))
                        {
                            Calculation_Basket.ProductData.SystemOutputValues = appResult.OutputValues;
                        }

                        OnAddToBasket(sender, e, crResult);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Passes crResult, the last selected child result, when a handler is attached.
        /// </summary>
        private void tsmiQuote_Click(object sender, EventArgs e)
        {
            if (OnQuoteCreate != null)
            {
                OnQuoteCreate(sender, e, crResult);
            }
        }

        /// <summary>
        /// Arrow keys run the selection routine for the neighbouring row, staying within the first
        /// and last rows; a selected row is required.
        /// </summary>
        private void treeGridViewResults_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up && treeGridViewResults.SelectedRows[0].Index != 0)
            {
                resultGridRowSelect(0, treeGridViewResults.SelectedRows[0].Index - 1);
            }

            if (e.KeyCode == Keys.Down && treeGridViewResults.SelectedRows[0].Index < treeGridViewResults.Rows.Count - 1)
            {
                resultGridRowSelect(0, treeGridViewResults.SelectedRows[0].Index + 1);
            }
        }

        /// <summary>
        /// Every layout reapplies the icons and, when PFRating is shown, its values, then repaints.
        /// </summary>
        private void treeGridViewResults_Layout(object sender, LayoutEventArgs e)
        {
            Add_Restricted_Warnings_Switch_InfoToRowsIfExists();

            if (this.AddPriceToColumns)
                SetupPFRatingValues();
            this.Refresh();

        }

        /// <summary>
        /// Keeps the fill column and scroll bars matched to the new width.
        /// </summary>
        private void treeGridViewResults_Resize(object sender, EventArgs e)
        {
            RecalculateResultWindow();
        }

        private void treeGridViewResults_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only a left click chooses a row: a right click opens the chosen row's menu, whose
            // "Add to basket" reads the product data of that row.
            if (e.RowIndex > -1 && e.Button == MouseButtons.Left)
            {
                // The product data is cleared and named before the selection routine fills it
                // again.
                Calculation_Basket.ProductData.Clear();
                Calculation_Basket.ProductData.DisplayName = this.m_Calculation.Name;

                if (treeGridViewResults.Rows.Count != 0 && e.Button == MouseButtons.Left)
                {
                    resultGridRowSelect(e.ColumnIndex, e.RowIndex);
                }
            }
        }

        /// <summary>
        /// A double click on a row opens the product selector of the enclosing calculation; the
        /// parent flow must be an ApplicationCalculation.
        /// </summary>
        private void treeGridViewResults_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex != -1)
            {
                ((ApplicationCalculation)this.GetParentCalculationFlow()).OnStartProductSelector(this, new EventArgs());
            }
        }

        /// <summary>
        /// Hand cursor over cells unless the application shows the wait cursor.
        /// </summary>
        private void treeGridViewResults_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (!System.Windows.Forms.Application.UseWaitCursor)
            {
                this.Cursor = Cursors.Hand;
            }
        }

        /// <summary>
        /// After a sort, PFRating is recopied from PF row by row, the icons are redone, and the row
        /// whose BPHE equals SelectedRowForSorting is reselected and scrolled into view.
        /// </summary>
        private void treeGridViewResults_Sorted(object sender, EventArgs e)
        {
            if (treeGridViewResults.Columns["PF"] != null && treeGridViewResults.Columns["PFRating"] != null)
            {
                for (int i = 0; i < treeGridViewResults.Rows.Count; i++)
                {
                    treeGridViewResults["PFRating", i].Value = treeGridViewResults["PF", i].Value;
                }
            }

            Add_Restricted_Warnings_Switch_InfoToRowsIfExists();
            treeGridViewResults.ClearSelection();

            for (int i = 0; i < treeGridViewResults.Rows.Count; i++)
            {
                if (treeGridViewResults["BPHE", i].Value.Equals(SelectedRowForSorting))
                {
                    treeGridViewResults.Rows[i].Selected = true;
                    treeGridViewResults.FirstDisplayedScrollingRowIndex = i;
                    break;
                }
            }
        }

        private void treeGridViewResults_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Rows marked in ExportStatusColumn are painted silver and unmarked ones in the window
            // colour; an unset cell holds DBNull, whose text is empty, so it keeps the default
            // style.
            if (e.RowIndex > -1 && (!String.IsNullOrEmpty(this.treeGridViewResults["ExportStatusColumn", e.RowIndex].Value.ToString())))
            {
                if (System.Convert.ToBoolean(this.treeGridViewResults["ExportStatusColumn", e.RowIndex].Value))
                    e.CellStyle.BackColor = Color.Silver;
                else
                    e.CellStyle.BackColor = Color.FromName("Window");
            }
        }

        /// <summary>
        /// Stores the BPHE text of the selected row, or of row 0 when none is selected, for
        /// reselection after a sort.
        /// </summary>
        private void treeGridViewResults_MouseClick(object sender, MouseEventArgs e)
        {
            if (treeGridViewResults.Rows.Count != 0)
            {
                if (treeGridViewResults.SelectedRows.Count != 0)
                {
                    if (treeGridViewResults.SelectedRows[0].Index > -1)
                    {
                        SelectedRowForSorting = treeGridViewResults.SelectedRows[0].Cells["BPHE"].Value.ToString();
                    }
                }
                else
                {
                    SelectedRowForSorting = treeGridViewResults.Rows[0].Cells["BPHE"].Value.ToString();
                }
            }
        }

        /// <summary>
        /// Right clicks attach the column menu to the header. Left clicks copy the column's values
        /// into the node OrderValue, except for the district energy application.
        /// </summary>
        private void treeGridViewResults_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && m_Calculation != null)
            {
                treeGridViewResults.Columns[e.ColumnIndex].HeaderCell.ContextMenuStrip = this.columnsMenuStrip;
            }

            if (e.Button == MouseButtons.Left && treeGridViewResults.Rows.Count != 0)
            {
                // The grid's parent is this control, so the cast reads this control's Calculation.
                switch (((ApplicationCalculation_Result)treeGridViewResults.Parent).Calculation.Name)
                {
                    case "District Energy Application":
                        break;
                    default:
                        AssigneValueFromCellToNodeOrderValue(treeGridViewResults.Columns[e.ColumnIndex].Name);
                        break;
                }
            }
        }

        /// <summary>
        /// Expanding changes the visible rows, so the PFRating values and the scale are recomputed.
        /// </summary>
        private void treeGridViewResults_NodeExpanded(object sender, ExpandedEventArgs e)
        {
            SetupPFRatingValues();
        }

        /// <summary>
        /// Collapsing changes the visible rows as well and recomputes the same values.
        /// </summary>
        private void treeGridViewResults_NodeCollapsing(object sender, CollapsingEventArgs e)
        {
            SetupPFRatingValues();
        }

       /// <summary>
       /// To create min and max value of dimension for the selected result in product selector
       /// </summary>
       /// <param name="CalcResult"></param>
       /// <param name="appHelper"></param>
       /// <returns></returns>
        public List<KeyValuePair<string, List<string[]>>> CreateMaxMinDimensionList(CalculationResult CalcResult, ApplicationHelpMethods appHelper)
        {
            try
            {
                #region Get CBE database,product selector & XPC
                string[] minMaxDim;
                string strBPHEHeight = string.Empty;
                string[] oneDim = new string[3];
                string[] twoDim = new string[3];
                string[] xpc;

                // The helper is replaced by the argument before the calculated ranges use it.
                m_ApplicationHelper = appHelper;
                // XPC parts come from splitting Xpc on '*' or, without Xpc, from the seven
                // separate fields in the same order; parts 1, 2, 4 and 5 are used below.
                if (((HeatExchangerData)CalcResult.UserData).Xpc != null)
                {
                    xpc = ((HeatExchangerData)CalcResult.UserData).Xpc.Split('*');
                }
                else
                {
                    xpc = new string[7];
                    xpc[0] = ((HeatExchangerData)CalcResult.UserData).XpcClass != null ? ((HeatExchangerData)CalcResult.UserData).XpcClass : string.Empty;
                    xpc[1] = ((HeatExchangerData)CalcResult.UserData).XpcType != null ? ((HeatExchangerData)CalcResult.UserData).XpcType : string.Empty;
                    xpc[2] = ((HeatExchangerData)CalcResult.UserData).XpcSize != null ? ((HeatExchangerData)CalcResult.UserData).XpcSize : string.Empty;
                    xpc[3] = ((HeatExchangerData)CalcResult.UserData).XpcMaterial != null ? ((HeatExchangerData)CalcResult.UserData).XpcMaterial : string.Empty;
                    xpc[4] = ((HeatExchangerData)CalcResult.UserData).XpcSubtype != null ? ((HeatExchangerData)CalcResult.UserData).XpcSubtype : string.Empty;
                    xpc[5] = ((HeatExchangerData)CalcResult.UserData).XpcExecution != null ? ((HeatExchangerData)CalcResult.UserData).XpcExecution : string.Empty;
                    xpc[6] = ((HeatExchangerData)CalcResult.UserData).XpcPressure != null ? ((HeatExchangerData)CalcResult.UserData).XpcPressure : string.Empty;
                }
                #endregion

                #region filter to sort  selected records from CBEDatabase
                // Builds a filter from the non-empty parts joined with And. Example: size S1 and
                // type T1 give Size='S1' And Type='T1'. With all four parts empty the filter is
                // empty and Select returns every row.
                string selectString = "";
                if (!string.IsNullOrEmpty(xpc[2]))
                {
                    if (selectString == "")
                    {
                        selectString = "Size='" + xpc[2] + "' ";
                    }
                    else
                    {
                        selectString += "And Size='" + xpc[2] + "' ";
                    }
                }
                if (!string.IsNullOrEmpty(xpc[1]))
                {
                    if (selectString == "")
                    {
                        selectString = "Type='" + xpc[1] + "' ";
                    }
                    else
                    {
                        selectString += "And Type='" + xpc[1] + "' ";
                    }
                }
                if (!string.IsNullOrEmpty(xpc[4]))
                {
                    if (selectString == "")
                    {
                        selectString = "Subtype='" + xpc[4] + "' ";
                    }
                    else
                    {
                        selectString += "And Subtype='" + xpc[4] + "' ";
                    }
                }
                if (!string.IsNullOrEmpty(xpc[5]))
                {
                    if (selectString == "")
                    {
                        selectString = "Execution='" + xpc[5] + "' ";
                    }
                    else
                    {
                        selectString += "And Execution='" + xpc[5] + "' ";
                    }
                }

                DataTable cbeTable = Database.GetDatabase().Products.Tables["CBEMeas"];
                DataRow[] cbeRows = cbeTable.Select(selectString);
                // The matching rows are imported into an empty clone so the Compute calls below
                // work only on them.
                DataTable newTable = cbeTable.Clone();


                for (int i = 0; i < cbeRows.Length; i++)
                {
                    newTable.ImportRow(cbeRows[i]);
                }

                // The shared list is cleared before it is refilled, so earlier entries are
                // dropped.
                Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Clear();
                #endregion                          

                #region Lenth

                // GetDimensionMaxMinRange returns no items, one value, or min, max, negative and
                // positive tolerance; the four-item case also stores the tolerances in the heat
                // exchanger data.
                minMaxDim = GetDimensionMaxMinRange(newTable, "A");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_A", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_A", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                        ((HeatExchangerData)CalcResult.UserData).Tol_A_neg_mm = minMaxDim[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_A_pos_mm = minMaxDim[3].ToString();
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("A", temp));
                }
                #endregion

                #region Width

                minMaxDim = GetDimensionMaxMinRange(newTable, "B");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_B", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_B", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                        ((HeatExchangerData)CalcResult.UserData).Tol_B_neg_mm = minMaxDim[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_B_pos_mm = minMaxDim[3].ToString();
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("B", temp));
                }
                #endregion

                #region Thickness

                minMaxDim = GetDimensionMaxMinRange(newTable, "C");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_C", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_C", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                        ((HeatExchangerData)CalcResult.UserData).Tol_C_neg_mm = minMaxDim[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_C_pos_mm = minMaxDim[3].ToString();
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("C", temp));
                }
                #endregion

                #region Port Inside Diameter

                minMaxDim = GetDimensionMaxMinRange(newTable, "D");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_D", minMaxDim[0], "Length" };
                    temp.Add(oneDim);
                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_D", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                        ((HeatExchangerData)CalcResult.UserData).Tol_D_neg_mm = minMaxDim[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_D_pos_mm = minMaxDim[3].ToString();
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("D", temp));
                }
                #endregion

                #region Centre-Centre PCF/PBF-Threaded
                // E_1 and E_2 share the E tolerance fields, so when both have ranges the
                // tolerances of E_2 remain.
                minMaxDim = GetDimensionMaxMinRange(newTable, "E_1");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_E_1", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_E_1", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                        ((HeatExchangerData)CalcResult.UserData).Tol_E_neg_mm = minMaxDim[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_E_pos_mm = minMaxDim[3].ToString();
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("E_1", temp));
                }
               
                #endregion

                #region Centre-Centre PCF/PBF-Glued

                minMaxDim = GetDimensionMaxMinRange(newTable, "E_2");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_E_2", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_E_2", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                        ((HeatExchangerData)CalcResult.UserData).Tol_E_neg_mm = minMaxDim[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_E_pos_mm  = minMaxDim[3].ToString();
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("E_2", temp));
                }
                #endregion

                #region Plate-pack thickness
                // Plate-pack thickness uses the plate count: the total over both stages for
                // two-stage results, else the Plates output.
                if (ApplicationHelpMethods.IsTwoStage(CalcResult))
                {
                    minMaxDim = GetCBEThicknessRange(m_ApplicationHelper.Get2STotalPlates(CalcResult), newTable);
                }
                else
                {
                    minMaxDim = GetCBEThicknessRange(CalcResult.OutputValues["Plates"].Value, newTable);
                }
                // The plate-pack height is the minimum, or the single value; it stays empty when
                // no range was found.
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    strBPHEHeight = minMaxDim[0];
                }
                else
                {
                    strBPHEHeight = string.Empty;
                }
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_F", minMaxDim[0], "Length" };
                    temp.Add(oneDim);
                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_F", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                        ((HeatExchangerData)CalcResult.UserData).Tol_F_neg_percent = minMaxDim[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_F_pos_percent = minMaxDim[3].ToString();
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("F", temp));
                }
                #endregion

                #region Centre of PCF to Pack Face
                minMaxDim = GetDimensionMaxMinRange(newTable, "G");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_G", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_G", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                        ((HeatExchangerData)CalcResult.UserData).Tol_G_neg_mm = minMaxDim[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_G_pos_mm = minMaxDim[3].ToString();
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("G", temp));
                }

                #endregion

                #region Centre of PBF to Pack Face

                minMaxDim = GetDimensionMaxMinRange(newTable, "H");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_H", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_H", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                        ((HeatExchangerData)CalcResult.UserData).Tol_H_neg_mm = minMaxDim[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_H_pos_mm = minMaxDim[3].ToString();
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("H", temp));
                }
                #endregion

                #region Corner-Centre PCF

                minMaxDim = GetDimensionMaxMinRange(newTable, "I");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_I", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_I", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                        ((HeatExchangerData)CalcResult.UserData).Tol_I_neg_mm = minMaxDim[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_I_pos_mm = minMaxDim[3].ToString();
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("I", temp));
                }
                #endregion

                #region Corner-Centre PBF

                // J, K, L and N to U give min and max entries without storing tolerances.
                minMaxDim = GetDimensionMaxMinRange(newTable, "J");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_J", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_J", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("J", temp));
                }
                #endregion

                #region Corner-Corner-PCF

                minMaxDim = GetDimensionMaxMinRange(newTable, "K");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_K", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_K", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("K", temp));
                }
                #endregion

                #region Corner-Corner-PBF

                minMaxDim = GetDimensionMaxMinRange(newTable, "L");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_L", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_L", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("L", temp));
                }
                #endregion

                #region Press Depth

                minMaxDim = GetDimensionMaxMinRange(newTable, "M");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_M", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_M", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                        ((HeatExchangerData)CalcResult.UserData).Tol_M_neg_mm = minMaxDim[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_M_pos_mm = minMaxDim[3].ToString();
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("M", temp));
                }
                #endregion 

                #region Corner to Port centre 1 value P/F

                minMaxDim = GetDimensionMaxMinRange(newTable, "N");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_N", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                       twoDim= new string[3] { "max_N", minMaxDim[1], "Length" };
                       temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("N", temp));
                }
                #endregion

                #region Corner to Port centre 2 value P/F

                minMaxDim = GetDimensionMaxMinRange(newTable, "O");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_O", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_O", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("O", temp));
                }
                #endregion

                #region Corner to Port centre 3 value P/F

                minMaxDim = GetDimensionMaxMinRange(newTable, "P");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_P", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_P", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("P", temp));
                }
                #endregion

                #region Corner to Port centre 4 value P/F

                minMaxDim = GetDimensionMaxMinRange(newTable, "Q");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_Q", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_Q", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Q", temp));
                }
                #endregion

                #region Corner to Port centre 5 value P/F

                minMaxDim = GetDimensionMaxMinRange(newTable, "R");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_R", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_R", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("R", temp));
                }
                #endregion

                #region Flange Thickness

                minMaxDim = GetDimensionMaxMinRange(newTable, "S");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_S", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_S", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("S", temp));
                }
                #endregion

                #region End Plate Thickness

                minMaxDim = GetDimensionMaxMinRange(newTable, "T");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_T", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_T", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("T", temp));
                }
                #endregion

                #region Channel Plate Thickness

                minMaxDim = GetDimensionMaxMinRange(newTable, "U");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_U", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_U", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("U", temp));
                }
                #endregion

                #region Outside Diameter

                minMaxDim = GetDimensionMaxMinRange(newTable, "V");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_V", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_V", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                        ((HeatExchangerData)CalcResult.UserData).Tol_V_neg_mm = minMaxDim[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_V_pos_mm = minMaxDim[3].ToString();
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("V", temp));
                }
                #endregion

                #region Weight

                // Weight range over the matching rows, multiplied by ParallelUnits, stored under
                // Total weight.
                minMaxDim = GetDimensionMaxMinRangeCalculated(CalcResult, newTable, "Weight", m_ApplicationHelper);
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_Weight", minMaxDim[0], "Mass" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_Weight", minMaxDim[1], "Mass" };
                        temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Total weight", temp));
                }
                #endregion

                #region Carbon footprint total calculation

                // The carbon footprint always gets a single entry rounded to one decimal.
                double cValue = 0;
                if (CalcResult.HeatExchanger.Alias.Contains("/2S"))
                {
                    cValue = Utils.GetCarbonFootPrintFor2S(CalcResult, m_ApplicationHelper);
                }
                else
                {
                    cValue = Utils.GetCarbonFootPrint(CalcResult);
                }
                List<string[]> tempCarbon = new List<string[]>();
                oneDim = new string[3] { "min_CF", Math.Round(cValue, 1).ToString(), "Mass" };
                tempCarbon.Add(oneDim);
                Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("CarbonFootprint", tempCarbon));
                #endregion

                #region Hold-up volume, inner circuit
                // Hold-up volumes come from channel volumes and channel counts; both use the
                // min_Volume and max_Volume names under different keys.
                minMaxDim = GetDimensionMaxMinRangeCalculated(CalcResult, newTable, "HoldUpVolumeInner", m_ApplicationHelper);
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_Volume", minMaxDim[0], "Volume" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_Volume", minMaxDim[1], "Volume" };
                        temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Hold-up volume, inner circuit", temp));
                }

                #endregion

                #region Hold-up volume, outer circuit
                minMaxDim = GetDimensionMaxMinRangeCalculated(CalcResult, newTable, "HoldUpVolumeOuter", m_ApplicationHelper);
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_Volume", minMaxDim[0], "Volume" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_Volume", minMaxDim[1], "Volume" };
                        temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Hold-up volume, outer circuit", temp));
                }

                #endregion

                #region Total heat transfer area

                // Heat transfer area and plate-pack height always get an entry, even when the
                // height is empty.
                List<string[]> tempArea = new List<string[]>();

                // Requires a HeatTransferArea output in the result.
                oneDim = new string[3] { "Total heat transfer area", CalcResult.OutputValues["HeatTransferArea"].FormattedValue, "Area" };
                tempArea.Add(oneDim);
               
                Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Total heat transfer area", tempArea));

                #endregion

                #region Plate pack height

                List<string[]> tempHeight = new List<string[]>();

                oneDim = new string[3] { "Plate-pack height", strBPHEHeight, "Length" };
                tempHeight.Add(oneDim);

                Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Plate-pack height", tempHeight));

                #endregion

                #region Port size calcualtion

                // Port sizes F1/P1 to F6/P6 come from columns PortSize1 to PortSize6 of the first
                // matching row only.
                if (newTable.Rows.Count > 0)
                {
                    for (int i = 1; i < 7; i++)
                    {
                        string offsetCol = @"PortSize" + i;
                        string name = string.Format("PortSize F{0}/P{1}", i, i);

                        string transaltePortSize = string.Format("{0} F{1}/P{2}", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.Portsize", Settings.Default.WorkingLanguage, "Port size"), i, i);

                        List<string[]> temp = new List<string[]>();

                        oneDim = new string[3] { name, newTable.Rows[0][offsetCol].ToString(), "Length" };
                        temp.Add(oneDim);

                        Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>(name, temp));
                    }
                }

                #endregion

                #region NND calcualtion

                // NND cells hold min;max text: 12;14 gives a min and a max entry, 12 alone only a
                // min. Split always returns at least one part, so every NND column gets an entry.
                if (newTable.Rows.Count > 0)
                {
                    for (int i = 1; i < 7; i++)
                    {
                        string offsetCol = string.Format("NND{0}", i);
                        string name = string.Format("NND F{0}/P{1}", i, i);

                        string fullValue = newTable.Rows[0][offsetCol].ToString();
                        string[] minMaxVal = fullValue.Split(';');

                        if (minMaxVal.Length > 0)
                        {
                            List<string[]> temp = new List<string[]>();

                            oneDim = new string[3] { string.Format("{0}{1}", "min_", name), minMaxVal[0], "Length" };
                            temp.Add(oneDim);

                            if (minMaxVal.Length == 2)
                            {
                                twoDim = new string[3] { string.Format("{0}{1}", "max_", name), minMaxVal[1], "Length" };
                                temp.Add(twoDim);
                            }
                            Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>(name, temp));
                        }
                    }
                }

                #endregion

                #region Total  press depth calculation 

                // Total press depth range from the PressDepth column.
                minMaxDim = GetDimensionMaxMinRange(newTable, "PressDepth");
                if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
                {
                    List<string[]> temp = new List<string[]>();
                    oneDim = new string[3] { "min_Depth", minMaxDim[0], "Length" };
                    temp.Add(oneDim);

                    if (minMaxDim.Length > 1)
                    {
                        twoDim = new string[3] { "max_Depth", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                    }
                    Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Press depth", temp));
                }
                #endregion

                return Calculation_Basket.ProductData.DimensionalDataForSelectedResult;
            }
            catch (Exception)
            {
                // Any failure returns null; GetComponentData then fails on copying it and returns
                // null too.
                return null;
            }
        }
        /// <summary>
        /// Computes plate-pack thickness per matching row as F_Start + F_Plate × (plates −
        /// F_LessChpl) + F_Add; example: 5 + 2.3 × (20 − 2) + 1 = 47.4. Returns min, max, negative
        /// and positive percent tolerance when min and max differ and neither is zero, the single
        /// value when they are equal and non-zero, else empty.
        /// </summary>
        private string[] GetCBEThicknessRange(object PlateCount, DataTable dtAvlArticle)
        {
            string[] dRangeCollection = new string[] { }; ;

            decimal fMinValue = new decimal(0);
            decimal fMaxValue = new decimal(0);
            string strMinFMaxF = string.Empty;
            string strCurrFRow = string.Empty;
            bool bFirstRound = false;

            foreach (DataRow rowFilt in dtAvlArticle.Rows)
            {
                // Any null among the four columns in any row ends the method with an empty result,
                // whatever earlier rows gave.
                if (rowFilt["F_Start"] is System.DBNull || rowFilt["F_Plate"] is System.DBNull ||
                    rowFilt["F_LessChpl"] is System.DBNull || rowFilt["F_Add"] is System.DBNull)
                {
                    return dRangeCollection;
                }

                // F_LessChpl and F_Add go through Convert.ToInt32, which rounds them to whole
                // numbers, halves to even.
                decimal fValue = Convert.ToDecimal(Convert.ToDouble(rowFilt["F_Start"]) + Convert.ToDouble(rowFilt["F_Plate"]) *
                    (Convert.ToDouble(PlateCount) - Convert.ToInt32(rowFilt["F_LessChpl"])) + Convert.ToInt32(rowFilt["F_Add"]));

                // The first row seeds min and max; later rows widen them, each stored value
                // rounded to one decimal.
                if (!bFirstRound)
                {
                    fMinValue = Math.Round(fValue, 1);
                    fMaxValue = Math.Round(fValue, 1);
                    bFirstRound = true;
                }

                if (fValue < fMinValue)
                    fMinValue = Math.Round(fValue, 1);

                if (fValue > fMaxValue)
                    fMaxValue = Math.Round(fValue, 1);
            }

            decimal percentTolPos = new decimal(0);
            decimal percentTolNeg = new decimal(0);
            string rounedPercentPos = string.Empty;
            string rounedPercentNeg = string.Empty;
            // Tolerances are the largest percent values over the matching rows, rounded to one
            // decimal, and empty when the column has no values.
            object objTolPos = dtAvlArticle.Compute("Max(Tol_F_pos_percent)", "");
            if (objTolPos != DBNull.Value)
            {
                percentTolPos = Convert.ToDecimal(objTolPos);
            }

            object objTolNeg = dtAvlArticle.Compute("Max(Tol_F_neg_percent)", "");
            if (objTolNeg != DBNull.Value)
            {
                percentTolNeg = Convert.ToDecimal(objTolNeg);
            }

            if (objTolPos != DBNull.Value)
            {
                decimal tempPercentPos = Math.Round(percentTolPos, 1);
                rounedPercentPos = tempPercentPos.ToString();
            }

            if (objTolNeg != DBNull.Value)
            {
                rounedPercentNeg = Math.Round(percentTolNeg, 1).ToString();
            }

            // An empty table leaves both bounds at zero and gives an empty result.
            if (fMinValue != fMaxValue && fMinValue != new decimal(0) && fMaxValue != new decimal(0))
            {
                dRangeCollection = new string[] { fMinValue.ToString(), fMaxValue.ToString(), rounedPercentNeg, rounedPercentPos };
            }
            else if (fMaxValue == fMinValue && fMaxValue != new decimal(0) && fMinValue != new decimal(0))
            {
                dRangeCollection = new string[] { fMaxValue.ToString() };
            }
            return dRangeCollection;
        }

        /// <summary>
        /// Computes a min–max range for a calculated quantity over the matching rows: F, Weight,
        /// HoldUpVolumeInner or HoldUpVolumeOuter. Returns min and max, one value when they are
        /// equal, or empty when a bound is zero or nothing matched; any exception returns null. No
        /// tolerances are returned, unlike GetDimensionMaxMinRange.
        /// </summary>
        private string[] GetDimensionMaxMinRangeCalculated(CalculationResult CalcResult, DataTable dtAvlArticle, string DimensionName, ApplicationHelpMethods AppHelp)
        {
            try
            {
                string[] dRangeCollection = new string[] { };
                decimal fMinValue = new decimal(0);
                decimal fMaxValue = new decimal(0);
                string strMinFMaxF = string.Empty;
                string strCurrFRow = string.Empty;
                bool bFirstRound = false;
                decimal MinMaxValue = new decimal(0);
                decimal MinMaxDimm = new decimal(0);
                decimal fValue = new decimal(0);

                m_ApplicationHelper = AppHelp;
                foreach (DataRow rowFilt in dtAvlArticle.Rows)
                {
                    switch (DimensionName)
                    {
                        case "F":
                            if (ApplicationHelpMethods.IsTwoStage(CalcResult))
                            {
                                // Same thickness formula as GetCBEThicknessRange, with F_Start
                                // also rounded to a whole number here.
                                fValue = Convert.ToDecimal(Convert.ToInt32(rowFilt["F_Start"]) + Convert.ToDouble(rowFilt["F_Plate"]) * (Convert.ToDouble(m_ApplicationHelper.Get2STotalPlates(CalcResult)) - Convert.ToInt32(rowFilt["F_LessChpl"])) + Convert.ToInt32(rowFilt["F_Add"]));
                            }
                            else
                            {
                                fValue = Convert.ToDecimal(Convert.ToInt32(rowFilt["F_Start"]) + Convert.ToDouble(rowFilt["F_Plate"]) * (Convert.ToDouble(CalcResult.OutputValues["Plates"].Value) - Convert.ToInt32(rowFilt["F_LessChpl"])) + Convert.ToInt32(rowFilt["F_Add"]));
                            }

                            if (!bFirstRound)
                            {
                                fMinValue = Math.Round(fValue, 1);
                                fMaxValue = Math.Round(fValue, 1);
                                bFirstRound = true;
                            }

                            if (fValue < fMinValue)
                                fMinValue = Math.Round(fValue, 1);

                            if (fValue > fMaxValue)
                                fMaxValue = Math.Round(fValue, 1);
                            break;

                        // Weight is computed only with a helper present. When the helper finds a
                        // first and last Plates value, weight = Weight_Start + Weight_Plate ×
                        // (first + last) − Weight_LessChpl; otherwise Weight_Start + Weight_Plate
                        // × (plates − Weight_LessChpl), so 1.2 + 0.05 × (30 − 2) = 2.6. Rows with
                        // missing data are skipped.
                        case "Weight":
                            if (m_ApplicationHelper != null)
                            {
                                SSPValue firstPlates;
                                SSPValue lastPlates;
                                if (m_ApplicationHelper.GetValue("Plates", CalcResult, out firstPlates, out lastPlates))
                                {
                                    if (!(rowFilt["Weight_Start"] is System.DBNull) && !(rowFilt["Weight_Plate"] is System.DBNull) && (!(firstPlates.SIValue == null)) &&
                                           (!(lastPlates.SIValue == null)) && (!(rowFilt["Weight_LessChpl"] is System.DBNull)))
                                    {
                                        fValue = Convert.ToDecimal(Convert.ToDouble(rowFilt["Weight_Start"]) + (Convert.ToDouble(rowFilt["Weight_Plate"]) * (Convert.ToDouble(firstPlates.Value) + Convert.ToDouble(lastPlates.Value)) - Convert.ToDouble(rowFilt["Weight_LessChpl"])));
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (firstPlates != null && !(rowFilt["Weight_Start"] is System.DBNull) && !(rowFilt["Weight_Plate"] is System.DBNull) &&
                                           (!(firstPlates.SIValue == null)) && (!(rowFilt["Weight_LessChpl"] is System.DBNull)))
                                    {
                                        fValue = Convert.ToDecimal(Convert.ToDouble(rowFilt["Weight_Start"]) + Convert.ToDouble(rowFilt["Weight_Plate"]) * (Convert.ToDouble(firstPlates.Value) - Convert.ToDouble(rowFilt["Weight_LessChpl"])));
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }

                                // Weights are multiplied by ParallelUnits and rounded to two
                                // decimals: 2.6 with 2 parallel units gives 5.2.
                                if (!bFirstRound)
                                {
                                    fMinValue = Math.Round((fValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value)), 2);
                                    fMaxValue = Math.Round((fValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value)), 2);
                                    bFirstRound = true;
                                }

                                if (fValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value) < fMinValue)
                                    fMinValue = Math.Round((fValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value)), 2);

                                if (fValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value) > fMaxValue)
                                    fMaxValue = Math.Round((fValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value)), 2);
                            }
                            break;

                        // Inner hold-up volume: ChannelVolume times the inner channel counts. Rows
                        // whose ChannelVolume text is empty are skipped.
                        case "HoldUpVolumeInner":
                            if (!rowFilt["ChannelVolume"].ToString().Equals(""))
                            {
                                // Two-stage results sum the first and last Channels11 values when
                                // both Channels11 and Channels21 pairs are found, else the
                                // Channels1 pair, else 0.
                                if (ApplicationHelpMethods.IsTwoStage(CalcResult))
                                {
                                    SSPValue firstChannels11;
                                    SSPValue lastChannels11;
                                    SSPValue firstChannels21;
                                    SSPValue lastChannels21;
                                    if (m_ApplicationHelper.GetValue("Channels11", CalcResult, out firstChannels11, out lastChannels11) &&
                                        m_ApplicationHelper.GetValue("Channels21", CalcResult, out firstChannels21, out lastChannels21))
                                    {
                                        MinMaxValue = Convert.ToDecimal(rowFilt["ChannelVolume"]) * Convert.ToDecimal(firstChannels11.Value + lastChannels11.Value);
                                    }
                                    else
                                    {
                                        SSPValue firstChannels1;
                                        SSPValue lastChannels1;
                                        if ((!(m_ApplicationHelper.GetValue("Channels1", CalcResult, out firstChannels1, out lastChannels1))))
                                        {
                                            MinMaxValue = new decimal(0);
                                        }
                                        else
                                        {
                                            MinMaxValue = Convert.ToDecimal(rowFilt["ChannelVolume"]) * Convert.ToDecimal(firstChannels1.Value + lastChannels1.Value);
                                        }
                                    }
                                }
                                else
                                {
                                    if (CalcResult.OutputValues["Channels11"] != null)
                                    {
                                        // Dual methods double Channels11. Otherwise Passes above 1
                                        // multiplies both Channels11 and Channels12; with one
                                        // pass, ChannelVolume 0.05 and 14 and 15 channels give
                                        // 0.05 × 14 + 0.05 × 15 = 1.45.
                                        if (CalcResult.CalculationMethod.Contains("Dual"))
                                        {
                                            MinMaxValue = Convert.ToDecimal(rowFilt["ChannelVolume"]) * 2 * Convert.ToDecimal(CalcResult.OutputValues["Channels11"].Value);
                                        }
                                        else
                                        {
                                            if (CalcResult.OutputValues["Passes"].Value != null)
                                            {
                                                if (CalcResult.OutputValues["Passes"].Value > 1)
                                                {
                                                    MinMaxValue = Convert.ToDecimal(rowFilt["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Passes"].Value) * Convert.ToDecimal(CalcResult.OutputValues["Channels11"].Value);
                                                    if (CalcResult.OutputValues["Channels12"].SIValue != null)
                                                    {
                                                        MinMaxValue = MinMaxValue + Convert.ToDecimal(rowFilt["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Passes"].Value) * Convert.ToDecimal(CalcResult.OutputValues["Channels12"].Value);
                                                    }
                                                }
                                                else
                                                {
                                                    MinMaxValue = Convert.ToDecimal(rowFilt["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels11"].Value);
                                                    if (CalcResult.OutputValues["Channels12"].SIValue != null)
                                                    {
                                                        MinMaxValue = MinMaxValue + Convert.ToDecimal(rowFilt["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels12"].Value);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (CalcResult.OutputValues["Channels1"].Value != null)
                                        {
                                            if (CalcResult.CalculationMethod.Contains("Dual"))
                                            {
                                                MinMaxValue = Convert.ToDecimal(rowFilt["ChannelVolume"]) * 2 * Convert.ToDecimal(CalcResult.OutputValues["Channels1"].Value);
                                            }
                                            else
                                            {
                                                MinMaxValue = Convert.ToDecimal(rowFilt["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels1"].Value);
                                            }
                                        }
                                    }
                                }
                                // Volumes are not rounded here, unlike thickness and weight.
                                if (!bFirstRound)
                                {
                                    fMinValue =
                                    fMaxValue = MinMaxValue;
                                    bFirstRound = true;
                                }

                                if (MinMaxValue < fMinValue)
                                    fMinValue = MinMaxValue;

                                if (MinMaxValue > fMaxValue)
                                    fMaxValue = MinMaxValue;
                            }
                            break;

                        // Outer hold-up volume, built like the inner one from Channels21,
                        // Channels22 or Channels2.
                        case "HoldUpVolumeOuter":
                            if (!rowFilt["ChannelVolume"].ToString().Equals(""))
                            {
                                if (ApplicationHelpMethods.IsTwoStage(CalcResult))
                                {
                                    SSPValue firstChannels;
                                    SSPValue lastChannels;
                                    if (m_ApplicationHelper.GetValue("Channels21", CalcResult, out firstChannels, out lastChannels))
                                    {
                                        MinMaxDimm = Convert.ToDecimal(rowFilt["ChannelVolume"]) * Convert.ToDecimal(firstChannels.Value + lastChannels.Value);
                                    }
                                    else
                                    {
                                        SSPValue firstChannels2;
                                        SSPValue lastChannels2;
                                        if ((m_ApplicationHelper.GetValue("Channels2", CalcResult, out firstChannels2, out lastChannels2)))
                                        {
                                            MinMaxDimm = Convert.ToDecimal(rowFilt["ChannelVolume"]) * Convert.ToDecimal(firstChannels2.Value + lastChannels2.Value);
                                        }
                                        else
                                        {
                                            MinMaxDimm = new decimal(0);
                                        }
                                    }
                                }
                                else
                                {
                                    if (CalcResult.OutputValues["Channels21"] != null)
                                    {
                                        if (CalcResult.OutputValues["Passes"].Value != null)
                                        {
                                            if (CalcResult.OutputValues["Passes"].Value > 1)
                                            {
                                                MinMaxDimm = Convert.ToDecimal(rowFilt["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Passes"].Value) * Convert.ToDecimal(CalcResult.OutputValues["Channels21"].Value);
                                                if (CalcResult.OutputValues["Channels22"].SIValue != null)
                                                {
                                                    MinMaxDimm = MinMaxDimm + Convert.ToDecimal(rowFilt["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Passes"].Value) * Convert.ToDecimal(CalcResult.OutputValues["Channels22"].Value);
                                                }
                                            }
                                            else
                                            {
                                                MinMaxDimm = Convert.ToDecimal(rowFilt["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels21"].Value);
                                                if (CalcResult.OutputValues["Channels22"].SIValue != null)
                                                {
                                                    MinMaxDimm = MinMaxDimm + Convert.ToDecimal(rowFilt["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels22"].Value);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (CalcResult.OutputValues["Channels2"].Value != null)
                                        {
                                            MinMaxDimm = Convert.ToDecimal(rowFilt["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels2"].Value);
                                        }
                                    }
                                }

                                // When ChannelVolume2 has a value the outer volume is recomputed
                                // with it, replacing the value from ChannelVolume. For two-stage
                                // results the final value comes from the helper pairs under
                                // Channel21, then Channels2, else 0.
                                if (!rowFilt["ChannelVolume2"].ToString().Equals(""))
                                {
                                    if (ApplicationHelpMethods.IsTwoStage(CalcResult))
                                    {
                                        if (CalcResult.OutputValues["Channels21"] != null)
                                        {
                                            if (CalcResult.OutputValues["Passes"].Value > 1)
                                            {
                                                MinMaxDimm = Convert.ToDecimal(rowFilt["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Passes"].Value) * Convert.ToDecimal(CalcResult.OutputValues["Channels21"].Value);
                                                if (CalcResult.OutputValues["Channels22"].SIValue != null)
                                                {
                                                    MinMaxDimm = MinMaxDimm + Convert.ToDecimal(rowFilt["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Passes"].Value) * Convert.ToDecimal(CalcResult.OutputValues["Channels22"].Value);
                                                }
                                            }
                                            else
                                            {
                                                MinMaxDimm = Convert.ToDecimal(rowFilt["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels21"].Value);
                                                if (CalcResult.OutputValues["Channels22"].SIValue != null)
                                                {
                                                    MinMaxDimm = MinMaxDimm + Convert.ToDecimal(rowFilt["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels22"].Value);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (CalcResult.OutputValues["Channels2"].Value != null)
                                            {
                                                MinMaxDimm = Convert.ToDecimal(rowFilt["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels2"].Value);
                                            }
                                        }
                                        SSPValue firstChannels;
                                        SSPValue lastChannels;

                                        if (m_ApplicationHelper.GetValue("Channel21", CalcResult, out firstChannels, out lastChannels))
                                        {
                                            MinMaxDimm = Convert.ToDecimal(rowFilt["ChannelVolume2"]) * Convert.ToDecimal(firstChannels.Value + lastChannels.Value);
                                        }
                                        else
                                        {
                                            SSPValue firstChannels2;
                                            SSPValue lastChannels2;

                                            if (m_ApplicationHelper.GetValue("Channels2", CalcResult, out firstChannels2, out lastChannels2))
                                            {
                                                MinMaxDimm = Convert.ToDecimal(rowFilt["ChannelVolume2"]) * Convert.ToDecimal(firstChannels2.Value + lastChannels2.Value);
                                            }
                                            else
                                            {
                                                MinMaxDimm = new decimal(0);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (CalcResult.OutputValues["Channels21"] != null)
                                        {
                                            if (CalcResult.OutputValues["Passes"].Value > 1)
                                            {
                                                MinMaxDimm = Convert.ToDecimal(rowFilt["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Passes"].Value) * Convert.ToDecimal(CalcResult.OutputValues["Channels21"].Value);
                                                if (CalcResult.OutputValues["Channels22"].SIValue != null)
                                                {
                                                    MinMaxDimm = MinMaxDimm + Convert.ToDecimal(rowFilt["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Passes"].Value) * Convert.ToDecimal(CalcResult.OutputValues["Channels22"].Value);
                                                }
                                            }
                                            else
                                            {
                                                MinMaxDimm = Convert.ToDecimal(rowFilt["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels21"].Value);
                                                if (CalcResult.OutputValues["Channels22"].SIValue != null)
                                                {
                                                    MinMaxDimm = MinMaxDimm + Convert.ToDecimal(rowFilt["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels22"].Value);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (CalcResult.OutputValues["Channels2"].Value != null)
                                            {
                                                MinMaxDimm = Convert.ToDecimal(rowFilt["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels2"].Value);
                                            }
                                        }
                                    }
                                }

                                if (!bFirstRound)
                                {
                                    fMinValue =
                                    fMaxValue = MinMaxDimm;
                                    bFirstRound = true;
                                }

                                if (MinMaxDimm < fMinValue)
                                    fMinValue = MinMaxDimm;

                                if (MinMaxDimm > fMaxValue)
                                    fMaxValue = MinMaxDimm;
                            }
                            break;

                        default:
                            break;
                    }
                }

                // An empty table or a zero bound gives an empty result.
                if (fMinValue != fMaxValue && fMinValue != new decimal(0) && fMaxValue != new decimal(0))
                {
                    dRangeCollection = new string[] { fMinValue.ToString(), fMaxValue.ToString() };
                }
                else if (fMaxValue == fMinValue && fMaxValue != new decimal(0) && fMinValue != new decimal(0))
                {
                    dRangeCollection = new string[] { fMaxValue.ToString() };
                }
                return dRangeCollection;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Reads Max and Min of a CBEMeas column over the matching rows plus the largest negative
        /// and positive tolerance, each rounded to one decimal. Returns min, max, negative and
        /// positive tolerance when the rounded texts differ, one value when they match and are not
        /// empty, else empty.
        /// </summary>
        private string[] GetDimensionMaxMinRange(DataTable dtAvlArticle, string ColumnName)
        {
            string strMinVal = string.Empty;
            string strMaxValue = string.Empty;
            string strMaxtol = string.Empty;
            string strMintol = string.Empty;
            string[] dRangeCollection = new string[] { };
            decimal fMaxValue = new decimal(0);
            decimal fMinValue = new decimal(0);
            decimal fMaxTol = new decimal(0);
            decimal fMinTol = new decimal(0);
            object objMax = null;
            object objMin = null;
            object objMaxTol = null;
            object objMinTol = null;

            objMax = dtAvlArticle.Compute("Max(" + ColumnName + ")", "");
            if (objMax != DBNull.Value)
            {
                fMaxValue = Convert.ToDecimal(objMax);
            }

            objMin = dtAvlArticle.Compute("Min(" + ColumnName + ")", "");
            if (objMin != DBNull.Value)
            {
                fMinValue = Convert.ToDecimal(objMin);
            }

            // F uses percent tolerances; other letters use millimetre tolerance columns when those
            // exist.
            if (ColumnName.Equals("F"))
            {
                objMaxTol = dtAvlArticle.Compute("Max(Tol_F_pos_percent)", "");
                if (objMaxTol != DBNull.Value)
                {
                    fMaxTol = Convert.ToDecimal(objMaxTol);
                }
            }
            else
            {
                // E_1 and E_2 are read from their own columns but share the Tol_E tolerance
                // columns, since any name containing E becomes E here.
                if (ColumnName.Contains("E"))
                {
                    ColumnName = "E";
                }
                if (dtAvlArticle.Columns.Contains("Tol_" + ColumnName + "_pos_mm"))
                {
                    objMaxTol = dtAvlArticle.Compute("Max(Tol_" + ColumnName + "_pos_mm)", "");
                }
                // When the tolerance column is missing the object stays null rather than DBNull,
                // and Convert.ToDecimal turns null into 0.
                if (objMaxTol != DBNull.Value)
                {
                    fMaxTol = Convert.ToDecimal(objMaxTol);
                }
            }


            if (ColumnName.Equals("F"))
            {
                objMinTol = dtAvlArticle.Compute("Max(Tol_F_neg_percent)", "");
                if (objMinTol != DBNull.Value)
                {
                    fMinTol = Convert.ToDecimal(objMinTol);
                }

            }
            else
            {
                if (dtAvlArticle.Columns.Contains("Tol_" + ColumnName + "_neg_mm"))
                {
                    objMinTol = dtAvlArticle.Compute("Max(Tol_" + ColumnName + "_neg_mm)", "");
                }

                if (objMinTol != DBNull.Value)
                {
                    fMinTol = Convert.ToDecimal(objMinTol);
                }
            }

            if (objMaxTol != DBNull.Value)
            {
                decimal strInterMaxTol = Math.Round(fMaxTol, 1);
                strMaxtol = strInterMaxTol.ToString();
            }

            if (objMinTol != DBNull.Value)
            {
                decimal strInterMinTol = Math.Round(fMinTol, 1);
                strMintol = strInterMinTol.ToString();
            }

            if (objMax != DBNull.Value)
            {
                decimal strIntermax = Math.Round(fMaxValue, 1);
                strMaxValue = strIntermax.ToString();
            }

            if (objMin != DBNull.Value)
            {
                strMinVal = Math.Round(fMinValue, 1).ToString();
            }

            // The comparison is on the rounded text: 99.96 and 100.04 both round to 100.0 and give
            // a single value.
            if (strMaxValue != strMinVal)
            {
                dRangeCollection = new string[] { strMinVal, strMaxValue, strMintol, strMaxtol };
            }
            else if (strMaxValue == strMinVal && strMaxValue != string.Empty && strMinVal != string.Empty)
            {
                dRangeCollection = new string[] { strMaxValue };
            }
            return dRangeCollection;
        }

        /// <summary>
        /// Adds display texts for Weight, Length, Width and PPMeas of a result to RangeInfoList and
        /// returns that same list. Product rows are filtered from the XPC parts as in
        /// CreateMaxMinDimensionList. Width and PPMeas sit inside the block for the length, so they
        /// are added only when a length range exists.
        /// </summary>
        internal List<KeyValuePair<string, string>> FetchDimensionRange(CalculationResult CalcResult, List<KeyValuePair<string, string>> RangeInfoList)
        {
            #region Get CBE database,product selector & XPC
            string[] xpc;
            if (((HeatExchangerData)CalcResult.UserData).Xpc != null)
            {
                xpc = ((HeatExchangerData)CalcResult.UserData).Xpc.Split('*');
            }
            else
            {
                xpc = new string[7];
                xpc[0] = ((HeatExchangerData)CalcResult.UserData).XpcClass != null ? ((HeatExchangerData)CalcResult.UserData).XpcClass : string.Empty;
                xpc[1] = ((HeatExchangerData)CalcResult.UserData).XpcType != null ? ((HeatExchangerData)CalcResult.UserData).XpcType : string.Empty;
                xpc[2] = ((HeatExchangerData)CalcResult.UserData).XpcSize != null ? ((HeatExchangerData)CalcResult.UserData).XpcSize : string.Empty;
                xpc[3] = ((HeatExchangerData)CalcResult.UserData).XpcMaterial != null ? ((HeatExchangerData)CalcResult.UserData).XpcMaterial : string.Empty;
                xpc[4] = ((HeatExchangerData)CalcResult.UserData).XpcSubtype != null ? ((HeatExchangerData)CalcResult.UserData).XpcSubtype : string.Empty;
                xpc[5] = ((HeatExchangerData)CalcResult.UserData).XpcExecution != null ? ((HeatExchangerData)CalcResult.UserData).XpcExecution : string.Empty;
                xpc[6] = ((HeatExchangerData)CalcResult.UserData).XpcPressure != null ? ((HeatExchangerData)CalcResult.UserData).XpcPressure : string.Empty;
            }
            #endregion

            #region filter to sort  selected records from CBEDatabase
            string selectString = "";
            if (!string.IsNullOrEmpty(xpc[2]))
            {
                if (selectString == "")
                {
                    selectString = "Size='" + xpc[2] + "' ";
                }
                else
                {
                    selectString += "And Size='" + xpc[2] + "' ";
                }
            }
            if (!string.IsNullOrEmpty(xpc[1]))
            {
                if (selectString == "")
                {
                    selectString = "Type='" + xpc[1] + "' ";
                }
                else
                {
                    selectString += "And Type='" + xpc[1] + "' ";
                }
            }
            if (!string.IsNullOrEmpty(xpc[4]))
            {
                if (selectString == "")
                {
                    selectString = "Subtype='" + xpc[4] + "' ";
                }
                else
                {
                    selectString += "And Subtype='" + xpc[4] + "' ";
                }
            }
            if (!string.IsNullOrEmpty(xpc[5]))
            {
                if (selectString == "")
                {
                    selectString = "Execution='" + xpc[5] + "' ";
                }
                else
                {
                    selectString += "And Execution='" + xpc[5] + "' ";
                }
            }

            DataTable cbeTable = Database.GetDatabase().Products.Tables["CBEMeas"];
            DataRow[] cbeRows = cbeTable.Select(selectString);
            DataTable newTable = cbeTable.Clone();
            for (int i = 0; i < cbeRows.Length; i++)
            {
                newTable.ImportRow(cbeRows[i]);
            }
            #endregion

            #region Weight

            List<string[]> temp;
            string[] oneDim = new string[3];
            string[] twoDim = new string[3];
            string[] minMaxDim;
            StringBuilder sb = new StringBuilder();
            // The weight text is the min, or min - max in the default mass unit; the max appears
            // only when exactly two values come back.
            minMaxDim = GetDimensionMaxMinRangeCalculated(CalcResult, newTable, "Weight", m_ApplicationHelper);

            if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
            {
                temp = new List<string[]>();
                oneDim = new string[3] { "min_Weight", SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetValueInDefaultUnit(MeasuringSystem.Mass, Convert.ToDouble(minMaxDim[0])), "Mass" };
                sb.Append(SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetValueInDefaultUnit(MeasuringSystem.Mass, Convert.ToDouble(minMaxDim[0])));
                temp.Add(oneDim);

                if (minMaxDim.Length == 2)
                {
                    twoDim = new string[3] { "max_Weight", SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetValueInDefaultUnit(MeasuringSystem.Mass, Convert.ToDouble(minMaxDim[1])), "Mass" };
                    temp.Add(twoDim);
                    sb.Append(string.Format(" - {0}", SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetValueInDefaultUnit(MeasuringSystem.Mass, Convert.ToDouble(minMaxDim[1]))));
                }
                RangeInfoList.Add(new KeyValuePair<string, string>("Weight", sb.ToString()));
            }
            #endregion

            sb = new StringBuilder();

            #region Lenth

            // Length and Width texts show only the minimum; a four-item range also stores the A or
            // B tolerances in the heat exchanger data.
            minMaxDim = GetDimensionMaxMinRange(newTable, "A");
            if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
            {
                temp = new List<string[]>();
                oneDim = new string[3] { "min_A", minMaxDim[0], "Length" };
                sb.Append(SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Mass, Convert.ToDouble(minMaxDim[0])));
                temp.Add(oneDim);

                if (minMaxDim.Length > 1)
                {
                    if (!string.IsNullOrEmpty(minMaxDim[1]))
                    {
                        twoDim = new string[3] { "max_A", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                    }
                    ((HeatExchangerData)CalcResult.UserData).Tol_A_neg_mm = minMaxDim[2].ToString();
                    ((HeatExchangerData)CalcResult.UserData).Tol_A_pos_mm = minMaxDim[3].ToString();
                }
                RangeInfoList.Add(new KeyValuePair<string, string>("Length", sb.ToString()));

                sb = new StringBuilder();
            #endregion



            #region Width

            minMaxDim = GetDimensionMaxMinRange(newTable, "B");
            if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
            {
                temp = new List<string[]>();
                oneDim = new string[3] { "min_B", minMaxDim[0], "Length" };
                sb.Append(SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Mass, Convert.ToDouble(minMaxDim[0])));
                temp.Add(oneDim);

                if (minMaxDim.Length > 1)
                {
                    if (!string.IsNullOrEmpty(minMaxDim[1]))
                    {
                        twoDim = new string[3] { "max_B", minMaxDim[1], "Length" };
                        temp.Add(twoDim);
                    }
                    ((HeatExchangerData)CalcResult.UserData).Tol_B_neg_mm = minMaxDim[2].ToString();
                    ((HeatExchangerData)CalcResult.UserData).Tol_B_pos_mm = minMaxDim[3].ToString();
                }
                RangeInfoList.Add(new KeyValuePair<string, string>("Width", sb.ToString()));

            }
            sb = new StringBuilder();

            #endregion

            #region Plate-pack thickness

            // PPMeas uses the plate-pack thickness, shown as min or min - max.
            if (ApplicationHelpMethods.IsTwoStage(CalcResult))
            {
                minMaxDim = GetCBEThicknessRange(m_ApplicationHelper.Get2STotalPlates(CalcResult), newTable);
            }
            else
            {
                minMaxDim = GetCBEThicknessRange(CalcResult.OutputValues["Plates"].Value, newTable);
            }
            if (minMaxDim.Length > 0 && minMaxDim[0] != string.Empty)
            {
                temp = new List<string[]>();
                oneDim = new string[3] { "min_F", SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Mass, Convert.ToDouble(minMaxDim[0])), "Length" };
                sb.Append(SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Mass, Convert.ToDouble(minMaxDim[0])));
                temp.Add(oneDim);

                if (minMaxDim.Length > 1)
                {
                    twoDim = new string[3] { "max_F", SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Mass, Convert.ToDouble(minMaxDim[1])), "Length" };
                    temp.Add(twoDim);
                    sb.Append(string.Format(" - {0}", SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Mass, Convert.ToDouble(minMaxDim[1]))));
                }
                RangeInfoList.Add(new KeyValuePair<string, string>("PPMeas", sb.ToString()));

            }
            #endregion
            }

            // The caller's own list is returned, with the new entries appended after any it
            // already held.
            return RangeInfoList;
        }

        protected override void Dispose(bool disposing)
        {
            // The static event would otherwise rebuild the grid of a closed tab on a unit change.
            SettingsTools.OnUnitChange -= SettingsTools_OnUnitChange;
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the header menu with Columns and Restore default and the row menu with Add to
        /// basket and Quote, sets up the read-only, single-selection tree grid and wires its events
        /// to the handlers above, adds a hidden dgvCopy grid, and registers the translated items
        /// with formTranslator1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle treeAlternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle treeColumnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle treeRowHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle copyAlternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle copyColumnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle copyDefaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle copyRowHeadersStyle = new DataGridViewCellStyle();
            this.columnsMenuStrip = new ContextMenuStrip(this.components);
            this.columnsToolStripMenuItem = new ToolStripMenuItem();
            this.restoreColumnsToolStripMenuItem = new ToolStripMenuItem();
            this.tsmiAddToBasket = new ToolStripMenuItem();
            this.tsmiQuote = new ToolStripMenuItem();
            this.cmsResultRows = new ContextMenuStrip(this.components);
            this.treeGridViewResults = new TreeGridView();
            this.dgvCopy = new DataGridViewInputs();
            this.formTranslator1 = new FormTranslator(this.components);
            this.columnsMenuStrip.SuspendLayout();
            this.cmsResultRows.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeGridViewResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCopy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).BeginInit();
            this.SuspendLayout();
            // 
            // columnsMenuStrip
            // 
            this.columnsMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.columnsToolStripMenuItem,
            this.restoreColumnsToolStripMenuItem});
            this.columnsMenuStrip.Name = "columnsMenuStrip";
            this.columnsMenuStrip.Size = new Size(154, 48);
            // 
            // columnsToolStripMenuItem
            // 
            this.columnsToolStripMenuItem.Name = "columnsToolStripMenuItem";
            this.columnsToolStripMenuItem.Size = new Size(153, 22);
            this.columnsToolStripMenuItem.Text = "Columns";
            this.formTranslator1.SetTranslate(this.columnsToolStripMenuItem, true);
            this.columnsToolStripMenuItem.Click += new EventHandler(this.columnsToolStripMenuItem_Click);
            // 
            // restoreColumnsToolStripMenuItem
            // 
            this.restoreColumnsToolStripMenuItem.Name = "restoreColumnsToolStripMenuItem";
            this.restoreColumnsToolStripMenuItem.Size = new Size(153, 22);
            this.restoreColumnsToolStripMenuItem.Text = "Restore default";
            this.formTranslator1.SetTranslate(this.restoreColumnsToolStripMenuItem, true);
            this.restoreColumnsToolStripMenuItem.Click += new EventHandler(this.restoreColumnsToolStripMenuItem_Click);
            // 
            // tsmiAddToBasket
            // 
            this.tsmiAddToBasket.Name = "tsmiAddToBasket";
            this.tsmiAddToBasket.Size = new Size(147, 22);
            this.tsmiAddToBasket.Text = "Add to basket";
            this.formTranslator1.SetTranslate(this.tsmiAddToBasket, true);
            this.tsmiAddToBasket.Click += new EventHandler(this.tsmiAddToBasket_Click);
            // 
            // tsmiQuote
            // 
            this.tsmiQuote.Name = "tsmiQuote";
            this.tsmiQuote.Size = new Size(147, 22);
            this.tsmiQuote.Text = "Quote";
            this.formTranslator1.SetTranslate(this.tsmiQuote, true);
            this.tsmiQuote.Click += new EventHandler(this.tsmiQuote_Click);
            // 
            // cmsResultRows
            // 
            this.cmsResultRows.Items.AddRange(new ToolStripItem[] {
            this.tsmiAddToBasket,
            this.tsmiQuote});
            this.cmsResultRows.Name = "columnsMenuStrip";
            this.cmsResultRows.Size = new Size(148, 48);
            // 
            // treeGridViewResults
            // 
            this.treeGridViewResults.AllowDrop = true;
            this.treeGridViewResults.AllowUserToAddRows = false;
            this.treeGridViewResults.AllowUserToDeleteRows = false;
            this.treeGridViewResults.AllowUserToResizeRows = false;
            treeAlternatingRowsStyle.BackColor = Color.FromArgb(251, 251, 251);
            this.treeGridViewResults.AlternatingRowsDefaultCellStyle = treeAlternatingRowsStyle;
            this.treeGridViewResults.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.treeGridViewResults.BackgroundColor = SystemColors.Window;
            this.treeGridViewResults.BorderStyle = BorderStyle.None;
            this.treeGridViewResults.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.treeGridViewResults.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            treeColumnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            treeColumnHeadersStyle.BackColor = SystemColors.Control;
            treeColumnHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            treeColumnHeadersStyle.ForeColor = SystemColors.WindowText;
            treeColumnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            treeColumnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            treeColumnHeadersStyle.WrapMode = DataGridViewTriState.False;
            this.treeGridViewResults.ColumnHeadersDefaultCellStyle = treeColumnHeadersStyle;
            this.treeGridViewResults.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.treeGridViewResults.ColumnSort = false;
            this.treeGridViewResults.Dock = DockStyle.Fill;
            this.treeGridViewResults.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.treeGridViewResults.GridColor = Color.WhiteSmoke;
            this.treeGridViewResults.ImageList = null;
            this.treeGridViewResults.Location = new Point(0, 0);
            this.treeGridViewResults.MultiSelect = false;
            this.treeGridViewResults.Name = "treeGridViewResults";
            this.treeGridViewResults.ReadOnly = true;
            treeRowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            treeRowHeadersStyle.BackColor = SystemColors.Control;
            treeRowHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            treeRowHeadersStyle.ForeColor = SystemColors.WindowText;
            treeRowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            treeRowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            treeRowHeadersStyle.WrapMode = DataGridViewTriState.False;
            this.treeGridViewResults.RowHeadersDefaultCellStyle = treeRowHeadersStyle;
            this.treeGridViewResults.RowHeadersVisible = false;
            this.treeGridViewResults.ScrollBars = ScrollBars.Vertical;
            this.treeGridViewResults.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.treeGridViewResults.Size = new Size(638, 127);
            this.treeGridViewResults.TabIndex = 26;
            this.formTranslator1.SetTranslate(this.treeGridViewResults, true);
            this.treeGridViewResults.NodeExpanded += new ExpandedEventHandler(this.treeGridViewResults_NodeExpanded);
            this.treeGridViewResults.NodeCollapsing += new CollapsingEventHandler(this.treeGridViewResults_NodeCollapsing);
            this.treeGridViewResults.CellMouseClick += new DataGridViewCellMouseEventHandler(this.treeGridViewResults_CellMouseClick);
            this.treeGridViewResults.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.treeGridViewResults_CellMouseDoubleClick);
            this.treeGridViewResults.CellMouseEnter += new DataGridViewCellEventHandler(this.treeGridViewResults_CellMouseEnter);
            this.treeGridViewResults.CellPainting += new DataGridViewCellPaintingEventHandler(this.treeGridViewResults_CellPainting);
            this.treeGridViewResults.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.treeGridViewResults_ColumnHeaderMouseClick);
            this.treeGridViewResults.Sorted += new EventHandler(this.treeGridViewResults_Sorted);
            this.treeGridViewResults.KeyDown += new KeyEventHandler(this.treeGridViewResults_KeyDown);
            this.treeGridViewResults.Layout += new LayoutEventHandler(this.treeGridViewResults_Layout);
            this.treeGridViewResults.MouseClick += new MouseEventHandler(this.treeGridViewResults_MouseClick);
            this.treeGridViewResults.Resize += new EventHandler(this.treeGridViewResults_Resize);
            // 
            // dgvCopy
            // 
            this.dgvCopy.AllowDrop = true;
            this.dgvCopy.AllowUserToAddRows = false;
            this.dgvCopy.AllowUserToDeleteRows = false;
            this.dgvCopy.AllowUserToResizeRows = false;
            copyAlternatingRowsStyle.BackColor = Color.FromArgb(251, 251, 251);
            this.dgvCopy.AlternatingRowsDefaultCellStyle = copyAlternatingRowsStyle;
            this.dgvCopy.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCopy.BackgroundColor = SystemColors.Window;
            this.dgvCopy.BorderStyle = BorderStyle.None;
            this.dgvCopy.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dgvCopy.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            copyColumnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            copyColumnHeadersStyle.BackColor = SystemColors.Control;
            copyColumnHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            copyColumnHeadersStyle.ForeColor = SystemColors.WindowText;
            copyColumnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            copyColumnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            copyColumnHeadersStyle.WrapMode = DataGridViewTriState.False;
            this.dgvCopy.ColumnHeadersDefaultCellStyle = copyColumnHeadersStyle;
            this.dgvCopy.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            copyDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            copyDefaultCellStyle.BackColor = SystemColors.Window;
            copyDefaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            copyDefaultCellStyle.ForeColor = SystemColors.ControlText;
            copyDefaultCellStyle.NullValue = null;
            copyDefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            copyDefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            copyDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dgvCopy.DefaultCellStyle = copyDefaultCellStyle;
            this.dgvCopy.GridColor = Color.WhiteSmoke;
            this.dgvCopy.Location = new Point(0, 0);
            this.dgvCopy.MultiSelect = false;
            this.dgvCopy.Name = "dgvCopy";
            this.dgvCopy.ReadOnly = true;
            copyRowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            copyRowHeadersStyle.BackColor = SystemColors.Control;
            copyRowHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            copyRowHeadersStyle.ForeColor = SystemColors.WindowText;
            copyRowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            copyRowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            copyRowHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dgvCopy.RowHeadersDefaultCellStyle = copyRowHeadersStyle;
            this.dgvCopy.RowHeadersVisible = false;
            this.dgvCopy.ScrollBars = ScrollBars.Vertical;
            this.dgvCopy.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvCopy.Size = new Size(94, 39);
            this.dgvCopy.TabIndex = 25;
            this.formTranslator1.SetTranslate(this.dgvCopy, true);
            this.dgvCopy.Visible = false;
            // 
            // formTranslator1
            // 
            this.formTranslator1.Namespace = "SELDALIX.SSP.UserControls.ApplicationCalculation_Result";
            // 
            // ApplicationCalculation_Result
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.treeGridViewResults);
            this.Controls.Add(this.dgvCopy);
            this.DoubleBuffered = true;
            this.Margin = new Padding(0);
            this.Name = "ApplicationCalculation_Result";
            this.Size = new Size(638, 127);
            this.Tag = "";
            this.Resize += new EventHandler(this.ApplicationCalculation_Result_Resize);
            this.columnsMenuStrip.ResumeLayout(false);
            this.cmsResultRows.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeGridViewResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCopy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
