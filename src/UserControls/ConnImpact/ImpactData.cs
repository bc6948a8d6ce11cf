/*
 * Builds the data behind a connection-selection panel for one heat exchanger calculation result.
 * The constructor filters the product database's base articles by the exchanger's type, class,
 * size and execution, and from them derives material, pressure and connection-layout choices.
 * LoadData then builds the candidate connection articles, which CreateConnectionSelectorsData
 * turns, for a chosen layout, into SelectorData objects whose selection events feed
 * ConnectionValidation. InsertAdditionalPrintOutValues adds per-port pressure-drop rows to the
 * first printout and the output values and raises the DP totals, and
 * RestoreAndCleanupAdditionalValues removes them and restores the saved DP1 and DP2. State and
 * ErrorMessage report the first missing piece of data that UpdateState finds.
 */
namespace SELDALIX.SSP.UserControls.ConnImpact
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	using System.Data;
	using System.Text;
  using System.Windows.Forms;

  using SS = SELDALIX.SSP;

 	internal class ImpactData
  {
    /// <summary>
    /// Printout values added by the latest InsertAdditionalPrintOutValues; null before the first
    /// call and again after RestoreAndCleanupAdditionalValues.
    /// </summary>
    internal System.Collections.Generic.List<PrintOutValue> SavedPrintOutValues
    { 
      get { return m_SavedPrintOutValues; }
    }

    /// <summary>
    /// Builds one [port, NND, denomination] triple for each selector that has a non-empty port and
    /// NND text and a chosen connection, in selector list order; selectors missing any of these are
    /// skipped.
    /// </summary>
    private System.Collections.Generic.List<string[]> SelectedConnectionInfo
    {
      get
      {
        string[] info;
        List<string[]> theInfo = new List<string[]>();
        for (int x = 0; x < m_SelectorDataList.Count; x++)
        {
          SelectorData data = m_SelectorDataList[x];
          if (data.Port.ToString() != string.Empty)
          {
            if (data.NND.ToString() != string.Empty && data.Connection != string.Empty)
            {
              info = new string[3];
              info[0] = data.Port.ToString();
              info[1] = data.NND.ToString();
              // Looks up the chosen article by ArtNo in the selector's connection view and takes
              // the first matching row; when that view comes from m_SelectedConnectionArticles,
              // the denomination already carries the art number, height and material added by
              // LoadConnectionArticles.
              info[2] = data.Connections.ToTable().Select("ArtNo =" + data.Connection)[0]["Denomination"].ToString();
              theInfo.Add(info);
            }
          }
        }
        return theInfo;
      }

    }

    /// <summary>
    /// With a null calcResult nothing is loaded, warningUI and twophaseflowmap are not touched, and
    /// UpdateState leaves the object in the CALCRESULT error state.
    /// </summary>
    public ImpactData(CalculationResult calcResult, SELDALIX.SSP.UserControls.CalculationBase calculation, ConnectionWarnings warningUI, SSP.UserControls.TwoPhaseFlMap.TwoPhaseFlowMap twophaseflowmap)
    {
      this.m_CalculationResult = calcResult;
      this.m_Calculation = calculation;
      if (m_CalculationResult != null)
      {
        // Base row filter shared by every base-article view; UpdateFilters appends clauses that
        // each start with " AND", so this must stay a complete expression. The listed BaseArtNo
        // values are excluded from every view.
        this.m_selectStr = "XpcType='"
          + m_CalculationResult.HeatExchanger.XpcType
          + "' AND XpcClass='"
          + m_CalculationResult.HeatExchanger.XpcClass
          + "' AND XpcSize='"
          + m_CalculationResult.HeatExchanger.XpcSize
          + "' AND XpcExecution='"
          + Utils.GetExecution(m_CalculationResult)
          + "' AND BaseArtNo NOT IN ('11090-','13904-','10264-','14145-')";
        this.m_Header = this.m_CalculationResult.HeatExchanger.Alias;
        // Initialize the selection "engine"
        m_Calculator = ConnectionCalculator.GetInstance();
        m_Calculator.Initialize(m_CalculationResult);

        // The warning UI is bound to this object's own ConnectionWarningData, which is passed to
        // each selector and cleared by ClearConnectionSelectorData and UpdateData.
        warningUI.SetConnectionWarningData(m_ConnectionWarningData);

        m_TwoPhaseFlowMap = twophaseflowmap;
        // Only the base-article lists are built here; connection articles wait for LoadData. Until
        // then m_ConnectionArticles is null, so if the base checks pass, State is ERROR with
        // "Connectionarticles table empty!".
        InitData();
      }

      UpdateState();
    }
    public IMPACTDATA_STATE State
    {
      get { return m_State; }
    }
    public string ErrorMessage
    {
      get { return m_ErrorMessage; }
    }
    public string Header
    {
      get { return m_Header; }
      set { m_Header = value; }
    }
    /// <summary>
    /// "All" followed by the distinct XpcMaterial values of the filtered base articles, as filled
    /// by FillMaterialList.
    /// </summary>
    public ArrayList Materials
    {
      get { return m_MaterialList; }
    }
    public ArrayList Pressures
    {
      get { return m_PressureList; }
    }
    public ArrayList ConnectionLayouts
    {
      get { return m_ConnectionLayoutList; }
    }

    public string SelectedConnectionLayout
    {
      get { return m_SelectedConnectionLayout; }
    }

    #region Private functions
    /// <summary>
    /// Returns the result of LoadBaseArticles and refreshes State, whether or not loading
    /// succeeded.
    /// </summary>
    private bool InitData()
    {
      bool ret = LoadBaseArticles();
      UpdateState();
      return ret;
    }

    /// <summary>
    /// Returns false when the filtered view is empty or when the material or pressure list comes
    /// back empty; all three list fills still run even if an earlier one fails.
    /// </summary>
    private bool LoadBaseArticles()
    {
      bool ret = true;
      m_BaseArticles = SS.Database.GetDatabase().Products.Tables["BaseArticleNumbers_c"];
      // Rows are sorted by BaseArtNo descending, and only current (non-deleted) rows are included.
      m_BaseArticlesView = new DataView(m_BaseArticles, m_selectStr, "BaseArtNo DESC", DataViewRowState.CurrentRows);

      if (m_BaseArticlesView.Count == 0)
      {
        ret = false;
      }
      else
      {
        if(!FillMaterialList())
        {
          ret = false;
        }
        if (!FillPressureList())
        {
          ret = false;
        }
        if (!FillConnectionLayoutList())
        {
          ret = false;
        }
      }
      return ret;
    }

    /// <summary>
    /// Rebuilds the view with only the base filter, which drops any material or pressure clause set
    /// through UpdateFilters.
    /// </summary>
    private void ResetBaseArticleView()
    {
      m_BaseArticlesView = new DataView(m_BaseArticles, m_selectStr, "BaseArtNo DESC", DataViewRowState.CurrentRows);
    }

    /// <summary>
    /// Reads the Connections table, keeps the rows whose ArtNo is in m_ConnectionDictionary and
    /// whose diameter is non-zero, copies six columns and decorates Denomination. The three Add
    /// steps must run in this order: ArtNo opens the bracket and Material closes it, so "Flange"
    /// with ArtNo 12345, Height 80 and Material "Steel" becomes "Flange [ArtNo:12345, H80, Steel]".
    /// </summary>
    private bool LoadConnectionArticles()
    {
      bool ret = true;
      string[] colNames = new string[] { "ArtNo", "NozzleNeckDiameter", "Denomination", "DIM5", "Height", "Material" };
      m_ConnectionArticles = SS.Database.GetDatabase().Products.Tables["Connections"];

      // The rename is applied to the table held by the database object, so it persists for every
      // later reader; an index of -1 means the column already has the new name, for example after
      // an earlier call.
      int idx = m_ConnectionArticles.Columns.IndexOf("Nozzle Neck Diameter");

      if (idx != -1)
      {
        DataColumn col = m_ConnectionArticles.Columns[idx];
        col.Caption = "NozzleNeckDiameter";
        col.ColumnName = "NozzleNeckDiameter";
      }
      DataView dataView = new DataView(m_ConnectionArticles, GetConnectionSelectString(), "Connection XPC DESC", DataViewRowState.CurrentRows);

      // ToTable copies only these columns into a new table, so the denomination edits below change
      // the copy and not the database table.
      m_SelectedConnectionArticles = dataView.ToTable(false, colNames);
      AddArtNoToDenomination(m_SelectedConnectionArticles);
      AddHeightToDenomination(m_SelectedConnectionArticles);
      AddMaterialToDenomination(m_SelectedConnectionArticles);
      // The placeholder goes in at index 0 so it is the first choice in every selector.
      InsertDefaultRow(m_SelectedConnectionArticles);

      return ret;
    }
    /// <summary>
    /// Builds an IN list from the dictionary values, for example "ArtNo IN('100','200')  AND Not
    /// NozzleNeckDiameter = 0". The trailing comma removal needs at least one entry; LoadData calls
    /// this only after FillConnectionDictionary has returned true.
    /// </summary>
    private string GetConnectionSelectString()
    {
      StringBuilder theString = new StringBuilder();

      string start = "ArtNo IN(";

      foreach (string artNo in m_ConnectionDictionary.Values)
      {
        theString.Append("'" + artNo + "',");
      }

      // Remove last "," not needed...
      theString.Remove(theString.Length - 1, 1);

      theString.Append(") ");
      theString.Append(" AND Not NozzleNeckDiameter = 0");
      return start + theString.ToString();
    }

    /// <summary>
    /// Same filter shape as GetConnectionSelectString, but the article numbers come from the F1
    /// column of every row in the filtered base view.
    /// </summary>
    private string GetConnectionSelectStringNew()
    {
      StringBuilder theString = new StringBuilder();

      string start = "ArtNo IN(";

      foreach (DataRow row in m_BaseArticlesView.ToTable().Rows)
      {
        theString.Append("'" + row["F1"] + "',");
      }

      // Remove last "," not needed...
      theString.Remove(theString.Length - 1, 1);

      theString.Append(") ");
      theString.Append(" AND Not NozzleNeckDiameter = 0");
      return start + theString.ToString();
    }

    private void AddHeightToDenomination(DataTable table)
    {
      foreach (DataRow row in table.Rows)
      {
        row["Denomination"] = row["Denomination"] + ", H" + row["Height"];
      }
    }

    /// <summary>
    /// Appends " [ArtNo:" and the art number; the bracket stays open until
    /// AddMaterialToDenomination closes it.
    /// </summary>
    private void AddArtNoToDenomination(DataTable table)
    {
      foreach (DataRow row in table.Rows)
      {
        row["Denomination"] = row["Denomination"] + " [ArtNo:" + row["ArtNo"];
      }
    }

    private void AddMaterialToDenomination(DataTable table)
    {
      foreach (DataRow row in table.Rows)
      {
        row["Denomination"] = row["Denomination"] + ", " + row["Material"] + "]";
      }
    }

    /// <summary>
    /// Placeholder row: ArtNo 0 and -1 for NozzleNeckDiameter and DIM5 set it apart from real
    /// articles, Height and Material are left unset, and the text is translated into the working
    /// language with an English fallback.
    /// </summary>
    private void InsertDefaultRow(DataTable table)
    {
      DataRow tmpRow = table.NewRow();
      tmpRow["ArtNo"] = 0;
      tmpRow["NozzleNeckDiameter"] = -1;
      tmpRow["Denomination"] = FormTranslator.Translate("SELDALIX.SSP.Text.SelectionAConnection", SS.Properties.Settings.Default.WorkingLanguage, "Select a connection.");
      tmpRow["DIM5"] = -1;
      table.Rows.InsertAt(tmpRow, 0);
    }

    /// <summary>
    /// Casts each int from 1 to 12 to PORT and collects the distinct numeric article numbers found
    /// in that port's column of the filtered base view. Clearing first makes the result reflect the
    /// current filters; false means no port held any numeric article number.
    /// </summary>
    private bool FillConnectionDictionary()
    {
      m_ConnectionDictionary.Clear();

      for (int i = 1; i < 13; i++)
      {
        DataTable dt = GetDistinctTable((PORT)i);
        FromDistinctTableToDictionary(dt);
      }
      if (m_ConnectionDictionary.Count == 0)
      {
        return false;
      }
      return true;
    }
    /// <summary>
    /// Returns the distinct nozzle neck diameters of the connection articles that the filtered base
    /// articles use on this port. The filter uses the renamed NozzleNeckDiameter column, so
    /// LoadData must have run first. When no numeric article number is found, view stays null and
    /// the result is an empty list.
    /// </summary>
    private ArrayList GetNNDArrayList(PORT port)
    {
      DataView view = null;
      DataTable distinctTable = GetDistinctTable(port);

      // One null row means no filtered base article has a connection on this port. For example, if
      // P3 is empty everywhere, the articles of F3 are used.
      if (distinctTable.Rows.Count == 1 && distinctTable.Rows[0].IsNull(0))
      {
        GetConnectionOnOppositePort(port, out distinctTable);

      }

      StringBuilder theString = new StringBuilder();

      string start = "ArtNo IN(";

      foreach (DataRow row in distinctTable.Rows)
      {
        // Null and non-numeric cells are skipped, so they never reach the IN list.
        if (!row.IsNull(0) && isNumeric((string)row[0]))
        {
          theString.Append("'" + (string)row[0] + "',");
        }
      }

      if (theString.Length > 0)
      {
        // Remove last "," not needed...
        theString.Remove(theString.Length - 1, 1);

        theString.Append(") ");
        theString.Append(" AND Not NozzleNeckDiameter = 0");
        start += theString.ToString();
        view = new DataView(m_ConnectionArticles, start, "ArtNo DESC", DataViewRowState.CurrentRows);
      }
      return GetNNDFromView(view);
    }

    /// <summary>
    /// Uses int.TryParse: "012" is numeric, while "12a" and values beyond the int range are not.
    /// </summary>
    public bool isNumeric(string val)
    {
      int num;
      return int.TryParse(val, out num);
    }

    /// <summary>
    /// Swaps the port letter and keeps its second character: "F2" becomes "P2" and "P5" becomes
    /// "F5"; any first letter other than 'F' is turned into 'F'.
    /// </summary>
    private void GetConnectionOnOppositePort(PORT port, out DataTable table)
    {
      string portString = Utils.PortToString(port);
      switch (portString[0])
      {
        case 'F':
          portString = "P" + portString[1];
          table = GetDistinctTable(Utils.StringToPort(portString));
          break;
        default:
          portString = "F" + portString[1];
          table = GetDistinctTable(Utils.StringToPort(portString));
          break;
      }
    }

    /// <summary>
    /// Distinct diameters are read as double, so the column must hold doubles. A -1 NND is put at
    /// the front only when there is more than one diameter: 50 and 65 give [-1, 50, 65], but 50
    /// alone gives [50].
    /// </summary>
    private ArrayList GetNNDFromView(DataView connectionArticlesView)
    {
      ArrayList nnds = new ArrayList();

      if (connectionArticlesView != null)
      {
        DataTable table = connectionArticlesView.ToTable(true, new string[] { "NozzleNeckDiameter" });

        foreach (DataRow row in table.Rows)
        {
          nnds.Add(new NND((double)row["NozzleNeckDiameter"]));
        }
      }

      if (nnds.Count > 1)
      {
        nnds.Insert(0, new NND(-1d));
      }

      return nnds;
    }

    /// <summary>
    /// Collects the distinct XpcMaterial values, so "A" and "B" give ["All", "A", "B"];
    /// UpdateMaterialFilter treats "All" as no filter. Returns false when there are none, and no
    /// "All" entry is added in that case.
    /// </summary>
    private bool FillMaterialList()
    {
      DataTable table = m_BaseArticlesView.ToTable(true, new string[] { "XpcMaterial" });
      foreach (DataRow row in table.Rows)
      {
        m_MaterialList.Add(new string(row["XpcMaterial"].ToString().ToCharArray()));
      }
      if (m_MaterialList.Count == 0)
      {
        return false;
      }
      if (m_MaterialList.Count >= 1)
      {
        string all = "All";
        m_MaterialList.Insert(0, new string(all.ToCharArray()));
      }
      return true;
    }

    /// <summary>
    /// Same pattern as FillMaterialList for XpcPressure, with "All" prepended; UpdatePressureFilter
    /// treats "All" as no filter.
    /// </summary>
    private bool FillPressureList()
    {
      DataTable table = m_BaseArticlesView.ToTable(true, new string[] { "XpcPressure" });
      foreach (DataRow row in table.Rows)
      {
        m_PressureList.Add(new string(row["XpcPressure"].ToString().ToCharArray()));
      }
      if (m_PressureList.Count == 0)
      {
        return false;
      }
      if (m_PressureList.Count >= 1)
      {
        string all = "All";
        m_PressureList.Insert(0, new string(all.ToCharArray()));
      }
      return true;
    }

    /// <summary>
    /// Asks the engine for layout strings based on the calculation method, execution,
    /// counter-current flag, cross connection and port switch. Each string is parsed into the
    /// dictionary and kept in the list in the same order. Returns true even when no layouts come
    /// back.
    /// </summary>
    private bool FillConnectionLayoutList()
    {
      m_ConnectionLayoutDictionary.Clear();
      string[] layouts = global::SSP.Engine.ConnectionCalculations.ConnectionLayouts(Utils.GetCalcMethodName(m_CalculationResult), Utils.GetExecution(m_CalculationResult), m_CalculationResult.CounterCurrent, Utils.IsCrossConnected(m_CalculationResult), m_CalculationResult.PortSwitched);
      for (int i = 0; i < layouts.Length; i++)
      {
        CreateConnectionLayouts(layouts[i]);
        m_ConnectionLayoutList.Add(new string(layouts[i].ToCharArray()));
      }
      return true;
    }

    /// <summary>
    /// '/' separates sides and ',' separates ports, and the first port of each side is the inlet.
    /// For example, "F1, F4/P2, P3" gives F1 inlet and F4 outlet on SIDE1, then P2 inlet and P3
    /// outlet on SIDE2. Every side after the second maps to SIDE3.
    /// </summary>
    private void CreateConnectionLayouts(string config)
    {
      char[] separator1 = new char[] { '/' };
      char[] separator2 = new char[] { ',' };

      List<Utils.PortConfiguration> connectionLayout = new List<Utils.PortConfiguration>();
      string[] clSides = config.Split(separator1, StringSplitOptions.RemoveEmptyEntries);

      for (int x = 0; x < clSides.Length; x++)
      {
        SIDE side;
        if (x == 0)
        {
          side = SIDE.SIDE1;
        }
        else if (x == 1)
        {
          side = SIDE.SIDE2;
        }
        else
        {
          side = SIDE.SIDE3;
        }
        string[] clPorts = clSides[x].Split(separator2, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < clPorts.Length; i++)
        {
          Utils.PortConfiguration conn;
          if (i == 0)
          {
            conn = new Utils.PortConfiguration(Utils.StringToPort(clPorts[i].Trim()), PORTLET.INLET, side);
          }
          else
          {
            conn = new Utils.PortConfiguration(Utils.StringToPort(clPorts[i].Trim()), PORTLET.OUTLET, side); ;
          }
          connectionLayout.Add(conn);
        }
      }
      Utils.PortConfiguration[] config2 = connectionLayout.ToArray();
      // Keyed by the raw layout string, which is the key CreateConnectionSelectorsData expects; a
      // repeated string overwrites the earlier entry.
      m_ConnectionLayoutDictionary[config] = config2;
    }
    
    /// <summary>
    /// Rebuilds the row filter from the base select string plus the optional clauses, for example
    /// m_selectStr + " AND XpcMaterial = 'X' AND XpcPressure = '16'". Only the view changes; the
    /// dictionary and the connection tables follow it when UpdateData runs.
    /// </summary>
    private void UpdateFilters()
    {
      StringBuilder theString = new StringBuilder();
      theString.Append(m_selectStr);
      if (m_MaterialFilterBaseArt.Length > 0)
      {
        theString.Append(m_MaterialFilterBaseArt);
      }
      if (m_PressureFilter.Length > 0)
      {
        theString.Append(m_PressureFilter);
      }
      m_BaseArticlesView.RowFilter = theString.ToString();
    }

    /// <summary>
    /// NONE only clears the message and leaves m_State as it was, so UpdateState sets OK itself
    /// afterwards; every other case sets ERROR with a fixed English message.
    /// </summary>
    private void SetState(ERRORSTATES state)
    {
      switch (state)
      {
        case ERRORSTATES.NONE:
          m_ErrorMessage = "";
          break;
        case ERRORSTATES.LOADBASEDATA:
          m_State = IMPACTDATA_STATE.ERROR;
          m_ErrorMessage = "No articles found!";
          break;
        case ERRORSTATES.LOADCONNECTION:
          m_State = IMPACTDATA_STATE.ERROR;
          m_ErrorMessage = "No connectionarticles found!";
          break;
        case ERRORSTATES.CONNECTIONSDICT:
          m_State = IMPACTDATA_STATE.ERROR;
          m_ErrorMessage = "Connectiondictionary is empty!";
          break;
        case ERRORSTATES.NNDDISTINCT:
          m_State = IMPACTDATA_STATE.ERROR;
          m_ErrorMessage = "NND list is empty!";
          break;
        case ERRORSTATES.CALCRESULT:
          m_State = IMPACTDATA_STATE.ERROR;
          m_ErrorMessage = "No Calculation result set!";
          break;
        case ERRORSTATES.BASEARTICLES:
          m_State = IMPACTDATA_STATE.ERROR;
          m_ErrorMessage = "Basearticles table empty!";
          break;
        case ERRORSTATES.CONNARTICLES:
          m_State = IMPACTDATA_STATE.ERROR;
          m_ErrorMessage = "Connectionarticles table empty!";
          break;
        case ERRORSTATES.MATERIALS:
          m_State = IMPACTDATA_STATE.ERROR;
          m_ErrorMessage = "Material list is empty!";
          break;
      }
    }

    /// <summary>
    /// Checks run in a fixed order and stop at the first failure, so only the earliest problem is
    /// reported; for example, a missing calculation result hides every other check. The pressure
    /// list is not checked.
    /// </summary>
    private void UpdateState()
    {
      if (m_CalculationResult == null)
      {
        SetState(ERRORSTATES.CALCRESULT);
        return;
      }
      if (m_BaseArticles == null || m_BaseArticles.Rows.Count == 0)
      {
        SetState(ERRORSTATES.BASEARTICLES);
        return;
      }
      if (m_BaseArticlesView == null || m_BaseArticlesView.Count == 0)
      {
        SetState(ERRORSTATES.LOADBASEDATA);
        return;
      }
      if (m_ConnectionArticles == null || m_ConnectionArticles.Rows.Count == 0)
      {
        SetState(ERRORSTATES.CONNARTICLES);
        return;
      }
      if (m_ConnectionDictionary.Count == 0)
      {
        SetState(ERRORSTATES.CONNECTIONSDICT);
        return;
      }
      if (m_MaterialList.Count == 0)
      {
        SetState(ERRORSTATES.MATERIALS);
        return;
      }
      
      SetState(ERRORSTATES.NONE);
      m_State = IMPACTDATA_STATE.OK;
    }

    /// <summary>
    /// Returns a one-column table of the distinct values in this port's column of the filtered
    /// view, or null for any PORT value without a case.
    /// </summary>
    private DataTable GetDistinctTable(PORT port)
    {
      DataTable distinctTable = null;
      switch (port)
      {
        case PORT.F1:
          distinctTable = m_BaseArticlesView.ToTable(true, new string[] { "F1" });
          break;
        case PORT.F2:
          distinctTable = m_BaseArticlesView.ToTable(true, new string[] { "F2" });
          break;
        case PORT.F3:
          distinctTable = m_BaseArticlesView.ToTable(true, new string[] { "F3" });
          break;
        case PORT.F4:
          distinctTable = m_BaseArticlesView.ToTable(true, new string[] { "F4" });
          break;
        case PORT.F5:
          distinctTable = m_BaseArticlesView.ToTable(true, new string[] { "F5" });
          break;
        case PORT.F6:
          distinctTable = m_BaseArticlesView.ToTable(true, new string[] { "F6" });
          break;
        case PORT.P1:
          distinctTable = m_BaseArticlesView.ToTable(true, new string[] { "P1" });
          break;
        case PORT.P2:
          distinctTable = m_BaseArticlesView.ToTable(true, new string[] { "P2" });
          break;
        case PORT.P3:
          distinctTable = m_BaseArticlesView.ToTable(true, new string[] { "P3" });
          break;
        case PORT.P4:
          distinctTable = m_BaseArticlesView.ToTable(true, new string[] { "P4" });
          break;
        case PORT.P5:
          distinctTable = m_BaseArticlesView.ToTable(true, new string[] { "P5" });
          break;
        case PORT.P6:
          distinctTable = m_BaseArticlesView.ToTable(true, new string[] { "P6" });
          break;
      }
      return distinctTable;
    }

    /// <summary>
    /// Skips null and non-numeric cells; the key equals the value, so the dictionary works as a set
    /// and duplicates across ports collapse. Each non-null cell is cast to string.
    /// </summary>
    private void FromDistinctTableToDictionary(DataTable distinctTable)
    {
      string artNo = "";
      foreach (DataRow row in distinctTable.Rows)
      {
        if (!row.IsNull(0))
        {
          artNo = (string)row[0];
          if (isNumeric(artNo))
          {
            m_ConnectionDictionary[artNo] = artNo;;
          }
        }
      }
    }

    /// <summary>
    /// Gives each existing selector a fresh NND list and a new view over the current
    /// m_SelectedConnectionArticles, which LoadData replaces on each successful load.
    /// </summary>
    private void UpdateConnectionSelectors()
    {
      foreach (SelectorData selector in m_SelectorDataList)
      {
        selector.NNDList = GetNNDArrayList(selector.Port);
        selector.Connections = new DataView(m_SelectedConnectionArticles);
      }
    }
    #endregion

    #region Public functions

    /// <summary>
    /// The connection table is rebuilt only when the dictionary is non-empty; otherwise ret stays
    /// false and the previous m_SelectedConnectionArticles is kept. State is refreshed in both
    /// cases.
    /// </summary>
    public bool LoadData()
    {
      bool ret = false;
      if (FillConnectionDictionary())
      {
        ret = LoadConnectionArticles();
      }
      UpdateState();
      return ret;
    }

    /// <summary>
    /// Clears the selector list first; an unknown key returns it empty and leaves
    /// m_SelectedConnectionLayout unchanged. Needs LoadData to have run, because each selector gets
    /// NND lists and m_SelectedConnectionArticles. The returned list is the internal one, so later
    /// clears empty the caller's reference too.
    /// </summary>
    public List<SelectorData> CreateConnectionSelectorsData(string connLayoutKey)
    {
      m_SelectorDataList.Clear();
      if (m_ConnectionLayoutDictionary.ContainsKey(connLayoutKey))
      {
        m_SelectedConnectionLayout = connLayoutKey;
        foreach (Utils.PortConfiguration pc in m_ConnectionLayoutDictionary[connLayoutKey])
        {
          SelectorData data = new SelectorData(GetNNDArrayList(pc.Port), m_SelectedConnectionArticles, pc, m_Calculator, m_ConnectionWarningData);
          data.ConnectionSelectedEvent +=new SelectorData.ConnectionSelectedHandler(SelectorData_ConnectionSelectedEvent);
          // The two-phase flow map receives the selector data only while it is visible.
          if (m_TwoPhaseFlowMap.Visible)
          {
            m_TwoPhaseFlowMap.SetSelectorData(data);
          }
          // Only selectors that report SELECTORSTATE.OK are kept.
          if (data.State == SELECTORSTATE.OK)
          {
            m_SelectorDataList.Add(data);
          }
        }
      }
      return m_SelectorDataList;
    }

    /// <summary>
    /// Unsubscribing with a new delegate works because delegates compare equal when they have the
    /// same target and method.
    /// </summary>
    public void ClearConnectionSelectorData()
    {
      foreach (SelectorData selector in m_SelectorDataList)
      {
        selector.ConnectionSelectedEvent -= new SelectorData.ConnectionSelectedHandler(SelectorData_ConnectionSelectedEvent);
      }
      m_SelectorDataList.Clear();
      m_ConnectionWarningData.ClearWarnings();
    }

    /// <summary>
    /// Reloads the dictionary and the connection articles from the current filtered view, clears
    /// warnings, then refreshes selectors. UpdateConnectionSelectors must come after LoadData
    /// because it reads the new m_SelectedConnectionArticles. The material, pressure and layout
    /// lists are not rebuilt.
    /// </summary>
    public void UpdateData()
    {
      m_State = IMPACTDATA_STATE.ERROR;
      LoadData();
      m_ConnectionWarningData.ClearWarnings();
      UpdateConnectionSelectors();
    }

    /// <summary>
    /// "All" or an empty value clears the clause; anything else becomes, for example, " AND
    /// XpcMaterial = 'Steel'", with the value put between the quotes as given.
    /// </summary>
    public void UpdateMaterialFilter(string filter)
    {
      if (!filter.Equals("All") && filter.Length > 0)
      {
        m_MaterialFilterBaseArt = " AND XpcMaterial = '";
        m_MaterialFilterConnections = "AND Material = '";

        m_MaterialFilterBaseArt += filter;
        m_MaterialFilterConnections += filter;

        m_MaterialFilterBaseArt += "'";
        m_MaterialFilterConnections += "'";
      }
      else
      {
        m_MaterialFilterBaseArt = "";
        m_MaterialFilterConnections = "";
      }
      UpdateFilters();
    }

    /// <summary>
    /// Same rule as UpdateMaterialFilter, applied to the XpcPressure column.
    /// </summary>
    public void UpdatePressureFilter(string filter)
    {
      if (!filter.Equals("All") && filter.Length > 0)
      {
        m_PressureFilter = " AND XpcPressure = '";
        m_PressureFilter += filter;
        m_PressureFilter += "'";
      }
      else
      {
        m_PressureFilter = "";
      }
      UpdateFilters();
    }

    /// <summary>
    /// An empty article number means the connection was deselected, so it is only removed.
    /// Otherwise it is added and validated against a snapshot of the currently filtered base
    /// articles.
    /// </summary>
    public void SelectorData_ConnectionSelectedEvent(object sender, ConnectionSelectedEventArgs e)
    {
      SelectorData data = sender as SelectorData;

      if (e.ArticleNr.Length == 0)
      {
        ConnectionValidation.RemoveConnection(e, data);
        return;
      }
      ConnectionValidation.AddConnection(e, data);
      ConnectionValidation.ValidateConnections(data, m_BaseArticlesView.ToTable());
    }

    /// <summary>
    /// If an earlier insertion is still active, it is restored first, so rows are not duplicated
    /// and DP totals are not raised twice. Inlet rows share printout index 121 and outlet rows 122,
    /// so sorting on index groups each kind together.
    /// </summary>
    public void InsertAdditionalPrintOutValues()
    {

      if (m_Print)
      {
        RestoreAndCleanupAdditionalValues();
        m_Print = false;
      }

      m_Print = true;
      m_SavedPrintOutValues = new List<PrintOutValue>();

      int index = 119;

      List<SelectorData> inlets = new List<SelectorData>();
      List<SelectorData> outlets = new List<SelectorData>();

      PrintOutValue POVDualOrSingle = null;

      // For dual results, DP2's printout value is cloned, renamed DP3 and moved to the Side1
      // column; its value comes from the DP3 output value added in InsertValuesToOutputCollection.
      if (Utils.IsDual(m_CalculationResult))
      {
        POVDualOrSingle = new PrintOutValue();
        POVDualOrSingle = m_Calculation.PrintOuts[0].PrintOutValues["DP2"].Clone() as PrintOutValue;
        POVDualOrSingle.Column = m_Calculation.PrintOuts[0].Columns["Side1"];
        POVDualOrSingle.Name = "DP3";
        POVDualOrSingle.ValueName = "DP3";
        m_Calculation.PrintOuts[0].PrintOutValues.Add(POVDualOrSingle);
        m_SavedPrintOutValues.Add(POVDualOrSingle);
      }        

      index = 121;

      // Only selectors flagged OkToPrint are printed; any other portlet value is ignored.
      foreach (SelectorData data in m_SelectorDataList)
      {
        if (data.Portlet == PORTLET.INLET && data.OkToPrint)
        {
          inlets.Add(data);
        }
        else if (data.Portlet == PORTLET.OUTLET && data.OkToPrint)
        {
          outlets.Add(data);
        }
      }

      foreach (SelectorData data in inlets)
      {
        PrintOutValue POV = new PrintOutValue();
        POV.Name = Utils.PortToString(data.Port);
        POV.Index = index;
        POV.Text = "- inlet connections";
        POV.ValueName = Utils.PortToString(data.Port);
        POV.ValueName2 = "";
        POV.Format = "";
        POV.Bold = false;
        POV.Alignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), "Left", true);
        POV.MergeValues = false;

        // Column mapping: SIDE1 goes to Side1, SIDE2 to Side1 when dual and to Side2 otherwise,
        // and every other side to Side2.
        if (data.Side == SIDE.SIDE1)
        {
          POV.Column = m_Calculation.PrintOuts[0].Columns["Side1"];
        }
        else if (data.Side == SIDE.SIDE2)
        {
          if (Utils.IsDual(m_CalculationResult))
          {
            POV.Column = m_Calculation.PrintOuts[0].Columns["Side1"];
          }
          else
          {
            POV.Column = m_Calculation.PrintOuts[0].Columns["Side2"];
          }
        }
        else 
        {
          POV.Column = m_Calculation.PrintOuts[0].Columns["Side2"];
        }

        POV.Group = m_Calculation.PrintOuts[0].ValueGroups["PlateHeatExchanger"];

        POV.Printout = m_Calculation.PrintOuts[0];

        m_Calculation.PrintOuts[0].PrintOutValues.Add(POV);
        m_SavedPrintOutValues.Add(POV);
      }
      // Raises the index to 122 so that every outlet row sorts after every inlet row.
      index++;
      foreach (SelectorData data in outlets)
      {
        PrintOutValue POV = new PrintOutValue();
        POV.Name = Utils.PortToString(data.Port);
        POV.Index = index;
        POV.Text = "- outlet connections";
        POV.ValueName = Utils.PortToString(data.Port);
        POV.ValueName2 = "";
        POV.Format = "";
        POV.Bold = false;
        POV.Alignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), "Left", true);
        POV.MergeValues = false;

        if (data.Side == SIDE.SIDE1)
        {
          POV.Column = m_Calculation.PrintOuts[0].Columns["Side1"];
        }
        else if (data.Side == SIDE.SIDE2)
        {
          if (Utils.IsDual(m_CalculationResult))
          {
            POV.Column = m_Calculation.PrintOuts[0].Columns["Side1"];
          }
          else
          {
            POV.Column = m_Calculation.PrintOuts[0].Columns["Side2"];
          }
        }
        else
        {
          POV.Column = m_Calculation.PrintOuts[0].Columns["Side2"];
        }

        POV.Group = m_Calculation.PrintOuts[0].ValueGroups["PlateHeatExchanger"];

        POV.Printout = m_Calculation.PrintOuts[0];

        m_Calculation.PrintOuts[0].PrintOutValues.Add(POV);
        m_SavedPrintOutValues.Add(POV);
      }
      if (m_Calculation != null)
      {
        m_Calculation.PrintOuts[0].PrintOutValues.SortOnIndex();
      }

      InsertValuesToOutputCollection(inlets, outlets);

			// Publishes the selected-connection triples to the basket's product data on every
			// call.
			Calculation_Basket.ProductData.ConImpactSelectedConnectionInfo = this.SelectedConnectionInfo;

    }

    /// <summary>
    /// New output values get indexes 10 past the last existing one, in steps of 10: if the last
    /// index is 500, inChannel1 is 510, inChannel2 520, all inlets 530 and all outlets 540. The
    /// position returned by each Add is recorded so RestoreAndCleanupAdditionalValues can remove
    /// it.
    /// </summary>
    private void InsertValuesToOutputCollection(List<SelectorData> inlets, List<SelectorData> outlets)
    {
      m_OutputCollectionValuesIndexes = new List<int>();

      int index = m_CalculationResult.OutputValues[((CollectionBase)m_CalculationResult.OutputValues).Count - 1].Index + 10;

      // double.MinValue marks a side sum that no connection has set yet.
      double newSum1 = double.MinValue;
      double newSum2 = double.MinValue;
      double newSum3 = double.MinValue;

      // Original totals in SI units, with 0 when there is no value; they are restored by
      // RestoreAndCleanupAdditionalValues.
      m_orgTotalPDSide1 = m_CalculationResult.OutputValues["DP1"].Value.HasValue ? (double)m_CalculationResult.OutputValues["DP1"].SIValue : 0;
      m_orgTotalPDSide2 = m_CalculationResult.OutputValues["DP2"].Value.HasValue ? (double)m_CalculationResult.OutputValues["DP2"].SIValue : 0;

      SSPValue in1 = new SSPValue();
      in1.Name = "inChannel1";
      in1.Index = index;
      in1.Text = "- in Channel";
      if (Properties.Settings.Default.DefaultMeasuringSystem == MeasuringSystem.Metric)
      {
        in1.Unit = Units.AllUnitGroups["Pressure"].MetricDefault;
      }
      else
      {
        in1.Unit = Units.AllUnitGroups["Pressure"].USDefault;
      }
      in1.ShortText = "inChannel1";
      // The in-channel drop is the total minus the port pressure drop, with missing values taken
      // as 0; for example, a DP1 of 50 and a port drop of 8 give 42.
      double inCh = (m_CalculationResult.OutputValues["DP1"].Value.HasValue ? (double)m_CalculationResult.OutputValues["DP1"].SIValue : 0) - (m_CalculationResult.OutputValues["PortPressureDrop1"].Value.HasValue ? (double)m_CalculationResult.OutputValues["PortPressureDrop1"].SIValue : 0);
      
      in1.SIValue = inCh;
      in1.TabIndex = 0;
      in1.Integer = false;
      m_OutputCollectionValuesIndexes.Add(m_CalculationResult.OutputValues.Add(in1));
      index += 10;
      SSPValue in2 = new SSPValue();
      in2.Name = "inChannel2";
      in2.Index = index;
      in2.Text = "- in Channel";
      if (Properties.Settings.Default.DefaultMeasuringSystem == MeasuringSystem.Metric)
      {
        in2.Unit = Units.AllUnitGroups["Pressure"].MetricDefault;
      }
      else
      {
        in2.Unit = Units.AllUnitGroups["Pressure"].USDefault;
      }
      in2.ShortText = "inChannel2";
      double inCh2 = (m_CalculationResult.OutputValues["DP2"].Value.HasValue ? (double)m_CalculationResult.OutputValues["DP2"].SIValue : 0) - (m_CalculationResult.OutputValues["PortPressureDrop2"].Value.HasValue ? (double)m_CalculationResult.OutputValues["PortPressureDrop2"].SIValue : 0);
      in2.SIValue = inCh2;
      
      in2.TabIndex = 0;
      in2.Integer = false;
      m_OutputCollectionValuesIndexes.Add(m_CalculationResult.OutputValues.Add(in2));
      index += 10;
      
      foreach (SelectorData data in inlets)
      {
        SSPValue outInlet = new SSPValue();
        outInlet.Name = Utils.PortToString(data.Port);
        outInlet.Index = index;
        outInlet.Text = "Inlet Connections";
        if (Properties.Settings.Default.DefaultMeasuringSystem == MeasuringSystem.Metric)
        {
          outInlet.Unit = Units.AllUnitGroups["Pressure"].MetricDefault;
        }
        else
        {
          outInlet.Unit = Units.AllUnitGroups["Pressure"].USDefault;
        }

        outInlet.ShortText = Utils.PortToString(data.Port);
        outInlet.SIValue = data.PressureDrop;
        outInlet.TabIndex = 0;
        outInlet.Integer = false;
        
        m_OutputCollectionValuesIndexes.Add(m_CalculationResult.OutputValues.Add(outInlet));

        // An inlet sum starts from the original total: SIDE1, and SIDE2 when dual, start from side
        // 1; SIDE2 when not dual, and SIDE3, start from side 2.
        if (data.Side == SIDE.SIDE1)
        {
          newSum1 = m_orgTotalPDSide1 + data.PressureDrop;
        }
        else if (data.Side == SIDE.SIDE2)
        {
          if(Utils.IsDual(m_CalculationResult))
          {
            newSum2 = m_orgTotalPDSide1 + data.PressureDrop;
          }
          else
          {
            newSum2 = m_orgTotalPDSide2 + data.PressureDrop;
          }
        }
        else
        {
          newSum3 = m_orgTotalPDSide2 + data.PressureDrop;
        }
      }
      index += 10;
      foreach (SelectorData data in outlets)
      {
        SSPValue outletOutlet = new SSPValue();
        outletOutlet.Name = Utils.PortToString(data.Port);
        outletOutlet.Index = index;
        outletOutlet.Text = "Outlet Connections";
        if (Properties.Settings.Default.DefaultMeasuringSystem == MeasuringSystem.Metric)
        {
          outletOutlet.Unit = Units.AllUnitGroups["Pressure"].MetricDefault;
        }
        else
        {
          outletOutlet.Unit = Units.AllUnitGroups["Pressure"].USDefault;
        }

        outletOutlet.ShortText = Utils.PortToString(data.Port);
        outletOutlet.SIValue = data.PressureDrop;
        outletOutlet.TabIndex = 0;
        outletOutlet.Integer = false;
        m_OutputCollectionValuesIndexes.Add(m_CalculationResult.OutputValues.Add(outletOutlet));
        

        // An outlet adds to the side's sum when one is already set, and otherwise starts from the
        // original total; for example, side 1 at 40 with an inlet of 3 and an outlet of 2 gives
        // 45.
        if (data.Side == SIDE.SIDE1)
        {
          newSum1 = (newSum1 == double.MinValue ? m_orgTotalPDSide1 : newSum1) + data.PressureDrop;
        }
        else if (data.Side == SIDE.SIDE2)
        {
          if (Utils.IsDual(m_CalculationResult))
          {
            newSum2 = (newSum2 == double.MinValue ? m_orgTotalPDSide1 : newSum2) + data.PressureDrop;
          }
          else
          {
            newSum2 = (newSum2 == double.MinValue ? m_orgTotalPDSide2 : newSum2) + data.PressureDrop;
          }
        }
        else
        {
          if (newSum3 == double.MinValue)
          {
            newSum3 = m_orgTotalPDSide2 + data.PressureDrop;
          }
          else
          {
            newSum3 += data.PressureDrop;
          }
        }
      }

      // DP3 is cloned before DP1 is overwritten below, so it starts with the original DP1 value
      // and changes only when a SIDE2 connection set newSum2.
      if (Utils.IsDual(m_CalculationResult))
      {
        SSPValue POVTemp = new SSPValue();
        POVTemp = m_CalculationResult.OutputValues["DP1"].Clone() as SSPValue;
        POVTemp.Name = "DP3";
        POVTemp.ShortText = "DP3";
        m_OutputCollectionValuesIndexes.Add(m_CalculationResult.OutputValues.Add(POVTemp));
      }

      // Only sides that received a connection are changed. When not dual, DP2 is written for SIDE2
      // and then for SIDE3, so newSum3 wins if both are set.
      if (newSum1 != double.MinValue)
      {
        m_CalculationResult.OutputValues["DP1"].SIValue = newSum1;
      }

      if (newSum2 != double.MinValue)
      {
        if (Utils.IsDual(m_CalculationResult))
        {
          m_CalculationResult.OutputValues["DP3"].SIValue = newSum2;
        }
        else
        {
          m_CalculationResult.OutputValues["DP2"].SIValue = newSum2;
        }
      }

      if (newSum3 != double.MinValue)
      {
        m_CalculationResult.OutputValues["DP2"].SIValue = newSum3;
      }      
    }

    /// <summary>
    /// Does nothing unless an insertion is active. Output values are removed in reverse order of
    /// their recorded positions so that earlier removals do not shift later ones, then the added
    /// printout values are removed and DP1 and DP2 are restored. SavedPrintOutValues is null
    /// afterwards.
    /// </summary>
    public void RestoreAndCleanupAdditionalValues()
    {
      if (m_Print)
      {
        m_OutputCollectionValuesIndexes.Reverse();
        foreach (int index in m_OutputCollectionValuesIndexes)
        {
          ((CollectionBase)m_CalculationResult.OutputValues).RemoveAt(index);
        }
        foreach (PrintOutValue value in m_SavedPrintOutValues)
        {
          if (m_Calculation.PrintOuts[0].PrintOutValues.Contains(value))
          {
            m_Calculation.PrintOuts[0].PrintOutValues.Remove(value);
          }
        }
        m_CalculationResult.OutputValues["DP1"].SIValue = m_orgTotalPDSide1;
        m_CalculationResult.OutputValues["DP2"].SIValue = m_orgTotalPDSide2;

        m_OutputCollectionValuesIndexes.Clear();
        m_OutputCollectionValuesIndexes = null;

        m_SavedPrintOutValues.Clear();
        m_SavedPrintOutValues = null;

        m_Print = false;
      }
    }

    #endregion

    #region Help enums
    /// <summary>
    /// Members after CALCRESULT take the implicit values 6, 7 and 8.
    /// </summary>
    enum ERRORSTATES
    {
      NONE = 0,
      LOADBASEDATA = 1,
      LOADCONNECTION = 2,
      CONNECTIONSDICT = 3,
      NNDDISTINCT = 4,
      CALCRESULT = 5,
      BASEARTICLES,
      CONNARTICLES,
      MATERIALS
    }
    #endregion

    #region Private variables

    /// <summary>
    /// The shared database table of base articles; views over it are rebuilt or refiltered, and it
    /// is never copied.
    /// </summary>
    private DataTable m_BaseArticles;
    private DataTable m_ConnectionArticles;
    /// <summary>
    /// Decorated copy of the connection articles, with the placeholder row at index 0, that every
    /// selector views.
    /// </summary>
    private DataTable m_SelectedConnectionArticles;
    /// <summary>
    /// The filtered view of base articles that the dictionary, the lists, the NND lookups and the
    /// validation all read.
    /// </summary>
    private DataView m_BaseArticlesView;
    private List<SelectorData> m_SelectorDataList = new List<SelectorData>();
    /// <summary>
    /// Acts as a set of numeric connection article numbers found in the port columns; the key
    /// equals the value.
    /// </summary>
    private Dictionary<string, string> m_ConnectionDictionary = new Dictionary<string, string>();
    private Dictionary<PORT, SS.ConnectionEventStruct> m_ValidationDictionary = new Dictionary<PORT, SS.ConnectionEventStruct>();
    private ArrayList m_MaterialList = new ArrayList();
    private ArrayList m_PressureList = new ArrayList();
    private ArrayList m_ConnectionLayoutList = new ArrayList();
    /// <summary>
    /// Maps each raw layout string to its parsed port configurations, in port order within each
    /// side.
    /// </summary>
    private Dictionary<string, Utils.PortConfiguration[]> m_ConnectionLayoutDictionary = new Dictionary<string, Utils.PortConfiguration[]>();
   
    private ConnectionCalculator m_Calculator;

    private string m_selectStr = "";

    private IMPACTDATA_STATE m_State;

    private string m_ErrorMessage = "";
    private string m_Header = "";
    private string m_MaterialFilterBaseArt = "";
    private string m_MaterialFilterConnections = "";
    private string m_PressureFilter = "";
    private string m_SelectedConnectionLayout = "";

    private CalculationBase m_Calculation;

    private CalculationResult m_CalculationResult;
    private ConnectionWarningData m_ConnectionWarningData = new ConnectionWarningData();

    /// <summary>
    /// Positions returned by OutputValues.Add for each inserted value, used for removal in reverse
    /// order.
    /// </summary>
    private List<int> m_OutputCollectionValuesIndexes;
    private List<PrintOutValue> m_SavedPrintOutValues;
    /// <summary>
    /// True from InsertAdditionalPrintOutValues until RestoreAndCleanupAdditionalValues, while
    /// added values and raised totals are in place.
    /// </summary>
    private bool m_Print = false;

    /// <summary>
    /// DP1 and DP2 as they were before the totals were raised, or 0 when there was no value.
    /// </summary>
    private double m_orgTotalPDSide1;
    private double m_orgTotalPDSide2;

    private SELDALIX.SSP.UserControls.TwoPhaseFlMap.TwoPhaseFlowMap m_TwoPhaseFlowMap;

    #endregion
  }
}
