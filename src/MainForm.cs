/*
 * Hosts the main window of the application and fills its status-strip quick settings (printout
 * language, measuring system and how products are added to the basket) from the database and from
 * enums, saving each choice as a setting when it is picked. It also builds a sorted table that
 * maps calculation names to full type names. This table comes from reflecting over the
 * "SSP.Engine" assembly, and only types the current license lists as features are kept. The static
 * m_MainForm and m_License must both be set before that table can be built. The constructor sets
 * m_MainForm, and assigning the License property sets m_License, then refreshes the caption, the
 * license label, the table and the quickstarts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP.ErrorHandling;
using SELDALIX.SSP.User_Interface.ExpireyNotification;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.UserControls.FunctionalUtilities.ConnectionImpact;
using SELDALIX.SSP.UserControls.ProductSelector;
using SELDALIX.SSP.UserControls.StatusStripGlowLabel;
using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.Utilities.ProductBasket;
using Point = System.Drawing.Point;
using Thread = System.Threading.Thread;


namespace SELDALIX.SSP
{
    /// <summary>
    /// This class represents the mainform for the SSP (Seldalix Sizing Program) where
    /// all calculations are launched from.
    /// </summary>
    internal partial class MainForm : Form
    {
        #region Private Variables

        private UpdateRestartForm m_UpdateAlert;
        private PopupControl.Popup m_UpdatePopup;
        /// <summary>
        /// Static and shared by every caller. Keys are calculation names (the Description attribute
        /// text, or the instance's Name), values are full type names. The CalculationClasses getter
        /// builds it lazily, and each License assignment replaces it.
        /// </summary>
        private static SortedList m_CalculationClasses;
        /// <summary>
        /// Static handle to the most recently constructed form. It is assigned only after
        /// InitializeComponent, and GetCalculationClasses builds nothing while it is null.
        /// </summary>
        internal static MainForm m_MainForm;
        private bool m_UpdatesWaiting;
        private bool m_ShowUpdateFeedback;
        /// <summary>
        /// Maps the title-cased native language name shown in the printout dropdown to its culture
        /// key. PrintOutDropDown looks up the clicked item's text here, so the item texts and the
        /// keys must be identical.
        /// </summary>
        private SortedList<string, string> AllLanguages;
        private MdiClient mdiClient;
        /// <summary>
        /// Read by MDIInit to choose the MDI client's border bits. As an enum field it starts as
        /// BorderStyle.None, so until it is assigned, MDIInit strips both border styles.
        /// </summary>
        private BorderStyle borderStyle;
        private bool bHover;
        /// <summary>
        /// Replaced by a new worker on every CheckNetworkStatus call.
        /// </summary>
        BackgroundWorker NetworkStatusCheck;
        private StartPage StartP;
        private DWM.MARGINS Margins;
        private XmlElement xmlProductToQuote;
        private ProductSelect newProdSel;
        private FilterDropDownControl filterDropDown;
        private List<KeyValuePair<String, CalculationOutputInfo>> m_PermittedCalculation;
        private string sCmdLineFilePath;
        private UserNetworkState m_UsersNetworkStatus;
        /// <summary>
        /// Static, so the static GetCalculationClasses and CheckExpiryLicenseNotification can read
        /// it. Assign it through the License property so that the dependent UI is refreshed.
        /// </summary>
        private static License m_License;
        private RunWorkerCompletedEventHandler m_CheckForUpdatesEventHandler;

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel StatusBar;
        private System.Windows.Forms.Timer timerUpdateAlert;
        private System.Windows.Forms.Timer timerRegularUpdates;
        private MDITabStrip mdiTabStrip1;
        private PanelEx panelEx1;
        private UserControls.StatusStripGlowLabel.StatusStripGlowLabel tslBasketIndicator;
        internal FormTranslator translator;
        private System.Windows.Forms.ToolStripStatusLabel tslblNetworkImage;
        private MDITabStripButton mdiTabStripButton1;
        private TabStripButton tabStripButton1;
        private System.Windows.Forms.ToolStripStatusLabel lblLicense;
        private System.Windows.Forms.ToolStripDropDownButton MeasureSystem;
        private System.Windows.Forms.ToolStripDropDownButton PrintOutLang;
        internal System.ComponentModel.BackgroundWorker Updater;
        private PanelEx pexToolsMain;
        public ToolStripEx tsexMain;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonPrints;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonTables;
        private System.Windows.Forms.ToolStripMenuItem exportTheSelectedResult;
        private System.Windows.Forms.ToolStripMenuItem exportAllTheResults;
        private System.Windows.Forms.ToolStripMenuItem columnSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonFilters;
        private System.Windows.Forms.ToolStripButton tsbProductBrows;
        private System.Windows.Forms.ToolStripButton tsbProductSelector;
        private System.Windows.Forms.ToolStripButton tsbTheQuote;
        private System.Windows.Forms.ToolStripButton tsbConnectionImpact;
        private ToolStripSplitButtonCustom toolStripSplitButtonCustomFilters;
        private System.Windows.Forms.Timer timerWebServiceHealth;
        private System.Windows.Forms.ToolStripDropDownButton AddProductOption;
        private System.Windows.Forms.ToolStripDropDownButton ClearBasket;
        private System.Windows.Forms.ToolStripSplitButton tssbFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpen;
        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
        private System.Windows.Forms.ToolStripSplitButton tssbTools;
        private System.Windows.Forms.ToolStripMenuItem tsmiPressuredrop;
        private System.Windows.Forms.ToolStripMenuItem tsmiMultiCalc;
        private System.Windows.Forms.ToolStripMenuItem tsmiFluidProperties;
        private System.Windows.Forms.ToolStripMenuItem tsmiFluidEditor;
        private System.Windows.Forms.ToolStripMenuItem tsmiOptions;
        private System.Windows.Forms.ToolStripSplitButton tssbHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiLicRegistration;
        private System.Windows.Forms.ToolStripMenuItem tsmiCheckforUpdates;
        private System.Windows.Forms.ToolStripMenuItem tsmiAboutSSP;
        private System.Windows.Forms.ToolStripMenuItem tsmiNew;
        private System.Windows.Forms.ToolStripMenuItem tsmiClose;
        private System.Windows.Forms.ToolStripMenuItem tsmiColumnSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmiResultPreviewColumns;
        private System.Windows.Forms.ToolStripMenuItem tsmiExcelExportColumns;
        private System.Windows.Forms.ToolStripButton tsbMulticalc;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem updateHelpFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewOnlineHelpFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem calculationSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setAsDefaultToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allCalculationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tslpResetThisCalculation;
        private System.Windows.Forms.ToolStripMenuItem tslpFilterSettingAllCalculations;
        internal System.Windows.Forms.ToolStripStatusLabel tsslIFSStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel EmptyLabel1;
        private System.Windows.Forms.ToolStripStatusLabel EmptyLabel2;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownFeedBackMail;

        #endregion

        #region Network MDI Definitions ([DllImports]) & Methods
        /// <summary>
        /// Index values that GetWindowLong and SetWindowLong use to pick the normal window style
        /// word or the extended style word.
        /// </summary>
        private const int GWL_STYLE = (-16);
        private const int GWL_EXSTYLE = (-20);

        /// <summary>
        /// WS_BORDER draws a thin flat line, and WS_EX_CLIENTEDGE draws a sunken edge. MDIInit
        /// combines them to mimic the three BorderStyle values.
        /// </summary>
        private const int WS_BORDER = 0x00800000;
        private const int WS_EX_CLIENTEDGE = 0x00000200;

        /// <summary>
        /// SetWindowPos flags, ORed together. The calls here combine NOSIZE, NOMOVE, NOZORDER,
        /// NOACTIVATE, NOOWNERZORDER and FRAMECHANGED, so the window keeps its size, position,
        /// order and activation and only has its frame recalculated.
        /// </summary>
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_NOREDRAW = 0x0008;
        private const uint SWP_NOACTIVATE = 0x0010;
        private const uint SWP_FRAMECHANGED = 0x0020;  /* The frame changed: send WM_NCCALCSIZE */
        private const uint SWP_SHOWWINDOW = 0x0040;
        private const uint SWP_HIDEWINDOW = 0x0080;
        private const uint SWP_NOCOPYBITS = 0x0100;
        private const uint SWP_NOOWNERZORDER = 0x0200;  /* Don't do owner Z ordering */
        private const uint SWP_NOSENDCHANGING = 0x0400;  /* Don't send WM_WINDOWPOSCHANGING */
        [DllImport("user32.dll", CharSet = CharSet.Auto)]

        private static extern int GetWindowLong(IntPtr hWnd, int Index);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SetWindowLong(IntPtr hWnd, int Index, int Value);
        /// <summary>
        /// Here it is called only with zero coordinates plus the no-move and no-size flags, purely
        /// to force a frame refresh.
        /// </summary>
        [DllImport("user32.dll", ExactSpelling = true)]
        private static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
        [DllImport("user32.dll")]
        private static extern bool InvalidateRect(IntPtr hWnd, IntPtr lpRect, bool bErase);
        /// <summary>
        /// Calling this function once from the application context sets the 
        /// property for the AppDomain.
        /// </summary>
        /// <param name="featureEntry">
        /// The registry key that represents the feature to control.
        /// </param>
        /// <param name="dwFlags">
        /// Zero, one, or more of the SET_FEATURE flags.
        /// </param>
        /// <param name="fEnable">
        /// TRUE to enable the feature; FALSE to disable it.
        /// </param>
        [DllImport("urlmon.dll", ExactSpelling = true)]
        internal static extern int CoInternetSetFeatureEnabled(
            int featureEntry,
            [MarshalAs(UnmanagedType.U4)] int dwFlags,
            bool fEnable);
        // IE Disable_Navigation_Sound registry key
        private const int FEATURE_DISABLE_NAVIGATION_SOUNDS = 21;

        // List of flags from the "Security and Compatibility in Internet Explorer and Windows Internet Tools" page
        private const int SET_FEATURE_ON_THREAD = 0x00000001;
        /// <summary>
        /// The constructor passes this flag so that the feature setting covers the whole process
        /// rather than only the calling thread.
        /// </summary>
        private const int SET_FEATURE_ON_PROCESS = 0x00000002;
        private const int SET_FEATURE_IN_REGISTRY = 0x00000004;
        private const int SET_FEATURE_ON_THREAD_LOCALMACHINE = 0x00000008;
        private const int SET_FEATURE_ON_THREAD_INTRANET = 0x00000010;
        private const int SET_FEATURE_ON_THREAD_TRUSTED = 0x00000020;
        private const int SET_FEATURE_ON_THREAD_INTERNET = 0x00000040;
        private const int SET_FEATURE_ON_THREAD_RESTRICTED = 0x00000080;

        #endregion

        #region MainForm Events

        public event FilterCheckHandler FilterCheck;
        #endregion

        #region MainForm Properties

        /// <summary>
        /// Static and filled by GetCalculationClasses. Entries are only added there, never removed,
        /// so a name stays present even after a later license drops its calculation.
        /// </summary>
        public static Dictionary<string, CalculationNameInfo> CalculationNameInfoDictionary
        {
            get
            {
                return m_CalculationNameInfoDictionary;
            }
        }

        /// <summary>
        /// Returns the stored list itself, so callers that change it change the form's own list.
        /// </summary>
        public List<KeyValuePair<String, CalculationOutputInfo>> PermittedCalculation
        {
            get
            {
                return m_PermittedCalculation;
            }
        }

        // Calculation Connection

        public static event ConnectionImpactLoadHandler onConnectionImpactLoadClicked;

        internal UserNetworkState UsersNetworkStatus
        {
            get
            {
                return m_UsersNetworkStatus;
            }
        }

        //TheQuote feature to control th flow of displaying in the UI
        public bool EnableQuote
        {
            // Write-only. It just enables or disables the quote toolbar button.
            set { this.tsbTheQuote.Enabled = value; }
        }

        public static int NumberOfChildren
        {
            get
            {
                return siNumberOfChildren;
            }
        }

        #endregion

        #region Private / Internal Methods
        /// <summary>
        /// Update the MDI NC area
        /// </summary>
        private void UpdateMDINonClientArea()
        {
            // PlatformID.Win32NT covers NT-family Windows. On any other platform the user32 call
            // is skipped, so the P/Invoke is never reached there.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) // user32.dll exists on Windows only
                SetWindowPos(mdiClient.Handle, IntPtr.Zero, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_NOOWNERZORDER | SWP_FRAMECHANGED);
        }

        /// <summary>
        /// Initialize the MDI client stuff
        /// </summary>
        private void MDIInit()
        {
            // Checks every child control. Each one that is an MdiClient has its border styles
            // rewritten, on Windows only.
            for (int i = 0; i < Controls.Count; i++)
            {
                mdiClient = Controls[i] as MdiClient;
                if (mdiClient != null && Environment.OSVersion.Platform == PlatformID.Win32NT) // user32.dll exists on Windows only
                {
                    // Reads both current style words and changes only the border bits. All other
                    // style bits are written back unchanged.
                    int Style = GetWindowLong(mdiClient.Handle, GWL_STYLE);
                    int ExStyle = GetWindowLong(mdiClient.Handle, GWL_EXSTYLE);
                    // Fixed3D keeps only the sunken client edge, FixedSingle keeps only the flat
                    // border, and None removes both. For example, FixedSingle sets WS_BORDER
                    // (0x00800000) and clears WS_EX_CLIENTEDGE (0x00000200).
                    switch (borderStyle)
                    {
                        case BorderStyle.Fixed3D:
                            ExStyle |= WS_EX_CLIENTEDGE;
                            Style &= ~WS_BORDER;
                            break;

                        case BorderStyle.FixedSingle:
                            ExStyle &= ~WS_EX_CLIENTEDGE;
                            Style |= WS_BORDER;
                            break;

                        case BorderStyle.None:
                            Style &= ~WS_BORDER;
                            ExStyle &= ~WS_EX_CLIENTEDGE;
                            break;
                    }
                    // Changing style words with SetWindowLong does not redraw the frame by itself.
                    // The SetWindowPos call with SWP_FRAMECHANGED that follows makes the new
                    // border appear without moving or resizing the window.
                    SetWindowLong(mdiClient.Handle, GWL_STYLE, Style);
                    SetWindowLong(mdiClient.Handle, GWL_EXSTYLE, ExStyle);
                    SetWindowPos(mdiClient.Handle, IntPtr.Zero, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_NOOWNERZORDER | SWP_FRAMECHANGED);
                }
            }
        }

        /// <summary>
        /// Builds the table on first access when it is null. Later reads return the cached list
        /// until a License assignment rebuilds it.
        /// </summary>
        internal static SortedList CalculationClasses
        {
            get
            {
                if (m_CalculationClasses == null)
                {
                    GetCalculationClasses();
                }
                return m_CalculationClasses;
            }
        }

        /// <summary>
        /// Scans every type in the engine assembly. A type qualifies if it implements ICalculation
        /// or IApplication (tested by name through ImplementsInterface) and the license features
        /// contain its upper-cased name. For example, a type named PlateCalc needs the feature
        /// "PLATECALC".
        /// </summary>
        private static void GetCalculationClasses()
        {
            if (m_MainForm != null && m_License != null)
            {
                // A new list is created on every call, so calculations a new license no longer
                // allows drop out. SortedList.Add throws ArgumentException if two qualifying types
                // produce the same key.
                m_CalculationClasses = new SortedList();
                Assembly engineAssembly = Assembly.Load("SSP.Engine");
                Type[] types = engineAssembly.GetTypes();
                for (int i = 0; i < types.Length; ++i)
                {
                    // ToUpperInvariant makes the feature match independent of the user's culture.
                    if (m_MainForm.ImplementsInterface(types[i], "ICalculation") && m_License.Features.Contains(types[i].Name.ToUpperInvariant()))
                    {
                        // inherit is false, so only a Description attribute declared on the type
                        // itself counts as its name.
                        object[] descriptionAttributes = types[i].GetCustomAttributes(typeof(DescriptionAttribute), false);
                        if (descriptionAttributes.Length > 0)
                            m_CalculationClasses.Add(((DescriptionAttribute)descriptionAttributes[0]).Description, types[i].FullName);
                        else
                        {
                            // With no Description attribute, the type is instantiated through its
                            // parameterless constructor just to read Name. Activator throws if no
                            // such constructor exists.
                            m_CalculationClasses.Add(((ICalculation)Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(types[i].FullName))).Name, types[i].FullName);
                        }
                    }

                    //Code to add the new interface class names to the m_CalculationClasses List

                    if (m_MainForm.ImplementsInterface(types[i], "IApplication") && m_License.Features.Contains(types[i].Name.ToUpperInvariant()))
                    {
                        // This check is independent of the ICalculation one, so a type
                        // implementing both interfaces is considered twice.
                        m_CalculationClasses.Add(((IApplication)Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(types[i].FullName))).Name, types[i].FullName);
                    }
                }
            }

            #region m_CalculationNameInfoDictionary

            // Second pass: copies each calculation name into CalculationNameInfoDictionary. Names
            // already present keep their existing info.
            foreach (DictionaryEntry CalcObject in m_CalculationClasses)
            {
                string DictKey = CalcObject.Key.ToString();

                if (DictKey != null)
                {
                    if (!m_CalculationNameInfoDictionary.ContainsKey(DictKey))
                    {
                        CalculationNameInfo info = new CalculationNameInfo();
                        info.FullName = CalcObject.Value.ToString();


                        // Three keys get a different display name, and every other key is shown
                        // unchanged. "NHP Condenser", for example, becomes "Condenser Heat Pump".
                        // "SingleMix" is translated into the working language, with "Two Stacks"
                        // as the fallback.
                        switch (DictKey)
                        {
                            case "NHP Evaporator":
                                info.DisplayNameUI = "Evaporator Heat Pump";
                                break;
                            case "NHP Condenser":
                                info.DisplayNameUI = "Condenser Heat Pump";
                                break;
                            case "SingleMix":
                                info.DisplayNameUI = FormTranslator.Translate("SELDALIX.SSP.UserControls.StartPage.Two Stacks", Properties.Settings.Default.WorkingLanguage, "Two Stacks");
                                break;
                            default:
                                info.DisplayNameUI = DictKey;
                                break;
                        }
                        m_CalculationNameInfoDictionary.Add(DictKey, info);
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Updates tha caption bar te reflect a new License.
        /// </summary>
        private License License
        {
            // The backing field is static, so the value is shared with the static methods of the
            // form.
            get
            {
                return m_License;
            }
            set
            {
                // The field must be set before UpdateLicense runs, because everything it calls
                // reads m_License rather than the value passed in.
                m_License = value;
                UpdateLicense();
            }
        }

        /// <summary>
        /// Expects a non-null license, since IsDemo is read first. The caption gets " [DEMO]"
        /// appended for demo licenses. The calculation table is then rebuilt before the label and
        /// the quickstarts are refreshed.
        /// </summary>
        private void UpdateLicense()
        {
            if (m_License.IsDemo)
            {
                Text = string.Format("{0} [DEMO]", GetCaptionName());
            }
            else
            {
                Text = GetCaptionName();
            }
            GetCalculationClasses();
            SetLicenseStatusbarLabel();
            UpdateQuickstarts();

            // This only ever shows the connection-impact button. Nothing here hides it again when
            // a later license lacks the feature.
            if (m_License.Features.Contains("CONNECTIONIMPACT"))
            {
                tsbConnectionImpact.Visible = true;
            }
        }

        /// <summary>
        /// Builds "License: " followed by the package names, joined with ", ". A null license or a
        /// null package list leaves just "License: ".
        /// </summary>
        private void SetLicenseStatusbarLabel()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("License: ");

            if (m_License != null)
            {
                StringCollection Packages = m_License.Packages;
                if (Packages != null)
                {
                    for (int i = 0; i < Packages.Count; ++i)
                    {
                        if (i != 0)
                            sb.Append(", ");

                        // Tool strip labels treat a single & as a mnemonic marker, so each & is
                        // doubled to display literally. For example, packages "A&B" and "C" give
                        // "License: A&&B, C", which is shown as "License: A&B, C".
                        sb.Append(Packages[i].Replace("&", "&&"));
                    }
                }
            }

            lblLicense.Text = sb.ToString();
        }

        #region QuickstartHandling
        private List<KeyValuePair<String, QuickStartHelper>> QuickStartList = new List<KeyValuePair<string, QuickStartHelper>>();
        private List<KeyValuePair<String, QuickStartHelper>> QuickStartAppList = new List<KeyValuePair<string, QuickStartHelper>>();
        private List<KeyValuePair<String, List<KeyValuePair<String, QuickStartHelper>>>> SavedCalcList = new List<KeyValuePair<string, List<KeyValuePair<String, QuickStartHelper>>>>();
        private List<KeyValuePair<String, QuickStartHelper>> FluidList = new List<KeyValuePair<string, QuickStartHelper>>();

        private SortedList<string, QuickStartHelper> m_QuickStarts = new SortedList<string, QuickStartHelper>();

        #endregion
        #endregion

        #region [Logging Managment] / Properties / Fileds

        internal string sPrintType = string.Empty;

        #endregion
        private bool TDI = true;


        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public MainForm()
        {
            #region Disabling IE navigation sounds
            // Turns off the browser control's navigation click sound for the whole process. The
            // urlmon call is made on NT-family Windows only.
            int value = MainForm.FEATURE_DISABLE_NAVIGATION_SOUNDS;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) // urlmon.dll exists on Windows only
                CoInternetSetFeatureEnabled(
                    value, MainForm.SET_FEATURE_ON_PROCESS, true);
            #endregion

            // Program.RunUpdate is static, so from here on it holds a reference to this form and
            // refreshes its quickstarts whenever it fires.
            Program.RunUpdate += new EventHandler(Program_RunUpdate);


            #region DoubleBuffering

            // ToolStripManager settings are application-wide and affect every tool strip, so they
            // are applied before InitializeComponent creates this form's strips.
            System.Windows.Forms.ToolStripManager.VisualStylesEnabled = true;
            System.Windows.Forms.ToolStripManager.RenderMode = ToolStripManagerRenderMode.System;

            // UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer together paint through an
            // off-screen buffer to reduce flicker. ResizeRedraw is off, so resizing does not
            // invalidate the whole form. UpdateStyles applies the changes.
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, false);
            UpdateStyles();

            #endregion

            MainMenuStrip = new System.Windows.Forms.MenuStrip();

            InitializeComponent();

            // Set after InitializeComponent, so static code that reaches the form through this
            // field finds its designer controls already created.
            m_MainForm = this;
            CheckNetworkStatus();

            // Must run after InitializeComponent, because it fills the dropdown buttons the
            // designer creates.
            FillQuickSettings();

            Text = GetCaptionName();

            // These are static events, so each subscription keeps this form reachable for as long
            // as the event sources live.
            SettingsTools.OnPrintoutLanguage += SettingsTools_OnPrintoutLanguage;
            User_Interface.SettingsForm.OnSDFPathChange += AllSettings_OnSDFPathChange;
            User_Interface.SettingsForm.OnWorkingLanguageChange += AllSettings_OnWorkingLanguageChange;
        }

        private void Calculation_ProdSel_0_btnImpact()
        {
            // Passes the string "ProductBrowser" as the sender, so the click handler receives that
            // string rather than a control.
            tsbConnectionImpact_Click("ProductBrowser", null);
        }

        /// <summary>
        /// Creates a new BackgroundWorker on each call, without touching any earlier one. DoWork
        /// runs on a pool thread. When the worker is started from the UI thread, RunWorkerCompleted
        /// is raised back on that thread.
        /// </summary>
        public void CheckNetworkStatus()
        {
            NetworkStatusCheck = new BackgroundWorker();
            NetworkStatusCheck.DoWork += new DoWorkEventHandler(NetworkStatusCheck_DoWork);
            NetworkStatusCheck.RunWorkerCompleted += new
             RunWorkerCompletedEventHandler(NetworkStatusCheck_RunWorkerCompleted);
            NetworkStatusCheck.RunWorkerAsync();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts with "SSP G7 - " plus the deployment version when the application is
        /// network-deployed, or Application.ProductVersion otherwise. For deployed copies, the
        /// first update location prefix that matches UpdatedApplicationFullName rebuilds the
        /// caption with a bracketed suffix, such as "&lt;version&gt; (Test)". Locations that match
        /// no prefix keep the plain caption.
        /// </summary>
        private string GetCaptionName()
        {
            string sVersionName = "SSP G7 - ";

            sVersionName += System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed
                    ? System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString()
                    : Application.ProductVersion;

            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                System.Deployment.Application.ApplicationDeployment curDeployment =
                    System.Deployment.Application.ApplicationDeployment.CurrentDeployment;

                if (curDeployment.UpdatedApplicationFullName.StartsWith("http://verify-host.example/ClickOnce/SSPForVerification/"))
                {
                    sVersionName = "SSP G7 - " + System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString() + " (Test)";
                }
                else if (curDeployment.UpdatedApplicationFullName.StartsWith("http://internal-host.example/InternalSSPG7Verification/"))
                {
                    sVersionName = "SSP G7 - " + System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString() + " (SG-Internal Test)";
                }
                else if (curDeployment.UpdatedApplicationFullName.StartsWith("http://download-host.example/AHRI/"))
                {
                    sVersionName = "SSP G7 - " + System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString() + " (AHRI)";
                }
            }

            return sVersionName;
        }

        void Program_RunUpdate(object sender, EventArgs e)
        {
            UpdateQuickstarts();
        }

        /// <summary>
        /// Static and driven by m_License and two stored settings. It does nothing until more than
        /// two days have passed since the last recorded notification, or no date was ever recorded.
        /// NoOfDaystoPostpond stays -1 when no postpone date is stored or it fails to parse, which
        /// counts as not postponed.
        /// </summary>
        private static void CheckExpiryLicenseNotification()
        {
            try
            {
                DateTime _dConvertedLicenceExpieryDate = m_License.ExpieryDate;
                DateTime CurrentdateTimeNow = DateTime.Now.Date;
                DateTime _dConvertedPostpond;
                int NoOfDaystoPostpond = -1;
                // TimeSpan.Days truncates toward zero. An expiry later today therefore gives 0 and
                // takes the expired branch.
                int NoOfDaystoExpire = (_dConvertedLicenceExpieryDate-CurrentdateTimeNow).Days;
                String PostpondDate = Properties.Settings.Default.PostponeDate;

                String LastShowedMessageDate = Properties.Settings.Default.NoOfDaysAferNotification;

                //Convert the string values to date inorder to find the diff.
                DateTime convertedLastShowedMessageDate = default(DateTime);
                // An empty stored date leaves DateTime's minimum value, which makes dateDifference
                // very large. The empty-string test below also lets this case through.
                if (!LastShowedMessageDate.Equals(String.Empty))
                {
                    convertedLastShowedMessageDate = Convert.ToDateTime(LastShowedMessageDate);
                }
                int dateDifference = (DateTime.Now - convertedLastShowedMessageDate).Days;
                if (!string.IsNullOrEmpty(PostpondDate))
                {
                    if (DateTime.TryParse(PostpondDate,
                                           System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat,
                                           System.Globalization.DateTimeStyles.None,
                                           out _dConvertedPostpond))
                    {
                        NoOfDaystoPostpond = (_dConvertedPostpond - CurrentdateTimeNow).Days;
                    }
                }
                //The date interval will be checked based on time period. It should be more than two days.
                if (dateDifference > 2 || LastShowedMessageDate.Equals(String.Empty))
                {
                    // The warning needs 1 to 30 days left and no postpone date still in the
                    // future. For example, 12 days left with no postpone (-1) shows the warning.
                    // The same 12 days with a postpone date 5 days ahead (5) shows nothing.
                    if (NoOfDaystoExpire <= 30 && NoOfDaystoPostpond <= 0 && NoOfDaystoExpire > 0)
                    {
                        string sMessage = string.Format(FormTranslator.Translate("SELDALIX.SSP.Message.YourLicenseAboutToExpire", Properties.Settings.Default.WorkingLanguage, string.Format("Your license is about to expire in {0} day(s).\nYou can notify SELDALIX for upgradation.", NoOfDaystoExpire)));

                        string dialogResult = ExpireyNotification.ShowMessage(sMessage, NoOfDaystoExpire);

                        if (dialogResult != null)
                        {
                            // The dialog returns text such as "7 day(s)". This becomes "7", and
                            // the postpone date is set to now plus 7 days.
                            dialogResult = dialogResult.Replace(" day(s)", "").Trim();
                            DateTime dtPostpondDate = System.DateTime.Now.AddDays(Convert.ToDouble(dialogResult));
                            Properties.Settings.Default.PostponeDate = dtPostpondDate.ToString("MM/dd/yyyy HH:mm:ss");
                        }
                    }
                    else if (NoOfDaystoExpire <= 0)
                    {
                        string sMessage = string.Format(FormTranslator.Translate("SELDALIX.SSP.Message.YourLicenseExpiredNotifySELDALIXForUpgradation",
                            Properties.Settings.Default.WorkingLanguage, "Your license has been expired.\nYou can notify SELDALIX for upgradation."));
                        ExpireyNotification.ShowMessage(sMessage, NoOfDaystoExpire);
                    }
                    else if (!string.IsNullOrEmpty(PostpondDate) && NoOfDaystoExpire >= 30)
                    {
                        //When the license is extended by more than 30 days, then the above logic will fail and will not show expiry message. 
                        //Reset the  PostPond Date to empty string when NoOfDaystoExpire >= 30.
                        Properties.Settings.Default.PostponeDate = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and the postpone date is cleared, so a bad stored value
                // cannot keep suppressing the notification.
                ErrHandler.LogErrorWithCustomMsg(ex.Message, ex);
                // Excepion occurs due to some unkown reasons.
                //So make the postpond date value as empty string.
                // Expiry message will popup run-time when there is some problem occurs.
                Properties.Settings.Default.PostponeDate = string.Empty;
            }

        }
        /// <summary>
        /// Fills the three quick-setting dropdowns. Each button's width is set to its widest item
        /// text plus 20 pixels.
        /// </summary>
        private void FillQuickSettings()
        {
            MeasureSystem.DropDownItems.Clear();
            PrintOutLang.DropDownItems.Clear();
            MeasureSystem.DropDownItems.Clear();
            AddProductOption.DropDownItems.Clear();

            AllLanguages = new SortedList<string, string>();
            int width=0;
            foreach (string key in Database.GetDatabase().PrintoutTranslations.Keys)
            {
                try
                {
                    // Each database key is tried as a culture name. Keys that are not valid
                    // cultures throw and are skipped by the empty catch.
                    System.Globalization.CultureInfo info = new System.Globalization.CultureInfo(key);
                    if (info != null)
                    {
                        PrintOutLang.DropDownItems.Add(info.TextInfo.ToTitleCase(info.NativeName));
                        AllLanguages.Add(info.TextInfo.ToTitleCase(info.NativeName), key);

                        System.Drawing.Size sizeText = TextRenderer.MeasureText(info.TextInfo.ToTitleCase(info.NativeName), PrintOutLang.Font);
                        if (width < sizeText.Width) width = sizeText.Width;
                    }
                }
                catch (Exception)
                {
                }

            }
            PrintOutLang.Width = width + 20;
            {
                System.Globalization.CultureInfo info = null;
                // Falls back to "en" when the saved printout language is not among the loaded
                // cultures, and stores that fallback in SettingsTools.
                if (!AllLanguages.ContainsValue(SettingsTools.DefaultPrintoutLanguage))
                {
                    SettingsTools.DefaultPrintoutLanguage = "en";
                }
                info = new System.Globalization.CultureInfo(SettingsTools.DefaultPrintoutLanguage);

                PrintOutLang.Text = FormTranslator.Translate("SELDALIX.SSP.MainForm.Quicksettings.PrintOutLanguage", Properties.Settings.Default.WorkingLanguage, "Printout Language :") + " " + info.NativeName;
                PrintOutLang.DropDownItemClicked += new ToolStripItemClickedEventHandler(PrintOutDropDown);
            }

            width = 0;
            foreach (MeasuringSystem ms in Enum.GetValues(typeof(MeasuringSystem)))
            {
                // Enum CompareTo compares the underlying values, so only members below Auto are
                // offered. Auto itself and anything after it are excluded.
                if (ms.CompareTo(MeasuringSystem.Auto) < 0)
                {
                    MeasureSystem.DropDownItems.Add(ms.ToString());
                    System.Drawing.Size sizeText = TextRenderer.MeasureText(ms.ToString(), PrintOutLang.Font);
                    if (width < sizeText.Width) width = sizeText.Width;
                }
            }
            MeasureSystem.Width = width + 20;

            MeasureSystem.Text = FormTranslator.Translate("SELDALIX.SSP.MainForm.Quicksettings.MeasureSystem", Properties.Settings.Default.WorkingLanguage, "Units :") + " " + SettingsTools.DefaultMeasuringSystem;
            MeasureSystem.DropDownItemClicked += new ToolStripItemClickedEventHandler(cbMeasureSystem_DropDownItemClicked);

            width = 0;
            foreach (AddingProductToPBSetting apr in Enum.GetValues(typeof(AddingProductToPBSetting)))
            {
                // Every AddingProductToPBSetting value is listed. The caption shows the name of
                // the value currently saved.
                AddProductOption.DropDownItems.Add(apr.ToString());
                System.Drawing.Size sizeText = TextRenderer.MeasureText(apr.ToString(), PrintOutLang.Font);
                if (width < sizeText.Width) width = sizeText.Width;
            }
            AddProductOption.Width = width + 20;
            AddProductOption.Text = SELDALIX.SSP.Properties.Settings.Default.AddingProductToBasketSetting.ToString();
            AddProductOption.DropDownItemClicked += new ToolStripItemClickedEventHandler(AddProductOption_DropDownItemClicked);
        }

        void cbMeasureSystem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Parses the clicked text back into the enum, ignoring case. This works because each
            // item's text came from ms.ToString(). The choice is then saved to the settings.
            SettingsTools.DefaultMeasuringSystem = (MeasuringSystem)Enum.Parse(typeof(MeasuringSystem), e.ClickedItem.Text, true);
            SELDALIX.SSP.Properties.Settings.Default.Save();
            ((ToolStripDropDownButton)sender).Text = "Units : " + e.ClickedItem.Text;
        }

        /// <summary>
        /// Rebuilds the units caption from the current default measuring system.
        /// </summary>
        private void SettingsTools_OnUnitChange(object sender, EventArgs e)
        {
            this.MeasureSystem.Text = "Units : " + SettingsTools.DefaultMeasuringSystem.ToString();
        }

        private void PrintOutDropDown(object sender, ToolStripItemClickedEventArgs e)
        {
            // The clicked text is the display name, so AllLanguages supplies the culture key to
            // store. The settings are saved right away.
            SettingsTools.DefaultPrintoutLanguage = AllLanguages[e.ClickedItem.Text];
            SELDALIX.SSP.Properties.Settings.Default.Save();


            PrintOutLang_MouseHover(sender, e);
            ((ToolStripDropDownButton)sender).Text = "Printout Language : " + e.ClickedItem.Text;
        }

        /// <summary>
        /// Raised when the printout language changes elsewhere. It rebuilds the caption using the
        /// same title-cased native name that the dropdown items use.
        /// </summary>
        private void SettingsTools_OnPrintoutLanguage(object sender, EventArgs e)
        {
            System.Globalization.CultureInfo info = new System.Globalization.CultureInfo(SettingsTools.DefaultPrintoutLanguage);
            if (info != null)
                PrintOutLang.Text = "Printout Language : " + info.TextInfo.ToTitleCase(info.NativeName);
        }

        private void AllSettings_OnSDFPathChange(object sender, EventArgs e)
        {
            // If SDF path changes, read the product range SDF value again.
            ProductBasketDataBase.ReadSDFData();
        }


        #endregion
    }
}
