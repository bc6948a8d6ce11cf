/*
 * Provides a WinForms base control for calculation tabs. It holds per-tab filter selections,
 * printout layouts, result counts and dimension data, and leaves calculation, export and printing
 * to virtual hooks that derived tabs override. The protected constructor subscribes the instance
 * to two static SettingsTools events, and TabClosing detaches them, so the two calls form a pair.
 * LoadPrintouts builds PrintOut layouts from Printouts.xml in the database folder. GetResult and
 * CreateSSPDimValuesForPS write into the shared Calculation_Basket.ProductData and into the HTML
 * content object, which a derived class must supply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP.Filters;
using SELDALIX.SSP.Utilities;

namespace SELDALIX.SSP.UserControls
{
	/// <summary>
	/// Instances made with the public parameterless constructor have no license and keep the
	/// default interface type. Derived tabs are expected to chain through the protected constructor
	/// so that the license and the event subscriptions are set up.
	/// </summary>
	internal class CalculationBase : UserControl
	{
		/// <summary>
		/// The extra bActivate flag tells listeners whether to enable or disable their tool
		/// buttons; the event is raised only through SetToolButtonState.
		/// </summary>
		public delegate void ActivateButtonsHandler(object sender, EventArgs e, bool bActivate);
		public delegate void StartProductSelectorHandler(object sender, EventArgs e);
		public delegate void CreateQuoteHandler(object sender, EventArgs e, CalculationResult res);
		public delegate void AddToBasketHandler(object sender, EventArgs e, object res);

		/// <summary>
		/// Each of these events is raised only when at least one handler is attached; with no
		/// subscribers the On... methods do nothing.
		/// </summary>
		public event CalculationBase.ActivateButtonsHandler ActivateButtons;
		public event CalculationBase.StartProductSelectorHandler StartProductSelectorEvent;
		public event CalculationBase.CreateQuoteHandler CreateQuoteEvent;
		public event CalculationBase.AddToBasketHandler AddToBasketEvent;

		/// <summary>
		/// Cleared at the start of CreateSSPDimValuesForPS and exposed through DimValues; nothing
		/// in this class adds entries to it.
		/// </summary>
		protected SSPValueCollection m_DimValues = new SSPValueCollection();

		/// <summary>
		/// Keyed by filter. AddFilter keeps at most one selection per filter, so a key is either
		/// absent or maps to a non-null FilterSelectionItem.
		/// </summary>
		protected Dictionary<IFilter, FilterSelectionItem> m_FilterSettingsDict = new Dictionary<IFilter, FilterSelectionItem>();
		/// <summary>
		/// Exposed through Filters; this class only reads it, so filling it is up to callers or
		/// derived classes.
		/// </summary>
		protected Dictionary<IFilter, string> m_FilterList = new Dictionary<IFilter, string>();
		protected FilterDropDownControl m_filterDropDown;
		/// <summary>
		/// This class never assigns it, yet GetResult, ExtraDataQuote, FillTabWithData and
		/// AddDimValue all dereference it, so a derived class must set it before any of them run.
		/// </summary>
		protected HTMLContent m_HTMLContent;

		/// <summary>
		/// Filled only by LoadPrintouts, which appends and never clears, so calling it twice with
		/// the same module yields duplicate layouts.
		/// </summary>
		private PrintOutCollection m_Printouts = new PrintOutCollection();
        private bool mFilterActive;
		protected bool m_CalculationCalculated;
        /// <summary>
        /// Only read in this class; GetResult returns a result only while a derived class has set
        /// it above zero.
        /// </summary>
        protected int mResultCount;
        protected ExcelXml m_ExcelXml;
        protected ExcelXmlMethods m_ExcelXmlMethods;

		/// <summary>
		/// Set only by the protected constructor; CalculationName uses it to choose which subclass
		/// cast to apply.
		/// </summary>
		private CALCULATIONINTERFACETYPE m_CalcInterfaceType;

		protected string techData = "";		//technical data for printing per article
		protected string dimData = "";		//dimensional data for printing per article
		protected string extraData = "";	//extra data for printing per article

		/// <summary>
		/// Static, so every CalculationBase instance shares one license: the last value assigned
		/// through License from any tab is what Email and all other tabs see.
		/// </summary>
		private static License m_License;

		/// <summary>
		/// Disposed in Dispose if present; InitializeComponent does not create it, so it stays null
		/// unless something else assigns it.
		/// </summary>
		private IContainer components;

        #region "Constructors"
		/// <summary>
		/// UserPaint together with AllPaintingInWmPaint and OptimizedDoubleBuffer makes the control
		/// paint everything in WM_PAINT into a back buffer. ResizeRedraw false means a resize does
		/// not invalidate the whole surface. UpdateStyles applies these flags right away.
		/// </summary>
		public CalculationBase()
		{
			this.DoubleBuffered = true;
			this.SetStyle(ControlStyles.UserPaint, true); 
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true); 
            this.SetStyle(ControlStyles.ResizeRedraw, false);
			this.UpdateStyles();


            // Dock is set after InitializeComponent so that filling the parent replaces the fixed
            // 1040 by 688 size the designer code assigns.
            InitializeComponent();

            this.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so painting styles and layout are in
		/// place before the license and type are stored.
		/// </summary>
		protected CalculationBase(License Lic, CALCULATIONINTERFACETYPE type):this()
		{
			this.License = Lic;
			m_CalcInterfaceType = type;

            // Static events keep a reference to this control. It keeps receiving unit and language
            // changes, and stays reachable, until TabClosing removes these handlers.
            SettingsTools.OnUnitChange += new SettingsTools.OnUnitChangeHandler(SettingsTools_OnUnitChange);
            SettingsTools.OnPrintoutLanguage += new SettingsTools.OnPrintoutLanguageChangeHandler(SettingsTools_OnPrintoutLanguage);
		}
		#endregion

		#region Public properties

        /// <summary>
        /// A plain flag for callers; nothing in this class reads or changes it.
        /// </summary>
        public bool FilterActive
        {
            get { return mFilterActive; }
            set { mFilterActive = value; }
        }

        public int ResultCount
        {
            get { return mResultCount; }
        }

        /// <summary>
        /// Reads the static license, so it throws a NullReferenceException if no license has been
        /// assigned yet.
        /// </summary>
        public string Email
        {
            get { return m_License.Email;} 
        }
		/// <summary>
		/// Indicates whether calculation has been calculated				
		/// </summary>
		public bool CalculationCalculated
		{
			get
			{
				return m_CalculationCalculated;
			}
			set
			{
				m_CalculationCalculated = value;
			}
		}
		/// <summary>
		/// A Dictionary containing filter settings for calculated calculation
		/// Filters are represented as keys and selected values as values
		/// </summary>
		public Dictionary<IFilter, FilterSelectionItem> FilterSettings
		{
			get
			{
				// Returns the live dictionary, so callers that change it change this control's
				// filter state directly.
				return m_FilterSettingsDict;
			}
		}
		/// <summary>
		/// Returns the filters defined for the calculated calculation as a Dictionary
		/// where filter identifiers are dictionary keys and captions are dictionary values
		/// </summary>
		public Dictionary<IFilter, string> Filters
		{
			get
			{
				// Returns the live dictionary rather than a copy.
				return m_FilterList;
			}
		}

		public FilterDropDownControl FilterDropDown
		{
			get { return m_filterDropDown; }
			set { m_filterDropDown = value; }
		}        

		public PrintOutCollection PrintOuts
		{
			get
			{
				// Returns the live collection that LoadPrintouts appends to.
				return m_Printouts;
			}
		}
        /// <summary>
        /// Holds extra datas needed by quote
        /// </summary>
        public QuoteExtraData ExtraDataQuote
        {
            get
            {
                // Depends on m_HTMLContent having been set by the derived class.
                return m_HTMLContent.ExtraDataQuote;
            }
        }
		public SSPValueCollection DimValues
		{
            get { return m_DimValues; }

		}

		/// <summary>
		/// Backed by a static field, so assigning it on one tab changes the license seen by all
		/// tabs.
		/// </summary>
		protected License License
		{
			get
			{
				return m_License;
			}
			set
			{
				m_License = value;
			}
		}

		/// <summary>
		/// Returns the first layout added by LoadPrintouts, which is the first Printout element
		/// whose module matched the class name passed in.
		/// </summary>
		protected PrintOut PrintOut
		{
			get
			{
				return this.m_Printouts[0];
			}
		}

		public CALCULATIONINTERFACETYPE CalculationInterfaceType
		{
			get
			{
				return m_CalcInterfaceType;
			}
		}

		/// <summary>
		/// The interface type tag decides the cast, so it must agree with the control's runtime
		/// subclass; if it names another class the as-cast yields null and reading CalculationData
		/// throws. Any other tag gives an empty name.
		/// </summary>
		public string CalculationName
		{
			get
			{
				if(this.CalculationInterfaceType == CALCULATIONINTERFACETYPE.ICALCULATION)
					return (this as Calculation).CalculationData.Name;
				
				if(this.CalculationInterfaceType == CALCULATIONINTERFACETYPE.IAPPLICATION)
					return (this as ApplicationCalculation).CalculationData.Name;

				return "";
			}
		}
        #endregion

		/// <summary>
		/// Replaces any existing selection for the key. Passing null therefore clears the filter
		/// instead of storing null: AddFilter(f, null) on a present key behaves like
		/// RemoveFilter(f).
		/// </summary>
		public void AddFilter(IFilter filterKey, FilterSelectionItem filterValue)
		{
			if (m_FilterSettingsDict.ContainsKey(filterKey))
			{
				m_FilterSettingsDict.Remove(filterKey);
			}

			if (filterValue != null)
			{
				m_FilterSettingsDict.Add(filterKey, filterValue);
			}
		}

		public bool ContainsFilter(IFilter iFilter)
		{
			return m_FilterSettingsDict.ContainsKey(iFilter);
		}

		/// <summary>
		/// Does nothing when the filter has no selection.
		/// </summary>
		public void RemoveFilter(IFilter filterKey)
		{
			if (m_FilterSettingsDict.ContainsKey(filterKey))
			{
				m_FilterSettingsDict.Remove(filterKey);
			}
		}

		/// <summary>
		/// Yields null while ResultCount is zero or less. Otherwise it refreshes the HTML tab,
		/// copies its quote extra data into the shared basket product data, and then returns
		/// whatever the derived GetSelectedResult chooses.
		/// </summary>
		public object GetResult()
		{
			if(this.ResultCount > 0)
			{
                m_HTMLContent.FillTabWithData();
                Calculation_Basket.ProductData.ExtraDataForQuote = m_HTMLContent.ExtraDataQuote;
				return this.GetSelectedResult();
			}
			return null;
		}
		#region Protected and internal methods
		/// <summary>
		/// Rewrites each output value's Text, ShortText and ToolTipText in place, results and
		/// values alike. Keys take the form type.name.field; for example, type "Calc" and value
		/// name "Plates" give "Calc.Plates.Text". Tooltips use ToolTipTextName instead of Name, and
		/// each current text is passed as the third argument to Translate.
		/// </summary>
		internal void TranslateOutputValuesOnLanguageChanged(string ICalculationType , CalculationResultCollection results)
		{
            //Changes the Output column Names when language is changed

            string calcType = ICalculationType;

			// The working language is read once from settings, not the printout language, so all
			// values are translated into the same language.
			string workLanguage = SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage;
			for (int i = 0; i < results.Count; i++)
			{
				for (int j = 0; j < results[i].OutputValues.Count; j++)
				{
					results[i].OutputValues[j].Text = FormTranslator.Translate(string.Format("{0}.{1}.Text", calcType, results[i].OutputValues[j].Name), workLanguage, results[i].OutputValues[j].Text);
					results[i].OutputValues[j].ShortText = FormTranslator.Translate(string.Format("{0}.{1}.ShortText", calcType, results[i].OutputValues[j].Name), workLanguage, results[i].OutputValues[j].ShortText);
					results[i].OutputValues[j].ToolTipText = FormTranslator.Translate(string.Format("{0}.{1}.ToolTipText", calcType, results[i].OutputValues[j].ToolTipTextName), workLanguage, results[i].OutputValues[j].ToolTipText);
				}
			}
		}

        /// <summary>
        /// Thin forwarder so callers can refresh the HTML tab without reaching m_HTMLContent.
        /// </summary>
        public void FillTabWithData()
        {
            m_HTMLContent.FillTabWithData();
        }
		#endregion

		/// <summary>
		/// Passes the active flag through unchanged; when no handler is attached the call has no
		/// effect.
		/// </summary>
		protected void SetToolButtonState(bool active)
		{
			if (this.ActivateButtons != null)
				if (active)
					this.ActivateButtons(this, new EventArgs(), true);
				else
					this.ActivateButtons(this, new EventArgs(), false);
		}

		/// <summary>
		/// Builds one PrintOut for each Printout element whose module attribute equals className
		/// and appends it to m_Printouts. The outer catch leaves the collection unchanged if the
		/// file is missing or not well-formed XML. The inner catch drops one element's whole layout
		/// when any required attribute is missing, a number does not parse, an enum name is
		/// unknown, or a nested component load throws.
		/// </summary>
		protected void LoadPrintouts(string className)
		{
			XmlDocument printoutDocument = new XmlDocument();
			// A null resolver stops XmlDocument from fetching external DTDs or entities while
			// loading.
			printoutDocument.XmlResolver = null;

			try
			{
				// The database path is joined with the file name without inserting a separator, so
				// DatabasePath must already end with one.
				string filePath = string.Format(@"{0}Printouts.xml", Database.GetDatabase().DatabasePath);
				// The file is opened for reading only, so no write permission is needed.
				// FileShare.ReadWrite lets the open succeed while another handle
				// has the file open for writing.
				using(FileStream readStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					using(StreamReader srReadStream = new StreamReader(readStream))
						printoutDocument.Load(srReadStream);
				}

				// GetElementsByTagName matches Printout elements at any depth in the document.
				XmlNodeList printOutsNodes = printoutDocument.GetElementsByTagName("Printout");
				for (int i = 0; i < printOutsNodes.Count; i++)
				{
					try
					{
                        // A Printout without a module attribute throws here, is caught below, and
                        // is skipped.
                        if ((printOutsNodes[i] is XmlElement)  &&
						(printOutsNodes[i].Attributes["module"].Value == className))
						{
							PrintOut printout = new PrintOut();
							printout.Name = className;

							//columns
							XmlNodeList childNodes = ((XmlElement)printOutsNodes[i]).GetElementsByTagName("Column");
							for (int j = 0; j < childNodes.Count; j++)
								printout.Columns.Add(new Column(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value),childNodes[j].InnerText, printout));

							//valueGroup
							childNodes = ((XmlElement)printOutsNodes[i]).GetElementsByTagName("ValueGroup");
							for (int j = 0; j < childNodes.Count; j++)
								printout.ValueGroups.Add(new ValueGroup(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value),childNodes[j].InnerText, printout));

							//PrintOutValues
							childNodes = ((XmlElement)printOutsNodes[i]).GetElementsByTagName("Value");
							for (int j = 0; j < childNodes.Count; j++)
							{
								// Absent attribute gives false; a parseable value gives its parsed
								// value, case-insensitively, so "True" gives true; any other text,
								// such as "yes", gives false.
								bool mergeValues = childNodes[j].Attributes["mergeValues"] != null ? true : false;
								if (childNodes[j].Attributes["mergeValues"] != null)
								{
									if (!Boolean.TryParse(childNodes[j].Attributes["mergeValues"].Value, out mergeValues))
									{
										mergeValues = false;
									}
								}

								// Required attributes are name, index, valueName,
								// horizontalAlignment, column and valueGroup; valueName2 and
								// format default to empty. Alignment names parse
								// case-insensitively, so "left" matches Left. Column and value
								// group are looked up by name among those built just above, so
								// they must be declared within the same Printout.
								printout.PrintOutValues.Add(new PrintOutValue(childNodes[j].Attributes["name"].Value, 	Int32.Parse(childNodes[j].Attributes["index"].Value), childNodes[j].InnerText,
									childNodes[j].Attributes["valueName"].Value,
									childNodes[j].Attributes["valueName2"] != null ? childNodes[j].Attributes["valueName2"].Value : string.Empty,
									childNodes[j].Attributes["format"] != null ? childNodes[j].Attributes["format"].Value : string.Empty,
									false,
									(HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), childNodes[j].Attributes["horizontalAlignment"].Value, true),
									printout.Columns[childNodes[j].Attributes["column"].Value],
									printout.ValueGroups[childNodes[j].Attributes["valueGroup"].Value],
                                    mergeValues,
									printout));
							}

							//images
							PrintoutImage values = new PrintoutImage();
							// Each Image needs name, index, imageName, sourceClass,
							// horizontalAlignment, position and valueGroup; position parses
							// case-insensitively into PrintoutImage.ImagePosition.
							childNodes = ((XmlElement)printOutsNodes[i]).GetElementsByTagName("Image");
							for (int j = 0; j < childNodes.Count; j++)
								printout.PrintOutImages.Add(new PrintoutImage(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value), childNodes[j].Attributes["imageName"].Value, childNodes[j].Attributes["sourceClass"].Value,
									(HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), childNodes[j].Attributes["horizontalAlignment"].Value, true),
									(PrintoutImage.ImagePosition)Enum.Parse(typeof(PrintoutImage.ImagePosition), childNodes[j].Attributes["position"].Value, true),
									printout.ValueGroups[childNodes[j].Attributes["valueGroup"].Value]));

							// The two-stage layout carries two nested component layouts in
							// PrintoutList, in the order TwoStage then SinglePhase. The
							// SinglePhase layout is stored under the name "SELDALIX.SSP.Radiator",
							// so consumers must look it up by that name, not by its module.
							if (className.Equals("SELDALIX.SSP.TwoStageApplication"))
							{
								// Unlike the tag search above, this XPath is relative to the
								// document, so it only finds Printout elements that are direct
								// children of a root element named Printouts, and it takes the
								// first match only.
								XmlNode PlateHEX_ComponentData = printoutDocument.SelectSingleNode(string.Format("Printouts/Printout[@module='{0}']", "SELDALIX.SSP.TwoStage"));
								if (PlateHEX_ComponentData != null)
									AddTwoStageComponentsPrintoutData(ref printout, PlateHEX_ComponentData, "SELDALIX.SSP.TwoStage");

								XmlNode Radiator_ComponentData = printoutDocument.SelectSingleNode(string.Format("Printouts/Printout[@module='{0}']", "SELDALIX.SSP.SinglePhase"));
								if (Radiator_ComponentData != null)
									AddTwoStageComponentsPrintoutData(ref printout, Radiator_ComponentData, "SELDALIX.SSP.Radiator");
							}
                            // The air dryer layout nests three components in this order:
                            // Evaporator as "SELDALIX.SSP.RefToAir", SinglePhase as
                            // "SELDALIX.SSP.AirToAir", and its own module again under its own name.
                            if (className.Equals("SELDALIX.SSP.AirDryerApplication"))
                            {
                                XmlNode Evaporator_ComponentData = printoutDocument.SelectSingleNode(string.Format("Printouts/Printout[@module='{0}']", "SELDALIX.SSP.Evaporator"));
                                if (Evaporator_ComponentData != null)
                                    AddTwoStageComponentsPrintoutData(ref printout, Evaporator_ComponentData, "SELDALIX.SSP.RefToAir");

                                XmlNode Radiator_ComponentData = printoutDocument.SelectSingleNode(string.Format("Printouts/Printout[@module='{0}']", "SELDALIX.SSP.SinglePhase"));
                                if (Radiator_ComponentData != null)
                                    AddTwoStageComponentsPrintoutData(ref printout, Radiator_ComponentData, "SELDALIX.SSP.AirToAir");

                                // The air dryer module is read a second time here, so its layout
                                // is held both as this top-level printout and as its last nested
                                // child.
                                XmlNode ADApplication_ComponentData = printoutDocument.SelectSingleNode(string.Format("Printouts/Printout[@module='{0}']", "SELDALIX.SSP.AirDryerApplication"));
                                if (ADApplication_ComponentData != null)
                                    AddTwoStageComponentsPrintoutData(ref printout, ADApplication_ComponentData, "SELDALIX.SSP.AirDryerApplication");
                            }
                            // A District Energy layout is rebuilt from scratch: the first call,
                            // with IsPOChild false, replaces the printout parsed above with a new
                            // one named "DistrictEnergyApplication". If that module node is not
                            // found at the root, the original printout keeps className as its
                            // name.
                            if (className.Equals("SELDALIX.SSP.DistrictEnergyApplication"))
                            {
                                XmlNode DE_ComponentData = printoutDocument.SelectSingleNode(string.Format("Printouts/Printout[@module='{0}']", "SELDALIX.SSP.DistrictEnergyApplication"));
                                if (DE_ComponentData != null)
                                    AddDistrictEnergyPrintoutData(ref printout, DE_ComponentData, false,"DistrictEnergyApplication");



                                XmlNode SingleEffect_ComponentData = printoutDocument.SelectSingleNode(string.Format("Printouts/Printout[@module='{0}']", "SELDALIX.SSP.SinglePhaseDE"));
                                // The SinglePhaseDE node is parsed four separate times, giving
                                // four independent child layouts with identical content that
                                // differ only in their names: StandardLoad and PartLoadCase1 to 3.
                                if (SingleEffect_ComponentData != null)
                                    AddDistrictEnergyPrintoutData(ref printout, SingleEffect_ComponentData, true, "StandardLoad");
                                if (SingleEffect_ComponentData != null)
                                    AddDistrictEnergyPrintoutData(ref printout, SingleEffect_ComponentData, true, "PartLoadCase1");

                                if (SingleEffect_ComponentData != null)
                                    AddDistrictEnergyPrintoutData(ref printout, SingleEffect_ComponentData, true, "PartLoadCase2");

                                if (SingleEffect_ComponentData != null)
                                    AddDistrictEnergyPrintoutData(ref printout, SingleEffect_ComponentData, true, "PartLoadCase3");

                            }


							// Reached only when the element and all nested component loads parsed
							// without an exception.
							m_Printouts.Add(printout);
						}
					}
					catch
					{
					}
				}
			}
			catch
			{

			}
		}
        

		/// <summary>
		/// Parses a component node with the same attribute rules as LoadPrintouts into a new
		/// PrintOut named componentName and appends it to po.PrintoutList. po is never reassigned.
		/// Any parse exception propagates to LoadPrintouts, where it drops the whole parent layout.
		/// </summary>
		private void AddTwoStageComponentsPrintoutData(ref PrintOut po, XmlNode twoStageComponentNode, string componentName = "")
		{
			PrintOut componentPo = new PrintOut();
			componentPo.Name = componentName;

			//columns
			XmlNodeList childNodes = ((XmlElement)twoStageComponentNode).GetElementsByTagName("Column");
			for (int j = 0; j < childNodes.Count; j++)
				componentPo.Columns.Add(new Column(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value), childNodes[j].InnerText, componentPo));

			//valueGroup
			childNodes = ((XmlElement)twoStageComponentNode).GetElementsByTagName("ValueGroup");
			for (int j = 0; j < childNodes.Count; j++)
				componentPo.ValueGroups.Add(new ValueGroup(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value), childNodes[j].InnerText, componentPo));

			//PrintOutValues
			childNodes = ((XmlElement)twoStageComponentNode).GetElementsByTagName("Value");
			for (int j = 0; j < childNodes.Count; j++)
			{
				bool mergeValues = childNodes[j].Attributes["mergeValues"] != null ? true : false;
				if (childNodes[j].Attributes["mergeValues"] != null)
				{
					if (!Boolean.TryParse(childNodes[j].Attributes["mergeValues"].Value, out mergeValues))
					{
						mergeValues = false;
					}
				}

				componentPo.PrintOutValues.Add(new PrintOutValue(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value), childNodes[j].InnerText,
					childNodes[j].Attributes["valueName"].Value,
					childNodes[j].Attributes["valueName2"] != null ? childNodes[j].Attributes["valueName2"].Value : string.Empty,
					childNodes[j].Attributes["format"] != null ? childNodes[j].Attributes["format"].Value : string.Empty,
					false,
					(HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), childNodes[j].Attributes["horizontalAlignment"].Value, true),
					componentPo.Columns[childNodes[j].Attributes["column"].Value],
					componentPo.ValueGroups[childNodes[j].Attributes["valueGroup"].Value],
                    mergeValues,
					componentPo));
			}

			//images
			PrintoutImage values = new PrintoutImage();
			childNodes = ((XmlElement)twoStageComponentNode).GetElementsByTagName("Image");
			for (int j = 0; j < childNodes.Count; j++)
				componentPo.PrintOutImages.Add(new PrintoutImage(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value), childNodes[j].Attributes["imageName"].Value, childNodes[j].Attributes["sourceClass"].Value,
					(HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), childNodes[j].Attributes["horizontalAlignment"].Value, true),
					(PrintoutImage.ImagePosition)Enum.Parse(typeof(PrintoutImage.ImagePosition), childNodes[j].Attributes["position"].Value, true),
					componentPo.ValueGroups[childNodes[j].Attributes["valueGroup"].Value]));

			// Children keep insertion order, which is the order the callers in LoadPrintouts use.
			po.PrintoutList.Add(componentPo);
		}
        /// <summary>
        /// Builds a child PrintOut exactly as AddTwoStageComponentsPrintoutData does and appends it
        /// to po.PrintoutList.
        /// </summary>
        private void AddDistrictEnergyComponentsPrintoutDataOld(ref PrintOut po, XmlNode DEComponentNode, string componentName = "")
        {
            PrintOut componentPo = new PrintOut();
            componentPo.Name = componentName;

            //columns
            XmlNodeList childNodes = ((XmlElement)DEComponentNode).GetElementsByTagName("Column");
            for (int j = 0; j < childNodes.Count; j++)
                componentPo.Columns.Add(new Column(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value), childNodes[j].InnerText, componentPo));

            //valueGroup
            childNodes = ((XmlElement)DEComponentNode).GetElementsByTagName("ValueGroup");
            for (int j = 0; j < childNodes.Count; j++)
                componentPo.ValueGroups.Add(new ValueGroup(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value), childNodes[j].InnerText, componentPo));

            //PrintOutValues
            childNodes = ((XmlElement)DEComponentNode).GetElementsByTagName("Value");
            for (int j = 0; j < childNodes.Count; j++)
            {
                bool mergeValues = childNodes[j].Attributes["mergeValues"] != null ? true : false;
                if (childNodes[j].Attributes["mergeValues"] != null)
                {
                    if (!Boolean.TryParse(childNodes[j].Attributes["mergeValues"].Value, out mergeValues))
                    {
                        mergeValues = false;
                    }
                }

                componentPo.PrintOutValues.Add(new PrintOutValue(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value), childNodes[j].InnerText,
                    childNodes[j].Attributes["valueName"].Value,
                    childNodes[j].Attributes["valueName2"] != null ? childNodes[j].Attributes["valueName2"].Value : string.Empty,
                    childNodes[j].Attributes["format"] != null ? childNodes[j].Attributes["format"].Value : string.Empty,
                    false,
                    (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), childNodes[j].Attributes["horizontalAlignment"].Value, true),
                    componentPo.Columns[childNodes[j].Attributes["column"].Value],
                    componentPo.ValueGroups[childNodes[j].Attributes["valueGroup"].Value],
                    mergeValues,
                    componentPo));
            }

            //images
            PrintoutImage values = new PrintoutImage();
            childNodes = ((XmlElement)DEComponentNode).GetElementsByTagName("Image");
            for (int j = 0; j < childNodes.Count; j++)
                componentPo.PrintOutImages.Add(new PrintoutImage(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value), childNodes[j].Attributes["imageName"].Value, childNodes[j].Attributes["sourceClass"].Value,
                    (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), childNodes[j].Attributes["horizontalAlignment"].Value, true),
                    (PrintoutImage.ImagePosition)Enum.Parse(typeof(PrintoutImage.ImagePosition), childNodes[j].Attributes["position"].Value, true),
                    componentPo.ValueGroups[childNodes[j].Attributes["valueGroup"].Value]));

            po.PrintoutList.Add(componentPo);
        }

        /// <summary>
        /// Parses the node like the other component loaders. IsPOChild decides the result: true
        /// appends the new layout to po.PrintoutList, while false replaces the caller's printout
        /// variable through ref with the new layout.
        /// </summary>
        private void AddDistrictEnergyPrintoutData(ref PrintOut po, XmlNode DEComponentNode,bool IsPOChild, string componentName = "")
        {
            PrintOut componentPo = new PrintOut();
            componentPo.Name = componentName;

            //columns
            XmlNodeList childNodes = ((XmlElement)DEComponentNode).GetElementsByTagName("Column");
            for (int j = 0; j < childNodes.Count; j++)
                componentPo.Columns.Add(new Column(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value), childNodes[j].InnerText, componentPo));

            //valueGroup
            childNodes = ((XmlElement)DEComponentNode).GetElementsByTagName("ValueGroup");
            for (int j = 0; j < childNodes.Count; j++)
                componentPo.ValueGroups.Add(new ValueGroup(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value), childNodes[j].InnerText, componentPo));

            //PrintOutValues
            childNodes = ((XmlElement)DEComponentNode).GetElementsByTagName("Value");
            for (int j = 0; j < childNodes.Count; j++)
            {
                bool mergeValues = childNodes[j].Attributes["mergeValues"] != null ? true : false;
                if (childNodes[j].Attributes["mergeValues"] != null)
                {
                    if (!Boolean.TryParse(childNodes[j].Attributes["mergeValues"].Value, out mergeValues))
                    {
                        mergeValues = false;
                    }
                }

                componentPo.PrintOutValues.Add(new PrintOutValue(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value), childNodes[j].InnerText,
                    childNodes[j].Attributes["valueName"].Value,
                    childNodes[j].Attributes["valueName2"] != null ? childNodes[j].Attributes["valueName2"].Value : string.Empty,
                    childNodes[j].Attributes["format"] != null ? childNodes[j].Attributes["format"].Value : string.Empty,
                    false,
                    (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), childNodes[j].Attributes["horizontalAlignment"].Value, true),
                    componentPo.Columns[childNodes[j].Attributes["column"].Value],
                    componentPo.ValueGroups[childNodes[j].Attributes["valueGroup"].Value],
                    mergeValues,
                    componentPo));
            }

            //images
            PrintoutImage values = new PrintoutImage();
            childNodes = ((XmlElement)DEComponentNode).GetElementsByTagName("Image");
            for (int j = 0; j < childNodes.Count; j++)
                componentPo.PrintOutImages.Add(new PrintoutImage(childNodes[j].Attributes["name"].Value, Int32.Parse(childNodes[j].Attributes["index"].Value), childNodes[j].Attributes["imageName"].Value, childNodes[j].Attributes["sourceClass"].Value,
                    (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), childNodes[j].Attributes["horizontalAlignment"].Value, true),
                    (PrintoutImage.ImagePosition)Enum.Parse(typeof(PrintoutImage.ImagePosition), childNodes[j].Attributes["position"].Value, true),
                    componentPo.ValueGroups[childNodes[j].Attributes["valueGroup"].Value]));

            if (IsPOChild)
            {
                po.PrintoutList.Add(componentPo);
            }
            else
            {
                // Because po is passed by ref, the caller's local variable now points at the new
                // layout, and any children already on the old object are lost.
                po = componentPo; ;
            }
            
        }

		/// <summary>
		/// Hook for derived tabs; the base does nothing, so a tab that does not override it
		/// produces no printout.
		/// </summary>
		public virtual void CreatePrintout(bool totalFooter)
		{
		}

        /// <summary>
        /// Overload with a print type string; also a no-op in the base.
        /// </summary>
        public virtual void CreatePrintout(bool totalFooter, string PrintType)
        {
        }


        /// <summary>
        /// Update WarningMessageItem and ProgressBarItem in calculationTool 
        /// </summary>
        public virtual void UpdateWarningsandProgress()
        {

        }

		/// <summary>
		/// Export only proceeds when the derived class reports a non-null calculation interface and
		/// existing results. With the base defaults, true and false, nothing is exported, and an
		/// exception from either check also ends the call quietly.
		/// </summary>
		public void ExportChoosenResult(bool AllResults)
		{
            //Show Excel File Save dialog box saving the Excel XML file.
            try
            {
                if (CalculationInterfaceIsNull() || !HasResults() )
                    return;
            }
            catch
            {
                return;
            }
            try
            {
                // OverwritePrompt is false, so choosing an existing file gives no confirmation
                // before SaveExcelFile receives its name.
                SaveFileDialog saveFileDialogExcel = new SaveFileDialog();
                saveFileDialogExcel.Filter = "XML Spreadsheet (*.xml)|*.xml";
                saveFileDialogExcel.DefaultExt = "xml";
                saveFileDialogExcel.AddExtension = true;
                saveFileDialogExcel.Title = "Save As";
                saveFileDialogExcel.CheckPathExists = true;
                saveFileDialogExcel.OverwritePrompt = false;
                //if already excel export path is selected, then it should be set as initial directory
                if (Properties.Settings.Default.ExcelExport_Path != string.Empty && SettingsTools.IsValidPath(Properties.Settings.Default.ExcelExport_Path))
                {
                    saveFileDialogExcel.InitialDirectory = Path.GetDirectoryName(Properties.Settings.Default.ExcelExport_Path);
                    saveFileDialogExcel.FileName = Path.GetFileName(Properties.Settings.Default.ExcelExport_Path);
                }
                else //should be temp path
                {
                    saveFileDialogExcel.FileName = "ExcelData.xml";
                    //temp path for setting the excel file path
                    SettingsTools.ExcelPathFull = Path.GetTempPath() + saveFileDialogExcel.FileName;

                }
                // In ask mode the dialog is always shown, and the file is saved only on OK;
                // cancelling ends the export with no message.
                if (!Properties.Settings.Default.DontAskXLFileLocation)
                {
                    //If the user setting "Don't Ask Me the Locations of the File (Advanced)" is false
                    if (saveFileDialogExcel.ShowDialog() == DialogResult.OK)
                    {
                        if (saveFileDialogExcel.InitialDirectory.ToString() == string.Empty)
                        {
                            saveFileDialogExcel.InitialDirectory = Path.GetDirectoryName(saveFileDialogExcel.FileName);
                        }
                        SaveExcelFile(saveFileDialogExcel.FileName, AllResults);
                        saveFileDialogExcel.Dispose();
                        saveFileDialogExcel = null;
                    }
                }
                else//if the user setting "Don't Ask Me the Locations of the File (Advanced)" is true
                {
                    //Handles the case where the path is empty or wrong
                    if (saveFileDialogExcel.InitialDirectory.ToString() == string.Empty)
                    {
                        // In don't-ask mode, an empty InitialDirectory means no valid stored path,
                        // so the dialog is shown once. OK fills InitialDirectory and lets the save
                        // below run; Cancel shows the error, and the empty check right after
                        // returns.
                        if (saveFileDialogExcel.ShowDialog() == DialogResult.OK)
                        {
                            saveFileDialogExcel.InitialDirectory = Path.GetDirectoryName(saveFileDialogExcel.FileName);
                        }
                        else
                        {
                            // The translated message falls back to the English text given as the
                            // third argument when no translation is found.
                            MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.UnableToExportTheResultToExcel", Properties.Settings.Default.WorkingLanguage, "Unable to export the result to excel. The excel file path is invalid, set the valid excel path and try again.."), "Export To Excel", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                    }
                    if (saveFileDialogExcel.InitialDirectory == string.Empty)
                    {
                      return;
                    }
                    // With a valid stored path this saves straight to the dialog's FileName
                    // without showing the dialog. Any exception from the dialog or the save is
                    // swallowed by the catch below, so the user sees no error.
                    SaveExcelFile(saveFileDialogExcel.FileName, AllResults);
                    saveFileDialogExcel.Dispose();
                    saveFileDialogExcel = null;
                }
            }
            catch
            {

            }
		}

		/// <summary>
		/// No-op in the base; derived tabs override it to export column settings for the permitted
		/// calculations.
		/// </summary>
		public virtual void ExportColumnSettings(List<KeyValuePair<string, CalculationOutputInfo>> permittedCalculations)
		{
		}

		/// <summary>
		/// The actual writer behind ExportChoosenResult; the base writes nothing.
		/// </summary>
		public virtual void SaveExcelFile(string strFileName, bool allresults)
		{
		}
        /// <summary>
        /// Defaults to true, which blocks ExportChoosenResult until a derived class overrides it.
        /// </summary>
        public virtual bool CalculationInterfaceIsNull()
        { return true; }
        /// <summary>
        /// Defaults to false; ExportChoosenResult also needs this overridden to return true.
        /// </summary>
        public virtual bool HasResults()
        { return false; }
        public virtual void ClearResults() { }
        public virtual void Calculate() { }
		/// <summary>
		/// Overrides must call the base so that the static event handlers are removed. Removing
		/// with a new delegate works because delegate equality compares the target object and the
		/// method, not the instance.
		/// </summary>
		public virtual void TabClosing()
		{
            SettingsTools.OnUnitChange -= new SettingsTools.OnUnitChangeHandler(SettingsTools_OnUnitChange);
            SettingsTools.OnPrintoutLanguage -= new SettingsTools.OnPrintoutLanguageChangeHandler(SettingsTools_OnPrintoutLanguage);
		}
        /// <summary>
        /// Called by GetResult only when ResultCount is positive; the base returns null.
        /// </summary>
        protected virtual object GetSelectedResult()
        {
            return null;
        }
      
		/// <summary>
		/// Runs on each SettingsTools unit change while the control is subscribed; the base ignores
		/// it.
		/// </summary>
		protected virtual void ChangeUnit()
		{}

		/// <summary>
		/// Runs on each printout language change while subscribed; the base ignores it.
		/// </summary>
		protected virtual void ChangePrintoutLanguage()
		{ }
		/// <summary>
		/// Base returns null, so callers must handle a tab that exposes no filters.
		/// </summary>
		public virtual FilterCollection GetCalculationInterfaceFilters()
		{
			return null;

		}
		public virtual bool GetCalculationInterfaceICFilter()
		{
			return false;
		}

        /// <summary>
        /// Forwards the caller's sender and event args unchanged, not this control, to
        /// StartProductSelectorEvent listeners.
        /// </summary>
        public void OnStartProductSelector(object sender, EventArgs e)
        {
            if (this.StartProductSelectorEvent != null)
                this.StartProductSelectorEvent(sender, e);
        }

        public void OnCreateQuote(object sender, EventArgs e, CalculationResult res)
        {
            if (this.CreateQuoteEvent != null)
                this.CreateQuoteEvent(sender, e, res);
        }

        public void OnAddToBasket(object sender, EventArgs e, object res)
        {
            // Open filter and fluid drop-downs are closed before listeners run, so the basket
            // handler never acts while a drop-down is still open.
            Utils.CloseFilterDropDownIfOpened(sender, e);
            Utils.CloseFluidAutoIfOpened(sender, e);
            if (this.AddToBasketEvent != null)
                this.AddToBasketEvent(sender, e, res);
        }
		private void SettingsTools_OnUnitChange(object sender, EventArgs e)
		{
            ChangeUnit();
		}

        private void SettingsTools_OnPrintoutLanguage(object sender, EventArgs e)
        {
            ChangePrintoutLanguage();
        }
        

        /// <summary>
        /// Pushes each array in the list into the HTML content, using index 1 as the value and
        /// index 2 as the quantity kind; index 0 is ignored. Each array needs at least three
        /// elements. A null key adds nothing.
        /// </summary>
        private void AddDimValue(KeyValuePair<string, List<string[]>> kvpDim, string DimName)
        {
            if (kvpDim.Key != null)
            {
                for (int i = 0; i < kvpDim.Value.Count; i++)
                {
                    string[] DimValueArray = kvpDim.Value[i];
                    // For names starting with "NND", the first entry gets a "min_" prefix and
                    // every later one "max_". For example, "NND F2/P2" with two entries "25" and
                    // "40" gives min_NND F2/P2 = 25 and max_NND F2/P2 = 40. Other names pass every
                    // entry under the same name.
                    if (i == 0) // for the first item in the list
                    {
                        if(DimName.StartsWith("NND"))
                            m_HTMLContent.AddDimAsSSPVal(string.Format("{0}{1}", "min_", DimName), DimValueArray[1], DimValueArray[2]);
                        else
                            m_HTMLContent.AddDimAsSSPVal(DimName, DimValueArray[1], DimValueArray[2]);
                    }
                    else
                    {
                        if (DimName.StartsWith("NND"))
                            m_HTMLContent.AddDimAsSSPVal(string.Format("{0}{1}", "max_", DimName), DimValueArray[1], DimValueArray[2]);
                        else
                            m_HTMLContent.AddDimAsSSPVal(DimName, DimValueArray[1], DimValueArray[2]);
                    }
                }
            }
        }

        /// <summary>
        /// Stores Dimension values of selected article into a list
        /// </summary>
        /// <param name="DimDataList"></param>
        /// <param name="DimName"></param>
        private void AddToDimList_SelectedArticle(List<string[]> DimDataList, string DimName)
        {
            // The basket list accepts duplicate names; CreateSSPDimValuesForPS clears it first, so
            // each run rebuilds it from scratch in insertion order.
            Calculation_Basket.ProductData.DimensionalDataForSelectedArticle.Add(new KeyValuePair<string, List<string[]>>(DimName, DimDataList));
            // The same data then goes to the HTML content, so the basket list and the tab stay in
            // step entry for entry.
            AddDimValue(new KeyValuePair<string, List<string[]>>(DimName, DimDataList), DimName);
        }


        /// <summary>
        /// Rebuilds all dimension data for the product-selection result held in the basket. The
        /// result's UserData must be a HeatExchangerData, or the casts throw. Letter dimensions
        /// come first, then the measured values from the CBEmeas row whose XPC matches the basket's
        /// ExXPC.
        /// </summary>
        internal void CreateSSPDimValuesForPS()
        {
            List<string[]> DimValueList;
            CalculationResult cr = Calculation_Basket.ProductData.ProdSelCalcResult;
            m_DimValues.Clear();
            Calculation_Basket.ProductData.DimensionalDataForSelectedArticle.Clear();
            // Stays 0 unless Plates has a value and all four F terms pass their checks. It then
            // equals F_Start + F_Plate × (Plates − F_LessChpl) + F_Add; for example, 10 + 2.4 ×
            // (30 − 2) + 1 = 78.2.
            decimal plates = 0;
            //F related calculations are taken from the SSP Excel
            if (cr.OutputValues["Plates"].Value != null)
            {
                if (!Convert.ToString(((HeatExchangerData)cr.UserData).F_Start).Equals(""))
                {
                    if (!Convert.ToString(((HeatExchangerData)cr.UserData).F_Plate).Equals(""))
                    {
                        if (!Convert.ToString(((HeatExchangerData)cr.UserData).F_LessChpl).Equals(""))
                        {
                            if (!Convert.ToString(((HeatExchangerData)cr.UserData).F_Add).Equals(""))
                            {
                                plates = Convert.ToDecimal((((HeatExchangerData)cr.UserData).F_Start) + (((HeatExchangerData)cr.UserData).F_Plate) * (Convert.ToDouble(cr.OutputValues["Plates"].Value) - ((HeatExchangerData)cr.UserData).F_LessChpl) + (((HeatExchangerData)cr.UserData).F_Add));
                            }
                        }
                    }
                }
            }
            // Each letter field is a string added only when non-empty. The fixed order A, B, C, D,
            // E_1, E_2, F, G to V is the order the entries appear in the basket list and the tab.
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).A))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "A", ((HeatExchangerData)cr.UserData).A.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList,"A");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).B))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "B", ((HeatExchangerData)cr.UserData).B.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "B");

            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).C))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "C", ((HeatExchangerData)cr.UserData).C.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "C");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).D))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "D", ((HeatExchangerData)cr.UserData).D.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "D");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).E_1))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "E_1", ((HeatExchangerData)cr.UserData).E_1.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "E_1");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).E_2))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "E_2", ((HeatExchangerData)cr.UserData).E_2.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "E_2");
            }
            // F is added only when the computed height is non-zero and both tolerance strings are
            // present. Math.Round on a decimal rounds halves to even by default, so 78.25 becomes
            // 78.2, and Convert.ToString uses the current culture's decimal separator.
            if (plates != 0 && !string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).Tol_F_pos_percent) && !string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).Tol_F_neg_percent))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "F", Convert.ToString(Math.Round(plates, 1)), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "F");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).G))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "G", ((HeatExchangerData)cr.UserData).G.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "G");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).H))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "H", ((HeatExchangerData)cr.UserData).H.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "H");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).I))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "I", ((HeatExchangerData)cr.UserData).I.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "I");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).J))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "J", ((HeatExchangerData)cr.UserData).J.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "J");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).K))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "K", ((HeatExchangerData)cr.UserData).K.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "K");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).L))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "L", ((HeatExchangerData)cr.UserData).L.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "L");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).M))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "M", ((HeatExchangerData)cr.UserData).M.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "M");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).N))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "N", ((HeatExchangerData)cr.UserData).N.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "N");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).O))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "O", ((HeatExchangerData)cr.UserData).O.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "O");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).P))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "P", ((HeatExchangerData)cr.UserData).P.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "P");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).Q))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "Q", ((HeatExchangerData)cr.UserData).Q.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "Q");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).R))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "R", ((HeatExchangerData)cr.UserData).R.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "R");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).S))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "S", ((HeatExchangerData)cr.UserData).S.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "S");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).T))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "T", ((HeatExchangerData)cr.UserData).T.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "T");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).U))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "U", ((HeatExchangerData)cr.UserData).U.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "U");
            }
            if (!string.IsNullOrEmpty(((HeatExchangerData)cr.UserData).V))
            {
                DimValueList = new List<string[]>();
                DimValueList.Add(new string[] { "V", ((HeatExchangerData)cr.UserData).V.ToString(), "Length" });
                AddToDimList_SelectedArticle(DimValueList, "V");
            }

            // The products data set is loaded from the database on first use and reused by later
            // calls.
            if (Calculation_Basket.ProductData.ProdSelDataSet == null)
            {
                Calculation_Basket.ProductData.ProdSelDataSet = Database.GetDatabase().Products;
            }
            {

                // Single quotes in XPC are doubled to escape them in the DataTable filter, so A'B
                // becomes XPC='A''B'. Only the first matching row is used; with no match none of
                // the measured values below are added.
                DataRow[] dr = Calculation_Basket.ProductData.ProdSelDataSet.Tables["CBEmeas"].Select("XPC='" + Convert.ToString(Calculation_Basket.ProductData.ExXPC).Replace("'", "''") + "'");
                if (dr.Length > 0)
                {
                    //H
                    decimal Height = 0;
                    // The result is Weight_Start + Weight_Plate × (Plates − Weight_LessChpl); for
                    // example, 5 + 0.4 × (30 − 2) = 16.2. It stays 0 if any of the three columns
                    // is DBNull or the Plates SIValue is null.
                    if (!(dr[0]["Weight_Start"] is System.DBNull) && !(dr[0]["Weight_Plate"] is System.DBNull) && cr.OutputValues["Plates"].SIValue != null && !(dr[0]["Weight_LessChpl"] is System.DBNull))
                    {
                        Height = Convert.ToDecimal(Convert.ToDouble(dr[0]["Weight_Start"]) + Convert.ToDouble(dr[0]["Weight_Plate"]) * (Convert.ToDouble(cr.OutputValues["Plates"].Value) - Convert.ToDouble(dr[0]["Weight_LessChpl"])));
                    }

                    decimal totVol = 0; decimal totVol2 = 0;
                    // When a Channels11 output exists, the inner and outer counts come from
                    // Channels11 and Channels21; otherwise Channels1 and Channels2 are used. A
                    // calculation method containing "Dual" doubles the inner volume: 0.05 × 14 =
                    // 0.7, or 1.4 for Dual.
                    if (!dr[0]["ChannelVolume"].ToString().Equals(""))
                    {
                        if (cr.OutputValues["Channels11"] != null)
                        {
                            if (Calculation_Basket.ProductData.ProdSelCalcResult.CalculationMethod.Contains("Dual"))
                                totVol = (Convert.ToDecimal(dr[0]["ChannelVolume"]) * 2) * Convert.ToDecimal(cr.OutputValues["Channels11"].Value);
                            else
                                totVol = Convert.ToDecimal(dr[0]["ChannelVolume"]) * Convert.ToDecimal(cr.OutputValues["Channels11"].Value);
                            totVol2 = Convert.ToDecimal(dr[0]["ChannelVolume"]) * Convert.ToDecimal(cr.OutputValues["Channels21"].Value);
                        }
                        else if (cr.OutputValues["Channels1"].Value != null)
                        {
                            if (Calculation_Basket.ProductData.ProdSelCalcResult.CalculationMethod.Contains("Dual"))
                                totVol = (Convert.ToDecimal(dr[0]["ChannelVolume"]) * 2) * Convert.ToDecimal(cr.OutputValues["Channels1"].Value.Value);
                            else
                                totVol = Convert.ToDecimal(dr[0]["ChannelVolume"]) * Convert.ToDecimal(cr.OutputValues["Channels1"].Value.Value);
                            totVol2 = Convert.ToDecimal(dr[0]["ChannelVolume"]) * Convert.ToDecimal(cr.OutputValues["Channels2"].Value.Value);
                        }
                    }
                    // Runs after the block above, so a non-empty ChannelVolume2 replaces the outer
                    // volume computed from ChannelVolume.
                    if (!dr[0]["ChannelVolume2"].ToString().Equals(""))
                    {
                        if (cr.OutputValues["Channels21"] != null)
                        {
                            totVol2 = Convert.ToDecimal(dr[0]["ChannelVolume2"]) * Convert.ToDecimal(cr.OutputValues["Channels21"].Value);
                        }
                        else if (cr.OutputValues["Channels2"].Value != null)
                        {
                            totVol2 = Convert.ToDecimal(dr[0]["ChannelVolume2"]) * Convert.ToDecimal(cr.OutputValues["Channels2"].Value.Value);
                        }
                    }

                    DimValueList = new List<string[]>();
                    // Total weight is the per-unit weight times ParallelUnits, rounded to two
                    // decimals; for example, 16.2 × 2 gives 32.4.
                    DimValueList.Add(new string[] { "Total weight", Convert.ToString(Math.Round((Height * Convert.ToDecimal(cr.OutputValues["ParallelUnits"].Value)), 2)), "Mass" });
                    AddToDimList_SelectedArticle(DimValueList, "Total weight");
                    DimValueList = new List<string[]>();
                    DimValueList.Add(new string[] { "Hold-up volume, inner circuit", Convert.ToString(totVol), "Volume" });
                    AddToDimList_SelectedArticle(DimValueList, "Hold-up volume, inner circuit");
                    DimValueList = new List<string[]>();
                    DimValueList.Add(new string[] { "Hold-up volume, outer circuit", Convert.ToString(totVol2), "Volume" });
                    AddToDimList_SelectedArticle(DimValueList, "Hold-up volume, outer circuit");
                    DimValueList = new List<string[]>();
                    // The area uses the output's already formatted text, while the other entries
                    // use raw numbers.
                    DimValueList.Add(new string[] { "Total heat transfer area", cr.OutputValues["HeatTransferArea"].FormattedValue, "Area" });
                    AddToDimList_SelectedArticle(DimValueList, "Total heat transfer area");
                    DimValueList = new List<string[]>();



                    // Added even when the computed height is 0, giving "0", unlike F, which is
                    // skipped in that case.
                    DimValueList.Add(new string[] { "Plate-pack height", Convert.ToString(Math.Round(plates, 1)), "Length" });
                    AddToDimList_SelectedArticle(DimValueList, "Plate-pack height");
                    // Checks the columns PortSize1 to PortSize6, adding an entry named "PortSize
                    // F{i}/P{i}" only for those that are non-empty.
                    for (int i = 1; i < 7; i++)
                    {
                        if (!dr[0]["PortSize" + i].ToString().Equals(""))
                        {
                            string PortSizes = string.Format("PortSize F{0}/P{1}", i, i);
                            string translatedportSize = string.Format("{0} F{1}/P{2}", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.Portsize", SettingsTools.DefaultPrintoutLanguage, "Port size"), i, i);
                            DimValueList = new List<string[]>();
                            DimValueList.Add(new string[] { PortSizes, dr[0]["PortSize" + i].ToString(), "Length" });
                            AddToDimList_SelectedArticle(DimValueList, PortSizes);
                        }
                    }
                    for (int i = 1; i < 7; i++)
                    {
                        DimValueList = new List<string[]>();
                        if (!dr[0]["NND" + i].ToString().Equals(""))
                        {
                            string NNDPortSizes = string.Format("NND F{0}/P{1}", i, i);
                            // NND columns hold one value or a min;max pair split on ';'. "25;40"
                            // gives min 25 and max 40, and "25" gives only min. Any other number
                            // of parts also keeps only the first as min.
                            string[] portData = dr[0]["NND" + i].ToString().Split(';');
                            DimValueList = new List<string[]>();


                            if (portData.Length > 0)
                            {

                                DimValueList.Add(new string[] { "min_" + NNDPortSizes, portData[0], "Length" });
                                if (portData.Length == 2)
                                    DimValueList.Add(new string[] { "max_" + NNDPortSizes, portData[1], "Length" });
                                // The basket keeps the prefixed names stored in the arrays, while
                                // AddDimValue derives its own min_ and max_ names from
                                // NNDPortSizes for the HTML content.
                                AddToDimList_SelectedArticle(DimValueList, NNDPortSizes);
                            }
                        }

                    }
                    DimValueList = new List<string[]>();
                    // Press depth and channel plate thickness are always added; a DBNull column
                    // becomes an empty string through ToString.
                    DimValueList.Add(new string[] { "Press depth", dr[0]["PressDepth"].ToString(), "Length" });
                    AddToDimList_SelectedArticle(DimValueList, "Press depth");
                    DimValueList = new List<string[]>();
                    DimValueList.Add(new string[] { "Channel plate thickness", dr[0]["ChanPlThickn"].ToString(), "Length" });
                    AddToDimList_SelectedArticle(DimValueList, "Channel plate thickness");
                }
            }
        }
        /// <summary>
        /// Standard designer dispose: the components container is released only on an explicit
        /// dispose, and the base control is always disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; Dock Fill, set later in the constructor, overrides the fixed size
        /// assigned here.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Calculation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "Calculation";
            this.Size = new System.Drawing.Size(1040, 688);
            this.ResumeLayout(false);

        }

    }
}
