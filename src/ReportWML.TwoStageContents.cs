/*
 * Builds the report model for a two-stage calculation. The instance itself gets the basket-level
 * heading and the fluids of the whole application, and m_ReportWMLList is rebuilt with one
 * ReportWML per component result. Each component picks its printout layout by alias, then gets a
 * header, fluid sides, visible value groups, sorted printout values, images and general texts.
 * From these a flat TableData array of group-heading rows and value rows is laid out. Dimension
 * and totals rows read from the quote extra data of the basket product with the same alias, and
 * other rows read from the calculation's output values.
 */
using System;
using System.Collections.Generic;
using SSP.Fluids;
using SELDALIX.SSP.Properties;

namespace SELDALIX.SSP
{
  public partial class ReportWML
  {
    /// <summary>
    /// Takes the whole application result and the basket printout; totalFooter only changes the
    /// label of row index 110.
    /// </summary>
    public void SetPrintoutContents2S(ApplicationResult appRes, PrintOut printOut, bool totalFooter)
    {
      // Replaced on every call, so component reports from an earlier call are dropped before the
      // new ones are added.
      m_ReportWMLList = new List<ReportWML>();
      // General Data Heading Section
      Heading = new ReportWML.PrintoutHeading();
      // The top-level heading comes from basket system data, with the calculation type as its
      // description and the label taken from the printout passed in.
      Heading.sHEDisplayName = UserControls.Calculation_Basket.SystemData.DisplayName;
      Heading.sHeatExchangerLabel = printOut.HeatExchangerLabel;
      Heading.sDescription = UserControls.Calculation_Basket.SystemData.CalculationType;

      // Fluids section
      FluidSide[] tFlSide = new FluidSide[appRes.Fluids.Count];
      // One FluidSide per application fluid, in the same order. A null name, text or fluid name
      // becomes empty, so the suffix appends below never start from null.
      for (int i = 0; i < appRes.Fluids.Count; i++)
      {
        tFlSide[i] = new FluidSide();
        tFlSide[i].sName = appRes.Fluids[i].Name == null ? string.Empty : appRes.Fluids[i].Name;
        tFlSide[i].sText = appRes.Fluids[i].GetPrintoutText(printOut.Language) == null ? string.Empty : appRes.Fluids[i].GetPrintoutText(printOut.Language);
        tFlSide[i].sFluid = appRes.Fluids[i].GetPrintoutFluidName(printOut.Language) == null ? string.Empty : appRes.Fluids[i].GetPrintoutFluidName(printOut.Language);
        // The fluid name gets a category suffix. CBE gets the concentration with one decimal, e.g.
        // 30 gives " (30.0 %)". Generic gets the pressure divided by 100000 and shown as bar, e.g.
        // 250000 gives " (2.5 bar)". OrganicBrine gets a suffix only when entered as a fluid: the
        // pressure for a gas, " (Liquid)" otherwise. Other categories keep the bare name, and the
        // number format follows the current culture.
        switch (appRes.Fluids[i].Fluid.Category)
        {
          case FluidCategory.CBE:
            tFlSide[i].sFluid += string.Format(" ({0:F1} %)", appRes.Fluids[i].Fluid.Concentration);
            break;
          case FluidCategory.OrganicBrine:
            if (appRes.Fluids[i].InputType == FluidInputTypes.Fluid)
            {
              if (appRes.Fluids[i].Fluid.IsGAS)
              {
                tFlSide[i].sFluid += string.Format(" ({0:F1} bar)", appRes.Fluids[i].Fluid.Pressure / 100000.0);
              }
              else
              {
                tFlSide[i].sFluid += " (Liquid)";
              }
            }
            break;
          case FluidCategory.Generic:
            tFlSide[i].sFluid += string.Format(" ({0:F1} bar)", appRes.Fluids[i].Fluid.Pressure / 100000.0);
            break;
        }
      }
      FlSide = tFlSide;
      // Position of calcResult among the results, used as the string key into SystemData.Products,
      // so the product keys must be "0", "1", ... in result order.
      int product_index = 0;
      foreach (CalculationResult calcResult in appRes.ComponentCalculationResults)
      {
        PrintOut printOut2;
        // Results whose alias contains "/2S" use the TwoStage printout layout and all others the
        // Radiator layout. List.Find returns null when no entry has the name, and printOut2 is
        // dereferenced right after.
        if (calcResult.HeatExchanger.Alias.Contains("/2S"))
        {
          printOut2 = printOut.PrintoutList.Find(poutObj => poutObj.Name == "SELDALIX.SSP.TwoStage");
        }
        else
        {
          printOut2 = printOut.PrintoutList.Find(poutObj => poutObj.Name == "SELDALIX.SSP.Radiator");
        }
        ReportWML reportWML = new ReportWML();
        PrintoutHeading header = new PrintoutHeading();
        header.sDescription = calcResult.GetPrintDescription(printOut2.Language);
        header.sHeatExchangerLabel = printOut2.HeatExchangerLabel;
        header.sHeatExchangerAlias = calcResult.HeatExchanger.Alias;
        // A formatted Plates output is used when present; otherwise GetSSPOutputValue builds one
        // with the "{0}x{1}" pattern. Passes falls back the same way with an empty format.
        header.sPlates = calcResult.OutputValues["Plates"] != null ? calcResult.OutputValues["Plates"].FormattedValue :
          GetSSPOutputValue("Plates", calcResult, printOut2, "{0}x{1}");
        header.sHeatExchangerXpcSubType = calcResult.HeatExchanger.XpcSubtype;
        header.sPasses = calcResult.OutputValues["Passes"] != null ? calcResult.OutputValues["Passes"].FormattedValue :
          GetSSPOutputValue("Passes", calcResult, printOut2, ""); ;
        // ParallelUnits is read with no null check, so every result must carry that output value.
        header.fParallelUnits = Convert.ToDouble(calcResult.OutputValues["ParallelUnits"].Value);
        header.sComponentType = calcResult.HeatExchanger.Alias.Contains("/2S") ? "Two Stage Unit" : "Radiator";
        header.sHEDisplayName = UserControls.Calculation_Basket.SystemData.Products[product_index.ToString()].HEDisplayName;

        // UserData must be a HeatExchangerData, or the cast throws. Its Xpc string is split on
        // '*', and only exactly seven parts fill the seven HEXpc fields in order: "a*b*c*d*e*f*g"
        // gives class a through pressure g. A null or empty string, or any other part count,
        // leaves them unset.
        string arrHEXpcDataString = ((HeatExchangerData)(calcResult.UserData)).Xpc;
        if (arrHEXpcDataString != null && arrHEXpcDataString.Length > 0)
        {
          string[] tempSplit = arrHEXpcDataString.Split('*');
          if (tempSplit.Length == 7)
          {
            header.HEXpcClass = tempSplit[0];
            header.HEXpcType = tempSplit[1];
            header.HEXpcSize = tempSplit[2];
            header.HEXpcMaterial = tempSplit[3];
            header.HEXpcSubType = tempSplit[4];
            header.HEXpcExecution = tempSplit[5];
            header.HEXpcPressure = tempSplit[6];
          }
        }
        // Cascade calculations get no flow type; for every other method the CounterCurrent flag
        // picks the text.
        if (calcResult.CalculationMethod.ToString() != "Cascade")
        {
          header.sFlowType = calcResult.CounterCurrent ? "Counter-Current" : "Co-Current";
        }
        reportWML.Heading = header;

        // Same formatting as the application-level fluid list above, but for this component's
        // fluids and in the component printout's language.
        FluidSide[] tFlSide2 = new FluidSide[calcResult.Fluids.Count];
        for (int i = 0; i < calcResult.Fluids.Count; i++)
        {
          tFlSide2[i] = new FluidSide();
          tFlSide2[i].sName = calcResult.Fluids[i].Name == null ? string.Empty : calcResult.Fluids[i].Name;
          tFlSide2[i].sText = calcResult.Fluids[i].GetPrintoutText(printOut2.Language) == null ? string.Empty :
            calcResult.Fluids[i].GetPrintoutText(printOut2.Language);
          tFlSide2[i].sFluid = calcResult.Fluids[i].GetPrintoutFluidName(printOut2.Language) == null ? string.Empty :
            calcResult.Fluids[i].GetPrintoutFluidName(printOut2.Language); ;
          switch (calcResult.Fluids[i].Fluid.Category)
          {
            case FluidCategory.CBE:
              tFlSide2[i].sFluid += string.Format(" ({0:F1} %)", calcResult.Fluids[i].Fluid.Concentration);
              break;
            case FluidCategory.OrganicBrine:
              if (calcResult.Fluids[i].InputType == FluidInputTypes.Fluid)
              {
                if (calcResult.Fluids[i].Fluid.IsGAS)
                {
                  tFlSide2[i].sFluid += string.Format(" ({0:F1} bar)", calcResult.Fluids[i].Fluid.Pressure / 100000.0);
                }
                else
                {
                  tFlSide2[i].sFluid += " (Liquid)";
                }
              }
              break;
            case FluidCategory.Generic:
              tFlSide2[i].sFluid += string.Format(" ({0:F1} bar)", calcResult.Fluids[i].Fluid.Pressure / 100000.0);
              break;
          }
        }
        reportWML.FlSide = tFlSide2;


#region Print Value Groups
        // Only visible groups are kept, then ordered by TblValueGroup's own comparison. This order
        // decides which heading text each run of rows gets in the layout pass below.
        List<TblValueGroup> tValGrp = new List<TblValueGroup>();
        for (int i = 0; i < printOut2.ValueGroups.Count; i++)
        {
          if (printOut2.ValueGroups[i].Visible)
          {
            tValGrp.Add(new TblValueGroup(printOut2.ValueGroups[i].Name, printOut2.ValueGroups[i].Index, printOut2.ValueGroups[i].Text));
          }
        }
        tValGrp.Sort();
        reportWML.ValGroup = tValGrp;
#endregion
        // The first basket product whose stored result has the same alias supplies the quote data.
        // It stays null if none matches, yet Dimensions and Totals rows below call GetRow on it.
        QuoteExtraData quoteExtraData = null;
        foreach (var item in UserControls.Calculation_Basket.SystemData.Products)
        {
          if (calcResult.HeatExchanger.Alias.Equals(item.Value.ProdSelCalcResult.HeatExchanger.Alias))
          {
            quoteExtraData = item.Value.ExtraDataForQuote;
            break;
          }
        }
        List<TblPrintoutValue> tPrntOutValue = new List<TblPrintoutValue>();
        // Values are taken only from visible groups, and the group is looked up by name, so each
        // value's group must exist in ValueGroups. Dimensions values are kept only when the quote
        // data has a row for their Text.
        for (int i = 0; i < printOut2.PrintOutValues.Count; i++)
        {
          if (printOut2.ValueGroups[printOut2.PrintOutValues[i].Group.Name].Visible)
          {
            if (printOut2.PrintOutValues[i].Group.Name != "Dimensions")
            {
              TblPrintoutValue temp = new TblPrintoutValue(printOut2.PrintOutValues[i].Name, printOut2.PrintOutValues[i].Index,
                printOut2.PrintOutValues[i].Text, printOut2.PrintOutValues[i].ValueName, printOut2.PrintOutValues[i].Bold,
                printOut2.PrintOutValues[i].Alignment, printOut2.PrintOutValues[i].Column,
                printOut2.PrintOutValues[i].Group, printOut2.PrintOutValues[i].Format, printOut2.PrintOutValues[i].ValueName2,
                printOut2.PrintOutValues[i].MergeValues);
              tPrntOutValue.Add(temp);
            }
            else
            {
              string[] qrow = quoteExtraData.GetRow(printOut2.PrintOutValues[i].Text);
              if (qrow != null)
              {
                tPrntOutValue.Add(new TblPrintoutValue(printOut2.PrintOutValues[i].Name, printOut2.PrintOutValues[i].Index,
                  printOut2.PrintOutValues[i].Text, printOut2.PrintOutValues[i].ValueName, printOut2.PrintOutValues[i].Bold,
                  printOut2.PrintOutValues[i].Alignment, printOut2.PrintOutValues[i].Column,
                  printOut2.PrintOutValues[i].Group, printOut2.PrintOutValues[i].Format, printOut2.PrintOutValues[i].ValueName2,
                  printOut2.PrintOutValues[i].MergeValues));
              }
            }
          }
        }
        // Orders by group index, then by row index within a group. When both match and the names
        // are equal, the texts are compared in reverse order; when the names differ, -1 is
        // returned. Values sharing a group and row index end up adjacent, which the merging step
        // below relies on.
        tPrntOutValue.Sort((T1, T2) =>
        {
          int val = -1;
          if (T2.valueGroup.Index < T1.valueGroup.Index)
            val = 1;
          else if (T2.valueGroup.Index == T1.valueGroup.Index)
          {
            if (T1.iIndex == T2.iIndex)
            {
              if (T1.sName.CompareTo(T2.sName) == 0)
              {
                val = T2.sText.CompareTo(T1.sText);
              }
            }
            else
              val = T1.iIndex.CompareTo(T2.iIndex);
          }
          return val;
        });
        reportWML.PrntOutValue = tPrntOutValue;
        // Every image is kept, with no visibility filter, and sorted by CBEImage's own order.
        List<CBEImage> lstCBEImage = new List<CBEImage>();
        for (int i = 0; i < printOut2.PrintOutImages.Count; i++)
        {
          lstCBEImage.Add(new CBEImage(printOut2.PrintOutImages[i].Name, printOut2.PrintOutImages[i].Index,
              printOut2.PrintOutImages[i].ImageName, printOut2.PrintOutImages[i].SourceClass,
              printOut2.PrintOutImages[i].Alignment, printOut2.PrintOutImages[i].Position,
              printOut2.PrintOutImages[i].Group));
        }
        lstCBEImage.Sort();
        reportWML.CBEImageInfo = lstCBEImage;
        GeneralInformation genInfo = new GeneralInformation();
        // Note and warning are joined with CRLF only when both are non-empty; WarningText must not
        // be null, because its Length is read.
        System.Text.StringBuilder noteText = new System.Text.StringBuilder();
        noteText.Append(calcResult.Note);
        if (calcResult.WarningText.Length > 0)
        {
          if (noteText.Length > 0)
            noteText.Append("\r\n");
          noteText.Append(calcResult.WarningText);
        }
        genInfo.sNote = noteText.ToString();
        // Each general text falls back when the language or key is missing from the translations:
        // Disclaimer falls back to the settings value, Note2 to a fixed English line, and Date and
        // Page to their English words.
        if (Database.GetDatabase().PrintoutTranslations.ContainsKey(printOut2.Language) &&
          Database.GetDatabase().PrintoutTranslations[printOut2.Language].ContainsKey("Disclaimer"))
        {
          genInfo.sDisclaimer = Database.GetDatabase().PrintoutTranslations[printOut2.Language]["Disclaimer"];
        }
        else
        {
          genInfo.sDisclaimer = Settings.Default.PrintoutDisclaimerNote;
        }

        if (Database.GetDatabase().PrintoutTranslations.ContainsKey(printOut2.Language) &&
          Database.GetDatabase().PrintoutTranslations[printOut2.Language].ContainsKey("Note2"))
        {
          genInfo.sNote2 = Database.GetDatabase().PrintoutTranslations[printOut2.Language]["Note2"];
        }
        else
        {
          genInfo.sNote2 = "*Excluding pressure drop in connections.";
        }
        // iColCount counts runs of equal row index in the sorted values, which is the number of
        // value rows after merging; e.g. indexes 10,10,20,30,30 give 3. Reading element 0 requires
        // at least one printout value.
        int iColCount = 1, iCurGrpIndex, iRowCount;
        int ii_TmpIndex;
        iCurGrpIndex = tPrntOutValue[0].iIndex;
        for (ii_TmpIndex = 1; ii_TmpIndex < tPrntOutValue.Count; ii_TmpIndex++)
        {
          int iTmpGrpIndex = tPrntOutValue[ii_TmpIndex].iIndex;
          if (iCurGrpIndex != iTmpGrpIndex)
          {
            iColCount++;
            iCurGrpIndex = iTmpGrpIndex;
          }
        }
        // Row budget is value rows plus the group count plus the group count minus one plus the
        // image count; e.g. 3 rows, 2 groups and 1 image give 3+2+1+1 = 7. The column count adds 2
        // to the printout's columns.
        genInfo.TblRowCount = iColCount + tValGrp.Count + (tValGrp.Count - 1) + lstCBEImage.Count;
        genInfo.TblColumnCount = 2 + printOut2.Columns.Count;
        // Column titles: a column whose Text contains "1a/1b" is translated through FormTranslator
        // with "Side 1" as fallback. Any other column is read by its Name from the language's
        // translations with no fallback, so that key must exist.
        genInfo.TblSide = new string[printOut2.Columns.Count];
        for (ii_TmpIndex = 0; ii_TmpIndex < printOut2.Columns.Count; ii_TmpIndex++)
        {
          string strColoumn = string.Empty;
          if (printOut2.Columns[ii_TmpIndex].Text.Contains("1a/1b"))
          {
            strColoumn = "SELDALIX.SSP.Technical_Data.Side1a/1b";
            genInfo.TblSide[ii_TmpIndex] = FormTranslator.Translate(strColoumn, printOut2.Language,
              "Side 1");
          }
          else
          {
            genInfo.TblSide[ii_TmpIndex] =
            Database.GetDatabase().PrintoutTranslations[printOut2.Language][printOut2.Columns[ii_TmpIndex].Name];
          }
        }

        if (Database.GetDatabase().PrintoutTranslations.ContainsKey(printOut2.Language) &&
          Database.GetDatabase().PrintoutTranslations[printOut2.Language].ContainsKey("Date"))
          genInfo.sDate = Database.GetDatabase().PrintoutTranslations[printOut2.Language]["Date"];
        else
          genInfo.sDate = "Date";

        if (Database.GetDatabase().PrintoutTranslations.ContainsKey(printOut2.Language) &&
          Database.GetDatabase().PrintoutTranslations[printOut2.Language].ContainsKey("Page"))
          genInfo.sPage = Database.GetDatabase().PrintoutTranslations[printOut2.Language]["Page"];
        else
          genInfo.sPage = "Page";

        reportWML.GenInfo = genInfo;
        // One slot per value row and one per group heading. Slots not filled below stay as empty
        // TableData objects in the report.
        TableData[] tblData = new TableData[iColCount + tValGrp.Count];
        for (int ii_TmpIndex1 = 0; ii_TmpIndex1 < (iColCount + tValGrp.Count); ii_TmpIndex1++)
        {
          tblData[ii_TmpIndex1] = new TableData();
        }

        // Layout state: CurrGrpIndex is the group index of the last value row written, GrpID is
        // the position in tValGrp of the last heading emitted, and HeadingPrinted tells whether
        // the current group already has its heading.
        bool HeadingPrinted = false;
        int CurrGrpIndex = 0;
        int GrpID = -1;
        int CurrGrpId = 0;

        iRowCount = 0;
        // The outer loop body ends in a break, so it makes a single pass; the inner loop walks the
        // sorted values and writes rows into tblData at iRowCount. If TblRowCount is zero, the
        // pass does not run and no report is added for this result.
        for (int iCalIndex = 0; iCalIndex < genInfo.TblRowCount; iCalIndex++)
        {
          for (int i = 0; i < tPrntOutValue.Count; i++)
          {
            // Rows from the TOTALS group, or from any group other than DIMENSIONS whose output
            // value exists, take the calculated-value branch. Everything else, including values of
            // other groups that have no output, goes to the quote-data branch, which looks its row
            // up by label.
            if (tPrntOutValue[i].valueGroup.Text == "TOTALS" ||
                (tPrntOutValue[i].valueGroup.Text != "DIMENSIONS" &&
                 calcResult.OutputValues[tPrntOutValue[i].sValueName] != null))
            {

              CurrGrpId = tPrntOutValue[i].valueGroup.Index;
              // A change of group index starts a new heading. Headings take the next tValGrp text
              // in order, so groups must appear among the sorted values in the same order as in
              // tValGrp. Once the groups are used up, the inner loop stops.
              if (CurrGrpIndex != CurrGrpId)
                HeadingPrinted = false;
              if (!HeadingPrinted)
              {
                GrpID++;
                if (GrpID >= tValGrp.Count)
                  break;
                tblData[iRowCount].sHeadCol = tValGrp[GrpID].sText;
                tblData[iRowCount].bGrpHeading = true;
                // A heading row in this branch repeats the column titles in each cell.
                tblData[iRowCount].sCalColVal = new string[printOut2.Columns.Count];
                tblData[iRowCount].iIndex = 0;
                for (int TblColIndex = 0; TblColIndex < printOut2.Columns.Count; TblColIndex++)
                {
                  tblData[iRowCount].sCalColVal[TblColIndex] = genInfo.TblSide[TblColIndex];
                }
                HeadingPrinted = true;
                iRowCount++;
              }
              tblData[iRowCount].iIndex = tPrntOutValue[i].iIndex;
              tblData[iRowCount].iValGroupIndex = tPrntOutValue[i].valueGroup.Index;
              tblData[iRowCount].ValGroup = tPrntOutValue[i].valueGroup.Name;
              tblData[iRowCount].sHeadCol = tPrntOutValue[i].sText;
              // When totalFooter is false, the label of row index 110 loses its final character.
              if (tPrntOutValue[i].iIndex == 110 && totalFooter == false) //Unit Price
                tblData[iRowCount].sHeadCol = tblData[iRowCount].sHeadCol.Remove((tblData[iRowCount].sHeadCol.Length - 1));
              tblData[iRowCount].bGrpHeading = false;
              tblData[iRowCount].sAlignment = tPrntOutValue[i].hAlignment.ToString().ToLowerInvariant();
              tblData[iRowCount].bBold = tPrntOutValue[i].bBold;
              tblData[iRowCount].bMergeValues = tPrntOutValue[i].bMergeValues;
              int iColIndex = 0;

              // Units hold one entry fewer than the columns. The first slot gets this value's
              // unit, taken from quote row entry 4 for Totals or from GetSSPOutputUnit otherwise,
              // and a merged value later writes slot 1.
              tblData[iRowCount].sUnits = new string[printOut2.Columns.Count - 1];
              if (tblData[iRowCount].sUnits != null)
              {
                if (tPrntOutValue[i].valueGroup.Name == "Totals")
                {
                  tblData[iRowCount].sUnits[iColIndex] = quoteExtraData.GetRow(tPrntOutValue[i].sValueName)[4];
                }
                else
                {
                  tblData[iRowCount].sUnits[iColIndex] = GetSSPOutputUnit(tPrntOutValue[i].sValueName, calcResult, printOut2);
                }
              }

              CurrGrpIndex = tPrntOutValue[i].valueGroup.Index;
              tblData[iRowCount].sCalColVal = new string[printOut2.Columns.Count];
              int iTempColIndex = tPrntOutValue[i].column.Index;
              // A Totals row puts quote row entry 2 into cell 1 and moves on at once, skipping the
              // merging step and the row-limit checks below.
              if (tPrntOutValue[i].valueGroup.Name == "Totals")
              {
                tblData[iRowCount].sCalColVal[1] = quoteExtraData.GetRow(tPrntOutValue[i].sValueName)[2];
                iRowCount++;
                continue;
              }
              else
              {
                // The column Index maps to a cell as Index/10 - 2, so indexes 20 and 30 go to
                // cells 0 and 1; column indexes are expected in steps of 10 from 20.
                tblData[iRowCount].sCalColVal[iTempColIndex / 10 - 2] =
                GetSSPOutputValue(tPrntOutValue[i], calcResult, printOut2);
              }

              // Up to two following values with the same row and group index are merged into this
              // row at their own cells, taking their ValGroup and merge flag. i is advanced past
              // each merged value so it is not written again. Both merges write units slot 1, so
              // with three values the last one's unit remains.
              int k = i + 1;
              if (k < tPrntOutValue.Count)
              {
                if (tPrntOutValue[k].iIndex == tPrntOutValue[i].iIndex &&
                  tPrntOutValue[k].valueGroup.Index == tPrntOutValue[i].valueGroup.Index)
                {
                  iTempColIndex = tPrntOutValue[k].column.Index;
                  tblData[iRowCount].bMergeValues = tPrntOutValue[k].bMergeValues;
                  tblData[iRowCount].ValGroup = tPrntOutValue[k].valueGroup.Name;
                  if (tblData[iRowCount].sUnits != null)
                  {
                    tblData[iRowCount].sUnits[iColIndex + 1] = GetSSPOutputUnit
                      (tPrntOutValue[k].sValueName, calcResult, printOut2);
                  }
                  tblData[iRowCount].sCalColVal[iTempColIndex / 10 - 2] =
                    GetSSPOutputValue(tPrntOutValue[k], calcResult, printOut2);
                  if (i < (tPrntOutValue.Count - 1))
                    i++;
                }
                k++;
                if (k < tPrntOutValue.Count)
                {
                  // i may already point at the first merged value here, so this check compares the
                  // second candidate against that value.
                  if (tPrntOutValue[k].iIndex == tPrntOutValue[i].iIndex &&
                    tPrntOutValue[k].valueGroup.Index == tPrntOutValue[i].valueGroup.Index)
                  {
                    iTempColIndex = tPrntOutValue[k].column.Index;
                    tblData[iRowCount].bMergeValues = tPrntOutValue[k].bMergeValues;
                    tblData[iRowCount].ValGroup = tPrntOutValue[k].valueGroup.Name;
                    if (tblData[iRowCount].sUnits != null)
                    {
                      tblData[iRowCount].sUnits[iColIndex + 1] = GetSSPOutputUnit
                        (tPrntOutValue[k].sValueName, calcResult, printOut2);
                    }
                    tblData[iRowCount].sCalColVal[iTempColIndex / 10 - 2] =
                      GetSSPOutputValue(tPrntOutValue[k], calcResult, printOut2);
                    if (i < (tPrntOutValue.Count - 1))
                      i++;
                  }
                }
              }
              Console.WriteLine();
              iRowCount++;
              // Stop the inner loop once the row budget or the end of tblData is reached, so later
              // values are not written past the array.
              if (iRowCount >= genInfo.TblRowCount)
                break;
              if (iRowCount >= tblData.Length)
                break;
            }
            else
            {
              // Same heading logic as the first branch, but the heading carries the CBE sketch and
              // its cells are left as nulls instead of column titles.
              CurrGrpId = tPrntOutValue[i].valueGroup.Index;
              if (CurrGrpIndex != CurrGrpId)
                HeadingPrinted = false;
              if (!HeadingPrinted)
              {
                GrpID++;
                if (GrpID >= tValGrp.Count)
                  break;
                tblData[iRowCount].sHeadCol = tValGrp[GrpID].sText;
                tblData[iRowCount].bGrpHeading = true;
                tblData[iRowCount].CBEImage = ((HeatExchangerData)(calcResult.UserData)).CBESketch;
                tblData[iRowCount].sCalColVal = new string[printOut2.Columns.Count];
                tblData[iRowCount].iIndex = 0;
                HeadingPrinted = true;
                iRowCount++;
              }
              tblData[iRowCount].iIndex = tPrntOutValue[i].iIndex;
              tblData[iRowCount].iValGroupIndex = tPrntOutValue[i].valueGroup.Index;
              tblData[iRowCount].ValGroup = tPrntOutValue[i].valueGroup.Name;
              tblData[iRowCount].sHeadCol = tPrntOutValue[i].sText;
              tblData[iRowCount].bGrpHeading = false;
              tblData[iRowCount].sAlignment = tPrntOutValue[i].hAlignment.ToString().ToLowerInvariant();
              tblData[iRowCount].bBold = tPrntOutValue[i].bBold;
              tblData[iRowCount].bMergeValues = tPrntOutValue[i].bMergeValues;
              tblData[iRowCount].CBEImage = ((HeatExchangerData)(calcResult.UserData)).CBESketch;
              // Rows in this branch always show mm and three cells from the quote row found by
              // label: entries 0 and 4, then entries 2 and 5 joined by a space. GetRow must return
              // a row with at least six entries; a Dimensions value was only listed if a row
              // existed for its Text.
              tblData[iRowCount].sUnits = new string[] { "mm" };

              CurrGrpIndex = tPrntOutValue[i].valueGroup.Index;

              string[] Qrow = quoteExtraData.GetRow(tblData[iRowCount].sHeadCol);
              tblData[iRowCount].sCalColVal = new string[] { Qrow[0], Qrow[4], Qrow[2] + ' ' + Qrow[5] };

              iRowCount++;
              if (iRowCount >= genInfo.TblRowCount)
                break;
              if (iRowCount >= tblData.Length)
                break;
            }
          }

          // The array is attached with whatever rows were written and the report is added, then
          // the break ends the single outer pass.
          reportWML.TblData = tblData;
          m_ReportWMLList.Add(reportWML);
          break;
        }
        // Moves in step with ComponentCalculationResults so the next result reads the matching
        // Products key.
        product_index++;
      }
    }
  }
}
