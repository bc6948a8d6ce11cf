/*
 * Holds the state behind one product selection and one system selection, plus the empty schema of
 * a product basket table. ProductData keeps selection strings, plate counts, an XPC string made of
 * parts separated by '*', and six-slot F and P arrays. Setting ExXPC to a string with exactly
 * seven parts overwrites the class, type, size, material, subtype, execution and pressure fields.
 * Passes and Description are worked out again from the current XPC on every read. SystemData keeps
 * a string-keyed dictionary of ProductData objects beside a system result, and
 * ProductBasketContent builds a fixed 36-column DataTable that holds one row per basket entry.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Security.Cryptography;

using System.Drawing.Drawing2D;
using SELDALIX.SSP.Filters;


namespace SELDALIX.SSP
{
    #region Internal Classes

    /// <summary>
    /// Holds one product selection. Fields marked NonSerialized are left out of binary
    /// serialization and are null after deserializing, so callers must fill them again. These are
    /// the selector dataset, the calculation result, the calculation inputs, the system output
    /// values and the port configuration list.
    /// </summary>
    [Serializable()]
    class ProductData
    {
        #region Members

        [NonSerialized]
        private DataSet m_dsProductSelector = null;
        [NonSerialized]
        private CalculationResult m_ProdSelCalcResult = null;

        /// <summary>
        /// Accessory rows exposed through ExAccessories; Clear sets this back to null.
        /// </summary>
        DataTable m_SelectedAccessories = null;

        bool m_CoCurrent = false;
        /// <summary>
        /// Two-slot plate-count array. Clear replaces it with a fresh array of two zeros, but the
        /// ExNoOfPlates setter accepts an array of any length.
        /// </summary>
        int[] m_NoP = new int[2];
        bool m_PortSwitched = false;
        /// <summary>
        /// Stored exactly as assigned. Each getter trims on read, and UpdateXPC writes these fields
        /// directly without going through the setters.
        /// </summary>
        string m_selClass, m_selSize, m_selType, m_selSubType, m_selExecution, m_selMaterial, m_selPressure, m_selFactory, m_selWarehouse;
        double m_GWP100Value = 0.0;
        string m_ExDenom = null;
        int m_Quantity = 0;
        string m_BasicArtNo = null;
        string m_XPC = null;
        string m_Note1 = null;
        string m_Height = null;
        string m_ToleransPlus = null;
        string m_ToleransMinus = null;
        /// <summary>
        /// The four six-slot arrays start as six nulls each. Clear swaps in new arrays rather than
        /// emptying the old ones, so callers still holding an old array keep its contents.
        /// </summary>
        string[] m_FValue = new string[6];
        string[] m_PValue = new string[6];
        string[] m_PDesc = new string[6];
        string[] m_FDesc = new string[6];
        string m_Passes = null;
        string m_Warehouse = null;

        [NonSerialized]
        private SSPValueCollection m_CalculationInputs;
        [NonSerialized]
        private SSPValueCollection m_SystemOutputValues;
        /// <summary>
        /// Unlike SystemOutputValues, the two LMTD lists are not marked NonSerialized, so they stay
        /// with the object through serialization.
        /// </summary>
        private List<KeyValuePair<string, string>> m_SystemLMTDValues;
        private List<KeyValuePair<string, string>> m_SystemLMTDUnits;

        /// <summary>
        /// Both dimensional-data lists start empty rather than null, so callers can add to them at
        /// once. Their setters can still replace them with null.
        /// </summary>
        List<KeyValuePair<string, List<string[]>>> m_DimensionalDataForSelectedResult = new List<KeyValuePair<string, List<string[]>>>();
        List<KeyValuePair<string, List<string[]>>> m_DimensionalDataForSelectedArticle = new List<KeyValuePair<string, List<string[]>>>();

        QuoteExtraData m_ExtraDataForQuote;

        /// <summary>
        /// Plate-count bounds; nothing in this class checks them against each other or against
        /// ExNoOfPlates.
        /// </summary>
        int m_MaxAllowedNoOfPlates;
        int m_MinAllowedNoOfPlates;

        bool m_IsWeightedCondition = false;

        #region whether index is string or not
        bool m_ProductType;

        string m_ProductIndex;
        #endregion

        BPHEType m_BPHEUnitType;

        string m_CalculationMethod;

        string m_CalculationType;

        string m_DisplayName;

        Filters.StandardSizes.DualTypes m_DualType;

        string m_HEDisplayName = string.Empty;
        #endregion

        #region Connection Impact Calculator

        /// <summary>
        /// Has no initializer, so it is null until assigned, and it is null again after
        /// deserialization. ConImpactSelectedConnectionInfo below starts empty and is serialized.
        /// </summary>
        [NonSerialized]
        internal Dictionary<string, UserControls.ConnImpact.Utils.PortConfiguration[]> PortConfigurationList;
        /// <summary>
        /// It stores the connection parameters values used in calculation 
        /// </summary>
        internal List<string[]> ConImpactSelectedConnectionInfo = new List<string[]>();


        #endregion

        #region Properties

        /// <summary>
        /// The backing field is NonSerialized, so this value does not survive serialization.
        /// </summary>
        public SSPValueCollection CalculationInputs
        {
            get { return m_CalculationInputs; }
            set { m_CalculationInputs = value; }
        }
        /// <summary>
        /// for HDL Steam/Water calculations.
        /// </summary>
        public SSPValueCollection SystemOutputValues
        {
            get { return m_SystemOutputValues; }
            set { m_SystemOutputValues = value; }
        }
        /// <summary>
        /// for HDL Steam/Water calculations.
        /// </summary>
        public List<KeyValuePair<string, string>> SystemLMTDValues
        {
            get { return m_SystemLMTDValues; }
            set { m_SystemLMTDValues = value; }
        }
        /// <summary>
        /// for HDL Steam/Water calculations.
        /// </summary>
        public List<KeyValuePair<string, string>> SystemLMTDUnits
        {
            get { return m_SystemLMTDUnits; }
            set { m_SystemLMTDUnits = value; }
        }

      internal  BPHEType BPHEUnitType
        {
            get { return m_BPHEUnitType; }
            set { m_BPHEUnitType = value; }
        }

        #region whether index is string or not

      public bool ProductType
        {
            get { return m_ProductType; }
            set { m_ProductType = value; }
        }

       public string ProductIndex
        {
            get { return m_ProductIndex; }
            set { m_ProductIndex = value; }
        }

        #endregion

        public Filters.StandardSizes.DualTypes DualType
        {
            get { return m_DualType; }
            set { m_DualType = value; }
        }


        public string CalculationMethod
        {
            get { return m_CalculationMethod; }
            set { m_CalculationMethod = value; }
        }

     

        public string CalculationType
        {
            get { return m_CalculationType; }
            set { m_CalculationType = value; }
        }

        public string DisplayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }

        public string HEDisplayName
        {
            get { return m_HEDisplayName; }
            set { m_HEDisplayName = value; }
        }

        public List<KeyValuePair<string, List<string[]>>> DimensionalDataForSelectedArticle
        {
            get { return m_DimensionalDataForSelectedArticle; }
            set { m_DimensionalDataForSelectedArticle = value; }
        }

        public List<KeyValuePair<string, List<string[]>>> DimensionalDataForSelectedResult
        {
            get { return m_DimensionalDataForSelectedResult; }
            set { m_DimensionalDataForSelectedResult = value; }
        }

        public int MaxAllowedNoOfPlates
        {
            get { return m_MaxAllowedNoOfPlates; }
            set { m_MaxAllowedNoOfPlates = value; }
        }
        public int MinAllowedNoOfPlates
        {
            get { return m_MinAllowedNoOfPlates; }
            set { m_MinAllowedNoOfPlates = value; }
        }
        public bool PortSwitched
        {
            get { return m_PortSwitched; }
            set { m_PortSwitched = value; }
        }
        public bool IsWeightedCondition
        {
            get { return m_IsWeightedCondition; }
            set { m_IsWeightedCondition = value; }
        }
        public bool CoCurrent
        {
            get { return m_CoCurrent; }
            set { m_CoCurrent = value; }
        }
        public string ExDenom
        {
            // A null value passes through unchanged, and any other value is trimmed only on read.
            // For example, a stored " AB " reads back as "AB" while the field keeps its spaces.
            // The other string getters below follow the same pattern.
            get { return m_ExDenom == null ? m_ExDenom : m_ExDenom.Trim(); }
            set { m_ExDenom = value; }
        }
        public string SelClass
        {
            get { return m_selClass == null ? m_selClass : m_selClass.Trim(); }
            set { m_selClass = value; }
        }
        public string SelSize
        {
            get { return m_selSize == null ? m_selSize : m_selSize.Trim(); }
            set { m_selSize = value; }
        }
        public string SelType
        {
            get { return m_selType == null ? m_selType : m_selType.Trim(); }
            set { m_selType = value; }
        }

        public string SelSubType
        {
            get { return m_selSubType == null ? m_selSubType : m_selSubType.Trim(); }
            set { m_selSubType = value; }
        }

        public string SelExecution
        {
            get { return m_selExecution == null ? m_selExecution : m_selExecution.Trim(); }
            set { m_selExecution = value; }
        }

        public string SelMaterial
        {
            get { return m_selMaterial == null ? m_selMaterial : m_selMaterial.Trim(); }
            set { m_selMaterial = value; }
        }
        public string SelPressure
        {
            get { return m_selPressure == null ? m_selPressure : m_selPressure.Trim(); }
            set { m_selPressure = value; }
        }

        public string SelFactory
        {
            get { return m_selFactory == null ? m_selFactory : m_selFactory.Trim(); }
            set { m_selFactory = value; }
        }

        public string SelWarehouse
        {
            get { return m_selWarehouse == null ? m_selWarehouse : m_selWarehouse.Trim(); }
            set { m_selWarehouse = value; }
        }

        /// <summary>
        /// Returns the array itself rather than a copy, so writing to an element changes this
        /// object's plate counts.
        /// </summary>
        public int[] ExNoOfPlates
        {
            get { return m_NoP; }
            set { m_NoP = value; }
        }

        public int ExQuantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }
        public double GWP100Value
        {
            get { return m_GWP100Value; }
            set { m_GWP100Value = value; }
        }
        public string ExXPC
        {
            get { return m_XPC == null ? m_XPC : m_XPC.Trim(); }
            // The raw value is stored first, then split if it contains '*'. The split runs on the
            // untrimmed value, so parts keep their spaces until the selection getters trim them.
            // UpdateXPC acts only on exactly seven parts; with six parts, for example, the value
            // is stored but no selection field changes.
            set
            {
                m_XPC = value;

                if (m_XPC != null && m_XPC.Contains("*"))
                {
                    UpdateXPC(m_XPC.Split('*'));
                }
            }
        }
        public string ExNote1
        {
            get { return m_Note1 == null ? m_Note1 : m_Note1.Trim(); }
            set { m_Note1 = value; }
        }
        public string ExHeight
        {
            get { return m_Height == null ? m_Height : m_Height.Trim(); }
            set { m_Height = value; }
        }
        public string ExToleransPlus
        {
            get { return m_ToleransPlus == null ? m_ToleransPlus : m_ToleransPlus.Trim(); }
            set { m_ToleransPlus = value; }
        }
        public string ExToleransMinus
        {
            get { return m_ToleransMinus == null ? m_ToleransMinus : m_ToleransMinus.Trim(); }
            set { m_ToleransMinus = value; }
        }

        public string ExBasicArtNo
        {
            get { return m_BasicArtNo == null ? m_BasicArtNo : m_BasicArtNo.Trim(); }
            set { m_BasicArtNo = value; }
        }

        public DataTable ExAccessories
        {
            get { return m_SelectedAccessories; }
            set { m_SelectedAccessories = value; }
        }
        public DataSet ProdSelDataSet
        {
            get { return m_dsProductSelector; }
            set { m_dsProductSelector = value; }
        }
      
        public CalculationResult ProdSelCalcResult
        {
            get { return m_ProdSelCalcResult; }
            set { m_ProdSelCalcResult = value; }
        }
        public string[] FValue
        {
            get { return m_FValue; }
            set { m_FValue = value; }
        }
        public string[] PValue
        {
            get { return m_PValue; }
            set { m_PValue = value; }
        }
        public string[] FDesc
        {
            get { return m_FDesc; }
            set { m_FDesc = value; }
        }
        public string[] PDesc
        {
            get { return m_PDesc; }
            set { m_PDesc = value; }
        }
        public QuoteExtraData ExtraDataForQuote
        {
            get { return m_ExtraDataForQuote; }
            set { m_ExtraDataForQuote = value; }
        }
        /// <summary>
        /// Returns the sixth '*'-separated part of the trimmed XPC, or empty when XPC is null or
        /// empty. An XPC with fewer than six parts also gives empty. The m_Passes field is not
        /// read here.
        /// </summary>
        public string Passes
        {
            get
            {
                // An empty or null XPC short-circuits here, before any split is attempted.
                if (string.IsNullOrEmpty(this.ExXPC))
                    return string.Empty;

                string result = null;
                string[] xpcarray = this.ExXPC.Split('*');
                // With "A*B" the array is padded to six entries, slot 5 is null, and string.Format
                // turns the null into an empty string. With "A*B*C*D*E*F*G" the result is "F", the
                // same part UpdateXPC stores as the execution.
                if (xpcarray.Length < 6)
                    Array.Resize(ref xpcarray, 6);
                result = string.Format("{0}", xpcarray[5]);

                return result;
            }
        }

        public string Warehouse
        {
            get { return m_Warehouse; }
            set { m_Warehouse = value; }
        }





        public string Description
        {
            // Builds a label from XPC parts: parts 1, 2 and 4 are joined with no separator, then
            // "/" plus part 5, "-" plus part 3 and "-" plus part 6 are added when those parts are
            // non-empty. Part 0 is never used. For example, "A*B*C*D*E*F*G" gives "BCE/F-D-G".
            get
            {
                if (string.IsNullOrEmpty(this.ExXPC))
                    return string.Empty;

                StringBuilder result = new StringBuilder();
                string[] xpcarray = this.ExXPC.Split('*');
                // Padding to seven slots makes indexes 1 to 6 always valid. StringBuilder.Append
                // adds nothing for the null padding slots, so "A*B" gives just "B".
                if (xpcarray.Length < 7)
                    Array.Resize(ref xpcarray, 7);
              
                result.Append(xpcarray[1]);
                result.Append(xpcarray[2]);

                result.Append(xpcarray[4]);

                if (!string.IsNullOrEmpty(xpcarray[5]))
                {
                    result.Append("/");
                    result.Append(xpcarray[5]);
                }

                if (!string.IsNullOrEmpty(xpcarray[3]))
                {
                    result.Append("-");
                    result.Append(xpcarray[3]);
                }

                if (!string.IsNullOrEmpty(xpcarray[6]))
                {
                    result.Append("-");
                    result.Append(xpcarray[6]);
                }

                // The final Trim removes spaces at both ends of the joined label only; spaces
                // inside parts stay.
                return result.ToString().Trim();
            }
        }
      

        #endregion

        /// <summary>
        /// Resets the listed fields to their starting values. The m_XPC field is nulled directly,
        /// so UpdateXPC does not run. Fields not listed keep their values, including factory,
        /// warehouse, PortSwitched, calculation inputs, dimensional data, plate bounds and display
        /// names.
        /// </summary>
        internal void Clear()
        {
            m_dsProductSelector = null;
            m_ProdSelCalcResult = null;

            m_SelectedAccessories = null;
            m_CoCurrent = false;
            m_selClass = null;
            m_selSize = null; 
            m_selType = null;
            m_selSubType = null;
            m_selExecution = null;
            m_selMaterial = null;
            m_selPressure = null;
            m_ExDenom = null;
            m_NoP = new int[2];
            m_Quantity = 0;
            m_BasicArtNo = null;
            m_XPC = null;
            m_Note1 = null;
            m_Height = null;
            m_ToleransPlus = null;
            m_ToleransMinus = null;
            m_PDesc = new string[6];
            m_FDesc = new string[6];
            m_PValue = new string[6];
            m_FValue = new string[6];
            m_ExtraDataForQuote = null;
            m_Passes = null;
            m_GWP100Value = 0.0;

        }

        /// <summary>
        /// Update XPC based on user modification.
        /// </summary>
        /// <param name="XPC"></param>
        internal void UpdateXPC(string[] XPC)
        {
            // Parts map in order to class, type, size, material, subtype, execution and pressure.
            // Any other count is ignored without error. When called from the ExXPC setter the
            // array comes from Split, so it is never null.
            if (XPC.Length == 7)
            {
                m_selClass = XPC[0];
                m_selType = XPC[1];
                m_selSize = XPC[2];
                m_selMaterial = XPC[3];
                m_selSubType = XPC[4];
                m_selExecution = XPC[5];
                m_selPressure = XPC[6];
            }
        }
    }

    /// <summary>
    /// Holds one system selection: the system result, a display name and application name, and the
    /// products of the system keyed by string. Unlike ProductData, it is not marked Serializable.
    /// </summary>
    class SystemData
    {
        /// <summary>
        /// Stores the Systems calculation Result
        /// </summary>
        ApplicationResult m_SystemSelCalcResult = null;
        /// <summary>
        /// Starts empty. The setter can replace the whole dictionary, and Clear empties whichever
        /// dictionary is current at that time.
        /// </summary>
        Dictionary<string, ProductData> m_Products = new Dictionary<string, ProductData>();
        string m_DisplayName = string.Empty;
        string m_DisplayAppName = string.Empty;
        /// <summary>
        /// The selector dataset and application result are NonSerialized, which matters only if
        /// this object is serialized by a mechanism that honours the attribute.
        /// </summary>
        [NonSerialized]
        private DataSet m_dsProductSelector = null;
        [NonSerialized]
        private CalculationResult m_ProdSelAppResult = null;

        string m_CalculationType = string.Empty;

        internal DataSet ProductSelectorDataSet
        {
            get { return m_dsProductSelector; }
            set { m_dsProductSelector = value; }
        }

   
        internal CalculationResult ProdSelAppResult
        {
            get { return m_ProdSelAppResult; }
            set { m_ProdSelAppResult = value; }
        }

        public string DisplayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }

        public string DisplayAppName
        {
            get { return m_DisplayAppName; }
            set { m_DisplayAppName = value; }
        }

        internal ApplicationResult SystemSelCalcResult
        {
            get { return m_SystemSelCalcResult; }
            set { m_SystemSelCalcResult = value; }
        }

        internal Dictionary<string, ProductData> Products
        {
            get { return m_Products; }
            set { m_Products = value; }
        }


        public string CalculationType
        {
            get { return m_CalculationType; }
            set { m_CalculationType = value; }
        }

        /// <summary>
        /// Resets only the system result and DisplayName and empties Products. DisplayAppName,
        /// CalculationType, the dataset and ProdSelAppResult keep their values. Products is emptied
        /// in place, so any other holder of the same dictionary sees it empty, while the removed
        /// ProductData objects are not cleared themselves.
        /// </summary>
        internal void Clear()
        {
            m_SystemSelCalcResult = null;

            DisplayName = string.Empty;

            Products.Clear();
        }
    }

    /// <summary>
    /// Builds the schema of the basket table, with one row per basket entry. All columns are
    /// created from a name only, so each has the default string type. No primary key is set, so
    /// nothing here stops two rows from sharing an ID.
    /// </summary>
    class ProductBasketContent
    {
       /// <summary>
       /// Exposed both as this public field and through AllProductData. Assigning a new table
       /// through either one drops the schema built by the constructor.
       /// </summary>
       public DataTable AllProducts = new DataTable("AllProducts");
        public ProductBasketContent()
        {


            // DataTable column names must be distinct, so adding a second column with any of these
            // names to AllProducts would throw.
            DataColumn colId = new DataColumn("ID");
            DataColumn colSection = new DataColumn("CADsection");
            DataColumn colxml = new DataColumn("xml");
            DataColumn colXPC = new DataColumn("XPC");
            DataColumn colArtNo = new DataColumn("ArtNo");
            DataColumn colPlates = new DataColumn("Plates");
            DataColumn colArtDesc = new DataColumn("ArtDesc");
            DataColumn colF1 = new DataColumn("F1");
            DataColumn colF2 = new DataColumn("F2");
            DataColumn colF3 = new DataColumn("F3");
            DataColumn colF4 = new DataColumn("F4");
            DataColumn colF5 = new DataColumn("F5");
            DataColumn colF6 = new DataColumn("F6");
            DataColumn colP1 = new DataColumn("P1");
            DataColumn colP2 = new DataColumn("P2");
            DataColumn colP3 = new DataColumn("P3");
            DataColumn colP4 = new DataColumn("P4");
            DataColumn colP5 = new DataColumn("P5");
            DataColumn colP6 = new DataColumn("P6");
            DataColumn colNote1 = new DataColumn("Note1");
            DataColumn colHeight = new DataColumn("Height");
            DataColumn colTolPlus = new DataColumn("TolerancePlus");
            DataColumn colTolMinus = new DataColumn("ToleranceMinus");
            DataColumn colCad = new DataColumn("SaveCAD");
            DataColumn colCADName = new DataColumn("CADName");
            DataColumn colCADFormat = new DataColumn("CADformat");
            DataColumn colArticleNo1 = new DataColumn("AddArtNo1");
            DataColumn colArticleNo2 = new DataColumn("AddArtNo2");
            DataColumn colArticleNo3 = new DataColumn("AddArtNo3");
            DataColumn colArticleNo4 = new DataColumn("AddArtNo4");
            DataColumn colArticleNo5 = new DataColumn("AddArtNo5");
            DataColumn colArticleNo6 = new DataColumn("AddArtNo6");
            DataColumn colArticleNo7 = new DataColumn("AddArtNo7");
            DataColumn colArticleNo8 = new DataColumn("AddArtNo8");
            DataColumn colArticleNo9 = new DataColumn("AddArtNo9");
            DataColumn colArticleNo10 = new DataColumn("AddArtNo10");

            // The order of these Add calls fixes the column indexes: ID is 0, XPC is 3, F1 to F6
            // are 7 to 12, P1 to P6 are 13 to 18, and AddArtNo1 to AddArtNo10 are 26 to 35. Code
            // that reads columns by position depends on this order.
            AllProducts.Columns.Add(colId);
            AllProducts.Columns.Add(colSection);
            AllProducts.Columns.Add(colxml);
            AllProducts.Columns.Add(colXPC);
            AllProducts.Columns.Add(colArtNo);
            AllProducts.Columns.Add(colPlates);
            AllProducts.Columns.Add(colArtDesc);
            AllProducts.Columns.Add(colF1);
            AllProducts.Columns.Add(colF2);
            AllProducts.Columns.Add(colF3);
            AllProducts.Columns.Add(colF4);
            AllProducts.Columns.Add(colF5);
            AllProducts.Columns.Add(colF6);
            AllProducts.Columns.Add(colP1);
            AllProducts.Columns.Add(colP2);
            AllProducts.Columns.Add(colP3);
            AllProducts.Columns.Add(colP4);
            AllProducts.Columns.Add(colP5);
            AllProducts.Columns.Add(colP6);
            AllProducts.Columns.Add(colNote1);
            AllProducts.Columns.Add(colHeight);
            AllProducts.Columns.Add(colTolPlus);
            AllProducts.Columns.Add(colTolMinus);
            AllProducts.Columns.Add(colCad);
            AllProducts.Columns.Add(colCADName);
            AllProducts.Columns.Add(colCADFormat);
            AllProducts.Columns.Add(colArticleNo1);
            AllProducts.Columns.Add(colArticleNo2);
            AllProducts.Columns.Add(colArticleNo3);
            AllProducts.Columns.Add(colArticleNo4);
            AllProducts.Columns.Add(colArticleNo5);
            AllProducts.Columns.Add(colArticleNo6);
            AllProducts.Columns.Add(colArticleNo7);
            AllProducts.Columns.Add(colArticleNo8);
            AllProducts.Columns.Add(colArticleNo9);
            AllProducts.Columns.Add(colArticleNo10);
        }



        /// <summary>
        /// Returns and replaces the same table as the AllProducts field, with no copy made.
        /// </summary>
        public DataTable AllProductData
        {
            get { return AllProducts; }
            set { AllProducts = value; }
        }
    }


    #endregion
}
