/*
 * A Windows Forms dialog that computes single-phase pressure drop against flow for one selected
 * heat exchanger and fluid, and plots and prints the results. It works either on a single
 * flow/pressure pair typed into the two small boxes, or on a seven-row range in the grid. On Load
 * it builds the named inputs, the default grid, the fluid and exchanger boxes and the unit boxes,
 * in that order, because each step reads what an earlier one created. A chosen exchanger goes
 * through SetSelectedHeatExchanger into m_SelectedHeatExchangers, and reading CalculatedChannel
 * both picks the side to compute and sets HEModelType, which the layout code then reads. The
 * Pressure Drop and CIP Check modes switch the grid between two and three columns, and the current
 * result table is kept in m_dataset for the print handlers to page through.
 */
#region NameSpaces
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP;
using SELDALIX.SSP.ErrorHandling;
using SELDALIX.SSP.Exchangers;
using SELDALIX.SSP.Properties;
using SELDALIX.SSP.Utilities;
using global::SSP.Fluids;
using System.Data.SqlClient;
using System.Windows.Forms.Design;
#endregion

namespace SELDALIX.SSP.UserControls
{
  /// <summary>
  /// 
  /// </summary>
  public class Pressuredrop : Form
  {
    #region Private Members
    //User inputs
    private FluidInput m_FluidInput = new FluidInput( FluidInputTypes.SingleFluid );
    /// <summary>
    /// Named inputs "Passes", "Channels", "RefTemp", "Pressuredrop" and "Flow", created by
    /// SetupInputs during Load. Nearly every handler indexes this collection by those names, so
    /// none of them may run before Load has built it.
    /// </summary>
    private SSPValueCollection m_pdInputValues;
    /// <summary>
    /// Width in pixels given to the unit label of each TextBoxWithUnit built in InputsForUI.
    /// </summary>
    private int m_UnitLabelWidth = 50;

    //User Controls
    private ExchangerTextBox tbExchanger;
    private FluidTextBox tbFluid;

    /// <summary>
    /// The five unit boxes are created in InputsForUI. tbuPasses is created but stays hidden,
    /// because the passes count is taken from cmbPasses instead.
    /// </summary>
    private TextBoxWithUnit tbuPressuredrop;
    private TextBoxWithUnit tbuFlow;
    private TextBoxWithUnit tbuChannels;
    private TextBoxWithUnit tbuPasses;
    private TextBoxWithUnit tbuRefTemp;

    /// <summary>
    /// Printing state kept between PrintPage calls. m_Page decides whether the property block is
    /// printed, which happens on page 1 only, and m_RowIndex is the next table row to print.
    /// tsbPrint_Click resets both before each job.
    /// </summary>
    private int m_Page;
    private int m_RowIndex;

    /// <summary>
    /// Set only as a side effect of reading CalculatedChannel, and read by
    /// checkinputsforheatExchanger to lay out the side combo box. The property must therefore be
    /// read before that layout code runs, or the layout uses a stale type.
    /// </summary>
    private ExchangerModelType HEModelType;

    /// <summary>
    /// Get the Applicable Calculated Channels Values
    /// </summary>
    internal SinglePhasePressureDropCalculation.CalculatedChannel CalculatedChannel
    {
      // Classifies the first selected exchanger and returns the side to compute. The cases are
      // tried in order and the first that applies wins. TrueDual applies when the exchanger's
      // model appears among Models rows matching the ParentID filter. Asymmetric applies when
      // channels 0 and 2 have different IDs and both have names. When the IDs differ and a name is
      // missing, the result is Symmetric if port switching is allowed and Asymmetric otherwise.
      // Matching IDs give Symmetric. The getter needs at least one selected exchanger with three
      // or more channels.
      get
      {
        // Each later case runs only while this flag is still false, so a match in an earlier case
        // cannot be overwritten by a later one.
        bool Calculatedchannelisassigned = false;
        System.Text.StringBuilder stringbuilder = new System.Text.StringBuilder();
        stringbuilder.Length = 0;
        stringbuilder.Append("ParentID = 38");



        // The rows are sorted by ModelID descending. Only ModelID is compared below, so the sort
        // order only affects how soon the loop breaks.
        DataView Models = new DataView(Database.GetDatabase().Data.Tables["Models"], stringbuilder.ToString(), "ModelID DESC", DataViewRowState.CurrentRows);

        if (Models != null)
        {
          for (int count = 0; count < Models.Count; count++)
          {
            // A match marks the model TrueDual. The side then follows the combo box: the second
            // item (index 1) gives Side2, while no item, index 0 or index -1 give Side1.
            if (m_SelectedHeatExchangers[0].ModelID == (int)Models[count]["ModelID"])
            {
              if (cmbAsyChannels.SelectedItem == null) //we need first set the Calculation type as default that will set Item selection
              {
                m_CalculatedChannel = SinglePhasePressureDropCalculation.CalculatedChannel.Side1;
              }
              else if (cmbAsyChannels.SelectedIndex == 0 || cmbAsyChannels.SelectedIndex == -1)
              {
                m_CalculatedChannel = SinglePhasePressureDropCalculation.CalculatedChannel.Side1;
              }
              else
              {
                m_CalculatedChannel = SinglePhasePressureDropCalculation.CalculatedChannel.Side2;
              }
              HEModelType = ExchangerModelType.TrueDual;
              Calculatedchannelisassigned = true;
              break;
            }
          }
        }

        //Both channels are named 
        if ((!Calculatedchannelisassigned) && m_SelectedHeatExchangers[0].Channels[0].ChannelID != m_SelectedHeatExchangers[0].Channels[2].ChannelID &&
            m_SelectedHeatExchangers[0].Channels[0].ChannelName != null && m_SelectedHeatExchangers[0].Channels[2].ChannelName != null)
        {
          if (cmbAsyChannels.SelectedItem == null) //we need first set the Calculation type as default that will set Item selection
          {
            m_CalculatedChannel = SinglePhasePressureDropCalculation.CalculatedChannel.Side1;
          }
          else if (cmbAsyChannels.SelectedIndex == 0 || cmbAsyChannels.SelectedIndex == -1)
          {
            m_CalculatedChannel = SinglePhasePressureDropCalculation.CalculatedChannel.Side1;
          }
          else
          {
            m_CalculatedChannel = SinglePhasePressureDropCalculation.CalculatedChannel.Side2;
          }
          HEModelType = ExchangerModelType.Asymmetric;
          Calculatedchannelisassigned = true;
        }
        //At least one channel is not named
        if ((!Calculatedchannelisassigned) && m_SelectedHeatExchangers[0].Channels[0].ChannelID != m_SelectedHeatExchangers[0].Channels[2].ChannelID)
        {
          // This is reached only when the channel IDs differ and at least one name is missing,
          // because the case with both names was handled above. Port switching decides whether the
          // side is fixed to Side1 or taken from the combo box.
          if (m_SelectedHeatExchangers[0].Channels[0].ChannelName == null || m_SelectedHeatExchangers[0].Channels[2].ChannelName == null)
          {
            if (m_SelectedHeatExchangers[0].PortSwitchAllowed)
            {
              m_CalculatedChannel = SinglePhasePressureDropCalculation.CalculatedChannel.Side1;

              HEModelType = ExchangerModelType.Symmetric;
              Calculatedchannelisassigned = true;
            }
            else
            {
              if (cmbAsyChannels.SelectedItem == null) //we need first set the Calculation type as default that will set Item selection
              {
                m_CalculatedChannel = SinglePhasePressureDropCalculation.CalculatedChannel.Side1;
              }
              else if (cmbAsyChannels.SelectedIndex == 0 || cmbAsyChannels.SelectedIndex == -1)
              {
                m_CalculatedChannel = SinglePhasePressureDropCalculation.CalculatedChannel.Side1;
              }
              else
              {
                m_CalculatedChannel = SinglePhasePressureDropCalculation.CalculatedChannel.Side2;
              }
              HEModelType = ExchangerModelType.Asymmetric;
              Calculatedchannelisassigned = true;
            }
          }
        }
        // The same channel ID on both sides means one geometry, so Side1 is returned whatever the
        // combo box shows.
        if ((!Calculatedchannelisassigned) && m_SelectedHeatExchangers[0].Channels[0].ChannelID == m_SelectedHeatExchangers[0].Channels[2].ChannelID) //Symmetrical
        {
          m_CalculatedChannel = SinglePhasePressureDropCalculation.CalculatedChannel.Side1;

          HEModelType = ExchangerModelType.Symmetric;
          Calculatedchannelisassigned = true;
        }
        // Every path above overwrites m_CalculatedChannel before it is returned, so the value
        // never comes from an earlier read.
        return m_CalculatedChannel;
      }
    }

    private SinglePhasePressureDropCalculation.CalculatedChannel m_CalculatedChannel;
    private List<KeyValuePair<int, string>> m_PlotItems;
    /// <summary>
    /// Builds a fresh two-entry list on each read and stores it in m_PlotItems. Keys 0 and 1 select
    /// between the two axis orders offered by the graph's plot selector.
    /// </summary>
    private List<KeyValuePair<int, string>> PlotItems
    {
      get
      {
        m_PlotItems = new List<KeyValuePair<int, string>>();
        m_PlotItems.Add(new KeyValuePair<int, string>(0, "Pressure drop V/s Flow"));
        m_PlotItems.Add(new KeyValuePair<int, string>(1, "Flow V/s Pressure drop"));
        return m_PlotItems;
      }
    }

    /// <summary>
    /// Holds only the table currently bound to pdgrid. SetDefaultGridInputs and CalculateRange
    /// clear it before adding their new table, and the print handlers read Tables[0].
    /// </summary>
    private DataSet m_dataset;
    private HeatExchangerCollection m_ValidHeatExchangersCollection;
    /// <summary>
    /// The exchangers picked by the user. Calculations and printing use index 0, and the validators
    /// require exactly one entry.
    /// </summary>
    private HeatExchangerCollection m_SelectedHeatExchangers;
    private string HExSet = string.Empty;
    /// <summary>
    /// Chooses between the two grid layouts. The radio button handlers and LoadInputDataForPD set
    /// it, and CalculateRange and SetDefaultGridInputs branch on it.
    /// </summary>
    UtilityName SelectedUtilityName = UtilityName.Pressuredrop;
    /// <summary>
    /// List of series handed to pfgControl. CalculateRange replaces it with the pressure drop texts
    /// followed by the flow texts, and pdgrid_OnPlotGraph appends a third list.
    /// </summary>
    ArrayList PlotData = new ArrayList();
    #endregion Private Members

    #region Public Members
    /// <summary>
    /// Get the Currently Selected Heat Exchangers
    /// </summary>
    public HeatExchangerCollection SelectedHeatExchangers
    {
      get { return m_SelectedHeatExchangers; }
    }

    /// <summary>
    /// Get all the Valid Heat Exchangers in the Database
    /// </summary>
    public HeatExchangerCollection ValidHeatExchangersCollection
    {
      get
      {
        // Each read rebuilds the list from the licence, the quickstart file and the database
        // through SetupValidHeatExchangerslists. Repeated reads therefore repeat all that work and
        // return a new collection each time.
        m_ValidHeatExchangersCollection = SetupValidHeatExchangerslists();
        return m_ValidHeatExchangersCollection;
      }
    }
    #endregion Public Members

    #region Delegates
    public delegate void KeyPressEventHandler( Object sender, KeyPressEventArgs e );
    public delegate void OnInputUnitChangeHandler( Object sender, EventArgs e, SSPValue value );
    #endregion Delegates

    #region Events
    /// <summary>
    /// Raised from tbu_OnInputUnitChange after the changed value has been given the fluid, and
    /// where needed the reference temperature, that its unit conversion uses.
    /// </summary>
    public event OnInputUnitChangeHandler OnInputUnitChange;
    public event KeyEventHandler KeyPress;
    #endregion Events

    #region Public Enums
    /// <summary>
    /// Selects the grid layout. Pressuredrop gives two columns, flow and pressure drop. CIPCheck
    /// gives three: flow, nominal pressure drop and measured pressure drop.
    /// </summary>
    public enum UtilityName
    {
      CIPCheck,
      Pressuredrop
    }

    /// <summary>
    /// Result of the classification in CalculatedChannel. Symmetric hides the side combo box, while
    /// Asymmetric and TrueDual show it with two sides.
    /// </summary>
    internal enum ExchangerModelType
    {
      Symmetric,
      Asymmetric,
      TrueDual
    }

    /// <summary>
    /// Class to return in case of Quickstart calc types. it needs an XML representation/expression and the Calc Method in SSP.Engine that will handle it
    /// </summary>
    internal class QuickStartHelper : MainForm.SSPHelperClass
    {
      /// <summary>
      /// Value type of the helper list declared in SetupValidHeatExchangerslists. It keeps a
      /// calculation class name and an interface type alongside the XML text held by its base
      /// class.
      /// </summary>
      private string m_Class;
      private CALCULATIONINTERFACETYPE m_CalcInterfaceType;

      public QuickStartHelper()
      {
      }

      public QuickStartHelper(string calculationClass, string xml, CALCULATIONINTERFACETYPE type)
      {
        Class = calculationClass;
        XML = xml;
        m_CalcInterfaceType = type;
      }

      public string Class
      {
        get { return m_Class; }
        set { m_Class = value; }
      }

      public CALCULATIONINTERFACETYPE Type
      {
        get { return m_CalcInterfaceType; }
        set { m_CalcInterfaceType = value; }
      }
    }
    #endregion Public Enums

    #region Constructor
    /// <summary>
    /// Only the designer setup and the graph and grid wiring happen here. The inputs, the grid
    /// contents and the text boxes are built later by LoadInputDataForPD from the Load event.
    /// </summary>
    public Pressuredrop()
    {
      InitializeComponent();
      m_dataset = new DataSet();
      m_SelectedHeatExchangers = new HeatExchangerCollection();
      pfgControl.UtilityName = " Pressuredrop";
      // This is only a placeholder header. CalculateRange later replaces it with the grid's actual
      // column headers, which carry the current unit names.
      pfgControl.HeaderText = new string[] { "Flow [kg/s]", "Pressure drop [kPa]" };
      pfgControl.PlotDataPoints = null;
      pfgControl.PlotDataPointsforMPD = null;
      pfgControl.PlotItemsSelector = PlotItems;
      // The grid's calculate, restore and measured-cell events are wired once here. Calculate runs
      // CalculateRange, restore rebuilds the default grid, and a measured-cell click replots the
      // measured series.
      pdgrid.OnCalculateRangeClick += pdgrid_OnCalculateRangeClick;
      pdgrid.OnRestoreClick += pdgrid_OnRestoreClick;
      pdgrid.OnMeasuredPDCellClick += new CustomGrid.OnMeasuredPDCellClickHandler(pdgrid_OnMeasuredPDCellClick);
    }
    #endregion Constructor

    #region Public Methods
    /// <summary>
    /// Fill the inputs in the Grid with default values with default units
    /// </summary>
    internal void SetDefaultGridInputs()
    {
      // Seven default values. Both branches write exactly seven rows, and CalculateRange later
      // reads rows 0 to 6, so the grid must keep at least seven rows.
      double[] flowvalues = { 0.020, 0.040, 0.080, 0.200, 0.400, 1.000, 2.000 };
      DataTable table = new DataTable();
      DataRow row = null;
      // Column names embed the current unit name; a unit named "kg/s", for example, gives "Flow
      // [kg/s]". Every later row access rebuilds the same string, so the names must match exactly.
      table.Columns.Add("Flow [" + m_pdInputValues["Flow"].Unit.Name + "]");
      // In CIP mode the defaults go into the flow column. In pressure drop mode they go into the
      // pressure drop column. In both cases the column that receives the defaults becomes the
      // input column.
      if (SelectedUtilityName == UtilityName.CIPCheck)
      {
        table.Columns.Add("Nominal Pressure drop [" + m_pdInputValues["Pressuredrop"].Unit.Name + "]");

        table.Columns.Add("Measured Pressure drop [" + m_pdInputValues["Pressuredrop"].Unit.Name + "]");
        for (int i = 0; i < 7; i++)
        {
          row = table.NewRow();
          row["Flow [" + m_pdInputValues["Flow"].Unit.Name + "]"] = flowvalues[i];
          table.Rows.Add(row);
        }
      }
      else
      {
        table.Columns.Add("Pressure drop [" + m_pdInputValues["Pressuredrop"].Unit.Name + "]");
        for (int i = 0; i < 7; i++)
        {
          row = table.NewRow();
          row["Pressure drop [" + m_pdInputValues["Pressuredrop"].Unit.Name + "]"] = flowvalues[i];
          table.Rows.Add(row);
        }
      }
      // The old table is dropped first, so that Tables[0], which printing reads, is always the
      // table now shown.
      m_dataset.Tables.Clear();
      pdgrid.DataSource = table;
      m_dataset.Tables.Add(table);
      // Sorting is switched off so that grid row i stays the i-th entry. CalculateRange pairs grid
      // rows with array positions by index.
      foreach (DataGridViewColumn columns in pdgrid.dgvRange.Columns)
      {
        columns.SortMode = DataGridViewColumnSortMode.NotSortable;
      }
      tscShowGraph.ToolStripCheckBoxControl.CheckState = CheckState.Checked;
      // The input column, the one that received the defaults, becomes m_SelectedGridColumn. It is
      // shaded light gray and gets the caret in row 0, while the other column is white. In CIP
      // mode the nominal column 1 is also made read-only.
      if (SelectedUtilityName == UtilityName.CIPCheck)
      {
        pdgrid.dgvRange.Columns[1].DefaultCellStyle.BackColor = System.Drawing.Color.White;
        pdgrid.dgvRange.Columns[0].DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
        pdgrid.dgvRange.CurrentCell = pdgrid.dgvRange[0, 0];
        pdgrid.m_SelectedGridColumn = 0;
        pdgrid.dgvRange[0, 0].Selected = true;
        pdgrid.dgvRange[1, 0].Selected = false;
        pdgrid.dgvRange.Columns[1].ReadOnly = true;
      }
      else
      {
        pdgrid.dgvRange.Columns[1].DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
        pdgrid.dgvRange.Columns[0].DefaultCellStyle.BackColor = System.Drawing.Color.White;
        pdgrid.dgvRange.CurrentCell = pdgrid.dgvRange[1, 0];
        pdgrid.m_SelectedGridColumn = 1;
        pdgrid.dgvRange[0, 0].Selected = false;
        pdgrid.dgvRange[1, 0].Selected = true;
      }
      // The graph panel is shown and SetDefaultGraph draws an empty graph, so results from an
      // earlier calculation disappear.
      panelGraph.Visible = true;
      SetDefaultGraph();
    }

    #endregion

    #region Private Methods

    #region Setup

    /// <summary>
    /// Creates the five named inputs and then overrides their starting values: Passes becomes 1,
    /// Channels 10 and RefTemp 25 in SI terms. Passes and Channels carry no unit. The other three
    /// take the default unit of their unit group.
    /// </summary>
    private void SetupInputs()
    {
      m_pdInputValues = new SSPValueCollection();
      m_pdInputValues.Add(new SSPValue("Passes", 10, "Number of passes", null, null,
                         "Enter the number of passes here", null, "TextBoxWithUnit", true, 3));
      m_pdInputValues.Add(new SSPValue("Channels", 20, "Number of channels", null, null,
                                       "Define which side has an extra channel", null, "TextBoxWithUnit", true, 4));
      m_pdInputValues.Add(new SSPValue("RefTemp", 30, "RefTemp", null, null,
                                       "Enter ref temp", Units.AllUnitGroups["Temperatures"].DefaultUnit,
                                       "TextBoxWithUnit", 5));
      m_pdInputValues.Add(new SSPValue("Pressuredrop", 40, "Pressuredrop", null, null,
                                       "Enter Pressuredrop", Units.AllUnitGroups["Pressure"].DefaultUnit,
                                       "TextBoxWithUnit", 6));
      m_pdInputValues.Add(new SSPValue("Flow", 50, "Flow", null, null,
                                       "Enter Flow", Units.AllUnitGroups["Flows"].DefaultUnit,
                                       "TextBoxWithUnit", 7));
      // Value is set for the unitless counts and SIValue for the temperature. The 25 is therefore
      // taken in SI terms, whichever unit is displayed.
      foreach (SSPValue input in m_pdInputValues)
      {
        switch (input.Name)
        {
          case "Passes":
            {
              input.Value = 1;
              break;
            }
          case "Channels":
            {
              input.Value = 10;
              break;
            }
          case "RefTemp":
            {
              input.SIValue = 25;
              break;
            }
        }
      }
    }

    /// <summary>
    /// Setup the Heat Exchanger Textbox with the Heat Exchangers retrieved
    /// </summary>
    private void HeatExchangerTextboxload()
    {
      // The default exchanger is selected by alias before the box is built, because the
      // ExchangerTextBox constructor takes the current selection. An alias that is not in the
      // valid list leaves the selection empty. ValidHeatExchangersCollection is rebuilt on each of
      // its two reads here.
      SetSelectedHeatExchanger(Properties.Settings.Default.PDDefaultHE.ToString());
      tbExchanger = new ExchangerTextBox(SelectedHeatExchangers, ValidHeatExchangersCollection);
      tbExchanger.Name = "cmbTreeExchangers";
      tbExchanger.Location = new Point(99, 0);
      tbExchanger.Size = new System.Drawing.Size(192, 21);
      tbExchanger.TabIndex = 1;
      // Leave, PopupClosed and the Return key all end in checkinputsforheatExchanger, which lays
      // out the side combo box for the chosen exchanger.
      tbExchanger.Leave += new EventHandler(textBox_Leave);
      tbExchanger.PopupClosed += new EventHandler(tbExchanger_PopupClosed);
      tbExchanger.KeyDown += new KeyEventHandler(tbExchanger_KeyDown);
      tbExchanger.Anchor = AnchorStyles.Left;
      tbExchanger.Dock = DockStyle.Fill;
      // The box spans both columns of tlpHeatExchanger until an asymmetric or dual exchanger
      // narrows it to one column, which makes room for cmbAsyChannels.
      tlpHeatExchanger.Controls.Add(tbExchanger, 0, 0);
      tlpHeatExchanger.SetCellPosition(tbExchanger, new System.Windows.Forms.TableLayoutPanelCellPosition(0, 0));
      tlpHeatExchanger.SetColumnSpan(tbExchanger, 2);
    }

    /// <summary>
    /// Setup the Fluid Textbox and it Events
    /// </summary>
    private void FluidTextboxload()
    {
      // The default fluid ID comes from settings. The fluid is created on m_FluidInput, which is
      // then handed to the FluidTextBox, and later code reads the fluid through
      // tbFluid.FluidInput.
      m_FluidInput.Fluid = Database.GetDatabase().FluidDataBase.CreateFluid(Convert.ToInt32(Properties.Settings.Default.PDDefaultFluid), new FluidPropertyType(0, false, 0));
      tbFluid = new FluidTextBox(m_FluidInput);
      tbFluid.Location = new Point(99, 39);
      tbFluid.Name = FormTranslator.Translate("SELDALIX.SSP.Text.Fluid", Properties.Settings.Default.WorkingLanguage, "Fluid");
      tbFluid.IsComboBox = true;
      tbFluid.TabIndex = 2;
      // Selecting a fluid and leaving the box both rerun ValidateInputs. That recolours the box
      // and decides whether the single-point group is enabled.
      tbFluid.FluidSelected += new FluidSelectedDelegate(fluid_FluidSelected);
      tbFluid.Leave += new EventHandler(tbFluid_Leave);
      tplUIPanel.Controls.Add(tbFluid, 1, 1);
      tbFluid.Size = new System.Drawing.Size(192, 21);
      tbFluid.Dock = DockStyle.Fill;
    }

    /// <summary>
    /// Load User Controls for various Input parameters and their events
    /// </summary>
    private void InputsForUI()
    {
      // Builds the five unit boxes and binds each one to its SSPValue. The Name, "tbuValue"
      // followed by the input name (for example "tbuValueChannels"), is how CheckPasses,
      // CheckChannels and CheckRefTemp find the controls again.
      tbuPasses = new TextBoxWithUnit();
      tbuPasses.OnInputUnitChange += tbu_OnInputUnitChange;
      tbuPasses.Location = new Point(100, 64);
      tbuPasses.Name = string.Format("tbuValue{0}", m_pdInputValues["Passes"].Name);
      tbuPasses.UnitLabelWidth = m_UnitLabelWidth;
      tbuPasses.Validating += new System.ComponentModel.CancelEventHandler(tbu_Validating);
      tbuPasses.OnValueChange += new TextBoxWithUnit.OnValueChanged(tbu_OnValueChange);
      tbuPasses.Value = m_pdInputValues["Passes"];

      tbuPasses.Size = new System.Drawing.Size(100, 20);
      tplUIPanel.Controls.Add(tbuPasses, 1, 2);
      tbuPasses.Visible = false;
      tbuChannels = new TextBoxWithUnit();
      tbuChannels.OnInputUnitChange += tbu_OnInputUnitChange;
      tbuChannels.Location = new Point(100, 88);
      tbuChannels.Size = new System.Drawing.Size(100, 60);
      tbuChannels.Name = string.Format("tbuValue{0}", m_pdInputValues["Channels"].Name);
      tbuChannels.UnitLabelWidth = m_UnitLabelWidth;
      tbuChannels.Validating += new System.ComponentModel.CancelEventHandler(tbu_Validating);
      tbuChannels.OnValueChange += new TextBoxWithUnit.OnValueChanged(tbu_OnValueChange);
      tbuChannels.Value = m_pdInputValues["Channels"];
      tbuChannels.Dock = DockStyle.Fill;
      // tbuChannels sits inside tlpChannels rather than directly in tplUIPanel, which is why
      // CheckChannels looks it up through tlpChannels.
      tlpChannels.Controls.Add(tbuChannels, 0, 0);
      // Adding lblPassesInfo here moves it out of tlpPasses, because a control has only one
      // parent. The label then sits beside the channel box.
      tlpChannels.Controls.Add(lblPassesInfo, 1, 0);
      tplUIPanel.Controls.Add(tlpChannels, 1, 3);
      tbuRefTemp = new TextBoxWithUnit();
      tbuRefTemp.OnInputUnitChange += tbu_OnInputUnitChange;
      tbuRefTemp.Location = new Point(100, 110);
      tbuRefTemp.Size = new System.Drawing.Size(100, 20);
      tbuRefTemp.Name = string.Format("tbuValue{0}", m_pdInputValues["RefTemp"].Name);
      tbuRefTemp.UnitLabelWidth = m_UnitLabelWidth;
      tbuRefTemp.Validating += new System.ComponentModel.CancelEventHandler(tbu_Validating);
      tbuRefTemp.OnValueChange += new TextBoxWithUnit.OnValueChanged(tbu_OnValueChange);
      tbuRefTemp.Value = m_pdInputValues["RefTemp"];
      tbuRefTemp.Left = 100;
      tbuRefTemp.Size = new System.Drawing.Size(100, 26);
      tplUIPanel.Controls.Add(tbuRefTemp, 1, 4);
      // The pressure drop and flow boxes get no OnValueChange handler. Their results are driven by
      // the key press handlers that ActivateKeyPressEvents attaches.
      tbuPressuredrop = new TextBoxWithUnit();
      tbuPressuredrop.OnInputUnitChange += tbu_OnInputUnitChange;
      tbuPressuredrop.Location = new Point(147, 33);
      tbuPressuredrop.Size = new System.Drawing.Size(100, 20);
      tbuPressuredrop.Name = string.Format("tbuValue{0}", m_pdInputValues["Pressuredrop"].Name);
      tbuPressuredrop.UnitLabelWidth = m_UnitLabelWidth;
      tbuPressuredrop.Validating += new System.ComponentModel.CancelEventHandler(tbu_Validating);
      tbuPressuredrop.Value = m_pdInputValues["Pressuredrop"];
      tbuPressuredrop.Left = 170;
      tbuPressuredrop.Size = new System.Drawing.Size(85, 26);
      tlpSpecificPanel.Controls.Add(tbuPressuredrop, 2, 1);
      tbuFlow = new TextBoxWithUnit();
      tbuFlow.OnInputUnitChange += tbu_OnInputUnitChange;
      tbuFlow.Location = new Point(30, 33);
      tbuFlow.Size = new System.Drawing.Size(100, 20);
      tbuFlow.Name = string.Format("tbuValue{0}", m_pdInputValues["Flow"].Name);
      tbuFlow.UnitLabelWidth = m_UnitLabelWidth;
      tbuFlow.Validating += new System.ComponentModel.CancelEventHandler(tbu_Validating);
      // The inner "tbValue" box of the flow control is narrowed and anchored so that the value and
      // its unit fit in the left cell of tlpSpecificPanel.
      tbuFlow.Controls["tbValue"].Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
      tbuFlow.Controls["tbValue"].Size = new System.Drawing.Size(55, 26);
      tbuFlow.Value = m_pdInputValues["Flow"];
      tbuFlow.Left = 20;
      tbuFlow.Size = new System.Drawing.Size(100, 26);
      tlpSpecificPanel.Controls.Add(tbuFlow, 0, 1);

    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Replaces the selection with the exchanger of that alias, or leaves it empty when that
    /// exchanger is not in the valid list. After Clear the Contains check on the selection cannot
    /// match, so at most one entry results.
    /// </summary>
    private void SetSelectedHeatExchanger(string HExAliasName)
    {
      m_SelectedHeatExchangers.Clear();
      HeatExchanger heatExchanger = HeatExchangers.AllHeatExchangers.GetHeatExchangerByAlias(HExAliasName);
      if (ValidHeatExchangersCollection.Contains(heatExchanger) && !m_SelectedHeatExchangers.Contains(heatExchanger))
        m_SelectedHeatExchangers.Add(heatExchanger);
    }

    /// <summary>
    /// Unlike the alias overload, this one appends without clearing. Repeated calls can therefore
    /// leave more than one selected exchanger, which the validators reject.
    /// </summary>
    private void SetSelectedHeatExchanger(int HExID)
    {
      HeatExchanger HeatExchanger = HeatExchangers.AllHeatExchangers.GetHeatExchangerById(HExID);
      if (ValidHeatExchangersCollection.Contains(HeatExchanger))
        m_SelectedHeatExchangers.Add(HeatExchanger);
    }

    /// <summary>
    /// Computes the mass flow for a pressure drop typed as text in the pressure box's unit. The
    /// text is parsed with the current culture, and its SI value is copied into the Pressuredrop
    /// input. That value goes to CalculateMassFlowRate with the exchanger, the classified side,
    /// passes, channels and reference temperature. Empty text clears the flow box instead.
    /// </summary>
    private void SetFlowTbuValue(string PressureValue)
    {
      if (PressureValue != string.Empty)
      {
        tbuPressuredrop.Value.Value = Convert.ToDouble(PressureValue);
        m_pdInputValues["Pressuredrop"].SIValue = tbuPressuredrop.Value.SIValue;
        // The same fluid fills both entries of the two-fluid array that the calculation takes.
        Fluid[] fluids = new Fluid[] { tbFluid.FluidInput.Fluid, tbFluid.FluidInput.Fluid };
        SinglePhasePressureDropCalculation SPressureDrop = new SinglePhasePressureDropCalculation();

        double MassFlowRate;
        if (tbuPressuredrop.Value.SIValue != null)
        {
          // Reading CalculatedChannel here also refreshes HEModelType. The result is stored as the
          // Flow input's SI value, and the flow box text is then taken from that input's
          // FormattedValue.
          MassFlowRate = SPressureDrop.CalculateMassFlowRate(m_SelectedHeatExchangers[0], CalculatedChannel, fluids, (int)m_pdInputValues["Passes"].Value, (int)m_pdInputValues["Channels"].Value, (double)m_pdInputValues["RefTemp"].SIValue, (double)m_pdInputValues["Pressuredrop"].SIValue);
          m_pdInputValues["Flow"].SIValue = (MassFlowRate);
          MassFlowRate = (Units.AllUnitGroups["Flows"].DefaultUnit.DensityCalculation == DensityCalculations.MassPerVolume) ? Units.AllUnitGroups["Flows"].DefaultUnit.ConvertFromSI(MassFlowRate, tbFluid.FluidInput.Fluid, (double)m_pdInputValues["RefTemp"].SIValue) : Units.AllUnitGroups["Flows"].DefaultUnit.ConvertFromSI(MassFlowRate);
          tbuFlow.TextValue = Convert.ToString(m_pdInputValues["Flow"].FormattedValue, System.Globalization.CultureInfo.CurrentCulture);
        }
      }
      else
      {
        tbuFlow.TextValue = string.Empty;
      }
    }

    /// <summary>
    /// Counterpart of SetFlowTbuValue. It parses a flow typed in the flow box's unit and stores its
    /// SI value in the Flow input. It then computes the pressure drop with CalculatePressureDrop
    /// and shows the Pressuredrop input's FormattedValue in the pressure box. Empty text clears
    /// that box.
    /// </summary>
    private void SetPressureTbuValue(string FlowValue)
    {
      if (FlowValue != string.Empty)
      {
        tbuFlow.Value.Value = Convert.ToDouble(FlowValue);
        m_pdInputValues["Flow"].SIValue = tbuFlow.Value.SIValue;
        Fluid[] fluids = new Fluid[] { tbFluid.FluidInput.Fluid, tbFluid.FluidInput.Fluid };
        SinglePhasePressureDropCalculation SPressureDrop = new SinglePhasePressureDropCalculation();
        double PressureDrop;
        if (tbuFlow.Value.SIValue != null)
        {
          PressureDrop = SPressureDrop.CalculatePressureDrop(m_SelectedHeatExchangers[0], CalculatedChannel, fluids, (int)m_pdInputValues["Passes"].Value, (int)m_pdInputValues["Channels"].Value, (double)m_pdInputValues["RefTemp"].SIValue, (double)m_pdInputValues["Flow"].SIValue);
          m_pdInputValues["Pressuredrop"].SIValue = (PressureDrop);
          PressureDrop = Units.AllUnitGroups["Pressure"].DefaultUnit.ConvertFromSI(PressureDrop);
          tbuPressuredrop.TextValue = Convert.ToString(m_pdInputValues["Pressuredrop"].FormattedValue, System.Globalization.CultureInfo.CurrentCulture);
        }
      }
      else
      {
        tbuPressuredrop.TextValue = string.Empty;
      }
    }

    private void UpdateFluidProperties()
    {
    }
    #endregion Private Methods

    #region Event Methods

    /// <summary>
    /// Startup sequence run from Load, where the order matters. SetupInputs creates the inputs
    /// whose unit names SetDefaultGridInputs reads, and InputsForUI creates the boxes that
    /// ActivateKeyPressEvents subscribes to. Selecting the first passes item fires
    /// cmbPasses_SelectedIndexChanged, which writes Passes and fills lblPassesInfo.
    /// </summary>
    private void LoadInputDataForPD()
    {
      // If the CIP button is already checked, the mode is switched first so that the grid is built
      // with three columns.
      if (!rbPressuredrop.Checked)
      {
        SelectedUtilityName = UtilityName.CIPCheck;
      }
      SetupInputs();
      SetDefaultGridInputs();
      FluidTextboxload();
      HeatExchangerTextboxload();
      InputsForUI();
      cmbPasses.SelectedItem = cmbPasses.Items[0];
      ActivateKeyPressEvents(true);
    }

    /// <summary>
    /// Used when switching to CIP. It reuses the inputs and controls built at load, rebuilds the
    /// grid in three-column form, resets passes to 1 and re-subscribes the key handlers without
    /// creating duplicates.
    /// </summary>
    private void LoadInputDataForCIP()
    {
      SetDefaultGridInputs();
      lblPassesInfo.Visible = true;
      cmbPasses.SelectedItem = cmbPasses.Items[0];
      ActivateKeyPressEvents(true);
    }

    /// <summary>
    /// Recomputes the alarm colours and decides whether the single-point group gbspecificCalc is
    /// enabled. It is enabled only when passes, channels, reference temperature, a fluid, exactly
    /// one exchanger and the exchanger box are all present. In that case the Flow input also
    /// receives the reference temperature and the fluid, for density-based unit conversions.
    /// </summary>
    private void ValidateInputs()
    {
      if (m_pdInputValues["Channels"].SIValue == null)
      {
        tbuChannels.Alarm = Color.LightCoral;
        tbuChannels.ToolTipWarning = "Channels cannot be empty";
      }
      else
      {
        tbuChannels.ToolTipWarning = "";
        // CheckChannels sets its own range alarm, but its result does not disable the group.
        CheckChannels(m_pdInputValues["Channels"].SIValue.Value);
      }
      if (m_pdInputValues["RefTemp"].SIValue == null)
      {
        tbuRefTemp.Alarm = Color.LightCoral;
        tbuRefTemp.ToolTipWarning = "Reference temperature cannot be empty";
      }
      else
      {
        tbuRefTemp.ToolTipWarning = "";
        CheckRefTemp(m_pdInputValues["RefTemp"].SIValue.Value);
      }
      if (m_pdInputValues["Passes"].SIValue == null || m_pdInputValues["Channels"].SIValue == null ||
          m_pdInputValues["RefTemp"].SIValue == null || tbFluid.FluidInput.Fluid == null ||
          !(m_SelectedHeatExchangers.Count == 1) || tbExchanger == null)
      {
        if (tbFluid.FluidInput.Fluid == null)
        {
          tbFluid.Controls["tbFluid"].BackColor = System.Drawing.Color.LightCoral;
          tbFluid.BackColor = System.Drawing.Color.LightCoral;
        }
        gbspecificCalc.Enabled = false;
      }
      else
      {
        tbFluid.BackColor = System.Drawing.SystemColors.Window;
        tbFluid.Controls["tbFluid"].BackColor = System.Drawing.SystemColors.Window;
        m_pdInputValues["Flow"].RefTemp = (double)m_pdInputValues["RefTemp"].SIValue;
        m_pdInputValues["Flow"].Fluid = tbFluid.FluidInput.Fluid;
        gbspecificCalc.Enabled = true;

      }
    }

    /// <summary>
    /// Range checks for passes, then channels, then temperature. The &amp;&amp; chain stops at the
    /// first failure, so only the failing box's alarm is refreshed. SIValue.Value throws on an
    /// empty input, so callers place this method after ValidateTextBoxInputs in an &amp;&amp;
    /// chain.
    /// </summary>
    private bool ValidateInputsForCalculation()
    {
      bool validInput = false;

      if (CheckPasses(m_pdInputValues["Passes"].SIValue.Value))
      {
        if (CheckChannels(m_pdInputValues["Channels"].SIValue.Value))
        {
          if (CheckRefTemp(m_pdInputValues["RefTemp"].SIValue.Value))
            validInput = true;
        }
      }

      return validInput;
    }

    /// <summary>
    /// Accepts 1 to 6 inclusive. When the box is found, a value of 0 or 7 turns it coral with a
    /// tooltip warning and returns false, while 6 clears the alarm. The box is looked up in
    /// tplUIPanel by its "tbuValue" name.
    /// </summary>
    private bool CheckPasses(double Passes)
    {
      bool valid = true;
      Control control = tplUIPanel.Controls[string.Format("tbuValue{0}", m_pdInputValues["Passes"].Name)];
      if (Passes < 1 || Passes > 6)
      {
        if (control != null)
        {
          ((TextBoxWithUnit)control).Alarm = Color.LightCoral;
          ((TextBoxWithUnit)control).ToolTipWarning = "Number of passes should be greater than 1 and less than 6";
          valid = false;
        }
      }
      else
      {
        ((TextBoxWithUnit)control).Alarm = System.Drawing.SystemColors.Window;
        ((TextBoxWithUnit)control).ToolTipWarning = "";

      }
      return valid;
    }

    /// <summary>
    /// Accepts 1 to 999 inclusive: 0.5 and 1000 fail, 10 passes. The box is found through
    /// tlpChannels, where InputsForUI placed it.
    /// </summary>
    private bool CheckChannels(double Channels)
    {
      bool valid = true;
      Control control = tplUIPanel.Controls["tlpChannels"].Controls[string.Format("tbuValue{0}", m_pdInputValues["Channels"].Name)];
      if (Channels < 1 || Channels > 999)
      {
        if (control != null)
        {
          ((TextBoxWithUnit)control).Alarm = Color.LightCoral;
          ((TextBoxWithUnit)control).ToolTipWarning = "Number of Channels should be between 1 and 999";
          valid = false;

        }
      }
      else
      {
        ((TextBoxWithUnit)control).Alarm = System.Drawing.SystemColors.Window;
        ((TextBoxWithUnit)control).ToolTipWarning = "";
      }
      return valid;
    }

    /// <summary>
    /// Compares the stored reference temperature with bounds derived from the fluid's TminC and
    /// TmaxC and colours the box to match. Any exception inside, including one caused by a missing
    /// fluid, is swallowed. The method then returns true unless the out-of-limits branch had
    /// already run.
    /// </summary>
    private bool CheckRefTemp(double RefTemp)
    {
      bool valid = true;
      try
      {
        Control control = tplUIPanel.Controls[string.Format("tbuValue{0}", m_pdInputValues["RefTemp"].Name)];
        if (control != null)
        {
          //reference temperature should be in allowed range
          if (!(m_pdInputValues["RefTemp"].SIValue > (tbFluid.FluidInput.Fluid.TminC + 409.725)) &&
              !(m_pdInputValues["RefTemp"].SIValue < (tbFluid.FluidInput.Fluid.TmaxC - 409.725)))
          {
            ((TextBoxWithUnit)control).Alarm = System.Drawing.SystemColors.Window;
            ((TextBoxWithUnit)control).ToolTipWarning = "";
          }
          else
          {
            ((TextBoxWithUnit)control).Alarm = System.Drawing.Color.LightCoral;
            ((TextBoxWithUnit)control).ToolTipWarning = "Calculated/ specified temperature(s) outside limits";
            valid = false;
            
          }
        }
        else
        {
           ((TextBoxWithUnit)control).Alarm = System.Drawing.SystemColors.Window;
            ((TextBoxWithUnit)control).ToolTipWarning = "";
        }

      }
      catch (Exception)
      {
      }
      return valid;
    }

    /// <summary>
    /// Lays out the exchanger row for the current selection. With anything other than exactly one
    /// exchanger, the box turns coral, the side combo box is hidden and the box spans both columns.
    /// With one exchanger, the box shows its alias and HEModelType chooses the layout. Exceptions
    /// are swallowed, leaving the layout as far as it got.
    /// </summary>
    private void checkinputsforheatExchanger(ExchangerTextBox tbTextBox)
    {
      try
      {
        tbExchanger = tbTextBox;
        //Not valid input either 1 or 0 heatexchanger then ask them to choose corecct ones
        if (m_SelectedHeatExchangers.Count >= 0 && m_SelectedHeatExchangers.Count != 1)
        {
          tbExchanger.BackColor = System.Drawing.Color.LightCoral;
          tbExchanger.ToolTipWarning = "Exactly one heat exchanger must be specified";
          cmbAsyChannels.Visible = false;
          tlpHeatExchanger.SetCellPosition(tbExchanger, new System.Windows.Forms.TableLayoutPanelCellPosition(0, 0));
          tlpHeatExchanger.SetColumnSpan(tbExchanger, 2);
          tbExchanger.Size = new System.Drawing.Size(192, 21);
        }
        else //Valid input other wise
        {
          tbExchanger.BackColor = System.Drawing.Color.White;
          tbExchanger.ToolTipWarning = "";
          // Clearing the items also clears the selection. The null checks below therefore select
          // the first side every time this runs, and a side picked earlier is not kept.
          cmbAsyChannels.Items.Clear(); 
          if (m_SelectedHeatExchangers.Count == 1)
          {
            if (tbExchanger.Text != m_SelectedHeatExchangers[0].Alias)
            {
              tbExchanger.Text = m_SelectedHeatExchangers[0].Alias; 
            }
            // TrueDual models always offer the generic names Side1 and Side2.
            if (HEModelType == ExchangerModelType.TrueDual)
            {
              tlpHeatExchanger.SetCellPosition(tbExchanger, new System.Windows.Forms.TableLayoutPanelCellPosition(0, 0));
              tlpHeatExchanger.SetColumnSpan(tbExchanger, 1);
              tbExchanger.Size = new System.Drawing.Size(135, 21);
              cmbAsyChannels.Items.Clear();
              cmbAsyChannels.Visible = true;
              cmbAsyChannels.Items.Add("Side1");
              cmbAsyChannels.Items.Add("Side2");
              if (cmbAsyChannels.SelectedItem == null) //we need first set the Calculation type as default that will set Item selection
              {
                cmbAsyChannels.SelectedItem = cmbAsyChannels.Items[0];
              }
            }
            else if (HEModelType == ExchangerModelType.Asymmetric) //Asymmectric , side 1 or Side 2 should be chosen.
            {
              tlpHeatExchanger.SetCellPosition(tbExchanger, new System.Windows.Forms.TableLayoutPanelCellPosition(0, 0));
              tlpHeatExchanger.SetColumnSpan(tbExchanger, 1);
              tbExchanger.Size = new System.Drawing.Size(135, 21);
              
              cmbAsyChannels.Items.Clear();
              cmbAsyChannels.Visible = true;
              // Asymmetric models show their two channel names when they have them, and the
              // generic Side1 and Side2 when both names are missing.
              if (m_SelectedHeatExchangers[0].Channels[0].ChannelName == null && m_SelectedHeatExchangers[0].Channels[2].ChannelName == null)
              {
                cmbAsyChannels.Items.Add("Side1");
                cmbAsyChannels.Items.Add("Side2");
              }
              else
              {
                cmbAsyChannels.Items.Add(m_SelectedHeatExchangers[0].Channels[0].ChannelName);
                cmbAsyChannels.Items.Add(m_SelectedHeatExchangers[0].Channels[2].ChannelName);
              }
              if (cmbAsyChannels.SelectedItem == null) //we need first set the Calculation type as default that will set Item selection
              {
                cmbAsyChannels.SelectedItem = cmbAsyChannels.Items[0];
              }
            }
            else
            {
              // Symmetric: there is one geometry, so no side choice is offered and the box takes
              // the full row width again.
              cmbAsyChannels.Visible = false;
              tlpHeatExchanger.SetCellPosition(tbExchanger, new System.Windows.Forms.TableLayoutPanelCellPosition(0, 0));
              tlpHeatExchanger.SetColumnSpan(tbExchanger, 2);
              tbExchanger.Size = new System.Drawing.Size(192, 21);
            }
          }
        }
      }
      catch (Exception)
      {

      }
    }

    /// <summary>
    /// Passes when any row of the selected input column has text, and the scan stops at the first
    /// filled cell. An all-empty column fails with a message naming that column. The exception is
    /// CIP mode with column 1 selected, which passes.
    /// </summary>
    private bool ValidateGridInputs()
    {
      bool valid = false;
      foreach (DataGridViewRow dr in pdgrid.dgvRange.Rows)
      {
        // Empty bound cells hold DBNull, whose text is the empty string, so they count as empty.
        string s = dr.Cells[pdgrid.SelectedGridColumn].Value.ToString();
        if (!(s == string.Empty))
        {
          valid = true;
          break;
        }
      }
      if (!valid)
      {
        if (SelectedUtilityName == UtilityName.CIPCheck && pdgrid.SelectedGridColumn == 1)
        {
          valid = true;
        }
        else
        {
          string gridname = pdgrid.dgvRange.Columns[pdgrid.SelectedGridColumn].Name;
          string str = string.Format("Calculation couldn't be completed due to missing data in the '{0}' column.\n\nEnter the values for the '{1}' column in the grid and try again.", gridname, gridname);
          MessageBox.Show(str, "Pressure Drop", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }
      }

      return valid;
    }

    /// <summary>
    /// Get the Textbox Inputs and their validations
    /// </summary>
    /// <param name="inputs"></param>
    /// <returns></returns>
    private bool ValidateTextBoxInputs(bool inputs)
    {
      // Returns the inputs argument unchanged when exactly one exchanger, the exchanger box, a
      // fluid, passes (if its box exists), channels and reference temperature are all present.
      // Otherwise it recolours each box according to its own state, shows one message box and
      // returns false. Only emptiness is checked here; ValidateInputsForCalculation checks the
      // ranges.
      if ((m_SelectedHeatExchangers.Count != 1) || (tbExchanger == null) || (tbFluid.FluidInput.Fluid == null) || (tbuPasses != null && (tbuPasses.Value.Value == null)) || (tbuChannels.Value.Value == null) || (tbuRefTemp.Value.Value == null))
      {
        if (!(m_SelectedHeatExchangers.Count == 1))
        {
          tbExchanger.BackColor = Color.LightCoral;
        }
        else
        {
          tbExchanger.BackColor = System.Drawing.SystemColors.Window;
        }
        if (tbFluid.FluidInput.Fluid == null)
        {
          tbFluid.Controls["tbFluid"].BackColor = System.Drawing.Color.LightCoral;
          tbFluid.BackColor = System.Drawing.Color.LightCoral;
        }
        else
        {
          tbFluid.BackColor = System.Drawing.SystemColors.Window;
          tbFluid.Controls["tbFluid"].BackColor = System.Drawing.SystemColors.Window;
        }
        if (tbuChannels.Value.Value == null)
        {
          tbuChannels.Alarm = Color.LightCoral;
          tbuChannels.ToolTipWarning = "Channels cannot be empty";
        }
        else
        {
          tbuChannels.Alarm = System.Drawing.SystemColors.Window;
          tbuChannels.ToolTipWarning = "";
        }
        if (tbuRefTemp.Value.Value == null)
        {
          tbuRefTemp.Alarm = Color.LightCoral;
          tbuRefTemp.ToolTipWarning = "Ref. Temperature cannot be empty";
        }
        else
        {
          tbuRefTemp.Alarm = System.Drawing.SystemColors.Window;
          tbuRefTemp.ToolTipWarning = "";
        }
        MessageBox.Show("Some of the inputs are incorrect/missing. Please fill in the inputs and try again.", "Pressure Drop", MessageBoxButtons.OK, MessageBoxIcon.Information);
        inputs = false;
      }
      return inputs;
    }

    private void Pressuredrop_Load(object sender, EventArgs e)
    {
      // All input setup runs on Load rather than in the constructor; LoadInputDataForPD holds the
      // required order.
      LoadInputDataForPD();
    }

    private void pdgrid_OnRestoreClick(object sender, EventArgs e)
    {
      // Restore discards the current table, rebuilds the defaults for the current mode and clears
      // the graph.
      SetDefaultGridInputs();
    }

    /// <summary>
    /// Calculate the range and Plot it
    /// </summary>
    private void pdgrid_OnCalculateRangeClick(object sender, EventArgs e)
    {
      CalculateRange();
      
    }

    /// <summary>
    /// Each handler is removed before it is added, which keeps exactly one subscription per box
    /// however often load and the mode switches call this. Passing false changes nothing.
    /// </summary>
    private void ActivateKeyPressEvents(bool bActive)
    {
      if (bActive)
      {
        tbuPressuredrop.OnInputValueKeyPress -= tbuPressuredrop_OnInputValueKeyPress;
        tbuFlow.OnInputValueKeyPress -= tbuFlow_OnInputValueKeyPress;
        tbuRefTemp.OnInputValueKeyPress -= tbuRefTemp_OnInputValueKeyPress;
        tbuPressuredrop.OnInputValueKeyPress += tbuPressuredrop_OnInputValueKeyPress;
        tbuFlow.OnInputValueKeyPress += tbuFlow_OnInputValueKeyPress;
        tbuRefTemp.OnInputValueKeyPress += tbuRefTemp_OnInputValueKeyPress;
      }
    }
    #region Events

    void tbuRefTemp_OnInputValueKeyPress(object sender, EventArgs e, Char KeyedChar)
    {
      // Cancels the key by setting Handled when it would add a second minus sign (code 45) or a
      // second decimal point (46), or when it is one of codes 32 to 43 or 47, that is, space
      // through '+' and '/'. Digits, the comma, a first '-' or '.', and control keys such as
      // backspace pass through.
      if ((KeyedChar == 45 && ((TextBoxWithUnit)sender).Controls["tbValue"].Text.IndexOf('-') > -1) || KeyedChar == 46 && ((TextBoxWithUnit)sender).Controls["tbValue"].Text.IndexOf('.') > -1 || (KeyedChar <= 43 && KeyedChar > 31 || KeyedChar == 47))
      {
        ((KeyPressEventArgs)e).Handled = true;
      }
    }

    /// <summary>
    /// In the Flow tbu, the KeyedChar events are handled and changes are performed on the textbox value accordingly. Also the function calls for tbu value and validation are made.
    /// </summary>
    /// <param name="sender">Sender of this event is the Flow tbu</param>
    /// <param name="e">Event Args</param>
    /// <param name="KeyedChar">The current key which is pressed by the UI</param>
    void tbuFlow_OnInputValueKeyPress(object sender, EventArgs e, Char KeyedChar)
    {
      // The key press arrives before the text box applies the key. This handler therefore rebuilds
      // the text the box is about to hold and computes the pressure drop from it. Every minus sign
      // is cancelled, as are a second '.', codes 32 to 43 and '/'.
      try
      {
        if (KeyedChar == 45 || KeyedChar == 46 && ((TextBoxWithUnit)sender).Controls["tbValue"].Text.IndexOf('.') > -1 || (KeyedChar <= 43 && KeyedChar > 31 || KeyedChar == 47))
        {
          ((KeyPressEventArgs)e).Handled = true;
        }
        bool validInput = true;

        // Nothing is computed until the inputs are complete and in range. While they are not,
        // ValidateTextBoxInputs shows its message box on every key press.
        if (ValidateTextBoxInputs(validInput) && ValidateInputsForCalculation())
        {
          // Only backspace (8), the digits and Enter trigger a recalculation. Other keys,
          // including '.', take effect in the box without recomputing.
          if (KeyedChar == 8 || (KeyedChar < 58 && KeyedChar >= 48) || KeyedChar == '\r')
          {
            TextBox tbunitValue = (TextBox)((TextBoxWithUnit)sender).Controls["tbValue"];
            bool HasSelectedStrings = (tbunitValue.SelectionLength > 0) ? true : false;
            bool DeleteKeyPressed = (KeyedChar == 8) ? true : false;
            string UnitValue = string.Empty;
            int strlocation = tbunitValue.SelectionStart;
            int strlen = tbunitValue.Text.Length;
            int strselectlength = tbunitValue.SelectionLength;
            // Without a selection, with text "12.5" and the caret at 2: typing '3' gives "123.5"
            // and backspace gives "1.5". With the caret at the end, backspace gives "12.". With
            // the caret at 0, backspace leaves "12.5".
            if (HasSelectedStrings == false)
            {
              if (DeleteKeyPressed == false)
              {
                // Without a selection, a typed character is inserted at the caret; Enter is appended at the end.
                UnitValue = (KeyedChar == '\r') ? tbunitValue.Text + KeyedChar : tbunitValue.Text.Insert(strlocation, KeyedChar.ToString());
              }
              else if(strlocation == 0 && strlocation == strlen)// For Condition like pressing Backspace with out any content in the textbox
              {
                UnitValue = tbunitValue.Text.Substring(0, 0);
              }
              else if (strlocation == strlen && strlocation != 0) //Backspace pressed from the end of the text 
              {
                UnitValue = tbunitValue.Text.Substring(0, strlen - 1);
              }
              else if (strlocation != 0) //Backspace pressed inside the text 
              {
                UnitValue = tbunitValue.Text.Remove(strlocation - 1, 1);
              }
              else
                UnitValue = tbunitValue.Text;
            }
            else
            {
              // With a selection that covers the whole text, a digit replaces it and Enter keeps
              // the text. Otherwise the selection is cut and the key is inserted at its start:
              // "12.5" with "2." selected and '0' typed gives "105". Backspace just removes the
              // selection.
              if (DeleteKeyPressed == false)
              {
                if (strlen == strselectlength)
                {
                  if (KeyedChar == '\r')
                    UnitValue = tbunitValue.Text;
                  else
                    UnitValue = KeyedChar.ToString();
                }
                else
                {
                  UnitValue = tbunitValue.Text.Remove(strlocation, strselectlength);
                  UnitValue = UnitValue.Insert(strlocation, KeyedChar.ToString());
                }
              }
              else
                UnitValue = tbunitValue.Text.Remove(strlocation, strselectlength);
            }
            if (UnitValue != "\r" || strlen != 0)
            {
              if (UnitValue != ".")
                SetPressureTbuValue(UnitValue);
            }
          }
        }
      }
      catch (Exception exception)
      {
        // Parse and calculation errors end here in a message box. The typed key is still applied
        // to the box unless it was cancelled above.
        MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ErrorInSettingsThePressureValue", Properties.Settings.Default.WorkingLanguage, "Error in Setting the Pressure Value.")+"Try again. \n\n Error Info:" + exception.Message, "Pressure Drop - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    void tbuPressuredrop_OnInputValueKeyPress(object sender, EventArgs e, Char KeyedChar)
    {
      try
      {
        // Mirror of the flow handler for the pressure box, skipped entirely while the box is
        // read-only. It first reruns ValidateInputs, which refreshes the alarms and the enabled
        // state of gbspecificCalc. It then applies the same key filter and text rebuild and hands
        // the result to SetFlowTbuValue.
        if (tbuPressuredrop.ReadOnly == false)
        {
          ValidateInputs();
          if (KeyedChar == 45 || KeyedChar == 46 && ((TextBoxWithUnit)sender).Controls["tbValue"].Text.IndexOf('.') > -1 || (KeyedChar <= 43 && KeyedChar > 31 || KeyedChar == 47))
          {
            ((KeyPressEventArgs)e).Handled = true;
          }

          bool validInput = true;

          if (ValidateTextBoxInputs(validInput) && ValidateInputsForCalculation())
          {
            if (KeyedChar == 8 || (KeyedChar < 58 && KeyedChar >= 48) || KeyedChar == '\r')
            {
              TextBox tbunitValue = (TextBox)((TextBoxWithUnit)sender).Controls["tbValue"];
              int strlen = tbunitValue.Text.Length;
              bool HasSelectedStrings = (tbunitValue.SelectionLength > 0) ? true : false;
              bool DeleteKeyPressed = (KeyedChar == 8) ? true : false;
              bool empty = (tbunitValue.Text == string.Empty) ? true : false;
              string UnitValue = string.Empty;
              int strlocation = tbunitValue.SelectionStart;
              int strselectlength = tbunitValue.SelectionLength;
              if (HasSelectedStrings == false)
              {
                if (DeleteKeyPressed == false)
                {
                  UnitValue = (KeyedChar == '\r') ? tbunitValue.Text + KeyedChar : tbunitValue.Text.Insert(strlocation, KeyedChar.ToString());
                }
                else if (strlocation == 0 && strlocation == strlen)// For Condition like pressing Backspace with out any content in the textbox
                {
                  UnitValue = tbunitValue.Text.Substring(0, 0);
                }
                else if (strlocation == strlen && strlocation != 0) //Backspace pressed from the end of the text 
                {
                  UnitValue = tbunitValue.Text.Substring(0, strlen - 1);
                }
                else if (strlocation != 0) //Backspace pressed inside the text 
                {
                  UnitValue = tbunitValue.Text.Remove(strlocation - 1, 1);
                }
                else
                  UnitValue = tbunitValue.Text;
              }
              else
              {
                if (DeleteKeyPressed == false)
                {
                  if (strlen == strselectlength)
                  {
                    if (KeyedChar == '\r')
                      UnitValue = tbunitValue.Text;
                    else
                      UnitValue = KeyedChar.ToString();
                  }
                  else
                  {
                    UnitValue = tbunitValue.Text.Remove(strlocation, strselectlength);
                    UnitValue = UnitValue.Insert(strlocation, KeyedChar.ToString());
                  }
                }
                else
                  UnitValue = tbunitValue.Text.Remove(strlocation, strselectlength);
              }
              if (UnitValue != "\r" || strlen != 0)
              {
                SetFlowTbuValue(UnitValue);
              }
            }
          }
        }
      }
      catch (Exception exception)
      {
        MessageBox.Show("Error in Setting the Flow Value. Try again. \n\n Error Info:" + exception.Message, "Pressure Drop - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }
    /// <summary>
    /// If Fluidtextbox Leave true then fluidtextbox values are validated
    /// </summary>
    private void tbFluid_Leave(object sender, EventArgs e)
    {
      ValidateInputs();
    }
    #region Fluid Selection
    private void fluid_FluidSelected(object sender, FluidSelectedEventArgs e)
    {
      // A new fluid changes both the temperature limits used by CheckRefTemp and the density-based
      // conversions, so all inputs are revalidated.
      UpdateFluidProperties();
      ValidateInputs();
    }

    #endregion Fluid Selection

    //Validations Section
    private void tbu_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Validation here only recolours; e.Cancel is never set, so focus can always leave the box.
      ValidateInputs();
    }

    void tbu_OnInputUnitChange(object sender, EventArgs e, SSPValue value)
    {
      // Units whose conversion depends on density need the fluid. MassPerVolume units also need
      // the reference temperature, whose cast throws when it is empty, while DensityP_T units need
      // only the fluid. Subscribers are notified afterwards, so they receive the value already
      // prepared.
      if (value.Unit.DensityCalculation == DensityCalculations.MassPerVolume)
      {
        value.Fluid = tbFluid.FluidInput.Fluid;
        value.RefTemp = (double)m_pdInputValues["RefTemp"].SIValue;
      }
      else if (value.Unit.DensityCalculation == DensityCalculations.DensityP_T)
      {
        value.Fluid = tbFluid.FluidInput.Fluid;
      }
      //Bubble the events
      if (OnInputUnitChange != null)
        OnInputUnitChange(sender, e, value);
    }

    /// <summary>
    /// When Value changes for each of the textboxes
    /// </summary>
    private void tbu_OnValueChange(object sender, System.EventArgs e)
    {
      try
      {
        // Clamps a value above the input's Max by rewriting the text: with Max 6, typing 9 gives
        // "6". It then revalidates everything. Values below a minimum are not clamped here; the
        // Check methods flag them.
        double? max = ((TextBoxWithUnit)sender).Value.Value;
        if (((TextBoxWithUnit)sender).Value.Max != null)
        {
          if (((TextBoxWithUnit)sender).Value.Value != null)
          {
            if (((TextBoxWithUnit)sender).Value.Value > ((TextBoxWithUnit)sender).Value.Max)
            {
              ((TextBoxWithUnit)sender).TextValue = ((TextBoxWithUnit)sender).Value.Max.ToString();
            }
          }
        }
        ValidateInputs();
      }
      catch (Exception exc)
      {
        System.Windows.Forms.MessageBox.Show("Error : " + exc.Message + "     " + exc.StackTrace);
      }
    }
    #region Exchanger
    /// <summary>
    /// Heat Exchanger(Passes, Channels,RefTemperature) and Fluid Inputs should be correct for every Geometry Calculations:
    /// if the Heat Exchanger input and its Fluid Input in Geometry UI page is not Valid then Heatexchanger and fluid 
    /// must be in different color from  white to Red
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// 
    private void tbExchanger_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        // Return re-runs the layout using the current selection and HEModelType; the selection
        // itself is replaced only on popup close or leave.
        checkinputsforheatExchanger(((ExchangerTextBox)sender));
      }
    }

    private void tbExchanger_PopupClosed(object sender, EventArgs e)
    {
      //avoids crash in case the Channel Textboxes check in activated.
      ValidateInputs();
      // ValidateInputs above still sees the selection held before this event; the selection is
      // replaced here from the box text.
      SetSelectedHeatExchanger(((ExchangerTextBox)sender).Text);
      if (((ExchangerTextBox)sender).Text != "" && ValidHeatExchangersCollection.Contains(HeatExchangers.AllHeatExchangers.GetHeatExchangerByAlias(((ExchangerTextBox)sender).Text)))
      {
        // The value is discarded. Reading CalculatedChannel sets HEModelType, which
        // checkinputsforheatExchanger needs on the next line. The guard limits the read to a valid
        // alias, for which the selection has an entry at index 0.
        SinglePhasePressureDropCalculation.CalculatedChannel channel = CalculatedChannel;
      }
      checkinputsforheatExchanger(((ExchangerTextBox)sender));
    }

    private void textBox_Leave(object sender, EventArgs e)
    {
      //avoids crash in case the Channel Textboxes check in activated.
      ValidateInputs();
      // Same sequence as tbExchanger_PopupClosed, run when focus leaves the exchanger box.
      SetSelectedHeatExchanger(((ExchangerTextBox)sender).Text);
      if (((ExchangerTextBox)sender).Text != "" && ValidHeatExchangersCollection.Contains(HeatExchangers.AllHeatExchangers.GetHeatExchangerByAlias(((ExchangerTextBox)sender).Text)))
      {
        SinglePhasePressureDropCalculation.CalculatedChannel channel = CalculatedChannel;
      }
      checkinputsforheatExchanger(((ExchangerTextBox)sender));
    }
    #endregion Exchanger

    private void cmbPasses_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        // Copies the chosen count into Passes and shows the matching channel formula in terms of
        // NoP in lblPassesInfo; 2 passes, for example, shows "Channels = (NoP – 1)/4". A new
        // ToolTip component is created on every change.
        ToolTip ToolTip = new ToolTip();
        ToolTip.SetToolTip(this.lblPassesInfo, "NoP-Number of channel plates");

        m_pdInputValues["Passes"].Value = Convert.ToDouble(((ComboBox)sender).Text);
        // The double value prints as "1" to "6" for the combo's items, matching the cases. Any
        // other text would leave the label unchanged.
        switch (m_pdInputValues["Passes"].Value.ToString())
        {
          case "1":
            {
              lblPassesInfo.Text = "Prim: Channels = (NoP/2) – 1\nSec: Channels = NoP/2";
              break;
            }
          case "2":
            {
              lblPassesInfo.Text = "Channels = (NoP – 1)/4";
              break;
            }
          case "3":
            {
              lblPassesInfo.Text = "Channels = (NoP – 1)/6";
              break;
            }
          case "4":
            {
              lblPassesInfo.Text = "Channels = (NoP – 1)/8";
              break;
            }
          case "5":
            {
              lblPassesInfo.Text = "Channels = (NoP – 1)/10";
              break;
            }
          case "6":
            {
              lblPassesInfo.Text = "Channels = (NoP – 1)/12";
              break;
            }
        }
      }
      catch (Exception exc)
      {
        System.Windows.Forms.MessageBox.Show("Error : " + exc.Message + "     " + exc.StackTrace);
      }
    }

    private void rbPressuredrop_CheckedChanged(object sender, EventArgs e)
    {
      // Each radio handler runs both when its button is checked and when it is unchecked, and the
      // unchecked branch sets the other mode. Whichever order the two handlers fire in,
      // SelectedUtilityName ends on the checked button's mode.
      if (rbPressuredrop.Checked)
      {
        // Pressure drop mode moves the grid down below the visible single-point group and rebuilds
        // the two-column grid. It also resets passes, re-subscribes the key handlers and clears
        // both single-point boxes.
        gbGrid.Location = new Point(12, 280);
        gbspecificCalc.Visible = true;
        SelectedUtilityName = UtilityName.Pressuredrop;
        pfgControl.UtilityName = "Pressuredrop";
        SetDefaultGridInputs();
        cmbPasses.SelectedItem = cmbPasses.Items[0];
        tbuPressuredrop.Alarm = System.Drawing.Color.White;
        ActivateKeyPressEvents(true);
        tbuPressuredrop.TextValue = string.Empty;
        tbuFlow.TextValue = string.Empty;
        gbGrid.Size = new Size(340, 210);
      }
      else
      {
        SelectedUtilityName = UtilityName.CIPCheck;
      }
    }

    private void rbCIP_CheckedChanged(object sender, EventArgs e)
    {
      if (rbCIP.Checked)
      {
        // CIP mode hides the single-point group, moves the grid up and enlarges it, and rebuilds
        // the three-column grid through LoadInputDataForCIP.
        gbGrid.Location = new Point(12, 200);
        gbspecificCalc.Visible = false;
        SelectedUtilityName = UtilityName.CIPCheck;
        pfgControl.UtilityName = "CIP Tool";
        LoadInputDataForCIP();
        tbuFlow.TextValue = string.Empty;
        tbuPressuredrop.TextValue = string.Empty;
        gbGrid.Size = new Size(360, 295);
      }
      else
      {
        SelectedUtilityName = UtilityName.Pressuredrop;
      }
    }

    void pdgrid_OnMeasuredPDCellClick(object sender)
    {
      try
      {
        // Builds the measured series for the graph from the three-column CIP grid. A row is kept
        // only when both its nominal (column 1) and measured (column 2) text are non-empty, and
        // the result is flows, then measured values, then nominal values. Exceptions are
        // swallowed, leaving the measured series cleared.
        pfgControl.PlotDataPointsforMPD = null;
        ArrayList Measureddatapoints = new ArrayList();
        string flowdatapoints = string.Empty;
        string pddatapoints = string.Empty;

        string Pressuredatapoints = string.Empty;
        ArrayList flowpoints = new ArrayList();
        ArrayList pdpoints = new ArrayList();
        ArrayList Presuredpoints = new ArrayList();
        for (int i = 0; i < pdgrid.dgvRange.Rows.Count; i++)
        {
          if (!(pdgrid.dgvRange[1, i].Value.ToString().Equals(string.Empty)) || !(pdgrid.dgvRange[0, i].Value.ToString().Equals(string.Empty)))
          {
            flowdatapoints = pdgrid.dgvRange[0, i].Value.ToString();
            pddatapoints = pdgrid.dgvRange[1, i].Value.ToString();
            // The cell being edited has not been committed to Value yet, so its
            // EditedFormattedValue is used instead.
            if (i == ((DataGridView)sender).CurrentRow.Index && ((DataGridView)sender).CurrentCell.ColumnIndex == 2)
            {
              Pressuredatapoints = ((DataGridView)sender).CurrentCell.EditedFormattedValue.ToString();
            }
            else
            {
              Pressuredatapoints = pdgrid.dgvRange[2, i].Value.ToString();
            }
            if (Pressuredatapoints != string.Empty && pddatapoints != string.Empty)
            {
              flowpoints.Add(flowdatapoints);
              pdpoints.Add(Pressuredatapoints);
              Presuredpoints.Add(pddatapoints);
            }
          }
        }
        Measureddatapoints.Add(flowpoints);
        Measureddatapoints.Add(pdpoints);
        Measureddatapoints.Add(Presuredpoints);
        pfgControl.PlotDataPointsforMPD = Measureddatapoints;
        pfgControl.GenerateGraph();
      }
      catch (Exception)
      {

      }
    }
    internal void CalculateRange()
    {
        try
        {
            // Runs the range calculation on the grid. It reads the seven rows of the input column,
            // converts them to SI and computes the other quantity for all rows in one call. It
            // then rebuilds the table with both columns in display units, rebinds the grid, stores
            // the table in m_dataset and plots. Errors are shown in a message box and logged.
            SSPValueCollection calculateinputvalues = new SSPValueCollection();
            calculateinputvalues.Add(new SSPValue("pdgrids", 110, "FlowRange", null, null,
                                              "", Units.AllUnitGroups["Flows"].DefaultUnit, "TextBoxWithUnit", 10));
            calculateinputvalues.Add(new SSPValue("pdgrids", 100, "PressureRange", null, null,
                 "", Units.AllUnitGroups["Pressure"].DefaultUnit,
                 "TextBoxWithUnit", false, 11));
            double[] flowvalues = new double[7];
            double[] pdvalues = new double[7];
            string flowText = string.Empty;
            string pdText = string.Empty;
            string pdUnitName;
            string flowUnitName;
            bool validInput = true;
            // Both sides get the same fluid, as in the single-point calculations.
            Fluid[] fluids = new Fluid[] { tbFluid.FluidInput.Fluid, tbFluid.FluidInput.Fluid };
            SinglePhasePressureDropCalculation UFactor = new SinglePhasePressureDropCalculation();
            // Fresh table for the results. Its column names must match, character for character,
            // the strings used when the rows are filled below.
            DataTable table = new DataTable();
            DataRow row = null;
            //Columns named
            table.Columns.Add("Flow [" + m_pdInputValues["Flow"].Unit.Name + "]");
            table.Columns.Add("Pressure drop [" + m_pdInputValues["Pressuredrop"].Unit.Name + "]");
            // PlotData is replaced before validation, so any early return leaves this form with an
            // empty series list.
            PlotData = new ArrayList();

            //User choice validation
            if ((SelectedUtilityName == UtilityName.CIPCheck && pdgrid.SelectedGridColumn != 0))
            {
               return;
            }

            //Main validation before entering calc method
            if (ValidateTextBoxInputs(validInput) && ValidateGridInputs() && ValidateInputsForCalculation())
            {
                //PlotDataPoints1 = PD values, PlotDataPoints2 = flow values
                ArrayList PlotDataPoints1 = new ArrayList();
                ArrayList PlotDataPoints2 = new ArrayList();
                #region PressureDrop  Based calculations with Flow as output
                // A selected column other than 0 means pressure drop is the input and flow the
                // output.
                if (pdgrid.SelectedGridColumn != 0)
                {
                    pdUnitName = m_pdInputValues["Pressuredrop"].Unit.Name;
                    pdvalues = new double[7];
                    for (int i = 0; i < 7; i++)
                    {
                        //Single point ->single row
                        pdText = (pdgrid.dgvRange[1, i].EditedFormattedValue).ToString();
                        if (pdText == string.Empty)
                        {
                            pdText = "0";
                        }
                        else
                        {
                            PlotDataPoints1.Add(pdText);
                        }

                        // Text that is not a number, or that contains '-', stops the whole
                        // calculation silently and leaves the grid and graph as they were.
                        if (!pdgrid.isNumeric(pdText, System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowExponent) || pdText.Contains("-"))
                        {
                            return;
                        }

                        //Get the Individual Grid values
                        double pressuredrop = Convert.ToDouble(pdText);
                        //Convert to SI and Update the Core Collection
                        double pressure = Unitconversionsforinput(pdUnitName, calculateinputvalues[0].Unit.UnitGroup.Name, pressuredrop);
                        pdvalues[i] = pressure;
                    }

                    // One call computes all seven flows, and their array positions match grid rows
                    // 0 to 6.
                    flowvalues = UFactor.CalculateMassFlowRateasRange(m_SelectedHeatExchangers[0], CalculatedChannel, fluids, (int)m_pdInputValues["Passes"].Value, (int)m_pdInputValues["Channels"].Value, (double)m_pdInputValues["RefTemp"].SIValue, pdvalues);

                    flowUnitName = m_pdInputValues["Flow"].Unit.Name;
                    for (int i = 0; i < flowvalues.Length; i++)
                    {
                        //Refill the Grid with updated values
                        row = table.NewRow();
                        // Emptiness is checked here on the grid's committed Value rather than on
                        // the edited text.
                        pdText = pdgrid.dgvRange[1, i].Value.ToString();
                        if (pdText == string.Empty)
                        {
                            row["Pressure drop [" + m_pdInputValues["Pressuredrop"].Unit.Name + "]"] = string.Empty;
                            row["Flow [" + m_pdInputValues["Flow"].Unit.Name + "]"] = string.Empty;
                        }
                        else
                        {
                            // Values go back to display units for the table. The flow is passed
                            // through an SSPValue so that the cell shows its FormattedValue.
                            double pressure = Unitconversionforoutput(pdUnitName, calculateinputvalues[0].Unit.UnitGroup.Name, pdvalues[i]);
                            pdvalues[i] = pressure;
                            row["Pressure drop [" + m_pdInputValues["Pressuredrop"].Unit.Name + "]"] = pressure;
                            double flow = Unitconversionforoutput(flowUnitName, calculateinputvalues[1].Unit.UnitGroup.Name, flowvalues[i]);
                            flowvalues[i] = flow;
                            calculateinputvalues[1].Value = flow;
                            row["Flow [" + m_pdInputValues["Flow"].Unit.Name + "]"] = calculateinputvalues[1].FormattedValue;
                        }
                        table.Rows.Add(row);
                    }
                    // Rebinding replaces the grid contents, and the same table becomes Tables[0]
                    // for printing.
                    pdgrid.DataSource = table;
                    m_dataset.Tables.Clear();
                    m_dataset.Tables.Add(table);
                    // The flow texts are read back from the rebound grid, so the plot uses the
                    // formatted numbers that are shown.
                    for (int i = 0; i < 7; i++)
                    {
                        flowText = pdgrid.dgvRange[0, i].Value.ToString();
                        if (flowText != string.Empty)
                        {
                          PlotDataPoints2.Add(flowText);
                        }
                    }
                    PlotData.Add(PlotDataPoints1);
                    PlotData.Add(PlotDataPoints2);
                    // The caret returns to row 0 of the pressure drop column, which stays the
                    // input column.
                    pdgrid.dgvRange.CurrentCell = pdgrid.dgvRange[1, 0];
                    pdgrid.dgvRange[0, 0].Selected = false;
                    pdgrid.dgvRange[1, 0].Selected = true;

                }
                #endregion
                #region Flow Based calculations with pressure drop output
                else
                {
                    flowUnitName = tbuFlow.Value.Unit.Name;
                    flowvalues = new double[7];
                    flowText = string.Empty;
                    for (int i = 0; i < 7; i++)
                    {
                        //Single point ->single row
                        flowText = (pdgrid.dgvRange[0, i].EditedFormattedValue).ToString();
                        if (flowText == string.Empty)
                        {
                            flowText = "0";
                        }
                        else
                        {
                            PlotDataPoints2.Add(flowText);
                        }

                        if (!pdgrid.isNumeric(flowText, System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowExponent) || flowText.Contains("-"))
                        {
                            return;
                        }

                        //Get the Individual Grid values
                        double flow = Convert.ToDouble(flowText);
                        //Convert to SI and Update the Core Collection
                        double flowvalue = Unitconversionsforinput(flowUnitName, calculateinputvalues[1].Unit.UnitGroup.Name, flow);
                        flowvalues[i] = flowvalue;
                    }
                    // One call computes all seven pressure drops, matching grid rows by index.
                    pdvalues = UFactor.CalculatePressureDropasRange(m_SelectedHeatExchangers[0], CalculatedChannel, fluids, (int)m_pdInputValues["Passes"].Value, (int)m_pdInputValues["Channels"].Value, (double)m_pdInputValues["RefTemp"].SIValue, flowvalues);

                    pdUnitName = m_pdInputValues["Pressuredrop"].Unit.Name;
                    // CIP mode adds a Measured column so that the measured values typed in grid
                    // column 2 survive the rebind.
                    if ((SelectedUtilityName == UtilityName.CIPCheck))
                    {
                        table.Columns.Add("Measured Pressure drop [" + m_pdInputValues["Pressuredrop"].Unit.Name + "]");
                    }

                    for (int i = 0; i < pdvalues.Length; i++)
                    {
                        //Refill the Grid with updated values
                        row = table.NewRow();
                        flowText = (pdgrid.dgvRange[0, i].EditedFormattedValue).ToString();
                        if (flowText == string.Empty)
                        {
                            row["Flow [" + m_pdInputValues["Flow"].Unit.Name + "]"] = string.Empty;
                            row["Pressure drop [" + m_pdInputValues["Pressuredrop"].Unit.Name + "]"] = string.Empty;
                        }
                        else
                        {
                            double flow = Unitconversionforoutput(flowUnitName, calculateinputvalues[1].Unit.UnitGroup.Name, flowvalues[i]);
                            flowvalues[i] = flow;
                            calculateinputvalues[1].SIValue = flow;
                            row["Flow [" + m_pdInputValues["Flow"].Unit.Name + "]"] = (flow);

                            // The local named flow is reused here for the converted pressure drop.
                            // That value is formatted through an SSPValue and parsed back to a
                            // number for the table.
                            flow = Unitconversionforoutput(pdUnitName, calculateinputvalues[0].Unit.UnitGroup.Name, pdvalues[i]);
                            pdvalues[i] = flow;
                            calculateinputvalues[0].Value = flow;
                            double pressure = Convert.ToDouble(calculateinputvalues[0].FormattedValue);
                            row["Pressure drop [" + m_pdInputValues["Pressuredrop"].Unit.Name + "]"] = pressure;
                        }
                        if (SelectedUtilityName == UtilityName.CIPCheck)
                        {
                            // The measured text is copied as typed, without conversion or
                            // validation.
                            flowText = (pdgrid.dgvRange[2, i].EditedFormattedValue).ToString();
                            row["Measured Pressure drop [" + m_pdInputValues["Pressuredrop"].Unit.Name + "]"] = flowText;
                        }
                        table.Rows.Add(row);
                    }
                    // The column is renamed only after all rows are written, because the rows
                    // above address it by its "Pressure drop [...]" name. For example, "Pressure
                    // drop [u]" becomes "Nominal Pressure drop [u]".
                    if ((SelectedUtilityName == UtilityName.CIPCheck))
                    {
                        table.Columns["Pressure drop [" + m_pdInputValues["Pressuredrop"].Unit.Name + "]"].ColumnName = "Nominal Pressure drop [" + m_pdInputValues["Pressuredrop"].Unit.Name + "]";
                    }

                    pdgrid.DataSource = table;
                    m_dataset.Tables.Clear();
                    m_dataset.Tables.Add(table);
                    for (int i = 0; i < 7; i++)
                    {
                        // The pressure drop texts are read back from the rebound grid so that the
                        // plot uses the shown, formatted numbers.
                        flowText = (pdgrid.dgvRange[1, i].Value).ToString();
                        if (flowText != string.Empty)
                        {
                            PlotDataPoints1.Add(flowText);
                        }
                    }

                    if ((SelectedUtilityName == UtilityName.CIPCheck))
                    {
                        PlotData.Add(PlotDataPoints1);
                        PlotData.Add(PlotDataPoints2);
                    }
                    else
                    {
                        PlotData.Add(PlotDataPoints1);
                        PlotData.Add(PlotDataPoints2);

                    }
                }
                #endregion
                //Entered values are up-dated and latest calculations are done for plotting
                pfgControl.HeaderText = new string[] { pdgrid.dgvRange.Columns[0].HeaderText, pdgrid.dgvRange.Columns[1].HeaderText.Contains("Nominal") ?
                                                     (pdgrid.dgvRange.Columns[1].HeaderText).Replace("Nominal", "") : pdgrid.dgvRange.Columns[1].HeaderText };
                // The graph headers come from the grid columns with "Nominal" removed, so in CIP
                // mode "Nominal Pressure drop [u]" labels the axis as " Pressure drop [u]".
                pfgControl.PlotDataPoints = PlotData;
                //Avoid plotting if there are no flow values
                if (PlotDataPoints2.Count != 0)
                {
                  // With at least one flow, the computed series is plotted. With none, both series
                  // are cleared and an empty graph is drawn.
                  pdGraphForm();
                }
                else
                {
                  pfgControl.PlotDataPoints = null;
                  pfgControl.PlotDataPointsforMPD = null;
                  pdGraphForm();
                }
            }
        }
        catch (Exception exc)
        {
          MessageBox.Show("Error:" + exc.Message, FormTranslator.Translate("SELDALIX.SSP.Pressuredrop", Properties.Settings.Default.WorkingLanguage, "Pressure Drop"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            ErrHandler.LogError(exc);
        }
    }

    private double Unitconversionsforinput(string UnitName, string UnitGroupName, double gridoutputvalue)
    {
      // Converts a grid value from the named unit to SI. If the name equals the SI unit name of
      // the given group, the value is already SI and is returned unchanged. Otherwise the unit's
      // own conversion is used, passing fluid and reference temperature for MassPerVolume units
      // and the fluid only for DensityP_T units. The group argument serves only that SI-name
      // comparison.
      if (UnitName != Units.AllUnitGroups[UnitGroupName].DefaultUnit.UnitGroup.SIUnit.Name)
      {
        Unit inputunit = Units.AllUnits[UnitName];
        if (inputunit.DensityCalculation == DensityCalculations.MassPerVolume)
        {
          gridoutputvalue = inputunit.ConvertToSI(gridoutputvalue, tbFluid.FluidInput.Fluid, (double)m_pdInputValues["RefTemp"].SIValue);
        }
        else if (inputunit.DensityCalculation == DensityCalculations.DensityP_T)
        {

          gridoutputvalue = inputunit.ConvertToSI(gridoutputvalue, tbFluid.FluidInput.Fluid);
        }
        else
        {
          gridoutputvalue = inputunit.ConvertToSI(gridoutputvalue);
        }
      }
      return gridoutputvalue;
    }

    private double Unitconversionforoutput(string UnitName, string UnitGroupName, double gridoutputvalue)
    {
      // Inverse of Unitconversionsforinput: converts from SI to the named unit. It skips the
      // conversion when the name is the group's SI unit and passes fluid and temperature by the
      // same density rules.
      if (UnitName != Units.AllUnitGroups[UnitGroupName].DefaultUnit.UnitGroup.SIUnit.Name)
      {
        Unit inputunit = Units.AllUnits[UnitName];
        if (inputunit.DensityCalculation == DensityCalculations.MassPerVolume)
        {
          gridoutputvalue = inputunit.ConvertFromSI(gridoutputvalue, tbFluid.FluidInput.Fluid, (double)m_pdInputValues["RefTemp"].SIValue);
        }
        else if (inputunit.DensityCalculation == DensityCalculations.DensityP_T)
        {

          gridoutputvalue = inputunit.ConvertFromSI(gridoutputvalue, tbFluid.FluidInput.Fluid);
        }
        else
        {
          gridoutputvalue = inputunit.ConvertFromSI(gridoutputvalue);
        }
      }
      return gridoutputvalue;
    }

      private string GetFileName(string fileName)
      {
          // Strips the directory and a four-character extension: "C:\\data\\plot.xml" gives
          // "plot". Remove drops ".xml", and Substring starts after the last backslash, whose
          // index is unchanged in the shortened string. Names shorter than four characters throw.
          return fileName.Remove(fileName.Length - 4).Substring(fileName.LastIndexOf('\\') + 1);
      }

    #endregion Events

    #endregion Private Methods

    /// <summary>
    /// Setup the Valid Heat Exchangers to be loaded for the user to chose from
    /// </summary>
    internal static HeatExchangerCollection SetupValidHeatExchangerslists()
    {
      // Builds the list of exchangers the licence allows. It locates the quickstart file, collects
      // the calculation methods of its licensed Quickstart modules, and builds a row filter over
      // ModelRestrictions from the licence features and those methods. It then merges the sorted
      // Models and restriction views by ModelID. With no such file, no licence features or no SSP
      // root element, the list is empty.
      DataSet database = Database.GetDatabase().Data;
      DataView Models = null;
      DataView ModelRestrictions = null;
      HeatExchangerCollection heatExchangerCollection = new HeatExchangerCollection();
      System.Text.StringBuilder stringbuilder = new System.Text.StringBuilder();

      bool bypassrestrections;
      SELDALIX.SSP.License license = License.CurrentLicense();
      string filename = string.Empty;
      // The file is matched by full path in the user's local application data folder. If several
      // paths contain "Quickstarts", the last one in GetFiles order is used.
      string[] files = Directory.GetFiles(Application.LocalUserAppDataPath);
      foreach (string file in files)
      {
          if (file.Contains("Quickstarts"))
          {
              filename = file;
          }
      }

      List<KeyValuePair<string, QuickStartHelper>> ssphelperclasslist = new List<KeyValuePair<string, QuickStartHelper>>();
     
      //QuickStart Calculations
      // A licence without features licenses no model; the filter below needs at least one feature.
      if (filename != string.Empty && license.Features.Count > 0)
      {
          XmlDocument xmlDoc = new XmlDocument();
          // With no resolver, the document loads without fetching external DTDs or entities.
          xmlDoc.XmlResolver = null;
          // FileShare.ReadWrite lets the file be read while another process has it open for
          // writing.
          using (FileStream filestream = new FileStream(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
          {
              using (StreamReader sw = new StreamReader(filestream))
                xmlDoc.Load(sw);
          }
          XmlNode quickstartsnode = xmlDoc.SelectSingleNode("SSP");
          if (quickstartsnode != null)
          {
              List<string> calulationMethodsList = new List<string>();
              for (int i = 0; i < quickstartsnode.ChildNodes.Count; i++)
              {
                  switch (quickstartsnode.ChildNodes[i].Name)
                  {
                      case "Quickstart":
                          {
                              // The part of the module name after the last '.', upper-cased, must
                              // be a licence feature. "a.b.Cascade" gives "CASCADE", which is
                              // recorded as the method "EVAPORATOR", and a name without '.' is
                              // used whole. Each matching module adds one entry, so duplicates can
                              // occur.
                              string modulename = quickstartsnode.ChildNodes[i].Attributes["module"].Value;
                              if (license.Features.Contains(modulename.Substring(modulename.LastIndexOf('.') + 1).ToUpperInvariant()))
                              {
                                  if (modulename.Substring(modulename.LastIndexOf('.') + 1).ToUpperInvariant() == "CASCADE")
                                  {
                                      calulationMethodsList.Add("EVAPORATOR");
                                  }
                                  else
                                  {
                                      calulationMethodsList.Add(modulename.Substring(modulename.LastIndexOf('.') + 1).ToUpperInvariant());
                                  }
                              }
                          }
                          break;
                  }
              }



             
              // When the licence has this feature, exchangers whose restriction row is not allowed
              // are still listed, added with true.
              bypassrestrections = license.Features.Contains("BYPASSRESTRICTIONS");
              stringbuilder.Length = 0;
              // With features X and Y and the single method X, the filter becomes "(FeatureID =
              // 'X' OR FeatureID = 'Y' ) AND FeatureID NOT IN
              // ('ICEXCHANGERS','TWOSTAGEAPPLICATION','SINGLEMIX') AND (CalcMethodID = 'X' ) AND
              // FluidID IS Null ". Single quotes inside values are doubled so that they stay
              // inside the string literals.
              for (int count = 0; count < license.Features.Count; count++)
              {
                if (stringbuilder.Length > 0)
                {
                  stringbuilder.Append(" OR ");
                }
                else
                  stringbuilder.Append("(");
                stringbuilder.AppendFormat("FeatureID = '{0}'", Convert.ToString(license.Features[count]).Replace("'", "''"));
              }
              stringbuilder.Append(" ) AND FeatureID NOT IN ('ICEXCHANGERS','TWOSTAGEAPPLICATION','SINGLEMIX'");
              // The builder is never empty at this point, so ") AND (" is always appended.
              if (stringbuilder.Length > 0)
              {
                stringbuilder.Append(") AND (");
              }
              for (int count = 0; count < calulationMethodsList.Count; count++)
              {
                if (stringbuilder.Length > 0)
                {
                  if (count == calulationMethodsList.Count - 1)
                  {
                    stringbuilder.AppendFormat("CalcMethodID = '{0}' ", calulationMethodsList[count].Replace("'", "''"));
                  }
                  else
                    stringbuilder.AppendFormat("CalcMethodID = '{0}' OR ", calulationMethodsList[count].Replace("'", "''"));
                }
              }
              if (stringbuilder.Length > 0)
              {
                stringbuilder.Append(") AND FluidID IS Null "); //Dont choose HE which are just for fluid retreived, such as Ammonia*Copper (not avleiable in SSP.exe)
              }

              // Both views are sorted by ModelID descending, which the merge loop below depends
              // on.
              Models = new DataView(database.Tables["Models"], string.Empty, "ModelID DESC", DataViewRowState.CurrentRows);
              ModelRestrictions = new DataView(database.Tables["ModelRestrictions"], stringbuilder.ToString(), "ModelID DESC", DataViewRowState.CurrentRows);
              if (Models != null)
              {
                // Merge walk: innercount only moves forward, advancing while the restriction's
                // ModelID is higher than the model's. With Models 9, 7, 5 and restrictions 9, 6,
                // 5, model 9 matches row 0; for 7 the index moves to 6 and nothing matches; for 5
                // it moves on to 5 and matches. When several restriction rows share a ModelID,
                // only the first one reached decides. ModelRestrictions must have at least one
                // row.
                for (int outercount = 0, innercount = 0; (outercount < Models.Count); outercount++)
                {
                  while (((int)Models[outercount]["ModelID"] < (int)ModelRestrictions[innercount]["ModelID"]) && (innercount < ModelRestrictions.Count - 1))
                  {
                    innercount++;
                  }


                  if ((int)Models[outercount]["ModelID"] == (int)ModelRestrictions[innercount]["ModelID"])
                  {
                    // Allowed models are added with false as the second argument; the bypass
                    // branch below adds the others with true.
                    if ((bool)ModelRestrictions[innercount]["Allowed"])
                    {
                        heatExchangerCollection.Add(HeatExchangers.AllHeatExchangers.GetHeatExchangerById((int)Models[outercount]["ModelID"]), false);
                    

                    }
                    else if (bypassrestrections)
                    {
                      //Exchangers without restrictions shouldn't be visible in the QS optimisation tool
                      HeatExchanger heatexchanger = HeatExchangers.AllHeatExchangers.GetHeatExchangerById((int)Models[outercount]["ModelID"]);
                      if (heatexchanger != null)
                      {
                          heatExchangerCollection.Add(heatexchanger, true);
                      }
                    }

                  }
                }
              }
          }
      }
      return heatExchangerCollection;
    }

    /// <summary>
    /// Plot the graph updated with the Selected Plot Data Points and Update the Graph
    /// </summary>
    private void pdGraphForm()
    {
      // Regenerates and redraws the graph from whatever PlotDataPoints and PlotDataPointsforMPD
      // pfgControl currently holds. Drawing errors become a translated message box.
      try
      {
        ArrayList xRange = new ArrayList();
        pfgControl.GenerateGraph();
        pfgControl.RedrawGraph();
      }
      catch (Exception e)
      {
        MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ErrorUnableToPlotTheGraph", Properties.Settings.Default.WorkingLanguage, "Error: Unable to plot the graph\n") + e.Message, FormTranslator.Translate("SELDALIX.SSP.Pressuredrop", Properties.Settings.Default.WorkingLanguage, "Pressure Drop"), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Setup the Default Graph
    /// </summary>
    internal void SetDefaultGraph()
    {
      // Clearing both series first makes the redraw show an empty graph.
      pfgControl.PlotDataPoints=null;
      pfgControl.PlotDataPointsforMPD = null;
      pdGraphForm();
    }

    private void tscShowGraph_Click(object sender, EventArgs e)
    {
      // The form widens by the panel width when the graph is shown, and narrows by the panel width
      // plus 30 when it is hidden. With the 442-pixel panel that is +442 and −472, and the form's
      // MaximumSize of 850 by 533 caps the widening.
      if (tscShowGraph.ToolStripCheckBoxControl.Checked)
      {
        panelGraph.Visible = true;
        this.Width = this.Width + panelGraph.Size.Width;
      }
      else
      {
        panelGraph.Visible = false;
        this.Width = this.Width - panelGraph.Size.Width - 30;
      }
    }
    #region Plot Calc

    private void pdgrid_OnPlotGraph()
    {
      // Appends the non-empty texts of grid column 2, the measured column in CIP mode, as one more
      // series in PlotData and redraws. It reads rows 0 to 6 and needs a third column.
      string datavalue = string.Empty;
      ArrayList pddata = new ArrayList();
      for (int i = 0; i < 7; i++)
      {
        datavalue = pdgrid.dgvRange[2, i].Value.ToString();
        if (datavalue != string.Empty)
        {
          pddata.Add(datavalue);
        }
      }
      PlotData.Add(pddata);
      pdGraphForm();
    }

    #endregion
    private void tsbPrint_Click(object sender, EventArgs e)
    {
      try
      {
        // The button stays disabled while the dialog and the print run, and is re-enabled
        // afterwards, including after an error.
        tsbPrint.Enabled = false;
        if (printDialog1.ShowDialog() == DialogResult.OK)
        {
          // The page and row counters restart, so the first PrintPage call prints the property
          // block and starts at row 0.
          m_Page = 1;
          m_RowIndex = 0;
          printDocument1.PrinterSettings = printDialog1.PrinterSettings;
          printDocument1.Print();
        }
        tsbPrint.Enabled = true;
      }
      catch (Exception)
      {
        tsbPrint.Enabled = true;
        System.Windows.Forms.MessageBox.Show("Error : Unable to Print. Try again.", "Pressure Drop", MessageBoxButtons.OK, MessageBoxIcon.Error);

      }
    }

    /// <summary>
    /// Draw the strings
    /// </summary>
    /// <param name="e"></param>
    /// <param name="font"></param>
    /// <param name="text"></param>
    /// <param name="location"></param>
    /// <returns></returns>
    private PointF DrawString(PrintPageEventArgs e, Font font, string text, PointF location)
    {
      // Draws one line in black and returns the location moved down by the font's line height plus
      // one, so that calls can be chained line by line.
      e.Graphics.DrawString(text, font, Brushes.Black, location);
      location.Y += font.GetHeight(e.Graphics) + 1;
      return location;
    }

    private PointF PrintBaseProperties(PrintPageEventArgs e, PointF location)
    {
      StringFormat sf = new StringFormat();
      sf.Alignment = StringAlignment.Center;
      //Write title
      Font font = new Font("Arial", 15, FontStyle.Bold);
      // Prints the title, then one line for each input whose label is visible, with spacing before
      // and after the block. The exchanger line reads index 0 of the selection.
      location = DrawString(e, font, "Pressure drop", location);

      //Write description
      font = new Font("Arial", 10, FontStyle.Bold);

      location.Y += font.GetHeight(e.Graphics) + 2;
      if (lblHeatExchanger.Visible)
      {
        location = DrawString(e, font, "Heat exchanger type\t:" + m_SelectedHeatExchangers[0].Alias, location);
      }
      if (lblFluid.Visible)
      {
        location = DrawString(e, font, "Fluid name\t\t:" + m_FluidInput.Fluid.HelpName, location);
      }
      if (lblPasses.Visible)
      {
        location = DrawString(e, font, "Number of passes\t:" + m_pdInputValues["Passes"].Value, location);
      }
      if (lblChannels.Visible)
      {
        location = DrawString(e, font, "Number of channels\t:" + m_pdInputValues["Channels"].Value, location);
      }
      if (lblRefTemp.Visible)
      {
        location = DrawString(e, font, "Reference temperature\t:" + m_pdInputValues["RefTemp"].Value +
          m_pdInputValues["RefTemp"].Unit.Name, location);
      }
      location.Y += font.GetHeight(e.Graphics) + 2;
      return location;
    }

    private PointF PrintHeader(PrintPageEventArgs e, PointF location, float colWidth)
    {
      // More than two columns means the CIP table. It gets flow, nominal and measured headers at
      // 0, 1 and 3 column widths, with their unit names beneath. Otherwise two headers are drawn,
      // at 0 and 1 widths. Both layouts draw the logo and version at fixed page coordinates, a
      // rule under the headers and vertical separators, and return the location below them.
      if (m_dataset.Tables[0].Columns.Count > 2)
      {
          int height = SELDALIX.SSP.Properties.Resources.SELDALIXLogo_Red.Height;
          int width = SELDALIX.SSP.Properties.Resources.SELDALIXLogo_Red.Width;
          e.Graphics.DrawImage(SELDALIX.SSP.Properties.Resources.SELDALIX_LOGO_MINI, 700, 20);
          string version = SELDALIX.SSP.Utilities.Utils.GetCurrentSSPVersion();
          Font versionfont = new Font("Arial", 7, FontStyle.Regular);
          e.Graphics.DrawString(string.Format("SSP G7 - {0}", version), versionfont, Brushes.Gray, 700, 62);

          Font font = new Font("Arial", 10, FontStyle.Bold);
          e.Graphics.DrawString("Flow", font, Brushes.Black, location.X, location.Y);
          e.Graphics.DrawString("NominalPressuredrop", font, Brushes.Black, (location.X + colWidth), location.Y);
          e.Graphics.DrawString("MeasuredPressuredrop", font, Brushes.Black, (location.X + 3 * colWidth), location.Y);
          location.Y += font.GetHeight(e.Graphics);
          e.Graphics.DrawString(m_pdInputValues["Flow"].Unit.Name, font, Brushes.Black, location.X, location.Y);
          e.Graphics.DrawString(m_pdInputValues["Pressuredrop"].Unit.Name, font, Brushes.Black, location.X + colWidth, location.Y);
          e.Graphics.DrawString(m_pdInputValues["Pressuredrop"].Unit.Name, font, Brushes.Black, location.X + 3 * colWidth, location.Y);
          location.Y += (font.GetHeight(e.Graphics) + 1);
          e.Graphics.DrawLine(Pens.Black, location.X, location.Y, location.X + (5 * colWidth), location.Y);
          location.Y += (font.GetHeight(e.Graphics) + 1);
          e.Graphics.DrawLine(Pens.Black, location.X + colWidth, location.Y - 50, location.X + colWidth, location.Y + 170);
          e.Graphics.DrawLine(Pens.Black, location.X + (3 * colWidth), location.Y - 50, location.X + (3 * colWidth), location.Y + 170);
          location.Y += (font.GetHeight(e.Graphics) + 1);
      }
      else
      {
          int height = SELDALIX.SSP.Properties.Resources.SELDALIXLogo_Red.Height;
          int width = SELDALIX.SSP.Properties.Resources.SELDALIXLogo_Red.Width;
          e.Graphics.DrawImage(SELDALIX.SSP.Properties.Resources.SELDALIX_LOGO_MINI, 700, 20);
          string version = SELDALIX.SSP.Utilities.Utils.GetCurrentSSPVersion();
          Font versionfont = new Font("Arial", 7, FontStyle.Regular);
          e.Graphics.DrawString(string.Format("SSP G7 - {0}", version), versionfont, Brushes.Gray, 700, 62);

          Font font = new Font("Arial", 10, FontStyle.Bold);
          e.Graphics.DrawString("Flow", font, Brushes.Black, location.X, location.Y);
          e.Graphics.DrawString("Pressuredrop", font, Brushes.Black, location.X + colWidth, location.Y);
          location.Y += font.GetHeight(e.Graphics);
          e.Graphics.DrawString(m_pdInputValues["Flow"].Unit.Name, font, Brushes.Black, location.X, location.Y);
          e.Graphics.DrawString(m_pdInputValues["Pressuredrop"].Unit.Name, font, Brushes.Black, location.X + colWidth, location.Y);
          location.Y += (font.GetHeight(e.Graphics) + 1);
          e.Graphics.DrawLine(Pens.Black, location.X, location.Y, location.X + (2 * colWidth), location.Y);
          location.Y += (font.GetHeight(e.Graphics) + 1);
          e.Graphics.DrawLine(Pens.Black, location.X + colWidth, location.Y - 50, location.X + colWidth, location.Y + 170);
          location.Y += (font.GetHeight(e.Graphics) + 1);
     }
      return (location);
    }

    private void printDocument1_BeginPrint(object sender, PrintEventArgs e)
    {
    }

    private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
    {
      // Called once per page by the print job. Page 1 starts with the property block, and every
      // page gets the header. Rows are then printed from m_RowIndex until the next line would
      // reach the bottom margin.
      Rectangle bounds = e.MarginBounds;
      PointF location = new PointF(bounds.Left, (float)(e.MarginBounds.Top));
      // Fixed column width, passed to PrintHeader so that values line up under their headers.
      float colWidth = 100.0f;


      if (m_Page == 1)
      {
        location = PrintBaseProperties(e, location);
      }
      location = PrintHeader(e, location, colWidth);
      Font font = new Font("Arial", 9);
      float lineHeight = font.GetHeight(e.Graphics) + 1;

      DataTable table = m_dataset.Tables[0];
      if (table.Columns.Count > 2)
      {
        while (m_RowIndex < table.Rows.Count)
        {
          e.Graphics.DrawString(table.Rows[m_RowIndex][0].ToString(), font, Brushes.Black, location.X, location.Y);
          e.Graphics.DrawString(String.Format("{0}", table.Rows[m_RowIndex][1]), font, Brushes.Black, location.X + colWidth, location.Y);
          e.Graphics.DrawString(String.Format("{0}", table.Rows[m_RowIndex][2]), font, Brushes.Black, location.X + 3 * colWidth, location.Y);
          location.Y += lineHeight;

          // check whether we have filled the printed paper page
          if ((location.Y + lineHeight >= e.MarginBounds.Bottom))
            break;

          m_RowIndex++;
        }
      }
      else
      {
        while (m_RowIndex < table.Rows.Count)
        {
          e.Graphics.DrawString(table.Rows[m_RowIndex][0].ToString(), font, Brushes.Black, location.X, location.Y);
          e.Graphics.DrawString(String.Format("{0}", table.Rows[m_RowIndex][1]), font, Brushes.Black, location.X + colWidth, location.Y);
          location.Y += lineHeight;

          // check whether we have filled the printed paper page
          if ((location.Y + lineHeight >= e.MarginBounds.Bottom))
            break;

          m_RowIndex++;
        }
      }
      m_Page++;
      // Another page is requested while rows remain. With seven rows that all fit, m_RowIndex ends
      // at 7 and printing stops after one page.
      e.HasMorePages = m_RowIndex < table.Rows.Count;

      ZedGraph.ZedGraphControl pdZedGraph = pfgControl.PressureDropZedGraph;
      // The graph is copied from the chart's current image, so it shows whatever was last plotted.
      // It is drawn on every page, placed lower when three columns are printed.
      System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(pdZedGraph.GetImage());
      if (m_dataset.Tables[0].Columns.Count > 2)
        e.Graphics.DrawImage(bmp, 100, 520);
      else
        e.Graphics.DrawImage(bmp, 360, 220);
    }

    /// <summary>
    /// Dispose all Inputs
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion Private Methods

    #region Windows Form Designer generated code

    /// <summary>
    /// Designer-built layout. rbPressuredrop is checked before its CheckedChanged handler is
    /// attached, so building the form does not run the mode switch. cmbPasses offers the counts 1
    /// to 6, the same range that CheckPasses accepts.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Pressuredrop));
      this.cmbAsyChannels = new System.Windows.Forms.ComboBox();
      this.lblHeatExchanger = new System.Windows.Forms.Label();
      this.lblPasses = new System.Windows.Forms.Label();
      this.lblChannels = new System.Windows.Forms.Label();
      this.lblFluid = new System.Windows.Forms.Label();
      this.lblRefTemp = new System.Windows.Forms.Label();
      this.gbGrid = new System.Windows.Forms.GroupBox();
      this.pdgrid = new CustomGrid();
      this.lblPressuredrop = new System.Windows.Forms.Label();
      this.lblFlow = new System.Windows.Forms.Label();
      this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
      this.printDocument1 = new System.Drawing.Printing.PrintDocument();
      this.printDialog1 = new System.Windows.Forms.PrintDialog();
      this.gbspecificCalc = new System.Windows.Forms.GroupBox();
      this.tlpSpecificPanel = new System.Windows.Forms.TableLayoutPanel();
      this.lblEqui = new System.Windows.Forms.Label();
      this.panelGraph = new System.Windows.Forms.Panel();
      this.pfgControl = new PressureFlowGraphControl();
      this.tsPressuredrop = new System.Windows.Forms.ToolStrip();
      this.tsbPrint = new System.Windows.Forms.ToolStripButton();
      this.tscShowGraph = new ToolStripCheckBox();
      this.tplUIPanel = new System.Windows.Forms.TableLayoutPanel();
      this.tlpHeatExchanger = new System.Windows.Forms.TableLayoutPanel();
      this.tlpPasses = new System.Windows.Forms.TableLayoutPanel();
      this.cmbPasses = new System.Windows.Forms.ComboBox();
      this.lblPassesInfo = new System.Windows.Forms.Label();
      this.tlpChannels = new System.Windows.Forms.TableLayoutPanel();
      this.rbCIP = new System.Windows.Forms.RadioButton();
      this.rbPressuredrop = new System.Windows.Forms.RadioButton();
      this.gbGrid.SuspendLayout();
      this.gbspecificCalc.SuspendLayout();
      this.tlpSpecificPanel.SuspendLayout();
      this.panelGraph.SuspendLayout();
      this.tsPressuredrop.SuspendLayout();
      this.tplUIPanel.SuspendLayout();
      this.tlpHeatExchanger.SuspendLayout();
      this.tlpPasses.SuspendLayout();
      this.SuspendLayout();
      // 
      // cmbAsyChannels
      // 
      this.cmbAsyChannels.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cmbAsyChannels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbAsyChannels.Location = new System.Drawing.Point(194, 3);
      this.cmbAsyChannels.Name = "cmbAsyChannels";
      this.cmbAsyChannels.Size = new System.Drawing.Size(57, 21);
      this.cmbAsyChannels.TabIndex = 2;
      this.cmbAsyChannels.Visible = false;
      // 
      // lblHeatExchanger
      // 
      this.lblHeatExchanger.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.lblHeatExchanger.AutoSize = true;
      this.lblHeatExchanger.Location = new System.Drawing.Point(3, 8);
      this.lblHeatExchanger.Name = "lblHeatExchanger";
      this.lblHeatExchanger.Size = new System.Drawing.Size(83, 13);
      this.lblHeatExchanger.TabIndex = 1;
      this.lblHeatExchanger.Text = "Heat exchanger";
      // 
      // lblPasses
      // 
      this.lblPasses.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.lblPasses.AutoSize = true;
      this.lblPasses.Location = new System.Drawing.Point(3, 61);
      this.lblPasses.Name = "lblPasses";
      this.lblPasses.Size = new System.Drawing.Size(41, 13);
      this.lblPasses.TabIndex = 2;
      this.lblPasses.Text = "Passes";
      // 
      // lblChannels
      // 
      this.lblChannels.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.lblChannels.AutoSize = true;
      this.lblChannels.Location = new System.Drawing.Point(3, 88);
      this.lblChannels.Name = "lblChannels";
      this.lblChannels.Size = new System.Drawing.Size(51, 13);
      this.lblChannels.TabIndex = 3;
      this.lblChannels.Text = "Channels";
      // 
      // lblFluid
      // 
      this.lblFluid.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.lblFluid.AutoSize = true;
      this.lblFluid.Location = new System.Drawing.Point(3, 35);
      this.lblFluid.Name = "lblFluid";
      this.lblFluid.Size = new System.Drawing.Size(34, 13);
      this.lblFluid.TabIndex = 4;
      this.lblFluid.Text = "Fluids";
      // 
      // lblRefTemp
      // 
      this.lblRefTemp.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.lblRefTemp.AutoSize = true;
      this.lblRefTemp.Location = new System.Drawing.Point(3, 117);
      this.lblRefTemp.Name = "lblRefTemp";
      this.lblRefTemp.Size = new System.Drawing.Size(87, 13);
      this.lblRefTemp.TabIndex = 5;
      this.lblRefTemp.Text = "Ref Temperature";
      // 
      // gbGrid
      // 
      this.gbGrid.Controls.Add(this.pdgrid);
      this.gbGrid.Location = new System.Drawing.Point(12, 279);
      this.gbGrid.Name = "gbGrid";
      this.gbGrid.Size = new System.Drawing.Size(340, 210);
      this.gbGrid.TabIndex = 4;
      this.gbGrid.TabStop = false;
      // 
      // pdgrid
      // 
      this.pdgrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pdgrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pdgrid.Location = new System.Drawing.Point(3, 16);
      this.pdgrid.Name = "pdgrid";
      this.pdgrid.Size = new System.Drawing.Size(334, 191);
      this.pdgrid.TabIndex = 3;
      // 
      // lblPressuredrop
      // 
      this.lblPressuredrop.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.lblPressuredrop.AutoSize = true;
      this.lblPressuredrop.Location = new System.Drawing.Point(160, 0);
      this.lblPressuredrop.Name = "lblPressuredrop";
      this.lblPressuredrop.Size = new System.Drawing.Size(72, 13);
      this.lblPressuredrop.TabIndex = 1;
      this.lblPressuredrop.Text = "Pressure drop";
      this.lblPressuredrop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // lblFlow
      // 
      this.lblFlow.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.lblFlow.AutoSize = true;
      this.lblFlow.Location = new System.Drawing.Point(3, 0);
      this.lblFlow.Name = "lblFlow";
      this.lblFlow.Size = new System.Drawing.Size(29, 13);
      this.lblFlow.TabIndex = 0;
      this.lblFlow.Text = "Flow";
      this.lblFlow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // printPreviewDialog1
      // 
      this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
      this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
      this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
      this.printPreviewDialog1.Document = this.printDocument1;
      this.printPreviewDialog1.Enabled = true;
      this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
      this.printPreviewDialog1.Name = "printPreviewDialog1";
      this.printPreviewDialog1.Visible = false;
      // 
      // printDocument1
      // 
      this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
      this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
      // 
      // printDialog1
      // 
      this.printDialog1.UseEXDialog = true;
      // 
      // gbspecificCalc
      // 
      this.gbspecificCalc.Controls.Add(this.tlpSpecificPanel);
      this.gbspecificCalc.Location = new System.Drawing.Point(15, 199);
      this.gbspecificCalc.Name = "gbspecificCalc";
      this.gbspecificCalc.Size = new System.Drawing.Size(300, 73);
      this.gbspecificCalc.TabIndex = 2;
      this.gbspecificCalc.TabStop = false;
      // 
      // tlpSpecificPanel
      // 
      this.tlpSpecificPanel.ColumnCount = 3;
      this.tlpSpecificPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 41.5493F));
      this.tlpSpecificPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.02817F));
      this.tlpSpecificPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45.07042F));
      this.tlpSpecificPanel.Controls.Add(this.lblEqui, 1, 1);
      this.tlpSpecificPanel.Controls.Add(this.lblFlow, 0, 0);
      this.tlpSpecificPanel.Controls.Add(this.lblPressuredrop, 2, 0);
      this.tlpSpecificPanel.Location = new System.Drawing.Point(6, 19);
      this.tlpSpecificPanel.Name = "tlpSpecificPanel";
      this.tlpSpecificPanel.RowCount = 2;
      this.tlpSpecificPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31.11111F));
      this.tlpSpecificPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 68.88889F));
      this.tlpSpecificPanel.Size = new System.Drawing.Size(289, 48);
      this.tlpSpecificPanel.TabIndex = 0;
      // 
      // lblEqui
      // 
      this.lblEqui.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.lblEqui.AutoSize = true;
      this.lblEqui.Location = new System.Drawing.Point(123, 24);
      this.lblEqui.Name = "lblEqui";
      this.lblEqui.Size = new System.Drawing.Size(24, 13);
      this.lblEqui.TabIndex = 9;
      this.lblEqui.Text = "V/s";
      // 
      // panelGraph
      // 
      this.panelGraph.Controls.Add(this.pfgControl);
      this.panelGraph.Location = new System.Drawing.Point(383, 40);
      this.panelGraph.MaximumSize = new System.Drawing.Size(641, 664);
      this.panelGraph.Name = "panelGraph";
      this.panelGraph.Size = new System.Drawing.Size(442, 452);
      this.panelGraph.TabIndex = 5;
      // 
      // pfgControl
      // 
      this.pfgControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pfgControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pfgControl.Location = new System.Drawing.Point(0, 0);
      this.pfgControl.Name = "pfgControl";
      this.pfgControl.Size = new System.Drawing.Size(442, 452);
      this.pfgControl.TabIndex = 3;
      // 
      // tsPressuredrop
      // 
      this.tsPressuredrop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbPrint,
            this.tscShowGraph});
      this.tsPressuredrop.Location = new System.Drawing.Point(0, 0);
      this.tsPressuredrop.Name = "tsPressuredrop";
      this.tsPressuredrop.Size = new System.Drawing.Size(844, 25);
      this.tsPressuredrop.TabIndex = 4;
      this.tsPressuredrop.Text = "tsPressuredrop";
      // 
      // tsbPrint
      // 
      this.tsbPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.tsbPrint.Image = SELDALIX.SSP.Properties.Resources.Print;
      this.tsbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsbPrint.Name = "tsbPrint";
      this.tsbPrint.Size = new System.Drawing.Size(23, 22);
      this.tsbPrint.Text = "Print";
      this.tsbPrint.Click += new System.EventHandler(this.tsbPrint_Click);
      // 
      // tscShowGraph
      // 
      this.tscShowGraph.AutoSize = false;
      this.tscShowGraph.Name = "tscShowGraph";
      this.tscShowGraph.Size = new System.Drawing.Size(90, 22);
      this.tscShowGraph.Text = "Show Graph";
      this.tscShowGraph.ToolTipText = "Show Graph";
      this.tscShowGraph.Click += new System.EventHandler(this.tscShowGraph_Click);
      // 
      // tplUIPanel
      // 
      this.tplUIPanel.ColumnCount = 2;
      this.tplUIPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 27.73109F));
      this.tplUIPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 72.26891F));
      this.tplUIPanel.Controls.Add(this.lblHeatExchanger, 0, 0);
      this.tplUIPanel.Controls.Add(this.lblRefTemp, 0, 4);
      this.tplUIPanel.Controls.Add(this.lblChannels, 0, 3);
      this.tplUIPanel.Controls.Add(this.lblFluid, 0, 1);
      this.tplUIPanel.Controls.Add(this.tlpHeatExchanger, 1, 0);
      this.tplUIPanel.Controls.Add(this.lblPasses, 0, 2);
      this.tplUIPanel.Controls.Add(this.tlpPasses, 1, 2);
      this.tplUIPanel.Controls.Add(this.tlpChannels, 1, 3);
      this.tplUIPanel.Location = new System.Drawing.Point(13, 53);
      this.tplUIPanel.Name = "tplUIPanel";
      this.tplUIPanel.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.tplUIPanel.RowCount = 5;
      this.tplUIPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 21.83099F));
      this.tplUIPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.60563F));
      this.tplUIPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
      this.tplUIPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
      this.tplUIPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
      this.tplUIPanel.Size = new System.Drawing.Size(351, 139);
      this.tplUIPanel.TabIndex = 6;
      // 
      // tlpHeatExchanger
      // 
      this.tlpHeatExchanger.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.tlpHeatExchanger.ColumnCount = 2;
      this.tlpHeatExchanger.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75.53191F));
      this.tlpHeatExchanger.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.46808F));
      this.tlpHeatExchanger.Controls.Add(this.cmbAsyChannels, 1, 0);
      this.tlpHeatExchanger.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.tlpHeatExchanger.Location = new System.Drawing.Point(97, 2);
      this.tlpHeatExchanger.Margin = new System.Windows.Forms.Padding(0);
      this.tlpHeatExchanger.Name = "tlpHeatExchanger";
      this.tlpHeatExchanger.RowCount = 1;
      this.tlpHeatExchanger.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tlpHeatExchanger.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tlpHeatExchanger.Size = new System.Drawing.Size(254, 25);
      this.tlpHeatExchanger.TabIndex = 6;
      // 
      // tlpPasses
      // 
      this.tlpPasses.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.tlpPasses.ColumnCount = 2;
      this.tlpPasses.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.03101F));
      this.tlpPasses.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75.96899F));
      this.tlpPasses.Controls.Add(this.cmbPasses, 0, 0);
      this.tlpPasses.Controls.Add(this.lblPassesInfo, 1, 0);
      this.tlpPasses.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.tlpPasses.Location = new System.Drawing.Point(97, 54);
      this.tlpPasses.Margin = new System.Windows.Forms.Padding(0);
      this.tlpPasses.Name = "tlpPasses";
      this.tlpPasses.RowCount = 1;
      this.tlpPasses.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
      this.tlpPasses.Size = new System.Drawing.Size(254, 27);
      this.tlpPasses.TabIndex = 8;
      // 
      // cmbPasses
      // 
      this.cmbPasses.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbPasses.FormattingEnabled = true;
      this.cmbPasses.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6"});
      this.cmbPasses.Location = new System.Drawing.Point(3, 3);
      this.cmbPasses.Name = "cmbPasses";
      this.cmbPasses.Size = new System.Drawing.Size(54, 21);
      this.cmbPasses.TabIndex = 8;
      this.cmbPasses.SelectedIndexChanged += new System.EventHandler(this.cmbPasses_SelectedIndexChanged);
      // 
      // lblPassesInfo
      // 
      this.lblPassesInfo.AutoSize = true;
      this.lblPassesInfo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblPassesInfo.ForeColor = System.Drawing.SystemColors.HotTrack;
      this.lblPassesInfo.Location = new System.Drawing.Point(64, 0);
      this.lblPassesInfo.Name = "lblPassesInfo";
      this.lblPassesInfo.Size = new System.Drawing.Size(187, 27);
      this.lblPassesInfo.TabIndex = 9;
      this.lblPassesInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tlpChannels
      // 
      this.tlpChannels.ColumnCount = 2;
      this.tlpChannels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tlpChannels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tlpChannels.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.tlpChannels.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tlpChannels.Location = new System.Drawing.Point(97, 81);
      this.tlpChannels.Margin = new System.Windows.Forms.Padding(0);
      this.tlpChannels.Name = "tlpChannels";
      this.tlpChannels.RowCount = 1;
      this.tlpChannels.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
      this.tlpChannels.Size = new System.Drawing.Size(254, 27);
      this.tlpChannels.TabIndex = 8;
      // 
      // rbCIP
      // 
      this.rbCIP.AutoSize = true;
      this.rbCIP.Location = new System.Drawing.Point(110, 28);
      this.rbCIP.Name = "rbCIP";
      this.rbCIP.Size = new System.Drawing.Size(76, 17);
      this.rbCIP.TabIndex = 7;
      this.rbCIP.TabStop = true;
      this.rbCIP.Text = "CIP Check";
      this.rbCIP.UseVisualStyleBackColor = true;
      this.rbCIP.CheckedChanged += new System.EventHandler(this.rbCIP_CheckedChanged);
      // 
      // rbPressuredrop
      // 
      this.rbPressuredrop.AutoSize = true;
      this.rbPressuredrop.Checked = true;
      this.rbPressuredrop.Location = new System.Drawing.Point(13, 28);
      this.rbPressuredrop.Name = "rbPressuredrop";
      this.rbPressuredrop.Size = new System.Drawing.Size(92, 17);
      this.rbPressuredrop.TabIndex = 8;
      this.rbPressuredrop.TabStop = true;
      this.rbPressuredrop.Text = "Pressure Drop";
      this.rbPressuredrop.UseVisualStyleBackColor = true;
      this.rbPressuredrop.CheckedChanged += new System.EventHandler(this.rbPressuredrop_CheckedChanged);
      // 
      // Pressuredrop
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.ClientSize = new System.Drawing.Size(844, 505);
      this.Controls.Add(this.tsPressuredrop);
      this.Controls.Add(this.tplUIPanel);
      this.Controls.Add(this.panelGraph);
      this.Controls.Add(this.gbspecificCalc);
      this.Controls.Add(this.rbPressuredrop);
      this.Controls.Add(this.rbCIP);
      this.Controls.Add(this.gbGrid);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(850, 533);
      this.MinimizeBox = false;
      this.Name = "Pressuredrop";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Pressure Drop/CIP Check tool";
      this.Load += new System.EventHandler(this.Pressuredrop_Load);
      this.gbGrid.ResumeLayout(false);
      this.gbspecificCalc.ResumeLayout(false);
      this.tlpSpecificPanel.ResumeLayout(false);
      this.tlpSpecificPanel.PerformLayout();
      this.panelGraph.ResumeLayout(false);
      this.tsPressuredrop.ResumeLayout(false);
      this.tsPressuredrop.PerformLayout();
      this.tplUIPanel.ResumeLayout(false);
      this.tplUIPanel.PerformLayout();
      this.tlpHeatExchanger.ResumeLayout(false);
      this.tlpPasses.ResumeLayout(false);
      this.tlpPasses.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label lblHeatExchanger;
    private System.Windows.Forms.Label lblPasses;
    private System.Windows.Forms.Label lblChannels;
    private System.Windows.Forms.Label lblFluid;
    private System.Windows.Forms.Label lblRefTemp;
    private System.Windows.Forms.GroupBox gbGrid;
    private System.Windows.Forms.Label lblPressuredrop;
    private System.Windows.Forms.Label lblFlow;
    private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
    private System.Drawing.Printing.PrintDocument printDocument1;
    private System.Windows.Forms.PrintDialog printDialog1;
    private System.Windows.Forms.GroupBox gbspecificCalc;
    /// <summary>
    /// The grid raises the calculate, restore and measured-cell events that the constructor wires
    /// to this form.
    /// </summary>
    public CustomGrid pdgrid;
    private System.Windows.Forms.Panel panelGraph;
    private System.Windows.Forms.ToolStrip tsPressuredrop;
    private System.Windows.Forms.ToolStripButton tsbPrint;
    private ToolStripCheckBox tscShowGraph;
    private System.Windows.Forms.ComboBox cmbAsyChannels;
    private System.Windows.Forms.Label lblEqui;
    private PressureFlowGraphControl pfgControl;
    private System.Windows.Forms.TableLayoutPanel tplUIPanel;
    private System.Windows.Forms.TableLayoutPanel tlpHeatExchanger;
    private System.Windows.Forms.TableLayoutPanel tlpSpecificPanel;
    private System.Windows.Forms.ComboBox cmbPasses;
    private System.Windows.Forms.TableLayoutPanel tlpPasses;
    private System.Windows.Forms.Label lblPassesInfo;
    private System.Windows.Forms.RadioButton rbCIP;
    private System.Windows.Forms.RadioButton rbPressuredrop;
    private System.Windows.Forms.TableLayoutPanel tlpChannels;

    #endregion
  }
}
