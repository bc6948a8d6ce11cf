/*
 * A WinForms input control for choosing a fluid for a FluidInput. The user can type a name and get
 * auto-complete suggestions, pick from a tree in a drop-down popup, or pick a recently used fluid
 * from a right-click menu. Typed names and tree picks are resolved in tbFluid_Leave. The chosen
 * fluid is applied by SetFluid, which asks for concentration, phase or pressure where the category
 * needs it, creates the fluid on the shared FluidInput, fills tbExtraInfo and raises
 * FluidSelected. UpdateFluid works the other way, loading the text boxes from the fluid already in
 * the FluidInput. The recently used list lives in the application settings and is saved after each
 * change; the control paints its own border and, in combo mode, its own drop-down button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using SELDALIX.SSP.FluidEditor;
using SELDALIX.SSP.Utilities;
using PopupControl;

namespace SELDALIX.SSP
{
    /// <summary>
    /// UserControl that owns a FluidInput and edits its Fluid. Almost every handler dereferences
    /// m_FluidInput without a null check, so it must hold a FluidInput for the control's whole
    /// life.
    /// </summary>
    internal class FluidTextBox : UserControl
    {
        /// <summary>
        /// Concentration type of the last CONC fluid handled by SetFluid; tbExtraInfo_Click passes
        /// it back to SetConcentration. It stays empty until SetFluid has handled such a fluid, so
        /// a fluid loaded only through UpdateFluid reopens the dialog with an empty type.
        /// </summary>
        string m_ConcentrationType = string.Empty;

        /// <summary>
        /// Backing field for ExtraInfo. The property setter also reruns UpdateLayout, so the code
        /// below assigns the property rather than this field to show or hide tbExtraInfo.
        /// </summary>
        private bool m_ExtraInfo = false;
        /// <summary>
        /// Backing field for IsComboBox. When true, OnPaint draws the drop-down button and
        /// UpdateLayout reserves room for it at the right edge.
        /// </summary>
        private bool m_IsComboBox = false;
        /// <summary>
        /// Set when tbFluid gains focus and cleared by the next mouse move or mouse up. Only a
        /// click that enters the box without dragging therefore selects all its text.
        /// </summary>
        private bool m_Entering = false;
        /// <summary>
        /// True while the tree popup opened by btnFluidTexBox_Click counts as open, so the next
        /// button click closes it instead of opening another. The popup's Closed handler does not
        /// clear it; FluidTextBox_Leave, a click in tbFluid and the toggle itself do.
        /// </summary>
        private bool m_bPopupOpen = false;
        /// <summary>
        /// Whether the last Vista paint drew the button hot or pressed. FluidTextBox_MouseMove
        /// repaints only when the cursor being over the button area disagrees with this value.
        /// </summary>
        private bool m_Hover = false;
        /// <summary>
        /// Set while the popup is open so that OnPaint draws the button pressed; m_popUp_Closed
        /// clears it and repaints.
        /// </summary>
        private bool m_Pressed = false;

        /// <summary>
        /// Tree of fluids and fluid groups that feeds the auto-complete list. It must be non-null
        /// before UpdateAvailableFluids runs, because the walk reads its Count directly.
        /// </summary>
        private ComboFluidCollection m_AvailableFluids = null;
        /// <summary>
        /// Shared input whose Fluid is read by UpdateFluid and replaced through CreateFluid in
        /// SetFluid.
        /// </summary>
        private FluidInput m_FluidInput = null;

        /// <summary>
        /// Popup host for the fluid tree; a new one is built on every open.
        /// </summary>
        private Popup m_popUp;
        /// <summary>
        /// Content of the current popup; its child control named treeView holds the fluid nodes.
        /// </summary>
        private PopupTreeView m_popUpTreeView;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ImageList ilFluidIcons;
        private System.Windows.Forms.TextBox tbExtraInfo;
        private System.Windows.Forms.Button btnFluidTexBox;
        private System.Windows.Forms.ToolTip ttInfo;
        private System.Windows.Forms.ContextMenuStrip contextEmpty;
        /// <summary>
        /// Text box with its own suggestion list. Its IsKeyPressed flag marks text that
        /// tbFluid_Leave still has to resolve to a fluid.
        /// </summary>
        private AutoCompleteTextbox tbFluid;

        #region Constructor and destructor

        /// <summary>
        /// Sets up owner-drawn, double-buffered painting, builds the child controls, wires the
        /// handlers and then shows the fluid already in fluidInput. fluidInput must not be null,
        /// because UpdateFluid reads its Fluid at once. UpdateFluid and UpdateLayout run after
        /// InitializeComponent because they write to tbFluid, tbExtraInfo and btnFluidTexBox.
        /// </summary>
        public FluidTextBox(FluidInput fluidInput)
        {
            this.DoubleBuffered = true;
            // UserPaint together with AllPaintingInWmPaint lets OnPaintBackground and OnPaint draw
            // the whole surface. ResizeRedraw repaints on every resize so the border and button
            // follow the new size.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.UpdateStyles();

            // Set the current fluiddatabase language.
            Fluids.ActiveLanguage = Properties.Settings.Default.WorkingLanguage;

            m_FluidInput = fluidInput;
            InitializeComponent();

            //Hooking up events.
            this.tbFluid.Leave += new EventHandler(tbFluid_Leave);
            this.tbFluid.Enter += new EventHandler(tbFluid_Enter);
            this.tbFluid.MouseMove += new MouseEventHandler(tbFluid_MouseMove);
            this.tbFluid.MouseUp += new MouseEventHandler(tbFluid_MouseUp);
            this.tbFluid.Click += new EventHandler(tbFluid_Click);
            // The static Fluids.FluidsUpdated event refreshes the suggestion list when the fluid
            // database changes.
            Fluids.FluidsUpdated += new Fluids.FluidEventHandler(Fluids_FluidsUpdated);
            this.Leave += new EventHandler(FluidTextBox_Leave);
            FluidEditorCtrl.OnFluidSave += new FluidEditorCtrl.OnFluidSaveHandler(FluidEditorCtrl_OnFluidSave);
            // Utils.CloseFluidAutoIfOpened closes the open suggestion list of every fluid box.
            Utils_OnFluidAutoClose = new Utils.FluidAutoCloseHandler(Utils_FluidAutoClose);
            // Subscribing the delegate stored in the property lets Dispose remove exactly this
            // instance.
            Utils.OnFluidAutoClose += Utils_OnFluidAutoClose;

            UpdateFluid();
            UpdateLayout();
        }

        /// <summary>
        /// When focus leaves the whole control, an open tree popup is closed and marked closed so
        /// it does not stay up over another field.
        /// </summary>
        private void FluidTextBox_Leave(object sender, EventArgs e)
        {
            if (m_bPopupOpen)
            {
                m_popUp.Close();
                m_bPopupOpen = false;
            }
        }

        /// <summary>
        /// Detaches from the static Fluids.FluidsUpdated and Utils.OnFluidAutoClose events before
        /// disposing the components, so those events stop calling into a disposed control. Removing
        /// FluidsUpdated through a new delegate still works, because delegate removal matches on
        /// target and method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Fluids.FluidsUpdated -= new Fluids.FluidEventHandler(Fluids_FluidsUpdated);
            Utils.OnFluidAutoClose -= Utils_OnFluidAutoClose;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Constructor and destructor

        #region Properties

        public Font FluidTextBoxFont
        {
            get { return this.tbFluid.Font; }
            set { this.tbFluid.Font = value; }
        }

        public Font FluidExtraInfoTextBoxFont
        {
            get { return this.tbExtraInfo.Font; }
            set { this.tbExtraInfo.Font = value; }
        }

        /// <summary>
        /// Shows or hides tbExtraInfo; every set relayouts the control at once.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool ExtraInfo
        {
            get { return m_ExtraInfo; }
            set { m_ExtraInfo = value; UpdateLayout(); }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool IsComboBox
        {
            get { return m_IsComboBox; }
            set { m_IsComboBox = value; UpdateLayout(); }
        }

        /// <summary>
        /// Replacing the collection rebuilds tbFluid's suggestion list immediately, filtered by the
        /// current FluidInput's InputType.
        /// </summary>
        public ComboFluidCollection AvailableFluids
        {
            get { return m_AvailableFluids; }
            set { m_AvailableFluids = value; UpdateAvailableFluids(); }
        }

        /// <summary>
        /// Assigning a new input reloads the text boxes from its fluid and relayouts. The new value
        /// must not be null.
        /// </summary>
        internal FluidInput FluidInput
        {
            get { return m_FluidInput; }
            set { m_FluidInput = value; UpdateFluid(); UpdateLayout(); }
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// Raised after a fluid, or its concentration, phase or pressure, is set. The last
        /// FluidSelectedEventArgs argument is true from SetFluid when the ID differs from the
        /// previous fluid, and always false for edits made in tbExtraInfo_Click.
        /// </summary>
        public event FluidSelectedDelegate FluidSelected;

        #endregion Events

        #region Event handlers

        /// <summary>
        /// Runs when the fluid database changes and takes the full AllComboFluids tree as the new
        /// source. The AvailableFluids setter rebuilds the suggestion list from it.
        /// </summary>
        private void Fluids_FluidsUpdated()
        {
            AvailableFluids = Fluids.AllComboFluids;
            UpdateAvailableFluids();
        }

        #region keys

        /// <summary>
        /// Any key press clears the red invalid state and the error tooltip left by tbFluid_Leave,
        /// so the user sees normal colors while correcting the name.
        /// </summary>
        private void tbFluid_KeyDown(object sender, KeyEventArgs e)
        {
            //Reset field color if field was previously invalid.
            this.BackColor = SystemColors.Window;
            tbFluid.BackColor = SystemColors.Window;
            tbExtraInfo.BackColor = SystemColors.Window;

            ttInfo.SetToolTip(tbFluid, string.Empty);
        }

        #endregion keys

        #region focus

        /// <summary>
        /// Resolves the typed name into a fluid when focus leaves tbFluid. Colors are reset first
        /// so that only a fresh failure leaves the field red. Nothing else happens unless
        /// IsKeyPressed is set; SelectFluid also sets it before calling this method directly.
        /// </summary>
        private void tbFluid_Leave(object sender, EventArgs e)
        {
            //Reset field color if field was previously invalid.
            this.BackColor = SystemColors.Window;
            tbFluid.BackColor = SystemColors.Window;
            tbExtraInfo.BackColor = SystemColors.Window;

            ttInfo.SetToolTip(tbFluid, string.Empty);

            // IsKeyPressed is cleared at the end of this block, so each edit is resolved only
            // once.
            if (tbFluid.IsKeyPressed)
            {
                tbFluid.HideSuggestionListBox();
                if (((TextBox)sender).Text != "")
                {
                    // The lookup is by displayed name; a null result means no entry in
                    // AllComboFluids carries that name.
                    ComboFluid fluid = Fluids.AllComboFluids.FindFluid(((TextBox)sender).Text);

                    //Set fluid if new fluid, ignore re-entering the same fluid
                    if (fluid != null)
                    {
                        // Re-entering the name of the current fluid skips SetFluid, so no dialog
                        // reopens and FluidSelected is not raised. Example: Fluid.FluidID is 12
                        // and the found fluid's ID is 12, so nothing changes; found ID 15 would
                        // call SetFluid.
                        if (m_FluidInput.Fluid == null || (fluid.ID != m_FluidInput.Fluid.FluidID))
                        {
                            SetFluid(fluid);
                        }
                    }
                    else
                    {
                        // An unknown name clears the FluidInput's fluid, hides tbExtraInfo, paints
                        // all three surfaces LightCoral and puts a translated message in the
                        // tooltip. FluidSelected is not raised.
                        m_FluidInput.Fluid = null;

                        //Make field red to indicate invalid input.
                        this.BackColor = System.Drawing.Color.LightCoral;
                        tbFluid.BackColor = System.Drawing.Color.LightCoral;
                        tbExtraInfo.BackColor = System.Drawing.Color.LightCoral;
                        ExtraInfo = false;
                        ttInfo.SetToolTip(tbFluid, FormTranslator.Translate("SELDALIX.SSP.Message.FluidNotFoundNoFluidIsSet", Properties.Settings.Default.WorkingLanguage, "Fluid not found. No fluid is set."));
                    }
                }
                else
                {
                    // Clearing the text removes the fluid without marking the field invalid.
                    m_FluidInput.Fluid = null;
                    ExtraInfo = false;
                }
                tbFluid.IsKeyPressed = false;
            }
        }
        #endregion focus

        #region mouse

        /// <summary>
        /// A click in the text resets the popup flag, so the next button click opens a new popup
        /// rather than closing one.
        /// </summary>
        private void tbFluid_Click(object sender, EventArgs e)
        {
            if (m_bPopupOpen)
            {
                m_bPopupOpen = false;
            }
        }

        /// <summary>
        /// Clicking the extra-info box reopens the dialog that fits the current fluid's category
        /// and writes the result into the existing fluid instead of creating a new one. Each branch
        /// updates tbExtraInfo and raises FluidSelected with false as the changed flag. Nothing
        /// happens when no fluid is set or when the category is Water, Glycol or any other unlisted
        /// one.
        /// </summary>
        private void tbExtraInfo_Click(object sender, EventArgs e)
        {
            if (m_FluidInput.Fluid != null)
            {
                switch (m_FluidInput.Fluid.Category)
                {
                    case global::SSP.Fluids.FluidCategory.Power: //power
                        {
                            SetConcentration fluidDetails = new SetConcentration(m_FluidInput.Fluid.HelpName, m_ConcentrationType, m_FluidInput.Fluid.Xmin, m_FluidInput.Fluid.Xmax, m_FluidInput.Fluid.Concentration)
;
                            // The dialog is modal with this control as owner, so the value is read
                            // only after it closes.
                            fluidDetails.ShowDialog(this);
                            // A null Value leaves the concentration, the text and the event
                            // untouched.
                            if (fluidDetails.Value != null)
                            {
                                m_FluidInput.Fluid.Concentration = (double)fluidDetails.Value;
                                // Formatted with the Percentage unit group's offset and
                                // significant digits, followed by a percent sign.
                                tbExtraInfo.Text = string.Format(new SSPValueFormatProvider(Units.AllUnitGroups["Percentage"].Offset, Units.AllUnitGroups["Percentage"].SignDigits), "{0}%", fluidDetails.Value);
                                if (FluidSelected != null)
                                {
                                    FluidSelected(this, new FluidSelectedEventArgs(m_FluidInput.Fluid.FluidID, m_FluidInput.Fluid.Concentration, false));
                                }
                            }
                            break;
                        }
                    case global::SSP.Fluids.FluidCategory.Liquid: //liquid
                        {
                            // The pressure limits come from the catalogue entry looked up by the
                            // fluid's ID.
                            ComboFluid fluid = Fluids.AllComboFluids.FindFluid(m_FluidInput.Fluid.FluidID);
                            // Iw inputs choose gas or liquid as well as a pressure; every other
                            // input type gets only a pressure.
                            if (m_FluidInput.InputType == FluidInputTypes.Iw)
                            {
                                SetPhase fluidDetails = new SetPhase(m_FluidInput.Fluid.HelpName, m_FluidInput.Fluid.IsGAS, fluid.PressureMin, fluid.PressureMax, m_FluidInput.Fluid.Pressure);
                                fluidDetails.ShowDialog(this);
                                // Both the phase and the pressure are taken from the dialog as
                                // returned.
                                m_FluidInput.Fluid.IsGAS = fluidDetails.Gas;
                                m_FluidInput.Fluid.Pressure = fluidDetails.Value;
                            }
                            else
                            {
                                SetPressure fluidDetails = new SetPressure(m_FluidInput.Fluid.HelpName, fluid.PressureMin, fluid.PressureMax, m_FluidInput.Fluid.Pressure);
                                fluidDetails.ShowDialog(this);
                                m_FluidInput.Fluid.Pressure = fluidDetails.Value;
                            }

                            // The pressure is divided by 100000 for the bar text, so 250000 is
                            // formatted from 2.5. A liquid shows the word Liquid instead.
                            if (m_FluidInput.Fluid.IsGAS)
                            {
                                tbExtraInfo.Text = string.Format(new SSPValueFormatProvider(Units.AllUnitGroups["Pressure"].Offset, Units.AllUnitGroups["Pressure"].SignDigits), "{0} bar", m_FluidInput.Fluid.Pressure / 100000);
                            }
                            else
                            {
                                tbExtraInfo.Text = "Liquid";
                            }
                            if (FluidSelected != null)
                            {
                                FluidSelected(this, new FluidSelectedEventArgs(m_FluidInput.Fluid.FluidID, m_FluidInput.Fluid.IsGAS, m_FluidInput.Fluid.Pressure, false));
                            }
                            break;
                        }
                    case global::SSP.Fluids.FluidCategory.Steam: //steam
                        {
                            ComboFluid fluid = Fluids.AllComboFluids.FindFluid(m_FluidInput.Fluid.FluidID);
                            if (m_FluidInput.InputType == FluidInputTypes.Iw || m_FluidInput.InputType == FluidInputTypes.Lw)
                            {
                                SetPressure fluidDetails = new SetPressure(m_FluidInput.Fluid.HelpName, fluid.PressureMin, fluid.PressureMax, m_FluidInput.Fluid.Pressure);
                                fluidDetails.ShowDialog(this);
                                m_FluidInput.Fluid.Pressure = fluidDetails.Value;
                            }
                            else
                            {
                                SetPressure fluidDetails = new SetPressure(m_FluidInput.Fluid.HelpName, fluid.PressureMin, fluid.PressureMax, m_FluidInput.Fluid.Pressure);
                                fluidDetails.ShowDialog(this);
                                m_FluidInput.Fluid.Pressure = fluidDetails.Value;
                            }
                            // Steam always shows a pressure, and the event is raised with its gas
                            // flag fixed to true.
                            tbExtraInfo.Text = string.Format(new SSPValueFormatProvider(Units.AllUnitGroups["Pressure"].Offset, Units.AllUnitGroups["Pressure"].SignDigits), "{0} bar", m_FluidInput.Fluid.Pressure / 100000);
                            if (FluidSelected != null)
                            {
                                FluidSelected(this, new FluidSelectedEventArgs(m_FluidInput.Fluid.FluidID, true, m_FluidInput.Fluid.Pressure, false));
                            }
                            break;
                        }
                }
            }
        }
        #endregion mouse
        #endregion Event handlers

        /// <summary>
        /// Rebuilds tbFluid's suggestion list. AddFluidsToAutoCompleteSource flattens the tree into
        /// the names allowed for the current input type; they are then copied into an array and
        /// swapped in for the old list with one Clear and one AddRange.
        /// </summary>
        private void UpdateAvailableFluids()
        {
            StringCollection sc = new StringCollection();

            AddFluidsToAutoCompleteSource(sc, m_AvailableFluids, m_FluidInput.InputType);

            string[] values = new string[sc.Count];
            sc.CopyTo(values, 0);
            this.tbFluid.AutoCompleteList.Clear();
            this.tbFluid.AutoCompleteList.AddRange(values);
        }

        /// <summary>
        /// Public way to reload both the text and the layout after the FluidInput's fluid has been
        /// changed outside this control.
        /// </summary>
        public void UpdateFluidTextBox()
        {
            UpdateFluid();
            UpdateLayout();
        }

        //This method updates the layout of the control. Depending on the type of control, ComboBox or not
        //and if we have a fluid and therefor have to display extra information for the user.
        private void UpdateLayout()
        {
            // Layout runs from right to left: first the button edge, then tbExtraInfo 3 px left of
            // it, then tbFluid ending 5 px before tbExtraInfo. Example: Width 184 in combo mode
            // with a 17-wide button puts the button at 167; a 41-wide tbExtraInfo then sits at 123
            // and tbFluid gets width 118. Without combo mode the button is placed at 185, past the
            // right edge, so no room is kept for it.
            if (IsComboBox)
            {
                btnFluidTexBox.Left = this.Width - btnFluidTexBox.Width;
            }
            else
            {
                btnFluidTexBox.Left = this.Width + 1;
            }

            if (ExtraInfo)
            {
                tbExtraInfo.Visible = true;
                tbExtraInfo.Left = btnFluidTexBox.Left - tbExtraInfo.Width - 3;
            }
            else
            {
                // When hidden, tbExtraInfo is moved onto the button's left edge so that tbFluid
                // takes over its space.
                tbExtraInfo.Visible = false;
                tbExtraInfo.Left = btnFluidTexBox.Left;
            }
            tbFluid.Width = tbExtraInfo.Left - 5;
        }

        //This method takes the fluid in the input (m_FluidInput), gets the neccessary information
        //from the database and updates our created control with the correct information.
        private void UpdateFluid()
        {
            // Runs only when a fluid is set; with none, the text boxes keep whatever they show.
            // The name comes from the row for this FluidId in the database's Language table, read
            // from the column mapped to the working language, with HelpName as the fallback when
            // no row exists. If the working language has no column mapping, the text is not
            // touched.
            if (m_FluidInput.Fluid != null)
            {
                // The fluid in FluidInput is translated back to working language. If the working language
                // don't have a translation the only solution is to use the foreign language.		
                if (Database.GetDatabase().PrintoutFluidLanguages.ContainsKey(Properties.Settings.Default.WorkingLanguage))
                {
                    DataView fluidView = new DataView(Database.GetDatabase().FluidDataBase.
                                                            FluidDataSet.Tables["Language"],
                                                            string.Format("FluidId = {0}", m_FluidInput.Fluid.FluidID),
                                                            "FluidId ASC", DataViewRowState.CurrentRows);
                    if (fluidView.Count > 0)
                    {
                        this.tbFluid.Text = (string)fluidView[0][Database.GetDatabase().PrintoutFluidLanguages[Properties.Settings.Default.WorkingLanguage]];
                    }
                    else
                    {
                        this.tbFluid.Text = m_FluidInput.Fluid.HelpName;
                    }
                }

                // Decides from category and input type whether tbExtraInfo shows anything and
                // what: concentration for Power, phase or pressure for Liquid on Iw, pressure for
                // Liquid on Ow and for Steam on Iw, nothing otherwise. Each ExtraInfo assignment
                // relayouts.
                switch (m_FluidInput.Fluid.Category)
                {
                    case global::SSP.Fluids.FluidCategory.Power: //power
                        {
                            ExtraInfo = true;
                            this.tbExtraInfo.Text = string.Format(new SSPValueFormatProvider(Units.AllUnitGroups["Percentage"].Offset, Units.AllUnitGroups["Percentage"].SignDigits), "{0}%", m_FluidInput.Fluid.Concentration);
                            break;
                        }
                    case global::SSP.Fluids.FluidCategory.Water:
                    case global::SSP.Fluids.FluidCategory.Glycol:
                        {
                            ExtraInfo = false;
                            break;
                        }
                    case global::SSP.Fluids.FluidCategory.Liquid: //liquid
                        {
                            //Inwater assume pressurized water
                            if (m_FluidInput.InputType == FluidInputTypes.Iw)
                            {
                                ExtraInfo = true;
                                if (m_FluidInput.Fluid.IsGAS)
                                {
                                    tbExtraInfo.Text = string.Format(new SSPValueFormatProvider(Units.AllUnitGroups["Pressure"].Offset, Units.AllUnitGroups["Pressure"].SignDigits), "{0} bar", m_FluidInput.Fluid.Pressure / 100000);
                                }
                                else
                                {
                                    tbExtraInfo.Text = "Liquid";
                                }
                            }
                            else if (m_FluidInput.InputType == FluidInputTypes.Ow)
                            {
                                ExtraInfo = true;
                                tbExtraInfo.Text = string.Format(new SSPValueFormatProvider(Units.AllUnitGroups["Pressure"].Offset, Units.AllUnitGroups["Pressure"].SignDigits), "{0} bar", m_FluidInput.Fluid.Pressure / 100000);
                            }
                            else
                            {
                                ExtraInfo = false;
                            }
                            break;
                        }
                    case global::SSP.Fluids.FluidCategory.Steam: //steam
                        {
                            if (m_FluidInput.InputType == FluidInputTypes.Iw)
                            {
                                ExtraInfo = true;
                                tbExtraInfo.Text = string.Format(new SSPValueFormatProvider(Units.AllUnitGroups["Pressure"].Offset, Units.AllUnitGroups["Pressure"].SignDigits), "{0} bar", m_FluidInput.Fluid.Pressure / 100000);
                            }
                            else
                            {
                                ExtraInfo = false;
                            }
                            break;
                        } 

                }
                //Add the fluid to the recently used fluids.
                try
                {
                    // Adds the fluid to the recently used queue in the settings and saves them.
                    // Any exception, for example when FindFluid returns null for the ID, is
                    // swallowed, and the suggestion list is then left as it was.
                    LimitedDistinctQueue<RecentlyUsedFluid> recentlyUsedFluids = (LimitedDistinctQueue<RecentlyUsedFluid>)Properties.Settings.Default.RecentlyUsedFluids;
                    recentlyUsedFluids.Enqueue(new RecentlyUsedFluid(string.Empty, m_FluidInput.Fluid.FluidID, Fluids.AllComboFluidsForced.FindFluid(m_FluidInput.Fluid.FluidID).Name));
                    Properties.Settings.Default.RecentlyUsedFluids = (MyLimitedDistinctQueueOfRecentlyUsedFluid)recentlyUsedFluids;
                    Properties.Settings.Default.Save();

                    tbFluid.HideSuggestionListBox();
                }
                catch (Exception) { }
            }
        }


        //This is a recursive function which adds the fluids to our auto-complete source.
        private void AddFluidsToAutoCompleteSource(StringCollection sc, ComboFluidCollection fluids, FluidInputTypes inputType)
        {
            // Walks the tree depth first: plain fluids are added by name when the input type
            // allows them, and groups are descended into. Grid inputs accept only fluids with
            // IsGrid, Lw inputs only LIQVAP and VAP fluids, and every other type accepts all.
            // Names go in tree order, and a name met twice is added twice.
            for (int i = 0; i < fluids.Count; i++)
            {
                if (fluids[i] is ComboFluid)
                {
                    ComboFluid fluid = (ComboFluid)fluids[i];
                    switch (inputType)
                    {
                        case FluidInputTypes.Grid: //grid
                            {
                                if (fluid.IsGrid)
                                {
                                    sc.Add(((ComboFluid)fluids[i]).Name);
                                }
                                break;
                            }
                        case FluidInputTypes.Lw: //Lw
                            {
                                if (fluid.Category == "LIQVAP" || fluid.Category == "VAP")
                                {
                                    sc.Add(((ComboFluid)fluids[i]).Name);
                                }
                                break;
                            }
                        default:
                            {
                                sc.Add(((ComboFluid)fluids[i]).Name);
                                break;
                            }
                    }
                }
                if (fluids[i] is ComboFluidGroup)
                {
                    if (((ComboFluidGroup)fluids[i]).ID != 4)//Don't add brazed fluids. These are handled in the new tree view.
                    {
                        AddFluidsToAutoCompleteSource(sc, ((ComboFluidGroup)fluids[i]).Fluids, inputType);
                    }
                }
            }
        }

        /// <summary>
        /// Applies a catalogue fluid to the FluidInput. The text is set and fluidChanged is
        /// computed before CreateFluid replaces the old fluid, because the comparison needs the
        /// previous ID. The string category picks the dialog and the CreateFluid arguments, and
        /// ComboUserFluid entries also pass their Data. Categories not listed create nothing and
        /// raise nothing.
        /// </summary>
        private void SetFluid(ComboFluid fluid)
        {
            this.tbFluid.Text = fluid.Name;

            // Example: old FluidID 7 and new ID 7 gives false; an old fluid of null or with ID 3
            // gives true.
            bool fluidChanged = !(m_FluidInput.Fluid != null && m_FluidInput.Fluid.FluidID == fluid.ID);
            
            tbFluid.HideSuggestionListBox();
            
            switch (fluid.Category)
            {
                case "CONC":
                    {
                        #region Power
                        m_ConcentrationType = fluid.ConcentrationType;
                        // The dialog offers the fluid's concentration range. ExtraInfo and the
                        // percent text are set whether or not a value came back.
                        SetConcentration frmTemp = new SetConcentration(fluid.Name, fluid.ConcentrationType, fluid.ConcentrationMin, fluid.ConcentrationMax);
                        frmTemp.ShowDialog(this);
                        ExtraInfo = true;

                        tbExtraInfo.Text = string.Format(new SSPValueFormatProvider(Units.AllUnitGroups["Percentage"].Offset, Units.AllUnitGroups["Percentage"].SignDigits), "{0}%", frmTemp.Value);

                        // Only a returned value creates the fluid, with no gas flag and zero
                        // pressure. Without one, the previous fluid stays in the FluidInput.
                        if (frmTemp.Value != null)
                        {
                            if (fluid is ComboUserFluid) //hack -  watch in case of a update of UserFluid class
                            {
                                m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, ((ComboUserFluid)fluid).Data,false, 0, (double)frmTemp.Value);
                            }
                            else
                            {
                                m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, false, 0, (double)frmTemp.Value);
                            }

                            if (FluidSelected != null)
                            {
                                FluidSelected(this, new FluidSelectedEventArgs(((ComboFluid)fluid).ID, (double)frmTemp.Value, fluidChanged));
                            }
                        }
                        #endregion
                        break;
                    }
                case "LIQ":
                case "LIQ2":
                    {
                        #region Liquid
                        // Plain liquids need no dialog: the fluid is created as liquid with zero
                        // pressure and zero concentration.
                        ExtraInfo = false;
                        if (fluid is ComboUserFluid) //hack -  watch in case of a update of UserFluid class
                        {
                            m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, ((ComboUserFluid)fluid).Data, false, 0, 0);
                        }
                        else
                        {
                            m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, false, 0, 0);
                        }
                        if (FluidSelected != null)
                        {
                            FluidSelected(this, new FluidSelectedEventArgs(((ComboFluid)fluid).ID, fluidChanged));
                        }
                        #endregion
                        break;
                    }
                case "LIQVAP":
                    {
                        #region Steam
                        // For LIQVAP the input type decides. Iw asks for phase and pressure, Ow
                        // asks only for a pressure and creates the fluid as gas, and any other
                        // type creates a liquid with no dialog.
                        if (m_FluidInput.InputType == FluidInputTypes.Iw)
                        {
                            SetPhase frmTemp = new SetPhase(fluid.Name, true, fluid.PressureMin, fluid.PressureMax);
                            frmTemp.ShowDialog(this);

                            ExtraInfo = true;
                            if (frmTemp.Gas)
                            {
                                tbExtraInfo.Text = string.Format(new SSPValueFormatProvider(Units.AllUnitGroups["Pressure"].Offset, Units.AllUnitGroups["Pressure"].SignDigits), "{0} bar", frmTemp.Value / 100000);
                                if (fluid is ComboUserFluid) //hack -  watch in case of a update of UserFluid class
                                {
                                    m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, ((ComboUserFluid)fluid).Data, true, frmTemp.Value, 0);
                                }
                                else
                                {
                                    m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, true, frmTemp.Value, 0);
                                }
                                if (FluidSelected != null)
                                {
                                    FluidSelected(this, new FluidSelectedEventArgs(((ComboFluid)fluid).ID, true, frmTemp.Value, fluidChanged));
                                }
                            }
                            else
                            {
                                tbExtraInfo.Text = "Liquid";
                                if (fluid is ComboUserFluid) //hack -  watch in case of a update of UserFluid class
                                {
                                    m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, ((ComboUserFluid)fluid).Data, false, 0, 0);
                                }
                                else
                                {
                                    m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, false, 0, 0);
                                }
                                if (FluidSelected != null)
                                {
                                    FluidSelected(this, new FluidSelectedEventArgs(((ComboFluid)fluid).ID, fluidChanged));
                                }
                            }
                        }
                        else if (m_FluidInput.InputType == FluidInputTypes.Ow)
                        {
                            SetPressure frmTemp = new SetPressure(fluid.Name, fluid.PressureMin, fluid.PressureMax);
                            frmTemp.ShowDialog(this);

                            ExtraInfo = true;
                            // Example: a dialog value of 350000 is passed as 3.5 to the bar
                            // format.
                            tbExtraInfo.Text = string.Format(new SSPValueFormatProvider(Units.AllUnitGroups["Pressure"].Offset, Units.AllUnitGroups["Pressure"].SignDigits), "{0} bar", frmTemp.Value / 100000);
                            if (fluid is ComboUserFluid) //hack -  watch in case of a update of UserFluid class
                            {
                                m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, ((ComboUserFluid)fluid).Data, true, frmTemp.Value, 0);
                            }
                            else
                            {
                                m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, true, frmTemp.Value, 0);
                            }
                            if (FluidSelected != null)
                            {
                                FluidSelected(this, new FluidSelectedEventArgs(((ComboFluid)fluid).ID, true, frmTemp.Value, fluidChanged));
                            }
                        }
                        else
                        {
                            ExtraInfo = false;
                            if (fluid is ComboUserFluid) //hack -  watch in case of a update of UserFluid class
                            {
                                m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, ((ComboUserFluid)fluid).Data,false, 0, 0);
                            }
                            else
                            {
                                m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, false, 0, 0);
                            }
                            if (FluidSelected != null)
                            {
                                FluidSelected(this, new FluidSelectedEventArgs(((ComboFluid)fluid).ID, fluidChanged));
                            }
                        }
                        #endregion
                        break;
                    }
                case "VAP":
                    {
                        #region Vapour flow models Steam or glycol
                        // VAP fluids ask for a pressure and are created as gas on Iw and Ow
                        // inputs. Every other type creates them as liquid with zero pressure.
                        if (m_FluidInput.InputType == FluidInputTypes.Iw || m_FluidInput.InputType == FluidInputTypes.Ow)
                        {
                            SetPressure frmTemp = new SetPressure(fluid.Name, fluid.PressureMin, fluid.PressureMax);
                            frmTemp.ShowDialog(this);
                            ExtraInfo = true;
                            tbExtraInfo.Text = string.Format(new SSPValueFormatProvider(Units.AllUnitGroups["Pressure"].Offset, Units.AllUnitGroups["Pressure"].SignDigits), "{0} bar", frmTemp.Value / 100000);
                            if (fluid is ComboUserFluid) //hack -  watch in case of a update of UserFluid class
                            {
                                m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, ((ComboUserFluid)fluid).Data, true, frmTemp.Value, 0);
                            }
                            else
                            {
                                m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, true, frmTemp.Value, 0);
                            }
                            if (FluidSelected != null)
                            {
                                FluidSelected(this, new FluidSelectedEventArgs(((ComboFluid)fluid).ID, true, frmTemp.Value, fluidChanged));
                            }
                        }
                        else
                        {
                            ExtraInfo = false;
                            if (fluid is ComboUserFluid) //hack -  watch in case of a update of UserFluid class
                            {
                                m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, ((ComboUserFluid)fluid).Data,false, 0, 0);
                            }
                            else
                            {
                                m_FluidInput.CreateFluid(((ComboFluid)fluid).ID, false, 0, 0);
                            }
                            if (FluidSelected != null)
                            {
                                FluidSelected(this, new FluidSelectedEventArgs(((ComboFluid)fluid).ID, fluidChanged));
                            }
                        }
                        #endregion
                        break;
                    }
            }
            //Add the fluid to the recently used fluids.
            if (m_FluidInput.Fluid != null)
            {
                LimitedDistinctQueue<RecentlyUsedFluid> recentlyUsedFluids = (LimitedDistinctQueue<RecentlyUsedFluid>)Properties.Settings.Default.RecentlyUsedFluids;
                recentlyUsedFluids.Enqueue(new RecentlyUsedFluid(string.Empty, m_FluidInput.Fluid.FluidID, Fluids.AllComboFluids.FindFluid(m_FluidInput.Fluid.FluidID).Name));
                Properties.Settings.Default.RecentlyUsedFluids = (MyLimitedDistinctQueueOfRecentlyUsedFluid)recentlyUsedFluids;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Mirrors the fluid tree into TreeNodes, using the same input-type filter as the
        /// suggestion list. Fluid nodes carry their ID in Tag, which tv_NodeMouseDoubleClick uses
        /// to tell them from group nodes, whose Tag stays null. A group node is added only when its
        /// filtered subtree left at least one child, so empty families never appear.
        /// </summary>
        private void AddFluidsAndFamilies(TreeNodeCollection nodes, ComboFluidCollection fluids, FluidInputTypes inputType)
        {
            for (int i = 0; i < fluids.Count; i++)
            {
                TreeNode node = new TreeNode(fluids[i].Name);

                if (fluids[i] is ComboFluid)
                {
                    ComboFluid fluid = (ComboFluid)fluids[i];
                    switch (inputType)
                    {
                        case FluidInputTypes.Grid: //grid
                            {
                                if (fluid.IsGrid)
                                {
                                    node.Tag = fluid.ID;
                                    node.ImageIndex = ilFluidIcons.Images.IndexOfKey("Fluid");
                                    node.SelectedImageIndex = node.ImageIndex;
                                    node.ToolTipText = String.Format("ID = {0}", fluid.ID);
                                    nodes.Add(node);
                                }
                                break;
                            }
                        case FluidInputTypes.Lw: //Lw
                            {
                                if (fluid.Category == "LIQVAP" || fluid.Category == "VAP")
                                {
                                    node.Tag = fluid.ID;
                                    node.ImageIndex = ilFluidIcons.Images.IndexOfKey("Fluid");
                                    node.SelectedImageIndex = node.ImageIndex;
                                    node.ToolTipText = String.Format("ID = {0}", fluid.ID);
                                    nodes.Add(node);
                                }
                                break;
                            }
                        default:
                            {
                                node.Tag = fluid.ID;
                                node.ImageIndex = ilFluidIcons.Images.IndexOfKey("Fluid");
                                node.SelectedImageIndex = node.ImageIndex;
                                node.ToolTipText = String.Format("ID = {0}", fluid.ID);
                                nodes.Add(node);
                                break;
                            }
                    }
                }
                if (fluids[i] is ComboFluidGroup)
                {
                    if (((ComboFluidGroup)fluids[i]).ID != 4)//Don't add brazed fluids. These are handled in the new tree view.
                    {
                        node.ImageIndex = ilFluidIcons.Images.IndexOfKey("FluidFamily");
                        node.SelectedImageIndex = node.ImageIndex;
                        AddFluidsAndFamilies(node.Nodes, ((ComboFluidGroup)fluids[i]).Fluids, inputType);
                        if (node.Nodes.Count > 0)
                        {
                            nodes.Add(node);
                        }
                    }
                }
            }
        }

        #region All fluids related

        /// <summary>
        /// Builds the flat All fluids list. GetFluids gathers name to ID pairs into a
        /// SortedDictionary, so the nodes come out in alphabetical order by name, each tagged with
        /// its ID like the tree leaves.
        /// </summary>
        private void AddFluidsToAllFluids(TreeNodeCollection nodes, ComboFluidCollection fluids, FluidInputTypes inputType)
        {
            SortedDictionary<string, int> allFluids = new SortedDictionary<string, int>();
            GetFluids(fluids, inputType, allFluids);

            foreach (KeyValuePair<string, int> fluid in allFluids)
            {
                TreeNode node = new TreeNode(fluid.Key);
                node.Tag = fluid.Value;
                node.ImageIndex = ilFluidIcons.Images.IndexOfKey("Fluid");
                node.SelectedImageIndex = node.ImageIndex;
                node.ToolTipText = String.Format("ID = {0}", fluid.Value);
                nodes.Add(node);
            }
        }

        /// <summary>
        /// Uses the same filter and recursion as AddFluidsToAutoCompleteSource, but keyed by name.
        /// Dictionary Add throws on a name already present; the catch in the frame that hit it ends
        /// that frame's loop, so the remaining entries of that collection are skipped while the
        /// outer levels carry on. Example: if group B repeats a name from group A, the entries in B
        /// after the repeat are missing.
        /// </summary>
        private void GetFluids(ComboFluidCollection fluids, FluidInputTypes inputType, SortedDictionary<string, int> allFluids)
        {
            try
            {
                for (int i = 0; i < fluids.Count; i++)
                {
                    if (fluids[i] is ComboFluid)
                    {
                        ComboFluid fluid = (ComboFluid)fluids[i];
                        switch (inputType)
                        {
                            case FluidInputTypes.Grid: //grid
                                {
                                    if (fluid.IsGrid)
                                    {
                                        allFluids.Add(fluid.Name, fluid.ID);
                                    }
                                    break;
                                }
                            case FluidInputTypes.Lw: //Lw
                                {
                                    if (fluid.Category == "LIQVAP" || fluid.Category == "VAP")
                                    {
                                        allFluids.Add(fluid.Name, fluid.ID);
                                    }
                                    break;
                                }
                            default:
                                {
                                    allFluids.Add(fluid.Name, fluid.ID);
                                    break;
                                }
                        }
                    }
                    if (fluids[i] is ComboFluidGroup)
                    {
                        if (((ComboFluidGroup)fluids[i]).ID != 4)//Don't add brazed fluids. These are handled in the new tree view.
                        {
                            GetFluids(((ComboFluidGroup)fluids[i]).Fluids, inputType, allFluids);
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }
        #endregion All fluids related

        #region mouse and keyboard handlers

        /// <summary>
        /// Builds a fresh right-click menu each time. It lists the recently used fluids from the
        /// settings, deduplicated by name with the first one kept and sorted by name through the
        /// SortedList key. When a fluid is set, it adds a Properties item and a label with the
        /// fluid's ID. The separator appears only when both parts exist.
        /// </summary>
        private void ShowContextMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Width = this.Width;

            //Create list of recently used fluids.
            SortedList<string, RecentlyUsedFluid> recentlyUsedFluids = new SortedList<string, RecentlyUsedFluid>();
            foreach (RecentlyUsedFluid fluid in (LimitedDistinctQueue<RecentlyUsedFluid>)Properties.Settings.Default.RecentlyUsedFluids)
            {
                if (!recentlyUsedFluids.ContainsKey(fluid.FluidName))
                {
                    recentlyUsedFluids.Add(fluid.FluidName, fluid);
                }
            }

            // Add the recently used fluids to the context menu.
            foreach (RecentlyUsedFluid fluid in recentlyUsedFluids.Values)
            {
                ToolStripMenuItem tsItem = new ToolStripMenuItem(fluid.FluidName, null, ContextMenu_Fluid);
                // The item carries the whole entry in Tag, so ContextMenu_Fluid can read the
                // stored ID.
                tsItem.Tag = fluid;
                menu.Items.Add(tsItem);
            }

            if (m_FluidInput.Fluid != null)
            {
                if (recentlyUsedFluids.Count > 0)
                {
                    menu.Items.Add(new ToolStripSeparator());
                }
                menu.Items.Add("Properties", null, ContextMenu_Properties);                
                menu.Items.Add(new ToolStripLabel(string.Format("ID = {0}", m_FluidInput.Fluid.FluidID)));                
            }
            
            // Opens at the control's lower left corner, just under the text.
            menu.Show(this, new Point(0, this.Height));
        }

        /// <summary>
        /// When the editor saves a fluid under a name that is in the recently used list, every
        /// entry with that name is dropped and the settings are saved. A name not in the list
        /// returns early without saving. Names are compared with string Equals, which is ordinal,
        /// so case must match.
        /// </summary>
        private void FluidEditorCtrl_OnFluidSave(object sender, EventArgs e, string FluidName)
        {
            if (Properties.Settings.Default.RecentlyUsedFluids != null)
            {
                bool exsists = false;
                LimitedDistinctQueue<RecentlyUsedFluid> recentlyUsedFluids = (LimitedDistinctQueue<RecentlyUsedFluid>)Properties.Settings.Default.RecentlyUsedFluids;
                foreach (RecentlyUsedFluid ruf in recentlyUsedFluids)
                {
                    if (ruf.FluidName.Equals(FluidName))
                    {
                        exsists = true;
                    }
                }
                if (exsists == false)
                {
                    return;
                }
                // The entries that match the saved name are dropped; the rest go into a queue that
                // keeps as many fluids as the one read from the settings.
                LimitedDistinctQueue<RecentlyUsedFluid> recentlyUsedFluidsNEW = new LimitedDistinctQueue<RecentlyUsedFluid>(MyLimitedDistinctQueueOfRecentlyUsedFluidConverter.Capacity);

                foreach (RecentlyUsedFluid ruf in recentlyUsedFluids)
                {
                    if (ruf.FluidName.Equals(FluidName) == false)
                    {
                        recentlyUsedFluidsNEW.Enqueue(ruf);
                    }
                }
                
                Properties.Settings.Default.RecentlyUsedFluids = (MyLimitedDistinctQueueOfRecentlyUsedFluid)recentlyUsedFluidsNEW;
                Properties.Settings.Default.Save();
            }
        }


        
        private void tv_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        /// <summary>
        /// Double-clicking a node with a Tag, which only fluid nodes get, selects that fluid.
        /// Double-clicking a group only closes the popup.
        /// </summary>
        private void tv_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            tbFluid.HideSuggestionListBox();

            if (e.Node.Tag != null)
            {
                SelectFluid((TreeView)sender, e.Node);
            }
            if (m_popUp != null)
            {
                m_popUp.Close();
            }
        }

        /// <summary>
        /// Sends a tree pick down the typed-name path: IsKeyPressed is set and the node text is
        /// written into tbFluid, then tbFluid_Leave resolves the name. The fluid applied is
        /// whatever FindFluid returns for that name, not the ID in the node's Tag.
        /// </summary>
        private void SelectFluid(TreeView sender, TreeNode selectedNode)
        {
            tbFluid.IsKeyPressed = true;
            this.tbFluid.Text = selectedNode.Text;
            tbFluid_Leave(tbFluid, new EventArgs());
            tbFluid.HideSuggestionListBox();
        }

        /// <summary>
        /// Toggles the tree popup. Opening builds a new PopupTreeView, fills it from AllComboFluids
        /// with the current input type's filter, adds the alphabetical All fluids list and shows it
        /// below the control. m_Pressed and Invalidate make OnPaint draw the button pressed while
        /// the popup is open.
        /// </summary>
        private void btnFluidTexBox_Click(object sender, EventArgs e)
        {
            if (!m_bPopupOpen)
            {
                m_bPopupOpen = true;
                m_Pressed = true;
                this.Invalidate();

                m_popUpTreeView = new PopupTreeView();

                TreeView tv = (TreeView)m_popUpTreeView.Controls["treeView"];
                tv.Name = "tvFluid" + 2.ToString();
                // The shared image list lets the Fluid and FluidFamily keys used by the node
                // builders resolve to icons.
                tv.ImageList = ilFluidIcons;
                AddFluidsAndFamilies(tv.Nodes, Fluids.AllComboFluids, m_FluidInput.InputType);

                bool found = false;
                // If the catalogue already has a top-level group titled All fluids, the flat list
                // is added under it. Otherwise a new All fluids node is created and added only if
                // the filter left at least one fluid.
                for (int i = 0; i < tv.Nodes.Count; i++)
                {
                    if (tv.Nodes[i].Text == "All fluids")
                    {
                        AddFluidsToAllFluids(tv.Nodes[i].Nodes, Fluids.AllComboFluids, m_FluidInput.InputType);
                        found = true;
                    }
                }
                if (!found) //otherwise not found
                {
                    TreeNode node = new TreeNode("All fluids");
                    node.ImageIndex = ilFluidIcons.Images.IndexOfKey("FluidFamily");
                    node.SelectedImageIndex = node.ImageIndex;
                    AddFluidsToAllFluids(node.Nodes, Fluids.AllComboFluids, m_FluidInput.InputType);
                    if (node.Nodes.Count > 0)
                    {
                        tv.Nodes.Add(node);
                    }
                }
                m_popUp = new Popup(m_popUpTreeView);


                // The maximum popup size is the space from the control's top-left corner to the
                // bottom-right of the top-level form's client area, minus the control's height.
                // Example: a control at (100, 200) in an 800×600 client area and 21 high allows at
                // most 700 wide and 379 high. Minimum and starting size are 50 px wider than the
                // control and 300 high.
                Point point = this.TopLevelControl.PointToClient(this.PointToScreen(new Point(0, 0)));
                int nWidth = (this.TopLevelControl.ClientRectangle.Width - point.X);
                int nHeight = (this.TopLevelControl.ClientRectangle.Height - point.Y) - this.Height;

                m_popUp.MinimumSize = new Size(this.Size.Width + 50, 300);
                m_popUp.MaximumSize = new Size(nWidth, nHeight);
                m_popUp.Size = new Size(this.Size.Width + 50, 300);
                m_popUp.Resizable = true;
                m_popUp.Show(this);
                // The Closed handler is attached after Show and clears only m_Pressed.
                m_popUp.Closed += new ToolStripDropDownClosedEventHandler(m_popUp_Closed);
                tv.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(tv_NodeMouseDoubleClick);
                tv.KeyPress += new KeyPressEventHandler(tv_KeyPress);

            }
            else
            {
                m_popUp.Close();
                m_bPopupOpen = false;
            }
        }
        #endregion Mouse and keyboard handlers

        #region Hover related function

        /// <summary>
        /// Shared handler for Enter, Leave, MouseEnter and MouseLeave. It repaints so that the
        /// Vista border and button reflect the new focus or hover state.
        /// </summary>
        private void btnDetectHoverChange(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void m_popUp_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            m_Pressed = false;
            this.Invalidate();
        }

        #endregion Hover related functions

        #region mouse and keyboard handlers2

        /// <summary>
        /// The button area starts 17 px from the right edge, is 16 wide and spans the height minus
        /// one. A repaint happens only when the cursor being inside this area disagrees with
        /// m_Hover, so ordinary mouse moves do not repaint.
        /// </summary>
        private void FluidTextBox_MouseMove(object sender, MouseEventArgs e)
        {
            Rectangle rectComboboxButton = new Rectangle(this.ClientRectangle.Right - 17, this.ClientRectangle.Top, 16, this.ClientRectangle.Height - 1);
            if (rectComboboxButton.Contains(this.PointToClient(Cursor.Position)) != m_Hover)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// btnFluidTexBox is created invisible, so clicks on the painted arrow land on the control
        /// itself. A click inside the same area used by MouseMove opens or closes the popup.
        /// </summary>
        private void FluidTextBox_Click(object sender, EventArgs e)
        {
            //Close any open popup menu.
            tbFluid.HideSuggestionListBox();

            Rectangle rectComboboxButton = new Rectangle(this.ClientRectangle.Right - 17, this.ClientRectangle.Top, 16, this.ClientRectangle.Height - 1);
            if (rectComboboxButton.Contains(this.PointToClient(Cursor.Position)))
            {
                btnFluidTexBox_Click(this, new EventArgs());
            }
        }
        
        /// <summary>
        /// Also attached to both text boxes. A right button press shows the recently used menu, and
        /// any press hides the suggestion list.
        /// </summary>
        private void FluidTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            tbFluid.HideSuggestionListBox();
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ShowContextMenu();
            }
        }
        /// <summary>
        /// Opens the properties window for the current fluid, passing the FluidInput's own data set
        /// when it has one. It is reachable only through the menu item ShowContextMenu adds when a
        /// fluid is set.
        /// </summary>
        private void ContextMenu_Properties(object sender, EventArgs e)
        {
            tbFluid.HideSuggestionListBox();
            FluidProperties fluidProperties = new FluidProperties();
            fluidProperties.Show();
            DataSet fluidDataSet = this.m_FluidInput.FluidDataSet;
            //  fluid with custom properties
            if (fluidDataSet != null)
            {
                fluidProperties.LoadFluid(m_FluidInput.Fluid.FluidID, m_FluidInput.Fluid.Concentration, m_FluidInput.Fluid.Pressure, fluidDataSet);
            }
            //  none custom fluid
            else
            {
                fluidProperties.LoadFluid(m_FluidInput.Fluid.FluidID, m_FluidInput.Fluid.Concentration, m_FluidInput.Fluid.Pressure);
            }
        }

        /// <summary>
        /// Applies a recently used entry by its stored ID. If the catalogue no longer has that ID,
        /// a translated message is shown and the fluid stays unchanged.
        /// </summary>
        private void ContextMenu_Fluid(object sender, EventArgs e)
        {
            ToolStripMenuItem tsItem = sender as ToolStripMenuItem;
            if (tsItem != null)
            {
                ComboFluid fluid = Fluids.AllComboFluids.FindFluid(((RecentlyUsedFluid)tsItem.Tag).FluidId);
                if (fluid != null)
                {
                    SetFluid(fluid);
                    tbFluid.HideSuggestionListBox();
                }
                else
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.SelectedFluidFileDoesNotExist", Properties.Settings.Default.WorkingLanguage, "The selected fluid file does not exist"), "Fluid Properties", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void tbFluid_Enter(object sender, EventArgs e)
        {
            m_Entering = true;
        }
        /// <summary>
        /// Select-all happens only on the mouse up that ends the entering click. A move in between
        /// clears m_Entering, so dragging to select part of the text still works.
        /// </summary>
        private void tbFluid_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_Entering)
            {
                tbFluid.SelectAll();
            }
            m_Entering = false;
        }

        private void tbFluid_MouseMove(object sender, MouseEventArgs e)
        {
            m_Entering = false;
        }

        #endregion Mouse and keyboard handlers

        #region Painting

        /// <summary>
        /// Fills with BackColor first, which is how the LightCoral invalid state shows around the
        /// text boxes. With visual styles, XP gets a one-pixel blue frame. Vista gets a frame built
        /// from single pixels and lines whose colors switch to the bluer set while either text box
        /// has focus or the cursor is over the control. Without visual styles, four nested
        /// rectangles give a sunken 3D border.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(this.BackColor), this.ClientRectangle);

            if (Application.RenderWithVisualStyles)
            {
                //XP Style
                if (!IsVista())
                {
                    e.Graphics.DrawRectangle(new Pen(Color.FromArgb(123, 158, 189)), ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                }
                else //Vista
                {
                    // The hit test converts the cursor into Parent coordinates because Bounds is
                    // relative to the parent, so this path needs the control to have a parent.
                    Brush brushBorderTopLeftBlue = tbFluid.Focused || tbExtraInfo.Focused || this.Bounds.Contains(this.Parent.PointToClient(Cursor.Position)) ? new SolidBrush(Color.FromArgb(183, 206, 222)) : new SolidBrush(Color.FromArgb(214, 215, 217));
                    Brush brushSquareBorderTopLeftBlue = tbFluid.Focused || tbExtraInfo.Focused || this.Bounds.Contains(this.Parent.PointToClient(Cursor.Position)) ? new SolidBrush(Color.FromArgb(119, 169, 203)) : new SolidBrush(Color.FromArgb(187, 189, 194));
                    Pen penBorderBlue = tbFluid.Focused || tbExtraInfo.Focused || this.Bounds.Contains(this.Parent.PointToClient(Cursor.Position)) ? new Pen(Color.FromArgb(87, 148, 191)) : new Pen(Color.FromArgb(171, 173, 179));
                    Pen penInnerBorderBlue = tbFluid.Focused || tbExtraInfo.Focused || this.Bounds.Contains(this.Parent.PointToClient(Cursor.Position)) ? new Pen(Color.FromArgb(197, 218, 237)) : new Pen(Color.FromArgb(226, 227, 234));
                    Brush brushBorderBottomRightBlue = tbFluid.Focused || tbExtraInfo.Focused || this.Bounds.Contains(this.Parent.PointToClient(Cursor.Position)) ? new SolidBrush(Color.FromArgb(224, 232, 239)) : new SolidBrush(Color.FromArgb(235, 235, 238));
                    Pen penBottomBorderBlue = tbFluid.Focused || tbExtraInfo.Focused || this.Bounds.Contains(this.Parent.PointToClient(Cursor.Position)) ? new Pen(Color.FromArgb(199, 226, 241)) : new Pen(Color.FromArgb(227, 233, 239));
                    Brush brushInnerborderBottomRightBlue = tbFluid.Focused || tbExtraInfo.Focused || this.Bounds.Contains(this.Parent.PointToClient(Cursor.Position)) ? new SolidBrush(Color.FromArgb(211, 230, 242)) : new SolidBrush(Color.FromArgb(233, 236, 240));

                    e.Graphics.FillRectangle(brushBorderTopLeftBlue, this.ClientRectangle.Left, this.ClientRectangle.Top, 1, 1);
                    e.Graphics.FillRectangle(brushSquareBorderTopLeftBlue, this.ClientRectangle.Left + 1, this.ClientRectangle.Top, 1, 1);

                    e.Graphics.DrawLine(penBorderBlue, this.ClientRectangle.Left + 2, this.ClientRectangle.Top, this.ClientRectangle.Right - 3, this.ClientRectangle.Top);
                    e.Graphics.FillRectangle(brushSquareBorderTopLeftBlue, this.ClientRectangle.Right - 2, this.ClientRectangle.Top, 1, 1);
                    e.Graphics.FillRectangle(brushBorderTopLeftBlue, this.ClientRectangle.Right - 1, this.ClientRectangle.Top, 1, 1);

                    e.Graphics.DrawLine(penInnerBorderBlue, this.ClientRectangle.Left, this.ClientRectangle.Top + 1, this.ClientRectangle.Left, this.ClientRectangle.Bottom - 2);
                    e.Graphics.DrawLine(penInnerBorderBlue, this.ClientRectangle.Right - 1, this.ClientRectangle.Top + 1, this.ClientRectangle.Right - 1, this.ClientRectangle.Bottom - 2);

                    e.Graphics.FillRectangle(brushBorderBottomRightBlue, this.ClientRectangle.Left, this.ClientRectangle.Bottom - 1, 1, 1);

                    e.Graphics.DrawLine(penBottomBorderBlue, this.ClientRectangle.Left + 1, this.ClientRectangle.Bottom - 1, this.ClientRectangle.Right - 2, this.ClientRectangle.Bottom - 1);

                    e.Graphics.FillRectangle(brushBorderBottomRightBlue, this.ClientRectangle.Right - 1, this.ClientRectangle.Bottom - 1, 1, 1);

                    e.Graphics.FillRectangle(brushInnerborderBottomRightBlue, this.ClientRectangle.Left + 1, this.ClientRectangle.Top + 1, 1, 1);
                    e.Graphics.FillRectangle(brushInnerborderBottomRightBlue, this.ClientRectangle.Right - 2, this.ClientRectangle.Top + 1, 1, 1);
                    e.Graphics.FillRectangle(brushInnerborderBottomRightBlue, this.ClientRectangle.Left + 1, this.ClientRectangle.Bottom - 2, 1, 1);
                    e.Graphics.FillRectangle(brushInnerborderBottomRightBlue, this.ClientRectangle.Right - 2, this.ClientRectangle.Bottom - 2, 1, 1);
                }
            }
            else
            {
                // Each step shrinks the rectangle by one pixel and, for the inner pair, moves it
                // in by one, alternating light and dark edges. The inside is then refilled with
                // BackColor.
                Rectangle bounds = new Rectangle(ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
                e.Graphics.DrawRectangle(new Pen(SystemColors.ControlLightLight), bounds);

                bounds.Width -= 1;
                bounds.Height -= 1;
                e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDark), bounds);

                bounds.Width -= 1;
                bounds.Height -= 1;
                bounds.Offset(1, 1);

                e.Graphics.DrawRectangle(new Pen(SystemColors.ControlLight), bounds);

                bounds.Width -= 1;
                bounds.Height -= 1;
                e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDarkDark), bounds);
                bounds.Offset(1, 1);

                e.Graphics.FillRectangle(new SolidBrush(this.BackColor), bounds);

            }
        }

        /// <summary>
        /// Draws the drop-down button only in combo mode. Each style sets the button control's
        /// width, 16 with visual styles and 18 without, and reruns UpdateLayout on every paint so
        /// that the text boxes leave room for the drawn button. Pressed wins over hot, and the
        /// classic style uses its normal look for the hot state too.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (m_IsComboBox)
            {
                if (Application.RenderWithVisualStyles)
                {
                    #region XP and Vista look and feel
                    Rectangle rectComboboxButton;
                    if (!IsVista())
                    {
                        // XP uses a 15-wide rectangle inset 2 px from the top and 3 from the
                        // bottom, drawn by the theme's combo drop-down button renderer.
                        rectComboboxButton = new Rectangle(this.ClientRectangle.Right - 17, this.ClientRectangle.Top + 2, 15, this.ClientRectangle.Height - 5);
                        btnFluidTexBox.Width = 16;
                        UpdateLayout();

                        if (m_Pressed)
                        {
                            PaintPressedXPButton(e, rectComboboxButton);
                        }
                        else if (rectComboboxButton.Contains(this.PointToClient(Cursor.Position)))
                        {
                            PaintHotXPButton(e, rectComboboxButton);
                        }
                        else
                        {
                            m_Hover = false;
                            PaintNormalXPButton(e, rectComboboxButton);
                        }
                    }
                    else //Vista
                    {
                        // Vista draws the hot or pressed background only in those states and then
                        // always draws the arrow itself; in the normal state only the arrow
                        // appears.
                        rectComboboxButton = new Rectangle(this.ClientRectangle.Right - 17, this.ClientRectangle.Top, 16, this.ClientRectangle.Height - 1);
                        btnFluidTexBox.Width = 16;
                        UpdateLayout();

                        if (m_Pressed)
                        {
                            PaintPressedVistaButton(e, rectComboboxButton);
                        }
                        else if (rectComboboxButton.Contains(this.PointToClient(Cursor.Position)))
                        {
                            PaintHotVistaButton(e, rectComboboxButton);
                        }
                        else
                        {
                            m_Hover = false;
                        }
                        // Centres the 7×4 arrow, with the modulo term adding one pixel for even
                        // sizes. Example: width 16 and height 20 give x = Left + 4 + 1 and y = Top
                        // + 8 + 1.
                        int x = rectComboboxButton.Left + (rectComboboxButton.Width - 7) / 2 + (rectComboboxButton.Width + 1) % 2;
                        int y = rectComboboxButton.Top + (rectComboboxButton.Height - 4) / 2 + (rectComboboxButton.Height + 1) % 2;

                        e.Graphics.FillPolygon(new SolidBrush(Color.Black), new Point[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
                    }
                    #endregion
                }
                else
                {
                    // Classic style uses an area starting 20 px from the right edge, 17 wide,
                    // inset 2 from the top and 5 shorter than the control, so a 21-high control
                    // gets 16.
                    Rectangle rectComboboxButton = new Rectangle(this.ClientRectangle.Right - 20, this.ClientRectangle.Top + 2, 17, this.ClientRectangle.Height - 5);
                    btnFluidTexBox.Width = 18;
                    UpdateLayout();

                    if (m_Pressed)
                    {
                        PaintPressedStandardButton(e, rectComboboxButton);
                    }
                    else if (rectComboboxButton.Contains(this.PointToClient(Cursor.Position)))
                    {
                        PaintNormalStandardButton(e, rectComboboxButton);
                    }
                    else
                    {
                        m_Hover = false;
                        PaintNormalStandardButton(e, rectComboboxButton);
                    }
                }
            }
        }

        /// <summary>
        /// Classic raised button: a dark outer frame and a light inner frame, then dark and
        /// highlight edges one pixel further in, filled with the Control color and topped with the
        /// arrow. Example for a 17×16 area: x = Left + 5 + 0 and y = Top + 6 + 1.
        /// </summary>
        private void PaintNormalStandardButton(PaintEventArgs e, Rectangle rectComboboxButton)
        {
            Rectangle bounds = new Rectangle(rectComboboxButton.X, rectComboboxButton.Y, rectComboboxButton.Width, rectComboboxButton.Height);
            e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDarkDark), bounds);
            bounds.Width -= 1;
            bounds.Height -= 1;
            e.Graphics.DrawRectangle(new Pen(SystemColors.ControlLight), bounds);

            bounds.Width -= 1;
            bounds.Height -= 1;
            bounds.Offset(1, 1);

            e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDark), bounds);

            bounds.Width -= 1;
            bounds.Height -= 1;
            e.Graphics.DrawRectangle(new Pen(SystemColors.ControlLightLight), bounds);

            bounds.Offset(1, 1);

            e.Graphics.FillRectangle(new SolidBrush(SystemColors.Control), bounds);

            int x = rectComboboxButton.Left + (rectComboboxButton.Width - 7) / 2 + (rectComboboxButton.Width + 1) % 2;
            int y = rectComboboxButton.Top + (rectComboboxButton.Height - 4) / 2 + (rectComboboxButton.Height + 1) % 2;

            e.Graphics.FillPolygon(new SolidBrush(Color.Black), new Point[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });

        }

        /// <summary>
        /// Pressed classic look: a single dark frame, and the arrow shifted one pixel right and one
        /// pixel down from the normal position.
        /// </summary>
        private void PaintPressedStandardButton(PaintEventArgs e, Rectangle rectComboboxButton)
        {
            Rectangle bounds = new Rectangle(rectComboboxButton.X, rectComboboxButton.Y, rectComboboxButton.Width, rectComboboxButton.Height);

            e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDark), bounds);
            bounds.Width -= 1;
            bounds.Height -= 1;
            bounds.Offset(1, 1);

            e.Graphics.FillRectangle(new SolidBrush(SystemColors.Control), bounds);

            int x = rectComboboxButton.Left + (rectComboboxButton.Width - 7) / 2 + (rectComboboxButton.Width + 1) % 2 + 1;
            int y = rectComboboxButton.Top + (rectComboboxButton.Height - 4) / 2 + (rectComboboxButton.Height + 1) % 2 + 1;

            e.Graphics.FillPolygon(new SolidBrush(Color.Black), new Point[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
        }
        #region fluidinput pressed XP
        /// <summary>
        /// Draws the theme's pressed ComboBox drop-down part. VisualStyleRenderer needs visual
        /// styles to be active, which OnPaint checks before calling these XP painters.
        /// </summary>
        private void PaintPressedXPButton(PaintEventArgs e, Rectangle rectComboboxButton)
        {
            VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.ComboBox.DropDownButton.Pressed);
            renderer.DrawBackground(e.Graphics, rectComboboxButton);
        }
        #endregion
        #region fluidinput normal XP
        private void PaintNormalXPButton(PaintEventArgs e, Rectangle rectComboboxButton)
        {
            VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.ComboBox.DropDownButton.Normal);
            renderer.DrawBackground(e.Graphics, rectComboboxButton);
        }
        #endregion
        #region hot XP
        private void PaintHotXPButton(PaintEventArgs e, Rectangle rectComboboxButton)
        {
            VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.ComboBox.DropDownButton.Hot);
            renderer.DrawBackground(e.Graphics, rectComboboxButton);
        }
        #endregion

        #region Hot Vista
        /// <summary>
        /// Hot Vista button: sets m_Hover, draws a blue frame and a white fill, then vertical
        /// gradients for the upper and lower halves and single pixels at the right-hand corners. It
        /// returns the rectangle it was given.
        /// </summary>
        private Rectangle PaintHotVistaButton(PaintEventArgs e, Rectangle rectComboboxButton)
        {
            m_Hover = true;
            e.Graphics.DrawRectangle(new Pen(Color.FromArgb(60, 127, 177)), rectComboboxButton);
            e.Graphics.FillRectangle(new SolidBrush(Color.White), rectComboboxButton.X + 1, rectComboboxButton.Y + 1, rectComboboxButton.Width - 1, rectComboboxButton.Height - 1);

            Rectangle rectTop = new Rectangle(0, 0, rectComboboxButton.Width - 3, rectComboboxButton.Height / 2 - 1);
            Rectangle rectComboboxButtonTop = new Rectangle(rectComboboxButton.X + 2, rectComboboxButton.Y + 2, rectComboboxButton.Width - 3, rectComboboxButton.Height / 2 - 1);
            e.Graphics.FillRectangle(new LinearGradientBrush(rectTop, Color.FromArgb(234, 246, 253), Color.FromArgb(217, 240, 252), LinearGradientMode.Vertical), rectComboboxButtonTop);

            rectTop = new Rectangle(0, 0, rectComboboxButton.Width - 3, rectComboboxButton.Height - (rectComboboxButton.Height / 2) - 1);
            rectComboboxButtonTop = new Rectangle(rectComboboxButton.X + 2, rectComboboxButton.Height / 2, rectComboboxButton.Width - 3, rectComboboxButton.Height - (rectComboboxButton.Height / 2) - 1);
            e.Graphics.FillRectangle(new LinearGradientBrush(rectTop, Color.FromArgb(190, 230, 253), Color.FromArgb(167, 217, 245), LinearGradientMode.Vertical), rectComboboxButtonTop);

            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(98, 145, 180)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Top, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(183, 206, 222)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Top, 1, 1));

            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(106, 157, 195)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Top + 1, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(130, 168, 195)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Top + 1, 1, 1));

            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(112, 160, 196)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Bottom + 1, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(129, 168, 196)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Bottom + 1, 1, 1));

            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(138, 175, 199)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Bottom, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(224, 232, 239)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Bottom, 1, 1));

            return rectComboboxButton;
        }
        #endregion
        #region pressed Vista

        /// <summary>
        /// Pressed Vista button: a darker frame and two layered pairs of half-height gradients, an
        /// outer pair one pixel in and a lighter inner pair two pixels in, then corner pixels. It
        /// also sets m_Hover.
        /// </summary>
        private Rectangle PaintPressedVistaButton(PaintEventArgs e, Rectangle rectComboboxButton)
        {
            m_Hover = true;

            e.Graphics.DrawRectangle(new Pen(Color.FromArgb(44, 98, 139)), rectComboboxButton);

            Rectangle rectTop = new Rectangle(0, 0, rectComboboxButton.Width - 1, rectComboboxButton.Height / 2);
            Rectangle rectComboboxButtonTop = new Rectangle(rectComboboxButton.X + 1, rectComboboxButton.Y + 1, rectComboboxButton.Width - 1, rectComboboxButton.Height / 2);
            e.Graphics.FillRectangle(new LinearGradientBrush(rectTop, Color.FromArgb(158, 176, 186), Color.FromArgb(154, 186, 203), LinearGradientMode.Vertical), rectComboboxButtonTop);

            rectTop = new Rectangle(0, 0, rectComboboxButton.Width - 1, rectComboboxButton.Height - (rectComboboxButton.Height / 2));
            rectComboboxButtonTop = new Rectangle(rectComboboxButton.X + 1, rectComboboxButton.Height / 2, rectComboboxButton.Width - 1, rectComboboxButton.Height - (rectComboboxButton.Height / 2));
            e.Graphics.FillRectangle(new LinearGradientBrush(rectTop, Color.FromArgb(120, 170, 197), Color.FromArgb(85, 146, 181), LinearGradientMode.Vertical), rectComboboxButtonTop);

            rectTop = new Rectangle(0, 0, rectComboboxButton.Width - 3, (rectComboboxButton.Height / 2) - 1);
            rectComboboxButtonTop = new Rectangle(rectComboboxButton.X + 2, rectComboboxButton.Y + 2, rectComboboxButton.Width - 3, (rectComboboxButton.Height / 2) - 1);
            e.Graphics.FillRectangle(new LinearGradientBrush(rectTop, Color.FromArgb(229, 244, 252), Color.FromArgb(196, 229, 246), LinearGradientMode.Vertical), rectComboboxButtonTop);

            rectTop = new Rectangle(0, 0, rectComboboxButton.Width - 3, rectComboboxButton.Height - (rectComboboxButton.Height / 2) - 1);
            rectComboboxButtonTop = new Rectangle(rectComboboxButton.X + 2, rectComboboxButton.Height / 2, rectComboboxButton.Width - 3, rectComboboxButton.Height - (rectComboboxButton.Height / 2) - 1);
            e.Graphics.FillRectangle(new LinearGradientBrush(rectTop, Color.FromArgb(152, 209, 239), Color.FromArgb(109, 182, 221), LinearGradientMode.Vertical), rectComboboxButtonTop);

            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(65, 102, 129)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Top, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(147, 166, 182)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Top, 1, 1));

            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(63, 91, 111)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Top + 1, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(101, 131, 152)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Top + 1, 1, 1));

            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(87, 122, 148)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Bottom + 1, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(111, 146, 172)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Bottom + 1, 1, 1));

            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(125, 161, 185)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Bottom, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(218, 228, 237)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Bottom, 1, 1));

            return rectComboboxButton;
        }
        #endregion

        #endregion Painting

        #region Helper functions

        /// <summary>
        /// Holds the delegate subscribed to Utils.OnFluidAutoClose so that Dispose can unsubscribe
        /// the same instance.
        /// </summary>
        public Utils.FluidAutoCloseHandler Utils_OnFluidAutoClose { get; set; }

        /// <summary>
        /// Hides this control's suggestion list whenever Utils raises OnFluidAutoClose.
        /// </summary>
        private void Utils_FluidAutoClose(object sender, EventArgs e)
        {
            tbFluid.HideSuggestionListBox();
        }

        /// <summary>
        /// Treats Windows major version 6 as the Vista look; any other version with visual styles
        /// gets the XP look.
        /// </summary>
        private bool IsVista()
        {
            return (Environment.OSVersion.Version.Major == 6);
        }

        #endregion Helper functions

        #region Component Designer generated code

        /// <summary>
        /// Designer-built setup. It creates the icon list with the Fluid and FluidFamily keys, and
        /// an empty context menu shared by the text boxes and the control in place of their default
        /// menus. It also creates the right-anchored borderless tbExtraInfo, the invisible
        /// btnFluidTexBox and the auto-complete tbFluid, and wires the click, hover and mouse
        /// handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FluidTextBox));
            this.ilFluidIcons = new System.Windows.Forms.ImageList(this.components);
            this.contextEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tbExtraInfo = new System.Windows.Forms.TextBox();
            this.btnFluidTexBox = new System.Windows.Forms.Button();
            this.ttInfo = new System.Windows.Forms.ToolTip(this.components);
            this.tbFluid = new AutoCompleteTextbox();
            this.SuspendLayout();
            // 
            // ilFluidIcons
            // 
            this.ilFluidIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilFluidIcons.ImageStream")));
            this.ilFluidIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.ilFluidIcons.Images.SetKeyName(0, "Fluid");
            this.ilFluidIcons.Images.SetKeyName(1, "FluidFamily");
            // 
            // contextEmpty
            // 
            this.contextEmpty.Name = "contextEmpty";
            this.contextEmpty.Size = new System.Drawing.Size(61, 4);
            // 
            // tbExtraInfo
            // 
            this.tbExtraInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbExtraInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbExtraInfo.ContextMenuStrip = this.contextEmpty;
            this.tbExtraInfo.Location = new System.Drawing.Point(101, 4);
            this.tbExtraInfo.MinimumSize = new System.Drawing.Size(35, 13);
            this.tbExtraInfo.Name = "tbExtraInfo";
            this.tbExtraInfo.Size = new System.Drawing.Size(41, 13);
            this.tbExtraInfo.TabIndex = 37;
            this.tbExtraInfo.TabStop = false;
            this.tbExtraInfo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbExtraInfo.Click += new System.EventHandler(this.tbExtraInfo_Click);
            this.tbExtraInfo.Enter += new System.EventHandler(this.btnDetectHoverChange);
            this.tbExtraInfo.Leave += new System.EventHandler(this.btnDetectHoverChange);
            this.tbExtraInfo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FluidTextBox_MouseDown);
            this.tbExtraInfo.MouseEnter += new System.EventHandler(this.btnDetectHoverChange);
            this.tbExtraInfo.MouseLeave += new System.EventHandler(this.btnDetectHoverChange);
            // 
            // btnFluidTexBox
            // 
            this.btnFluidTexBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFluidTexBox.FlatAppearance.BorderSize = 0;
            this.btnFluidTexBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFluidTexBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFluidTexBox.Location = new System.Drawing.Point(158, 0);
            this.btnFluidTexBox.Name = "btnFluidTexBox";
            this.btnFluidTexBox.Size = new System.Drawing.Size(17, 21);
            this.btnFluidTexBox.TabIndex = 39;
            this.btnFluidTexBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnFluidTexBox.UseVisualStyleBackColor = true;
            this.btnFluidTexBox.Visible = false;
            this.btnFluidTexBox.Click += new System.EventHandler(this.btnFluidTexBox_Click);
            this.btnFluidTexBox.MouseEnter += new System.EventHandler(this.btnDetectHoverChange);
            this.btnFluidTexBox.MouseLeave += new System.EventHandler(this.btnDetectHoverChange);
            // 
            // tbFluid
            // 
            this.tbFluid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFluid.AutoCompleteList = ((System.Collections.Generic.List<string>)(resources.GetObject("tbFluid.AutoCompleteList")));
            this.tbFluid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbFluid.CaseSensitive = false;
            this.tbFluid.ContextMenuStrip = this.contextEmpty;
            this.tbFluid.IsKeyPressed = false;
            this.tbFluid.Location = new System.Drawing.Point(3, 4);
            this.tbFluid.MaximumSize = new System.Drawing.Size(90, 13);
            this.tbFluid.MinTypedCharacters = 1;
            this.tbFluid.Name = "tbFluid";
            this.tbFluid.popupLocation = 0;
            this.tbFluid.SelectedIndex = -1;
            this.tbFluid.Size = new System.Drawing.Size(90, 13);
            this.tbFluid.TabIndex = 36;
            this.tbFluid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbFluid_KeyDown);
            this.tbFluid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FluidTextBox_MouseDown);
            // 
            // FluidTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ContextMenuStrip = this.contextEmpty;
            this.Controls.Add(this.tbFluid);
            this.Controls.Add(this.tbExtraInfo);
            this.Controls.Add(this.btnFluidTexBox);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(2, 19);
            this.Name = "FluidTextBox";
            this.Size = new System.Drawing.Size(184, 21);
            this.Click += new System.EventHandler(this.FluidTextBox_Click);
            this.MouseEnter += new System.EventHandler(this.btnDetectHoverChange);
            this.MouseLeave += new System.EventHandler(this.btnDetectHoverChange);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FluidTextBox_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
