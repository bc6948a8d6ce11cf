/*
 * Shows one port as a picture and two text labels in a table layout, with one tooltip text set on
 * the panel and on every child. Callers fill the labels and tooltip through RenderPortInformation,
 * choose a coloured inlet or outlet picture through SetPortImage, and clear parts of the display
 * with the Reset methods. The layout properties move the picture and labels between table cells or
 * change their anchors, on top of the designer layout. A static dictionary, filled on first
 * construction, turns the two-character side code at the start of the side text into a longer word
 * for the tooltip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using SELDALIX.SSP.Filters;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.UserControls.ConnImpact;
using StandardSizes = SELDALIX.SSP.Filters.StandardSizes;

namespace SELDALIX.SSP.UserControls.ProductSelector
{
    public partial class PortDetail : UserControl
    {
        public PortDetail()
        {
            // Builds the child controls. The property setters below all reach into these controls,
            // so they may only run after this call.
            InitializeComponent();

            // RenderPortInformation indexes the shared dictionary directly, so it has to exist
            // before any port text is rendered.
            LoadFluidSideStrings();
        }

        /// <summary>
        /// Tool Tip to the control
        /// </summary>
        public string ToolTipText
        {
            get
            {
                return m_sToolTipText;
            }
            // The same text goes to the panel and to all three children, so the tooltip shows
            // wherever the pointer sits inside the control. The getter returns the stored string
            // rather than asking the ToolTip.
            set
            {
                m_sToolTipText = value;
                this.toolTipPortInfo.SetToolTip(tableLayoutPanel1, m_sToolTipText);
                this.toolTipPortInfo.SetToolTip(picFlowType, m_sToolTipText);
                this.toolTipPortInfo.SetToolTip(lblArticleVal, m_sToolTipText);
                this.toolTipPortInfo.SetToolTip(lblFluidInfo, m_sToolTipText);
            }
        }
        /// <summary>
        /// Flow Direction Image
        /// </summary>
        private Image m_PortFlowDirectionImage = SELDALIX.SSP.Properties.Resources.Port;

        #region Get and Set Methods
        /// <summary>
        /// Gets or sets the display style of the port informatuion
        /// </summary>
        public PortInfoStyle PortDisplayStyle
        {
            get
            {
                return m_PortDisplayStyle;
            }
            // Only style1 and style2 change the layout. Any other value is stored but leaves the
            // cells as they are.
            set
            {
                m_PortDisplayStyle = value;
                if (m_PortDisplayStyle == PortInfoStyle.style1)
                {
                    // Puts the picture in row 0 and the fluid text beside it, with the article
                    // text one row below. Each of the three gets a column span of 2, and AutoSize
                    // lets the panel grow to fit its content.
                    this.tableLayoutPanel1.SetRow(this.picFlowType, 0);
                    this.tableLayoutPanel1.SetColumn(this.picFlowType, 0);
                    this.tableLayoutPanel1.SetColumn(this.lblFluidInfo, 1);
                    this.tableLayoutPanel1.SetRow(this.lblFluidInfo, 0);
                    this.tableLayoutPanel1.SetColumn(this.lblArticleVal, 1);
                    this.tableLayoutPanel1.SetRow(this.lblArticleVal, 1);
                    this.tableLayoutPanel1.SetColumnSpan(this.picFlowType, 2);
                    this.tableLayoutPanel1.SetColumnSpan(this.lblFluidInfo, 2);
                    this.tableLayoutPanel1.SetColumnSpan(this.lblArticleVal, 2);
                    this.tableLayoutPanel1.AutoSize = true;
                }
                else if (m_PortDisplayStyle == PortInfoStyle.style2)
                {
                    // Puts the picture in column 0 across all three rows, so it sits to the left
                    // of both labels. The labels stack in column 1, in rows 0 and 1.
                    this.tableLayoutPanel1.SetRow(this.picFlowType, 0);
                    this.tableLayoutPanel1.SetColumn(this.picFlowType, 0);
                    this.tableLayoutPanel1.SetRowSpan(this.picFlowType, 3);
                    this.tableLayoutPanel1.SetColumn(this.lblFluidInfo, 1);
                    this.tableLayoutPanel1.SetRow(this.lblFluidInfo, 0);
                    this.tableLayoutPanel1.SetColumn(this.lblArticleVal, 1);
                    this.tableLayoutPanel1.SetRow(this.lblArticleVal, 1);
                    this.tableLayoutPanel1.AutoSize = true;
                }
            }
        }

        /// <summary>
        /// Position of Fluid Side text from Image
        /// </summary>
        public int PortSideInfoLocation
        {
            get
            {
                return m_PortSideLocation;
            }
            set
            {
                m_PortSideLocation = value;
            }
        }

        /// <summary>
        /// Flow Direction Image
        /// </summary>
        public Image PortFlowDirectionImage
        {
            get
            {
                return m_PortFlowDirectionImage;
            }
            // The picture changes at once. SetPortImage and the Reset methods write
            // picFlowType.Image directly and do not update this field, so the getter can return an
            // image other than the one shown.
            set
            {
                m_PortFlowDirectionImage = value;
                this.picFlowType.Image = m_PortFlowDirectionImage;
            }
        }

        /// <summary>
        /// Position of Article value from Image
        /// </summary>
        public int ArticleValueLocation
        {
            get
            {
                return m_ArticleValueLocation;
            }
            // The value is a row index in the designer's three-row table. The label keeps its
            // current column.
            set
            {
                m_ArticleValueLocation = value;
                this.tableLayoutPanel1.SetRow(this.lblArticleVal, m_ArticleValueLocation);
            }
        }
        /// <summary>
        /// Image Position from the control
        /// </summary>
        public int PortImagePosition
        {
            get
            {
                return m_PortImageLocation;
            }
            // Moves the picture to the given row. Its column and any spans set by PortDisplayStyle
            // stay as they are.
            set
            {
                m_PortImageLocation = value;
                this.tableLayoutPanel1.SetRow(this.picFlowType, m_PortImageLocation);
            }
        }

        /// <summary>
        /// PortImage Anchor
        /// This will anchor the PortImage to specific location
        /// </summary>
        public AnchorStyles PortImageAnchor
        {
            get
            {
                return m_PortImageAnchor;
            }
            // The backing field starts at AnchorStyles.None, so the getter returns None until this
            // setter runs, even though the designer anchors the picture Top, Left and Right.
            set
            {
                m_PortImageAnchor = value;
                this.picFlowType.Anchor = m_PortImageAnchor;
            }
        }
        /// <summary>
        /// Port Value Anchor
        /// This will anchor the PortValue to specific location
        /// </summary>
        public AnchorStyles PortValueAnchor
        {
            get
            {
                return m_PortValueAnchor;
            }
            // As with PortImageAnchor, the getter returns None until a value is set, whatever
            // anchor the designer gave the label.
            set
            {
                m_PortValueAnchor = value;
                this.lblArticleVal.Anchor = m_PortValueAnchor;
            }
        }
        /// <summary>
        /// Fluid Info Anchor
        /// This will anchor the Fluid Info to specific location
        /// </summary>
        public AnchorStyles FluidInfoAnchor
        {
            get
            {
                return m_FluidInfoAnchor;
            }
            // Replaces the designer anchor of the fluid label. The getter reports only values set
            // through this property.
            set
            {
                m_FluidInfoAnchor = value;
                this.lblFluidInfo.Anchor = m_FluidInfoAnchor;
            }
        }
        #endregion

        /// <summary>
        /// Render the port values
        /// </summary>
        /// <param name="sPortSide">Side information</param>
        /// <param name="sPortName">Port Name</param>
        /// <param name="sPortValue">Port Value</param>
        public void RenderPortInformation(string sPortSide, string sPortName, string sPortValue, string sDenomination)
        {
            // sPortSide must be non-null and at least two characters long, and its first two
            // characters must be a dictionary key ("S1" or "S2"). Otherwise Substring or the
            // indexer throws. The label shows the trimmed text, but the tooltip works on the
            // untrimmed text, so a leading space shifts the two-character code.
            this.lblFluidInfo.Text = sPortSide.Trim();
            this.lblArticleVal.Text = this.GetFormatterArtVal(sPortName.Trim(), sPortValue.Trim());
            // Exactly one colon gives two parts. Only then do the article line and the
            // denomination join the tooltip. With no colon or with several, the tooltip holds just
            // the expanded side text.
            string[] sFluids = sPortSide.Split(':');
            if (sFluids.Length == 2)
            {
                // Replace swaps every occurrence of the two-character code, not only the first.
                // Example: side "S1:Water", name "A1", value "25", denomination "D" gives
                // "Side1:Water\nA1:25\nDenom.:D".
                this.ToolTipText = sPortSide.Replace(sPortSide.Substring(0, 2), dicFluidSideStrings[sPortSide.Substring(0, 2)]) + "\n" + this.lblArticleVal.Text + "\n" + "Denom.:" + sDenomination;
                // Every colon, including the one in the article text, becomes a tab, a colon and a
                // space, so the labels line up. The example above becomes "Side1\t: Water\nA1\t:
                // 25\nDenom.\t: D". This second assignment runs the setter again and resets all
                // four tooltips.
                this.ToolTipText = string.Format("{0}", this.ToolTipText.Replace(":", "\t: "));
            }
            else
                this.ToolTipText = sPortSide.Replace(sPortSide.Substring(0, 2), dicFluidSideStrings[sPortSide.Substring(0, 2)]);
        }

        /// <summary>
        /// Same preconditions as the other overload. It adds no denomination line and keeps the
        /// colons as they are. SetPortDenomination can append text afterwards.
        /// </summary>
        public void RenderPortInformation(string sPortSide, string sPortName, string sPortValue)
        {
            lblFluidInfo.Text = sPortSide.Trim();
            lblArticleVal.Text = GetFormatterArtVal(sPortName.Trim(), sPortValue.Trim());
            string[] sFluids = sPortSide.Split(':');
            if (sFluids.Length == 2)
            {
                ToolTipText = sPortSide.Replace(sPortSide.Substring(0, 2), dicFluidSideStrings[sPortSide.Substring(0, 2)]) + "\n" + lblArticleVal.Text;
            }
            else
                ToolTipText = sPortSide.Replace(sPortSide.Substring(0, 2), dicFluidSideStrings[sPortSide.Substring(0, 2)]);
        }

        /// <summary>
        /// Chooses a red or blue inlet or outlet picture. "EVAPORATOR" and "CASCADE" share one set
        /// of cases, and every other calculation type, null included, goes to default. Any
        /// combination not matched below, such as a dual type other than Single, Liquid or Vapour,
        /// leaves the current picture in place.
        /// </summary>
        public void SetPortImage(SIDE portSide, PORTLET portFlow, bool bPortSwitched, StandardSizes.DualTypes dualType, string m_sCalculationType, bool IsCrossFlow)
        {
            switch (m_sCalculationType)
            {
                case "EVAPORATOR":
                case "CASCADE":
                    // Ports not switched: SIDE1 is blue, SIDE2 is red and SIDE3 is blue. Inlet and
                    // outlet keep their own pictures.
                    if (dualType == StandardSizes.DualTypes.Single && !bPortSwitched)
                    {
                        if (portSide == SIDE.SIDE1 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.BlueInlet;
                        else if (portSide == SIDE.SIDE1 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.BlueOutlet;
                        else if (portSide == SIDE.SIDE2 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.RedInlet;
                        else if (portSide == SIDE.SIDE2 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.RedOutlet;
                        else if (portSide == SIDE.SIDE3 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.BlueInlet;
                        else if (portSide == SIDE.SIDE3 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.BlueOutlet;
                        else if (portSide == SIDE.NONE && portFlow == PORTLET.NONE)
                            picFlowType.Image = Properties.Resources.Port;
                    }
                    else if (dualType == StandardSizes.DualTypes.Single && bPortSwitched != false)
                    {
                        // Switched ports swap the colours of SIDE1 and SIDE2 compared with the
                        // case above. SIDE3 stays blue.
                        if (portSide == SIDE.SIDE1 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.RedInlet;
                        else if (portSide == SIDE.SIDE1 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.RedOutlet;
                        else if (portSide == SIDE.SIDE2 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.BlueInlet;
                        else if (portSide == SIDE.SIDE2 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.BlueOutlet;
                        else if (portSide == SIDE.SIDE3 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.BlueInlet;
                        else if (portSide == SIDE.SIDE3 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.BlueOutlet;
                        else if (portSide == SIDE.NONE && portFlow == PORTLET.NONE)
                            picFlowType.Image = Properties.Resources.Port;
                    }
                    else if (dualType == StandardSizes.DualTypes.Liquid || dualType == StandardSizes.DualTypes.Vapour)
                    {
                        // For Liquid and Vapour the switched flag is not read. SIDE1 and SIDE2 are
                        // blue and SIDE3 is red.
                        if (portSide == SIDE.SIDE1 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.BlueInlet;
                        else if (portSide == SIDE.SIDE1 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.BlueOutlet;
                        else if (portSide == SIDE.SIDE2 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.BlueInlet;
                        else if (portSide == SIDE.SIDE2 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.BlueOutlet;
                        else if (portSide == SIDE.SIDE3 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.RedInlet;
                        else if (portSide == SIDE.SIDE3 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.RedOutlet;
                        else if (portSide == SIDE.NONE && portFlow == PORTLET.NONE)
                            picFlowType.Image = Properties.Resources.Port;
                    }
                    break;
                default:
                    // Ports not switched: SIDE1 and SIDE3 are red and SIDE2 is blue, the opposite
                    // of the evaporator colours for SIDE1 and SIDE2.
                    if (dualType == StandardSizes.DualTypes.Single && !bPortSwitched)
                    {
                        if (portSide == SIDE.SIDE1 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.RedInlet;
                        else if (portSide == SIDE.SIDE1 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.RedOutlet;
                        else if (portSide == SIDE.SIDE2 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.BlueInlet;
                        else if (portSide == SIDE.SIDE2 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.BlueOutlet;
                        else if (portSide == SIDE.SIDE3 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.RedInlet;
                        else if (portSide == SIDE.SIDE3 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.RedOutlet;
                        else if (portSide == SIDE.NONE && portFlow == PORTLET.NONE)
                            picFlowType.Image = Properties.Resources.Port;
                    }
                    else if (dualType == StandardSizes.DualTypes.Single && bPortSwitched != false)
                    {
                        // IsCrossFlow is read only in this branch. With cross flow, each inlet
                        // shows an outlet picture and each outlet an inlet picture. For example,
                        // SIDE1 INLET shows RedOutlet, and SIDE3 turns blue.
                        if (IsCrossFlow)
                        {
                            if (portSide == SIDE.SIDE1 && portFlow == PORTLET.INLET)
                                picFlowType.Image = Properties.Resources.RedOutlet;
                            else if (portSide == SIDE.SIDE1 && portFlow == PORTLET.OUTLET)
                                picFlowType.Image = Properties.Resources.RedInlet;
                            else if (portSide == SIDE.SIDE2 && portFlow == PORTLET.INLET)
                                picFlowType.Image = Properties.Resources.BlueOutlet;
                            else if (portSide == SIDE.SIDE2 && portFlow == PORTLET.OUTLET)
                                picFlowType.Image = Properties.Resources.BlueInlet;
                            else if (portSide == SIDE.SIDE3 && portFlow == PORTLET.INLET)
                                picFlowType.Image = Properties.Resources.BlueOutlet;
                            else if (portSide == SIDE.SIDE3 && portFlow == PORTLET.OUTLET)
                                picFlowType.Image = Properties.Resources.BlueInlet;
                            else if (portSide == SIDE.NONE && portFlow == PORTLET.NONE)
                                picFlowType.Image = Properties.Resources.Port;
                        }
                        else
                        {
                            // Without cross flow, switching keeps inlet and outlet as they are but
                            // makes SIDE1 blue and SIDE2 red. SIDE3 stays red.
                            if (portSide == SIDE.SIDE1 && portFlow == PORTLET.INLET)
                                picFlowType.Image = Properties.Resources.BlueInlet;
                            else if (portSide == SIDE.SIDE1 && portFlow == PORTLET.OUTLET)
                                picFlowType.Image = Properties.Resources.BlueOutlet;
                            else if (portSide == SIDE.SIDE2 && portFlow == PORTLET.INLET)
                                picFlowType.Image = Properties.Resources.RedInlet;
                            else if (portSide == SIDE.SIDE2 && portFlow == PORTLET.OUTLET)
                                picFlowType.Image = Properties.Resources.RedOutlet;
                            else if (portSide == SIDE.SIDE3 && portFlow == PORTLET.INLET)
                                picFlowType.Image = Properties.Resources.RedInlet;
                            else if (portSide == SIDE.SIDE3 && portFlow == PORTLET.OUTLET)
                                picFlowType.Image = Properties.Resources.RedOutlet;
                            else if (portSide == SIDE.NONE && portFlow == PORTLET.NONE)
                                picFlowType.Image = Properties.Resources.Port;
                        }
                    }
                    else if (dualType == StandardSizes.DualTypes.Liquid || dualType == StandardSizes.DualTypes.Vapour)
                    {
                        // For Liquid and Vapour, SIDE1 and SIDE2 are red and SIDE3 is blue. This
                        // is the colour inverse of the evaporator case for the same dual types.
                        if (portSide == SIDE.SIDE1 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.RedInlet;
                        else if (portSide == SIDE.SIDE1 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.RedOutlet;
                        else if (portSide == SIDE.SIDE2 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.RedInlet;
                        else if (portSide == SIDE.SIDE2 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.RedOutlet;
                        else if (portSide == SIDE.SIDE3 && portFlow == PORTLET.INLET)
                            picFlowType.Image = Properties.Resources.BlueInlet;
                        else if (portSide == SIDE.SIDE3 && portFlow == PORTLET.OUTLET)
                            picFlowType.Image = Properties.Resources.BlueOutlet;
                        else if (portSide == SIDE.NONE && portFlow == PORTLET.NONE)
                            picFlowType.Image = Properties.Resources.Port;
                    }
                    break;
            }
        }

        /// <summary>
        /// Joins name and value with a colon only when the value has non-blank text. "A1" with "25"
        /// gives "A1:25", "A1" with "  " gives "A1", and an empty name with "25" gives ":25".
        /// </summary>
        private string GetFormatterArtVal(string sPortName, string sPortValue)
        {
            string sResult = sPortName;

            if (sPortValue.Trim().Length > 0)
                sResult += ":" + sPortValue;

            return sResult;
        }

        /// <summary>
        /// Clears both labels, then clears the tooltip through the setter so every child loses its
        /// text, and restores the neutral picture. The layout, the anchors and the
        /// PortFlowDirectionImage field are left unchanged.
        /// </summary>
        public void ResetPortInfo()
        {
            lblArticleVal.Text = string.Empty;
            lblFluidInfo.Text = string.Empty;
            ToolTipText = string.Empty;
            picFlowType.Image = Properties.Resources.Port;
        }

        /// <summary>
        /// This will remove only the port values
        /// </summary>
        public void ResetOnlyPortValues()
        {
            // Split always returns at least one element, so element 0 always exists. "S1:Water"
            // becomes "S1", and text without a colon is only trimmed. The article label and the
            // tooltip are left unchanged.
            string[] splitPort = lblFluidInfo.Text.Split(':');
            lblFluidInfo.Text = splitPort.GetValue(0).ToString().Trim();
        }
        /// <summary>
        /// This will remove only the Port images
        /// </summary>
        public void ResetOnlyPortImages()
        {
            // Resets the picture only. The labels and the tooltip keep their text.
            picFlowType.Image = Properties.Resources.Port;
        }
        #region Private Methods
        /// <summary>
        /// Load the Fluid Side String Abbriviations
        /// </summary>
        private void LoadFluidSideStrings()
        {
            // The dictionary is static, so this fills it only on the first construction. Later
            // instances find it non-null and skip the adds, which would otherwise throw on the
            // duplicate keys.
            if (dicFluidSideStrings == null)
            {
                dicFluidSideStrings = new Dictionary<string, string>();

                dicFluidSideStrings.Add("S1", "Side1");
                dicFluidSideStrings.Add("S2", "Side2");
            }
        }

        /// <summary>
        /// Appends the text directly, with no separator. Each call adds another copy, and the
        /// setter pushes the result to every child.
        /// </summary>
        public void SetPortDenomination(string sDenomination)
        {
            this.ToolTipText += sDenomination;
        }
        #endregion

        #region Private Variables
        /// <summary>
        /// Position of fluid side text
        /// </summary>
        int m_PortSideLocation;

        /// <summary>
        /// Position of Article Number and value
        /// </summary>
        int m_ArticleValueLocation;

        /// <summary>
        /// Position of Port image
        /// </summary>
        int m_PortImageLocation;

        /// <summary>
        /// Port Display Style
        /// This will define the display style of the port information
        /// </summary>
        PortInfoStyle m_PortDisplayStyle;

        /// <summary>
        /// Port Image Anchor
        /// This will anchor the port image to specific location
        /// </summary>
        AnchorStyles m_PortImageAnchor;

        /// <summary>
        /// Port Value Anchor
        /// This will anchor the Port Value to specific location
        /// </summary>
        AnchorStyles m_PortValueAnchor;
        /// <summary>
        /// Fluid Info Anchor
        /// This will anchor the Fluid Info to specific location
        /// </summary>
        AnchorStyles m_FluidInfoAnchor;

        /// <summary>
        /// This is the tool tip text
        /// </summary>
        string m_sToolTipText;
        /// <summary>
        /// Shared by every instance. It holds only the keys "S1" and "S2", so side text that starts
        /// with any other code throws in RenderPortInformation.
        /// </summary>
        private static Dictionary<string, string> dicFluidSideStrings;
        #endregion
    }
}
