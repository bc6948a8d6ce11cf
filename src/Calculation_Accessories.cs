/*
 * Shows the accessory articles that fit the current product in a grid grouped by category, lets
 * the user tick them, and publishes the ticked set as a DataTable. LoadAvailableAccessoriesData
 * builds a row filter from Calculation_Basket.ProductData, then builds the categories and rows. It
 * pre-ticks articles from the product's AddArtNo slots, from configured options or from the basket
 * grid, and ends by calling SendAccessories. Each click on the Checkbox column reaches
 * dgvAcc_OnAccEval, which enforces the count and welding-bolt side limits using SelectedAccId, the
 * counters and the side flags. It then calls SendAccessories, which rebuilds TableOfAccessories,
 * stores it in ProductData.ExAccessories and raises OnAccChanged. The counters and side flags are
 * static, so every instance of this control shares them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using SELDALIX.SSP.DataGridViewWithCategorys;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Properties;

namespace SELDALIX.SSP
{
  /// <summary>
  /// User control whose content is one categorized grid (dgvAcc) inside a docked panel; the
  /// selection state is kept in the fields below and mirrored into dgvAcc.SelectedList and
  /// dgvAcc.PreSelectedList.
  /// </summary>
  public class Calculation_Accessories : System.Windows.Forms.UserControl
  {
    #region public delegates

    /// <summary>
    /// Handler signature that also carries the rebuilt accessories table.
    /// </summary>
    public delegate void OnAccChangedHandler(object sender, EventArgs e, DataTable Accessories);
    /// <summary>
    /// Raised at the end of SendAccessories; the table passed is TableOfAccessories itself, the
    /// same object every time, which the next SendAccessories call clears and refills.
    /// </summary>
    public event OnAccChangedHandler OnAccChanged;

    #endregion

    #region Private fields

    /// <summary>
    /// Ticked accessories with the five string columns made by CreateTableOfAccessories; created
    /// only outside design mode.
    /// </summary>
    private System.Data.DataTable TableOfAccessories;
    /// <summary>
    /// Font that GetMaxSize uses to measure text.
    /// </summary>
    private Font m_TextFont = new Font("Microsoft Sans Serif", 8.25F);
    /// <summary>
    /// Category set rebuilt by every CreateBaseValueGroups call and handed to the grid.
    /// </summary>
    private DataGridViewWithCategorys.CategoryCollection CatCol;

    private enum Sorted
    {
      None,
      Asc,
      Des
    }
    /// <summary>
    /// Set once an "All" row has been added by SelectDistinct or SelectDistConnAndDesc; after that,
    /// neither method adds "All" again on this instance, since only those two methods touch the
    /// flag.
    /// </summary>
    private bool m_bItemAllAdded;
    private DataTable m_tblFilterData = new DataTable();
    private System.Data.DataTable m_tblFilterAccessoriesData = new DataTable();
    DataTable m_tblTempSelectedAcc = new DataTable();
    DataTable m_tblTempAvailableAcc = new DataTable();
    private DataTable m_tblFilterDataAcc = new DataTable();
    private DataTable m_tblQuickSelectData = new DataTable();
    private string m_sMainQuery = string.Empty;
    private string m_strSelectButton = string.Empty;
    private string m_sSelBasicArtNo = string.Empty;
    private string m_sDatagridCon = string.Empty;
    /// <summary>
    /// Number of filled rows at the start of SelectedAccId; static, so it is shared by every
    /// instance of the control.
    /// </summary>
    private static int iSelectedAccCount = 0;
    private string selectArticleNo = string.Empty;
    /// <summary>
    /// Number of selected entries counted as welding bolts (type "WB"); static and shared like the
    /// count above.
    /// </summary>
    private static int iWBTypeCount = 0;    
    public bool bIsArtFrozen;
    /// <summary>
    /// Side flags for welding bolts: a WB row is refused when the flag for its side is already set.
    /// All are static and shared across instances.
    /// </summary>
    private static bool FSideSelected = false;
    private static bool PSideSelected = false;
    private static bool FandPSelected = false;
    private static bool PSideForPorF = false;
    private DataGridViewCellStyle styleHighlighted = new DataGridViewCellStyle();
    private DataGridViewCellStyle styleBlue = new DataGridViewCellStyle();
    private DataGridViewCellStyle styleWhite = new DataGridViewCellStyle();
    /// <summary>
    /// Selection slots, 100 rows by 2: [i,0] holds an article number and [i,1] holds "Type/Side"
    /// (for example "WB/F") or a bare type. Rows are filled from 0 without gaps, and the first null
    /// in column 0 ends the list. SelectedAccId.Length is 200, so the loops below that run to
    /// Length - 100 cover the 100 rows.
    /// </summary>
    private string[,] SelectedAccId = new string[100, 2];

    #endregion

    #region Constructors
    /// <summary>
    /// The grid and TableOfAccessories are created only when DesignMode is false.
    /// </summary>
    public Calculation_Accessories()
    {
      if (!this.DesignMode)
      {
        InitializeComponent();
        TableOfAccessories = CreateTableOfAccessories();
      }


    }
    #endregion

    #region Public properties

    /// <summary>
    /// Returns the select accessory datatable
    /// </summary>
    public System.Data.DataTable TableOfAllAccessories
    {
      get
      {
        return TableOfAccessories;
      }
    }

    ArrayList m_SelectedListMiscAcc;
    /// <summary>
    /// Set at the end of each handled click to dgvAcc.SelectedList itself, so it is the same list
    /// object and not a copy.
    /// </summary>
    public ArrayList SelectedListMiscAcc
    {
      get
      {
        return m_SelectedListMiscAcc;
      }
      set
      {
        m_SelectedListMiscAcc = value;
      }
    } 
    #endregion
            
    #region Private methods
    /// <summary>
    /// The column order ArtNo, Denom, Drawing, Side, DefaultSelected matches the order of the
    /// string array that SendAccessories adds for each row.
    /// </summary>
    private System.Data.DataTable CreateTableOfAccessories()
    {
      DataTable Temp = new DataTable();

      DataColumn ArtNo = new DataColumn("ArtNo", System.Type.GetType("System.String"));
      DataColumn Denom = new DataColumn("Denom", System.Type.GetType("System.String"));
      DataColumn Drawing = new DataColumn("Drawing", System.Type.GetType("System.String"));
      DataColumn Side = new DataColumn("Side", System.Type.GetType("System.String"));
      DataColumn DefaultSelected = new DataColumn("DefaultSelected", System.Type.GetType("System.String"));

      Temp.Columns.Add(ArtNo);
      Temp.Columns.Add(Denom);
      Temp.Columns.Add(Drawing);
      Temp.Columns.Add(Side);
      Temp.Columns.Add(DefaultSelected);

      return Temp;
    }

    /// <summary>
    /// Returns the widest measured width among the strings, or 0 for an empty array; each string is
    /// measured twice.
    /// </summary>
    private int GetMaxSizeOfAll(string[] TextCollection)
    {
      int Max = 0;
      foreach (string s in TextCollection)
      {
        if (GetMaxSize(s).Width > Max)
          Max = GetMaxSize(s).Width;
      }
      return Max;
    }

    /// <summary>
    /// Measures with a Graphics made from this control's window handle, so the handle must exist.
    /// An empty string stays 0 by 0. Convert.ToInt16 rounds to the nearest value, with ties going
    /// to the even one (12.5 gives 12), and throws OverflowException above 32767.
    /// </summary>
    private Size GetMaxSize(string StringToMeasure)
    {
      Size MaxSize = new Size();
      SizeF MaxSizeF = new SizeF();
      Graphics grfx = System.Drawing.Graphics.FromHwnd(Handle);

      if (StringToMeasure.Length > 0)
        MaxSizeF = grfx.MeasureString(StringToMeasure, m_TextFont);

      MaxSize.Height = (int)Convert.ToInt16(MaxSizeF.Height);
      MaxSize.Width = (int)Convert.ToInt16(MaxSizeF.Width);

      return MaxSize;
    }

    /// <summary>
    /// Sorts the caller's list in place with the default comparer, so the caller sees the new order
    /// and mixed element types throw. It returns {smallest, largest} as strings, for example
    /// {3,9,5} gives {"3","9"}; an empty list gives {"0","0"}.
    /// </summary>
    private string[] MinMaxValue(ArrayList Height)
    {
      string[] HeightValues = new string[2];

      if (Height.Count != 0)
      {
        Height.Sort();
        HeightValues[0] = Height[0].ToString();
        HeightValues[1] = Height[Height.Count - 1].ToString();
      }
      else
      {
        HeightValues[0] = "0";
        HeightValues[1] = "0";
      }

      return HeightValues;
    }

    /// <summary>
    /// True when the text holds any ASCII letter or a '|' (the bar sits inside the character
    /// class): "12" gives false and "1a" gives true.
    /// </summary>
    private bool NoNumbersPresent(string TextToTest)
    {
      Regex regShowPic = new Regex("[a-z|A-Z]");

      if (regShowPic.IsMatch(TextToTest))
        return true;

      return false;
    }

    /// <summary>
    /// True only when int.Parse accepts the whole string: "42" gives true, while "4.2", "", null
    /// and values beyond the Int32 range give false, because the exception is caught.
    /// </summary>
    private bool IsNumeric(string LastValue)
    {
      try
      {
        int.Parse(LastValue);
        return true;
      }
      catch (Exception ex)
      {
        string message = ex.Message;
        //We didn't get a number so return false.
        return false;

      }
    }

    /// <summary>
    /// Swallows every key that is not a digit, Backspace included, since char.IsDigit('\b') is
    /// false.
    /// </summary>
    private void tb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      if (!char.IsDigit(e.KeyChar))
      {
        e.Handled = true;
      }
    }
    #endregion

    #region Private Function for selecting unique values
    /// <summary>
    /// Left outer join of copies of First and Second on the given column pairs; the inputs
    /// themselves are not changed. The result has all of First's columns followed by Second's, and
    /// a Second column whose name is already taken gets the suffix "_Second". A row of First that
    /// has no match gets one filler row, so Second must have WAREHOUSE_NBR and WAREHOUSE_NAME
    /// columns.
    /// </summary>
    public static DataTable Join(DataTable First, DataTable Second, DataColumn[] FJC, DataColumn[] SJC)
    {
      //Create Empty Table 
      DataTable table = new DataTable("Join");
      using (DataSet ds = new DataSet())
      {
        // Add a copy of each table to the DataSet.
        ds.Tables.AddRange(new DataTable[] { First.Copy(), Second.Copy() });

        //Set The Releation               
        DataColumn[] parentcolumns = new DataColumn[FJC.Length];

        for (int i = 0; i < parentcolumns.Length; i++)
        {
          // Columns are looked up by name in the copies, because a DataRelation must use columns
          // of the tables held in the DataSet.
          parentcolumns[i] = ds.Tables[0].Columns[FJC[i].ColumnName];
        }

        DataColumn[] childcolumns = new DataColumn[SJC.Length];

        for (int i = 0; i < childcolumns.Length; i++)
        {
          childcolumns[i] = ds.Tables[1].Columns[SJC[i].ColumnName];
        }

        // createConstraints is false, so the parent columns need not be unique and no foreign key
        // is enforced between the copies.
        DataRelation r = new DataRelation(string.Empty, parentcolumns, childcolumns, false);
        ds.Relations.Add(r);

        for (int i = 0; i < First.Columns.Count; i++)
        {
          table.Columns.Add(First.Columns[i].ColumnName, First.Columns[i].DataType);
        }

        for (int i = 0; i < Second.Columns.Count; i++)
        {
          if (!table.Columns.Contains(Second.Columns[i].ColumnName))
            table.Columns.Add(Second.Columns[i].ColumnName, Second.Columns[i].DataType);
          else
            table.Columns.Add(Second.Columns[i].ColumnName + "_Second", Second.Columns[i].DataType);
        }

        // Defers notifications, index upkeep and constraint checks until EndLoadData; without a
        // primary key, LoadDataRow appends every joined row.
        table.BeginLoadData();
        foreach (DataRow firstrow in ds.Tables[0].Rows)
        {

          DataRow[] childrows = firstrow.GetChildRows(r);
          if (childrows != null && childrows.Length > 0)
          {
            object[] parentarray = firstrow.ItemArray;
            foreach (DataRow secondrow in childrows)
            {
              object[] secondarray = secondrow.ItemArray;
              // A joined row is First's values followed by Second's, in the same order as the
              // columns built above.
              object[] joinarray = new object[parentarray.Length + secondarray.Length];
              Array.Copy(parentarray, 0, joinarray, 0, parentarray.Length);
              Array.Copy(secondarray, 0, joinarray, parentarray.Length, secondarray.Length);
              table.LoadDataRow(joinarray, true);
            }
          }
          else
          {
            object[] parentarray = firstrow.ItemArray;
            // NewRow only makes a detached row with Second's schema; it is never added to Second,
            // and its fields other than the two set below stay at their defaults.
            DataRow secondEmptyrow = Second.NewRow();
            secondEmptyrow["WAREHOUSE_NBR"] = -1;
            secondEmptyrow["WAREHOUSE_NAME"] = "n/a";
            object[] secondarray = secondEmptyrow.ItemArray;
            object[] joinarray = new object[parentarray.Length + secondarray.Length];
            Array.Copy(parentarray, 0, joinarray, 0, parentarray.Length);

            Array.Copy(secondarray, 0, joinarray, parentarray.Length, secondarray.Length);
            table.LoadDataRow(joinarray, true);
          }
        }
        table.EndLoadData();
      }
      return table;
    }

    /// <summary>
    /// Single-column join by DataColumn; only the column names are used.
    /// </summary>
    public static DataTable Join(DataTable First, DataTable Second, DataColumn FJC, DataColumn SJC)
    {
      return Join(First, Second, new DataColumn[] { FJC }, new DataColumn[] { SJC });
    }

    /// <summary>
    /// Single-column join by column name; an unknown name gives a null column and the join fails.
    /// </summary>
    public static DataTable Join(DataTable First, DataTable Second, String FJC, String SJC)
    {
      return Join(First, Second, new DataColumn[] { First.Columns[FJC] }, new DataColumn[] { Second.Columns[SJC] });
    }

    /// <summary>
    /// Returns a one-column table of the distinct values of FieldName, sorted ascending. Only the
    /// text before the first '*' is used as the field name, so "Size * mm" uses "Size". The first
    /// row is "All" unless this instance already added it. DBNull is not listed, and an empty
    /// source gives no rows at all, "All" included. On error a message is shown and null is
    /// returned.
    /// </summary>
    public DataTable SelectDistinct(string TableName, DataTable SourceTable, string FieldName)
    {
      try
      {

        DataTable dt = new DataTable(TableName);
        string[] str = FieldName.Split('*');
        FieldName = str[0].Trim();
        dt.Columns.Add(FieldName, SourceTable.Columns[FieldName].DataType);
        object LastValue = null;

        // An empty filter keeps every row, and sorting by the field puts equal values next to each
        // other, so comparing with the previous value is enough to drop repeats.
        foreach (DataRow dr in SourceTable.Select("", FieldName))
        {
          if (LastValue == null || !(ColumnEqual(LastValue, dr[FieldName])))
          {
            if (!m_bItemAllAdded)
            {
              LastValue = "All";
              dt.Rows.Add(new object[] { LastValue });
              m_bItemAllAdded = true;
            }
            // LastValue is set even for DBNull, so a run of nulls is skipped as one group.
            LastValue = dr[FieldName];
            if (LastValue != System.DBNull.Value) dt.Rows.Add(new object[] { LastValue });
          }
        }

        return dt;
      }
      catch (Exception ex)
      {
        MessageBox.Show("Error : SelectDistinct \n" + ex.Message);
        return null;
      }
    }

    /// <summary>
    /// Like SelectDistinct, but with a Description column typed like Connections.Denomination. Only
    /// values that IsNumeric accepts get a row, as "ArtNo - Denomination", for example 1234 with
    /// denomination "Flange" gives "1234 - Flange". A value with no Connections row gets the
    /// translated "Description Not Available" text instead, and non-numeric values are dropped.
    /// </summary>
    public DataTable SelectDistConnAndDesc(string TableName, DataTable SourceTable, string FieldName)
    {
      try
      {

        DataTable dt = new DataTable(TableName);
        string[] str = FieldName.Split('*');
        FieldName = str[0].Trim();
        dt.Columns.Add(FieldName, SourceTable.Columns[FieldName].DataType);
        dt.Columns.Add("Description", Database.GetDatabase().Products.Tables["Connections"].Columns["Denomination"].DataType);
        object LastValue = null;
        string Connection = string.Empty;
        foreach (DataRow dr in SourceTable.Select("", FieldName))
        {
          if (LastValue == null || !(ColumnEqual(LastValue, dr[FieldName])))
          {
            if (!m_bItemAllAdded)
            {
              LastValue = "All";
              dt.Rows.Add(new object[] { LastValue, "All" });
              m_bItemAllAdded = true;
            }
            LastValue = dr[FieldName];
            if (LastValue != System.DBNull.Value)
            {
              if ((IsNumeric(LastValue.ToString())))
              {
                // The value goes into the filter unquoted, so ArtNo is compared as a number.
                DataRow[] row = Database.GetDatabase().Products.Tables["Connections"].Select("ArtNo="+LastValue);
                if (row.Length > 0)
                {
                  Connection = string.Format("{0} - {1}", LastValue, row[0]["Denomination"].ToString());
                }
                else
                {
                  Connection = FormTranslator.Translate("SELDALIX.SSP.Text.DescriptionNotAvailable", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Description Not Available");
                  Connection = string.Format("{0} - {1}", LastValue, Connection);
                }
                dt.Rows.Add(new object[] { LastValue, Connection });
              }
            }
          }
        }

        return dt;
      }
      
      catch (Exception ex)
      {        
          MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ErrorSelectDistinct", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Error : SelectDistinct") + "\n" + ex.Message);
        return null;
      }
    }

    /// <summary>
    /// Treats two DBNulls as equal and one DBNull as unequal; other values use object.Equals, so a
    /// boxed int 5 and a boxed long 5 count as different.
    /// </summary>
    private bool ColumnEqual(object A, object B)
    {
      // Compares two values to see if they are equal. Also compares DBNULL.Value.
      if (A == DBNull.Value && B == DBNull.Value) //  both are DBNull.Value
        return true;
      if (A == DBNull.Value || B == DBNull.Value) //  only one is DBNull.Value
        return false;
      return (A.Equals(B));  // value type standard comparison
    }

    /// <summary>
    /// Rebuilds TableOfAccessories from dgvAcc.SelectedList by looking up each article in
    /// m_tblFilterAccessoriesData, the filtered table from the last load. Articles not found there
    /// are skipped. The table is then handed to Calculation_Basket.ProductData.ExAccessories as the
    /// same object, and OnAccChanged is raised.
    /// </summary>
    private void SendAccessories()
    {
      TableOfAccessories.Rows.Clear();

      for (int i = 0; i < dgvAcc.SelectedList.Count; i++)
      {
        // Each entry must convert with Convert.ToInt32, and the result is quoted as a string, so
        // "0123" is searched as '123'.
        DataRow[] row = m_tblFilterAccessoriesData.Select("ArtNo = '" + Convert.ToInt32(dgvAcc.SelectedList[i]) + "'");
        if (row.Length > 0)
        {
          // DefaultSelected takes the article's value from dgvAcc.PreSelectedList, so every
          // selected article must have an entry there.
          TableOfAccessories.Rows.Add(new string[] { row[0]["ArtNo"].ToString(), row[0]["Denomination"].ToString(), row[0]["Drawing"].ToString(), row[0]["Side"].ToString(), dgvAcc.PreSelectedList[dgvAcc.SelectedList[i].ToString()].ToString() });
        }
      }

      Calculation_Basket.ProductData.ExAccessories = TableOfAccessories;

      EventArgs e = new EventArgs();
      if (OnAccChanged != null)
        OnAccChanged(this, e, TableOfAccessories);

    }
    #endregion

    #region Private Events

    /// <summary>
    /// Rebuilds the whole grid for the current product. When parentForm is "MiscAccessories", rows
    /// are filtered by size, type and Side 'NA'. When parentForm is null, rows are filtered by
    /// size, type, factory, plate count and a Side other than 'NA'. Any other parentForm leaves the
    /// filter empty, so every accessory passes. It then rebuilds categories, rows and pre-ticks,
    /// and publishes them through SendAccessories.
    /// </summary>
    public void LoadAvailableAccessoriesData(DataRow SelProductSDF, string parentForm, DataTable FilterAccessoriesOption, string ArticleNo)
    {
      bool localPSideSelected = false;
      bool localPSideForPorF = false;
      
      // Header captions are translated into the working language on each load, with the English
      // text as the fallback.
      dgvAcc.Columns["AccAvlArtNo"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.AccAvlArtNo", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Acc. Art. No");
      dgvAcc.Columns["AccAvlDenomination"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.AccAvlDenomination", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Denomination");
      dgvAcc.Columns["AccAvlSide"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.AccAvlSide", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Side");
      dgvAcc.Columns["AccAvlFactory"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.AccAvlFactory", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Factory");
      dgvAcc.Columns["AccAvlType"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.AccAvlType", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Type");
      dgvAcc.Columns["Drawing"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.Drawing", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Drawing");

      m_tblFilterAccessoriesData = Database.GetDatabase().Products.Tables["Accessories"];

      //Filter based on Size and Type
      DataView dvfilterAcc = new DataView();
      dvfilterAcc.Table = m_tblFilterAccessoriesData;
      string strFilterArt = "";
      if (parentForm != null)
      {
        if (parentForm.Equals("MiscAccessories"))
        {
          if (strFilterArt == "")
         {
            //Filter based on Size and Type
            if (Calculation_Basket.ProductData.SelSize != "" && strFilterArt == "")
              strFilterArt = "(SizeGroup LIKE '*[*]" + Calculation_Basket.ProductData.SelSize + "[*]*' OR SizeGroup Is Null)";
            if (Calculation_Basket.ProductData.SelType != "")
            {
              if (strFilterArt == "")
                strFilterArt = "(TypeGroup LIKE '*[*]" + Calculation_Basket.ProductData.SelType + "[*]*' OR TypeGroup Is Null) ";
              else
                strFilterArt = strFilterArt + " And (TypeGroup LIKE '*[*]" + Calculation_Basket.ProductData.SelType + "[*]*' OR TypeGroup Is Null)";
            }
             // Limits the misc list to rows whose Side is NA.
             strFilterArt = (strFilterArt == "") ? "Side LIKE'NA'" : strFilterArt + "And Side LIKE'NA'";//Added for Misc. WB Side DT
         }
          else
          {
            strFilterArt = strFilterArt + "And Side LIKE'NA'";//Added for Misc. WB Side DT
          }
      
        }
      } 
      else 
      {
        if (Calculation_Basket.ProductData.SelSize != "" && strFilterArt == "")
          strFilterArt = "(SizeGroup LIKE '*[*]" + Calculation_Basket.ProductData.SelSize + "[*]*' OR SizeGroup Is Null)";
        if (Calculation_Basket.ProductData.SelType != "")
        {
          if (strFilterArt == "")
            strFilterArt = "(TypeGroup LIKE '*[*]" + Calculation_Basket.ProductData.SelType + "[*]*' OR TypeGroup Is Null) ";
          else
            strFilterArt = strFilterArt + " And (TypeGroup LIKE '*[*]" + Calculation_Basket.ProductData.SelType + "[*]*' OR TypeGroup Is Null)";
        }

        //Filter based on Factory
        if (Calculation_Basket.ProductData.SelFactory != null && !Calculation_Basket.ProductData.SelFactory.Equals("") && !Calculation_Basket.ProductData.SelFactory.Equals("All"))
        {
          if (strFilterArt == "")
            strFilterArt = "Factory LIKE '*" + Calculation_Basket.ProductData.SelFactory + "*' ";
          else
            strFilterArt = strFilterArt + "And Factory LIKE '*" + Calculation_Basket.ProductData.SelFactory + "*' ";
        }

        //Filter based on Plates      
        if (strFilterArt == "")
          strFilterArt = "MinPlates <= '" + Calculation_Basket.ProductData.ExNoOfPlates[0] + "' AND MaxPlates >= '" + Calculation_Basket.ProductData.ExNoOfPlates[0] + "'";
        else
          strFilterArt = strFilterArt + "And MinPlates <= '" + Calculation_Basket.ProductData.ExNoOfPlates[0] + "' AND MaxPlates >= '" + Calculation_Basket.ProductData.ExNoOfPlates[0] + "'";

        //Condition added for filtering already added DT for I-TEC, Armaflex functionality
        if (strFilterArt == "")
          strFilterArt = "Side NOT LIKE'NA'";
        else
          strFilterArt = strFilterArt + "And Side NOT LIKE'NA'";
      }
      
      dvfilterAcc.RowFilter = strFilterArt;      
      // ToTable(true, ...) keeps one row per distinct combination of these six columns; from here
      // on the field holds this standalone copy, which SendAccessories and the selection code
      // read.
      m_tblFilterAccessoriesData = dvfilterAcc.ToTable(true, "ArtNo", "Denomination", "Side", "Factory", "Type", "Drawing");
      // One row per distinct Type; these become the grid categories.
      DataTable dtCategoryBase = dvfilterAcc.ToTable(true, "Type");
      DataColumn dc = new DataColumn("Name", System.Type.GetType("System.String"));

      DataTable tblAccrLongDesc = Database.GetDatabase().Products.Tables["tXPCtype"];

      dtCategoryBase.Columns.Add(dc);
      // Each type's caption is the LongDesc of the first tXPCtype row whose Type matches, or else
      // the type code itself.
      foreach (DataRow row in dtCategoryBase.Rows)
      {
        if (tblAccrLongDesc.Select("Type like '" + row["Type"] + "'").Length > 0)
          row["Name"] = tblAccrLongDesc.Select("Type like '" + row["Type"] + "'")[0]["LongDesc"].ToString();
        else
          row["Name"] = row["Type"].ToString();
      }


      // The grid, the shared counters and all 100 selection slots are cleared before anything is
      // added back.
      dgvAcc.Rows.Clear();
      iSelectedAccCount = 0;
      iWBTypeCount = 0;

      //reset lists
      for (int iAcc = 0; iAcc < SelectedAccId.GetLength(0); iAcc++)
        for (int iAccPar = 0; iAccPar < 2; iAccPar++)
          SelectedAccId[iAcc, iAccPar] = null;

      // SelectedList stays null when the filter leaves no rows; otherwise a new list is made
      // below.
      dgvAcc.SelectedList = null;
      if (dtCategoryBase.Rows.Count != 0)
      {
        Dictionary<string, bool> checkDate = new Dictionary<string, bool>();
        if (dgvAcc.SelectedList != null)
        {
          dgvAcc.SelectedList.Clear();
        }
        else
        {
          dgvAcc.SelectedList = new ArrayList();
        }


        
        Dictionary<string, bool> localAccOptions = new Dictionary<string,bool>();
        
        ArrayList selectedAccType = new ArrayList();

        if (parentForm != null)
        {
           if (parentForm.Equals("MiscAccessories"))
           {
            // In the misc case the pre-ticks come from the article numbers in the tvgvAccessories
            // grid of a new Calculation_Basket instance, each marked false. Dictionary.Add needs
            // every article number there to be distinct.
            Calculation_Basket calcBasket = new Calculation_Basket();

            if (calcBasket.tvgvAccessories.Rows.Count != 0)
            {
              foreach (DataGridViewRow dr in calcBasket.tvgvAccessories.Rows)
              {
                checkDate.Add(dr.Cells["cArtNoAcc"].Value.ToString(), false);

              }
            }
            localAccOptions = checkDate;
          }
        }
        else
        {
          if (SelProductSDF != null)
          {
            localAccOptions = new Dictionary<string, bool>();
            // Reads the product's AddArtNo1 to AddArtNo10 slots. The text "null" means an empty
            // slot, and only the part before '/' is the article, so "12345/x" gives "12345". An
            // article is kept only if it is in the filtered table, and its "Type/Side" is appended
            // to selectedAccType in the same order as the keys.
            for (int i = 1; i <= 10; i++)
            {
              int count = 1;
              string strAccOption = SelProductSDF[string.Format("AddArtNo{0}", i)].ToString();
              if (!strAccOption.Equals("null"))
              {
                string[] strAccOptionType = strAccOption.Split('/');
                strAccOption = strAccOptionType[0];

                foreach (DataRow row in m_tblFilterAccessoriesData.Rows)
                {
                  count++;
                  if (row["ArtNo"].ToString().Equals(strAccOption) && !localAccOptions.ContainsKey(strAccOption))
                  {
                    // An article that occurs twice in the slots, or in two filtered rows, is
                    // taken only once.
                    localAccOptions.Add(strAccOption, false);
                    selectedAccType.Add(string.Format("{0}/{1}", row["Type"].ToString(), row["Side"].ToString()));
                  }
                }
              }
            }
          }
        }

        try
        {
          // Copies the pre-ticked articles into SelectedAccId rows 0 to n-1, pairing the i-th key
          // with selectedAccType[i] when types were collected.
          if (localAccOptions.Count != 0)
          {
            int iArtCount = 0;
            foreach (string text in localAccOptions.Keys)
            {
              if (iArtCount <= localAccOptions.Count)
              {
                SelectedAccId[iArtCount, 0] = text;
                if (selectedAccType.Count != 0)
                {
                  SelectedAccId[iArtCount, 1] = selectedAccType[iArtCount].ToString();
                }
                iArtCount++;
              }
            }
          }

          ArrayList SetWB = new ArrayList();

          //added for configured data
          if (FilterAccessoriesOption != null)
          {
           Dictionary<string,bool> nonDuplicateValue = new Dictionary<string,bool>();
           foreach (DataRow row in FilterAccessoriesOption.Rows)
           {
             if (row["Options"].ToString() != "0" && row["Options"].ToString() != string.Empty)
             {
               if (!nonDuplicateValue.ContainsKey(row["Options"].ToString()))
               {
                 nonDuplicateValue.Add(row["Options"].ToString().ToString(), true);
               }
             }
           }

           if (nonDuplicateValue.Count > 0)
           {
            int localAccCount = localAccOptions.Count;
            foreach (string item in nonDuplicateValue.Keys)
            {              
              if (!localAccOptions.ContainsKey(item))
              {
                SelectedAccId[localAccCount, 0] = item;
                foreach (DataRow row in m_tblFilterAccessoriesData.Rows)
                {
                  if (row["ArtNo"].ToString().Equals(item))
                  {                    
                    // A configured welding bolt goes into SetWB and sets localPSideForPorF and
                    // localPSideSelected, which are passed to DrawDGV and control the warehouse
                    // check below.
                    if (row["Type"].ToString().Equals("WB") )
                    {
                      SetWB.Add(row["ArtNo"].ToString());
                      localPSideForPorF = true;
                      localPSideSelected = true;
                    }
                    SelectedAccId[localAccCount, 1] = string.Format("{0}/{1}", row["Type"].ToString(), row["Side"].ToString());
                  }
                }
                localAccOptions.Add(item, true);
                localAccCount++;
              }
              else
              {
                // An article already pre-ticked from the slots keeps its position; only its value
                // is switched to true.
                localAccOptions.Remove(item);
                localAccOptions.Add(item, true);
                foreach (DataRow row in m_tblFilterAccessoriesData.Rows)
                {
                  if (row["ArtNo"].ToString().Equals(item) && row["Type"].ToString().Equals("WB") )
                  {
                    SetWB.Add(row["ArtNo"].ToString());
                    localPSideForPorF = true;
                    localPSideSelected = true;
                    break;
                  }
                }
              }
            }
           }           
          }

          //here this happens only for single welding bolt because, default set WB cannot be changed hence this changes block
          //the add of selection of WB
          if (!localPSideForPorF)
          {
            // With no configured welding bolt and a specific warehouse chosen (neither
            // "Unspecified" nor "Standard"), the first WB row is deleted from dtCategoryBase
            // before the categories are built.
            if (Calculation_Basket.ProductData.SelWarehouse != null && !Calculation_Basket.ProductData.SelWarehouse.Equals("Unspecified") && !Calculation_Basket.ProductData.SelWarehouse.Equals("Standard"))
            {
              foreach (DataRow row in dtCategoryBase.Rows)
              {
                if (row["Type"].ToString().Equals("WB"))
                {
                  row.Delete();
                  break;
                }
              }
            }
          }
          // Categories are built first, and then each row is placed into the category named by its
          // Type.
          CreateBaseValueGroups(dtCategoryBase);

          AddAllRowsToDataGrid(m_tblFilterAccessoriesData, SelProductSDF);

          dgvAcc.ClearSelection();
          // localAccOptions (true marks configured articles) and SetWB go to the grid for drawing
          // the pre-ticks, and SendAccessories then publishes the result.
          dgvAcc.DrawDGV(localAccOptions, localPSideSelected, SetWB);
          SendAccessories();

        }
        catch (Exception)
        {
        }
      }
      this.dgvAcc.Refresh();

      // Clears the shared side flags after every load, so the next tick of a welding bolt starts
      // with no side taken.
      FSideSelected = false;
      PSideSelected = false;
      FandPSelected = false;
    }

    /// <summary>
    /// Sets the passed table's DefaultView to sort by Side, so rows are added in the order F, F*P,
    /// NA, P. Each row gets an empty first element for the checkbox column. The rest then line up
    /// with the grid's columns AccAvlArtNo, AccAvlDenomination, AccAvlSide, AccAvlFactory,
    /// AccAvlType and Drawing, matching the six columns of the filtered table. Errors are
    /// swallowed.
    /// </summary>
    internal void AddAllRowsToDataGrid(DataTable m_tblFilterAccessoriesData, DataRow SelProductSDF)
    {
      try
      {
        //To sort the datarows on basis of side.
        string Column = "Side";
        string Direction = "asc";
        DataView view = m_tblFilterAccessoriesData.DefaultView;
        view.Sort = Column + " " + Direction;
        m_tblFilterAccessoriesData = view.ToTable();

        //Add rows to group
        foreach (DataRow row in m_tblFilterAccessoriesData.Rows)
        {
          object[] itemAry = row.ItemArray;
          string[] newAry = new string[itemAry.Length + 1];
          newAry[0] = "";
          for (int itemIdx = 1; itemIdx < newAry.Length; itemIdx++)
          {
            newAry[itemIdx] = itemAry[itemIdx - 1].ToString();
          }

          dgvAcc.AddRowToCategory(newAry, row["Type"].ToString());
        }
      }
      catch (Exception)
      {
      }
    } 

    /// <summary>
    /// Call this function to create the accessories Categoryes
    /// </summary>
    /// <param name="TableOfCategorys"></param>
    private void CreateBaseValueGroups(DataTable TableOfCategorys)
    {
      string strOrderOfGroups = SELDALIX.SSP.Properties.Settings.Default.AccessoriesGroupOrder;
      string[] OrderOfGroups = strOrderOfGroups.Split(';');

      //create or retrieve from list
      SortedList<string, bool> localExpDataList = (SortedList<string, bool>)SELDALIX.SSP.Properties.Settings.Default.AccDataCatExp;

      bool IsExp = false;

      CatCol = new CategoryCollection();

      for (int i = 0; i < OrderOfGroups.Length; i++)
      {
        foreach (DataRow row in TableOfCategorys.Rows)
        {
          if (row["Type"].ToString().Equals(OrderOfGroups[i]))
          {
            if (localExpDataList.ContainsKey(row["Type"].ToString()))
            {
              IsExp = false;
            }
            else
            {
              localExpDataList.Add(row["Type"].ToString(), false);

            }
            string name = "";
            string explocal = "";
            // The translation key drops "(I-tec, Armaflex)" and all spaces, so "Long Desc" gives
            // "SELDALIX.SSP.Calculation_Accessories.LongDesc". The untranslated name is the
            // fallback.
            name = row["Name"].ToString().Replace("(I-tec, Armaflex)", "").Replace(" ", "");
            explocal =  FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories." + name, SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, row["Name"].ToString());
            CatCol.Add(new Categorys(row["Type"].ToString(), explocal, new Font("Tahoma", 8, FontStyle.Bold), 0, IsExp));
            break;
          }

          
        }
      }
      //update the list
      SELDALIX.SSP.Properties.Settings.Default.Save();
      dgvAcc.AddCategorysToDGV(CatCol);
    }

    /// <summary>
    /// Removes only the grid rows; SelectedAccId, the counters and TableOfAccessories keep their
    /// contents.
    /// </summary>
    internal void ClearData()
    {
      dgvAcc.Rows.Clear();
      dgvAcc.Refresh();
    }
    #endregion

    /// <summary>
    /// Handles a checkbox evaluation from the grid. It first decides whether the current row is
    /// pre-selected or locked, and only for an unlocked click on the Checkbox column does it tick
    /// or untick. Before either, the selected list and both counters are rebuilt from
    /// SelectedAccId. Every such click then republishes through SendAccessories.
    /// </summary>
    private void dgvAcc_OnAccEval(object sender, DataGridViewCellMouseEventArgs e)
    {
      try
      {
        

        bool PreSelectedAcc = false;

        //To check if accessory pre-selected.
        foreach (string item in dgvAcc.PreSelectedList.Keys)
        {
          // Cells[1] is the AccAvlArtNo column, since Checkbox is column 0; the match uses the
          // grid's CurrentRow rather than e.RowIndex.
          if(item.Equals(((DataGridView)sender).CurrentRow.Cells[1].Value.ToString()))
          {
            PreSelectedAcc = dgvAcc.PreSelectedList[item];
            break;
          }
        }

        // A row whose back colour is Snow is treated as locked: PreSelectedAcc is forced true, so
        // nothing below changes it. A WB row also gets one of two messages, depending on whether
        // any PreSelectedList value is true.
        if (dgvAcc.Rows[e.RowIndex].DefaultCellStyle.BackColor.Equals(Color.Snow))
        {
          bool warehouseWB = false;
          if (dgvAcc.PreSelectedList.Count > 0)
          {
            foreach (bool item in dgvAcc.PreSelectedList.Values)
            {
              if (item)
              {
                warehouseWB = true;
                break;
              }
            }
          }
          PreSelectedAcc = true;

          if (dgvAcc.Rows[e.RowIndex].Cells["AccAvlType"].Value.ToString() == "WB")
          {
            if (warehouseWB)
            {
              MessageBox.Show("Welding bolt has already been set as default for this article.\nDefaultly set option(s) cannot be changed.", "Product Selector", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
              MessageBox.Show("For the selected article & warehouse the welding bolt(s) cannot be set.", "Product Selector", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
          }
        }

        

        if (!PreSelectedAcc) //To hide pre-selected
        {

          string columnName = dgvAcc.Columns[e.ColumnIndex].Name;

          if (columnName == "Checkbox" && e.RowIndex != -1)
          {
            // The tick state lives in the checkbox cell's Tag: null or false means unticked and
            // true means ticked.
            bool? currentChecked = null;

            if (dgvAcc["Checkbox", e.RowIndex].Tag != null)
            {
              currentChecked = Convert.ToBoolean(dgvAcc["Checkbox", e.RowIndex].Tag);
            }

            #region maintain count
            dgvAcc.SelectedList.Clear();
            int iSelectCount = 0;//To add the selected accessories to a temporary list.
            // Scans the 100 slots and stops at the first empty article.
            for (int iSelAccInTemp = 0; iSelAccInTemp < SelectedAccId.Length - 100; iSelAccInTemp++)//100 for misc. accessories
            {
              if (SelectedAccId[iSelAccInTemp, 0] == null)
                break;
              dgvAcc.SelectedList.Add(SelectedAccId[iSelAccInTemp, 0]);
              iSelectCount++;
            }

            iWBTypeCount = 0;
            for (int iSelWB = 0; iSelWB < SelectedAccId.Length - 100; iSelWB++)//100 for misc. accessories
            {
              if (SelectedAccId[iSelWB, 1] == null)
                break;
              // Counts entries whose type text contains "WB", which covers both "WB/F" and a bare
              // "WB".
              if (SelectedAccId[iSelWB, 1].Contains("WB"))
              {
                iWBTypeCount++;
              }
            }

            iSelectedAccCount = iSelectCount;//To add the selected accessories to a temporary list.
            #endregion

            if (currentChecked == null || currentChecked.Equals(false)) //to check if its been clicked as check or unchecked
            {
              // A tick is allowed while fewer than 10 are selected, or, when the control's host
              // four parents up is named MiscAccessories, while the count is at most 100.
              if ((iSelectedAccCount < 10) || ((((Control)sender).Parent.Parent.Parent.Parent.Name.ToString()).Equals("MiscAccessories") && iSelectedAccCount <= 100))//100 for misc. accessories
              {
                // Welding bolts are handled only while fewer than two are counted. A WB row is
                // refused when the flag for its side is set, or when its side is F*P and either
                // flag is set.
                if (dgvAcc.Rows[e.RowIndex].Cells["AccAvlType"].Value.ToString() == "WB" && iWBTypeCount < 2)
                {
                  //Added to avoid existing issue for setting multiple sided WB
                  if ((dgvAcc.Rows[e.RowIndex].Cells["AccAvlSide"].Value.ToString().Equals("F")) && (FSideSelected == true)
                     || (dgvAcc.Rows[e.RowIndex].Cells["AccAvlSide"].Value.ToString().Equals("P")) && (PSideSelected == true)
                     || ((FSideSelected == true || PSideSelected == true) && dgvAcc.Rows[e.RowIndex].Cells["AccAvlSide"].Value.ToString().Equals("F*P")))
                  {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.Message.OneWeldingboltPerSide", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Only 1 welding bolt accessory can be selected per side!"), FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.Message.Header.ProductSelector", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Product Selector"));
                  }
                  else
                  {
                    //Added for configured product, checks for existing welding bolt on same side.
                    bool weldingBoltExist = false;
                    // Also refuses a bolt whose side matches a selected "WB/side" entry. Entries
                    // added by AddValueToList hold only "WB", so Split gives one part and they are
                    // covered by the side flags instead.
                    for (int iAcc = 0; iAcc < SelectedAccId.Length - 100; iAcc++)
                    {
                      if (SelectedAccId[iAcc, 1] == null)
                        break;
                      if (SelectedAccId[iAcc, 1].Contains("WB"))
                      {
                        string[] typeAndside = SelectedAccId[iAcc, 1].Split('/');
                        if (typeAndside.Length > 1)
                        { 
                          if (typeAndside[1].Equals(dgvAcc.Rows[e.RowIndex].Cells["AccAvlSide"].Value.ToString()))
                          {
                            weldingBoltExist = true;
                            MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.Message.OneWeldingboltPerSide", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Only 1 welding bolt accessory can be selected per side!"),
                            FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.Message.Header.ProductSelector", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Product Selector"));
                            break; 
                          }
                        }
                      }
                    }

                    if (!weldingBoltExist)
                    {
                      // An F*P bolt takes both sides. The P and F tests below compare for
                      // equality, so they do not match "F*P" and the row is not added twice.
                      if (dgvAcc.Rows[e.RowIndex].Cells["AccAvlSide"].Value.ToString().Equals("F*P"))
                      {
                        FSideSelected = true;
                        PSideSelected = true;
                        AddValueToList(e.RowIndex);
                      }
                      if (dgvAcc.Rows[e.RowIndex].Cells["AccAvlSide"].Value.ToString().Equals("P") && PSideSelected != true)
                      {
                        AddValueToList(e.RowIndex);
                        PSideSelected = true;

                      }
                      else if (dgvAcc.Rows[e.RowIndex].Cells["AccAvlSide"].Value.ToString().Equals("F") && FSideSelected != true)
                      {
                        AddValueToList(e.RowIndex);
                        FSideSelected = true;
                      }
                    }
                  }
                }
                else
                {
                  if (dgvAcc.Rows[e.RowIndex].Cells["AccAvlType"].Value.ToString() != "WB")
                  {
                    // A non-WB article is appended at the next slot and its Tag is set to true.
                    SelectedAccId[iSelectedAccCount, 0] = dgvAcc.Rows[e.RowIndex].Cells["AccAvlArtNo"].Value.ToString();
                    dgvAcc.SelectedList.Add(dgvAcc.Rows[e.RowIndex].Cells["AccAvlArtNo"].Value.ToString());
                    dgvAcc.PreSelectedList.Add(dgvAcc.Rows[e.RowIndex].Cells["AccAvlArtNo"].Value.ToString(), false);
                    iSelectedAccCount++;
                    dgvAcc.Rows[e.RowIndex].Cells["Checkbox"].Tag = true;
                  }
                  else
                  {
                    dgvAcc.Rows[e.RowIndex].Selected = false;
                    // Reached when a third welding bolt is ticked.
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.Message.MaxTwoWeldingBolts", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Only 2 accessories can be welding bolts !"), FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.Message.Header.ProductSelector", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Product Selector"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                  }
                }
              }
              else
              {

                dgvAcc.Rows[e.RowIndex].Selected = false;
                if ((((Control)sender).Parent.Parent.Parent.Parent.Name.ToString()).Equals("MiscAccessories"))
                {
                  // Both limit messages use the same translation key; only the untranslated
                  // fallback text differs.
                  MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.Message.MaxTenAccessories", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Maximum of 100 misc accessories can be selected !"), FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.Message.Header.ProductSelector", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Product Selector"),
                  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                  MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.Message.MaxTenAccessories", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Maximum of 10 accessories can be selected !"), FormTranslator.Translate("SELDALIX.SSP.Calculation_Accessories.Message.Header.ProductSelector", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Product Selector"),
                  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
              }
            }
            else
            {
              // Unticking: the Tag is cleared and the article is taken out of the slots and out of
              // both grid lists.
              dgvAcc["Checkbox", e.RowIndex].Tag = false;
              dgvAcc.Rows[e.RowIndex].Selected = false;

              if (iSelectedAccCount == 1)
              {
                iSelectedAccCount--;
                // Only a bare "WB" lowers the bolt count; a "WB/F" form does not match.
                if (SelectedAccId[iSelectedAccCount, 1] == "WB")
                {
                  iWBTypeCount--;
                }
                SelectedAccId[iSelectedAccCount, 0] = null;
                dgvAcc.SelectedList.Remove(dgvAcc.Rows[e.RowIndex].Cells["AccAvlArtNo"].Value.ToString());
                dgvAcc.PreSelectedList.Remove(dgvAcc.Rows[e.RowIndex].Cells["AccAvlArtNo"].Value.ToString());
                SelectedAccId[iSelectedAccCount, 1] = null;

              }
              else
              {
                // Swap-remove: the last filled slot moves into the freed one, so the slots stay
                // without gaps. For example, removing A from A,B,C leaves C,B.
                for (int iDel = 0; iDel < iSelectedAccCount; iDel++)
                {
                  if (SelectedAccId[iDel, 0] == dgvAcc.Rows[e.RowIndex].Cells["AccAvlArtNo"].Value.ToString())
                  {
                    iSelectedAccCount--;
                    if (SelectedAccId[iDel, 1] == "WB")
                    {
                      iWBTypeCount--;
                    }
                    SelectedAccId[iDel, 0] = SelectedAccId[iSelectedAccCount, 0];
                    SelectedAccId[iDel, 1] = SelectedAccId[iSelectedAccCount, 1];
                    SelectedAccId[iSelectedAccCount, 0] = null;
                    dgvAcc.SelectedList.Remove(dgvAcc.Rows[e.RowIndex].Cells["AccAvlArtNo"].Value.ToString());
                    dgvAcc.PreSelectedList.Remove(dgvAcc.Rows[e.RowIndex].Cells["AccAvlArtNo"].Value.ToString());
                    SelectedAccId[iSelectedAccCount, 1] = null;
                    break;
                  }
                }
              }
            }
            // Runs after every click on the Checkbox column that gets this far, refused ticks
            // included, so listeners always get the current table.
            SendAccessories();

            // Passes the row's resulting tick state back to the grid.
            dgvAcc.EvaluatedCheckBox = Convert.ToBoolean(dgvAcc["Checkbox", e.RowIndex].Tag);
          }
          SelectedListMiscAcc = dgvAcc.SelectedList;
        }
// End of if
      }
      catch (Exception exception)
      {
        MessageBox.Show("Error :" + exception.Message);
      }
    }

    /// <summary>
    /// Appends a welding bolt: its type alone ("WB") goes into [i,1], both counters go up, and the
    /// Tag is set to true.
    /// </summary>
    private void AddValueToList(int RowCount)
    {
      SelectedAccId[iSelectedAccCount, 0] = dgvAcc.Rows[RowCount].Cells["AccAvlArtNo"].Value.ToString();
      dgvAcc.SelectedList.Add(dgvAcc.Rows[RowCount].Cells["AccAvlArtNo"].Value.ToString());
      dgvAcc.PreSelectedList.Add(dgvAcc.Rows[RowCount].Cells["AccAvlArtNo"].Value.ToString(), false);
      SelectedAccId[iSelectedAccCount, 1] = dgvAcc.Rows[RowCount].Cells["AccAvlType"].Value.ToString();
      iWBTypeCount++;
      iSelectedAccCount++;
      dgvAcc.Rows[RowCount].Cells["Checkbox"].Tag = true;
    }
        
    /// <summary>
    /// A row whose Tag is a key in AccDataCatExp is a category row, and clicking it only saves the
    /// settings. Clicking the checkbox of a ticked WB row clears the flag for that row's side, with
    /// F*P clearing both, so that side can take a bolt again.
    /// </summary>
    private void dgvAcc_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex >= 0)
      {
        if (dgvAcc.Rows[e.RowIndex].Tag != null && ((SortedList<string, bool>)SELDALIX.SSP.Properties.Settings.Default.AccDataCatExp).ContainsKey(dgvAcc.Rows[e.RowIndex].Tag.ToString()))
        {
          SELDALIX.SSP.Properties.Settings.Default.Save();
        }
        else
        {
          if (dgvAcc.Rows[e.RowIndex].Cells["AccAvlType"].Value.ToString().Equals("WB") && e.ColumnIndex == dgvAcc.Columns["Checkbox"].Index)
            if (Convert.ToBoolean(dgvAcc.Rows[e.RowIndex].Cells["Checkbox"].Tag) && dgvAcc["AccAvlSide", e.RowIndex].Value != null)
            {
              if (dgvAcc["AccAvlSide", e.RowIndex].Value.ToString().Equals("F"))
              {
                FSideSelected = false;
              }
              if (dgvAcc["AccAvlSide", e.RowIndex].Value.ToString().Equals("P"))
              {
                PSideSelected = false;
              }
              if (dgvAcc["AccAvlSide", e.RowIndex].Value.ToString().Contains("F*P"))
              {
                PSideSelected = false;
                FSideSelected = false;
              }
            }
        }
      }
    }

    #region Windows Form Designer generated code
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes the components container when called with disposing true, then the base control.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Calculation_Accessories));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
      this.pContentAccessories = new System.Windows.Forms.Panel();
      this.dgvAcc = new SELDALIX.SSP.DataGridViewWithCategorys.DataGridViewWithCategory();
      this.Checkbox = new SELDALIX.SSP.DataGridViewWithCategorys.DGVCheckboxColumn();
      this.AccAvlArtNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.AccAvlDenomination = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.AccAvlSide = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.AccAvlFactory = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.AccAvlType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Drawing = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.cPic = new System.Windows.Forms.DataGridViewImageColumn();
      this.formTranslator1 = new SELDALIX.SSP.FormTranslator(this.components);
      this.pContentAccessories.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvAcc)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).BeginInit();
      this.SuspendLayout();
      // 
      // pContentAccessories
      // 
      this.pContentAccessories.Controls.Add(this.dgvAcc);
      this.pContentAccessories.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pContentAccessories.Location = new System.Drawing.Point(0, 0);
      this.pContentAccessories.Name = "pContentAccessories";
      this.pContentAccessories.Size = new System.Drawing.Size(691, 325);
      this.pContentAccessories.TabIndex = 0;
      // 
      // dgvAcc
      // 
      this.dgvAcc.AllowUserToAddRows = false;
      this.dgvAcc.AllowUserToDeleteRows = false;
      this.dgvAcc.AllowUserToResizeRows = false;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
      this.dgvAcc.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
      this.dgvAcc.BackgroundColor = System.Drawing.SystemColors.Window;
      this.dgvAcc.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.dgvAcc.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
      this.dgvAcc.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
      this.dgvAcc.ColumnHeadersHeight = 22;
      this.dgvAcc.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this.dgvAcc.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Checkbox,
            this.AccAvlArtNo,
            this.AccAvlDenomination,
            this.AccAvlSide,
            this.AccAvlFactory,
            this.AccAvlType,
            this.Drawing,
            this.cPic});
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dgvAcc.DefaultCellStyle = dataGridViewCellStyle2;
      this.dgvAcc.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgvAcc.EvaluatedCheckBox = false;
      this.dgvAcc.GridColor = System.Drawing.Color.WhiteSmoke;
      this.dgvAcc.Location = new System.Drawing.Point(0, 0);
      this.dgvAcc.MultiSelect = false;
      this.dgvAcc.Name = "dgvAcc";
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dgvAcc.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
      this.dgvAcc.RowHeadersVisible = false;
      dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ControlText;
      this.dgvAcc.RowsDefaultCellStyle = dataGridViewCellStyle4;
      this.dgvAcc.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
      this.dgvAcc.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
      this.dgvAcc.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Window;
      this.dgvAcc.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
      this.dgvAcc.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.dgvAcc.SelectedList = ((System.Collections.ArrayList)(resources.GetObject("dgvAcc.SelectedList")));
      this.dgvAcc.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dgvAcc.ShowCellErrors = false;
      this.dgvAcc.ShowCellToolTips = false;
      this.dgvAcc.ShowEditingIcon = false;
      this.dgvAcc.ShowRowErrors = false;
      this.dgvAcc.Size = new System.Drawing.Size(691, 325);
      this.dgvAcc.TabIndex = 0;
      this.formTranslator1.SetTranslate(this.dgvAcc, true);
      this.dgvAcc.OnAccEval += new SELDALIX.SSP.DataGridViewWithCategorys.DataGridViewWithCategory.OnAccEvalHandler(this.dgvAcc_OnAccEval);
      this.dgvAcc.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAcc_CellClick);
      // 
      // Checkbox
      // 
      this.Checkbox.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.Checkbox.Frozen = true;
      this.Checkbox.HeaderText = "";
      this.Checkbox.Name = "Checkbox";
      this.Checkbox.ReadOnly = true;
      this.Checkbox.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.Checkbox.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Checkbox.Width = 20;
      // 
      // AccAvlArtNo
      // 
      this.AccAvlArtNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.AccAvlArtNo.DefaultCellStyle = dataGridViewCellStyle5;
      this.AccAvlArtNo.Frozen = true;
      this.AccAvlArtNo.HeaderText = "Acc. Art. No";
      this.AccAvlArtNo.Name = "AccAvlArtNo";
      this.AccAvlArtNo.ReadOnly = true;
      this.AccAvlArtNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.AccAvlArtNo.ToolTipText = "Accessory Article Number";
      this.AccAvlArtNo.Width = 71;
      // 
      // AccAvlDenomination
      // 
      this.AccAvlDenomination.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.AccAvlDenomination.DefaultCellStyle = dataGridViewCellStyle6;
      this.AccAvlDenomination.HeaderText = "Denomination";
      this.AccAvlDenomination.Name = "AccAvlDenomination";
      this.AccAvlDenomination.ReadOnly = true;
      this.AccAvlDenomination.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.AccAvlDenomination.ToolTipText = "Denomination";
      this.AccAvlDenomination.Width = 78;
      // 
      // AccAvlSide
      // 
      this.AccAvlSide.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.AccAvlSide.DefaultCellStyle = dataGridViewCellStyle7;
      this.AccAvlSide.HeaderText = "Side";
      this.AccAvlSide.Name = "AccAvlSide";
      this.AccAvlSide.ReadOnly = true;
      this.AccAvlSide.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.AccAvlSide.ToolTipText = "Side";
      // 
      // AccAvlFactory
      // 
      this.AccAvlFactory.HeaderText = "Factory";
      this.AccAvlFactory.Name = "AccAvlFactory";
      this.AccAvlFactory.ReadOnly = true;
      this.AccAvlFactory.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.AccAvlFactory.Visible = false;
      this.AccAvlFactory.Width = 468;
      // 
      // AccAvlType
      // 
      this.AccAvlType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.AccAvlType.HeaderText = "Type";
      this.AccAvlType.Name = "AccAvlType";
      this.AccAvlType.ReadOnly = true;
      this.AccAvlType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.AccAvlType.ToolTipText = "Type";
      this.AccAvlType.Visible = false;
      // 
      // Drawing
      // 
      this.Drawing.HeaderText = "Drawing";
      this.Drawing.Name = "Drawing";
      this.Drawing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.Drawing.Visible = false;
      // 
      // cPic
      // 
      this.cPic.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.cPic.HeaderText = "";
      this.cPic.Name = "cPic";
      this.cPic.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.cPic.Width = 20;
      // 
      // formTranslator1
      // 
      this.formTranslator1.Namespace = "SELDALIX.SSP.Calculation_Accessories";
      // 
      // Calculation_Accessories
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.pContentAccessories);
      this.Name = "Calculation_Accessories";
      this.Size = new System.Drawing.Size(691, 325);
      this.pContentAccessories.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgvAcc)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    #region Windows Form Designer fields
    private IContainer components;
    private Panel pContentAccessories;
    /// <summary>
    /// Internal, so other classes in the assembly can reach the grid and its lists.
    /// </summary>
    internal DataGridViewWithCategory dgvAcc;
    /// <summary>
    /// The selection code reads and writes this column by its name "Checkbox" and stores the tick
    /// state in its cells' Tag.
    /// </summary>
    private DGVCheckboxColumn Checkbox;
    /// <summary>
    /// Column index 1, which dgvAcc_OnAccEval reads as Cells[1].
    /// </summary>
    private DataGridViewTextBoxColumn AccAvlArtNo;
    private DataGridViewTextBoxColumn AccAvlDenomination;
    private DataGridViewTextBoxColumn AccAvlSide;
    private DataGridViewTextBoxColumn AccAvlFactory;
    /// <summary>
    /// Hidden, but the selection code reads it to tell welding bolts ("WB") from other accessories.
    /// </summary>
    private DataGridViewTextBoxColumn AccAvlType;
    private DataGridViewTextBoxColumn Drawing;
    private DataGridViewImageColumn cPic;
    /// <summary>
    /// Translates the grid under the namespace "SELDALIX.SSP.Calculation_Accessories".
    /// </summary>
    private FormTranslator formTranslator1;
    #endregion


  }
}
