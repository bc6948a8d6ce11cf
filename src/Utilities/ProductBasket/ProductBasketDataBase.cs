/*
 * Keeps the product basket XML file on disk and a set of static DataTables in step. ReadPBSdfData
 * loads the Product, System and MiscAccessories children of the PRODUCTBASKET root into SDFData
 * and NAAccessData. It adds one row per standalone Product and one per Product nested in a System,
 * and every row of a System shares the System's ProductIndex. WriteSDFData takes rows whose
 * UserAction is "Edit" or "Delete", rewrites or removes the matching nodes, saves the file and
 * passes the document to ProductExport.GenerateSDFDataFile. Every file method resolves the folder
 * the same way: the SDFDataPath setting when it is non-blank and exists, otherwise
 * SELDALIX\SSP\Products under the user's Personal folder. All state is static and shared by the
 * process: the tables, the last resolved PBFilePath, and the xmlDoc from which
 * UpdateCBEInfoInPBFile and AddXMLElement create elements, so those helpers work only during a
 * write, after the document has been loaded.
 */
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using System.Text;
using System.Collections;
using SELDALIX.SSP.UserControls;


namespace SELDALIX.SSP.Utilities.ProductBasket
{
    /// <summary>
    /// Calculation Basket database
    /// </summary>
    public class ProductBasketDataBase
    {       
        #region Private Variable

        /// <summary>
        /// XML Document
        /// </summary>
        private static XmlDocument xmlDoc;
        /// <summary>
        /// Added for all User Control product
        /// </summary>
        private static DataTable m_AllSDFData;
        /// <summary>
        /// Used to store backup data,which is used to restore the Browser 
        /// Basket that before edit or deleted
        /// </summary>
        private static DataTable m_BackupSDFDataBrowser;
        /// <summary>
        /// Used to store backup data,which is used to restore the Selector 
        /// Basket that before edit or deleted
        /// </summary>
        private static DataTable m_BackupSDFDataSelector;

        private static string m_CustomerID;

        /// <summary>
        /// Product basket file path
        /// </summary>
        private static string PBFilePath;
        /// <summary>
        /// Backs sbDeletedRowIndex; nothing in this class assigns it, so it stays null until a
        /// caller sets the property.
        /// </summary>
        private static StringBuilder m_sbDeletedRowIndex;
        /// <summary>
        /// Accessory rows (article number, denomination, quantity) taken from the MiscAccessories
        /// element; CreateNADataBase assigns this field itself, so calling it replaces any table
        /// already held here.
        /// </summary>
        private static DataTable m_NAAccessData;
        #endregion
       
        /// <summary>
        /// Plain accessor for the shared builder; it is null until some caller assigns one.
        /// </summary>
        public static StringBuilder sbDeletedRowIndex 
        {
            get 
            {
                return m_sbDeletedRowIndex;
            }
            set 
            {
                m_sbDeletedRowIndex = value;
            }
        }

        public static string CustomerID 
        {
            get 
            {
                return m_CustomerID;
            }
            set 
            {
                m_CustomerID = value;
            }
        }
        /// <summary>
        /// Used to read SDF data from file, and return data as a DataTable
        /// </summary>
        public static DataTable ReadSDFData()
        {
            // Delegates to ReadPBSdfData, which clears and refills the shared table from the file
            // on each call, so rows edited in memory but not yet written are replaced by what the
            // file holds. If the file is missing, the table is returned as it stands.
            return ReadPBSdfData();
        }
        /// <summary>
        /// Used to write SDF data to file
        /// </summary>
        public static void WriteSDFData()
        {
            //Writes datatable to an xml file in the user's home folde.
            WriteDataTableToXml();
        }
        /// <summary>
        /// All cade's collected through out the application and contained in a DataTable
        /// </summary>        
        public static DataTable SDFData
        {
            // Creates the empty schema on first access. WriteDataTableToXml reads the backing
            // field directly rather than this getter, so the table has to exist, through this
            // getter, a read or the setter, before a write runs.
            get
            {
                if (m_AllSDFData == null)
                {
                    m_AllSDFData = CreateDatabase();
                }
                return m_AllSDFData;
            }
            set
            {
                m_AllSDFData = value;
            }
        }
        /// <summary>
        /// Lazily built accessory table. ReadPBSdfData and ReadPBSdfDataForAccNA clear and refill
        /// the same instance, but a failed ReadPBSdfDataForAccNA discards it for a new one, so a
        /// reference kept by a caller can stop reflecting the file.
        /// </summary>
        public static DataTable NAAccessData
        {
            get
            {
                if (m_NAAccessData == null)
                {
                    m_NAAccessData = CreateNADataBase();
                }
                return m_NAAccessData;
            }
            set
            {
                m_NAAccessData = value;
            }
        }
        /// <summary>
        /// User to store backup data in Browser Basket
        /// </summary>
        public static DataTable BackupSDFDataBrowser
        {
            // Built by CreateDatabase like SDFData, so a backup has exactly the same columns and
            // rows can be copied across by column name; nothing in this class fills or restores
            // it.
            get
            {
                if (m_BackupSDFDataBrowser == null)
                {
                    m_BackupSDFDataBrowser = CreateDatabase();
                }
                return m_BackupSDFDataBrowser;
            }
            set
            {
                m_BackupSDFDataBrowser = value;
            }
        }
        /// <summary>
        /// Used to store backup data in Selector Basket
        /// </summary>
        public static DataTable BackupSDFDataSelector
        {
            // Same lazy construction and column layout as the Browser backup, held in its own
            // field so the two baskets' backups never share a table.
            get
            {
                if (m_BackupSDFDataSelector == null)
                {
                    m_BackupSDFDataSelector = CreateDatabase();
                }
                return m_BackupSDFDataSelector;
            }
            set
            {
                m_BackupSDFDataSelector = value;
            }
        }
        /// <summary>
        /// CreateDatabase
        /// </summary>
        private static DataTable CreateDatabase()
        {
            // Defines the basket row schema: ProductIndex is Int32 and every other column is a
            // string, with the text "null" standing for an absent value. Column order matters,
            // because UpdateCBEInfoInPBFile writes a column that is directly followed by one
            // ending in "Unit" as a single element carrying a Unit attribute. ReadPBSdfData stores
            // each CBE child element under the column of the same name, so every element name
            // found in the file must exist here.
            DataTable dtAllSDFData = new DataTable("AllSDFData");
            DataColumnCollection columns = dtAllSDFData.Columns;
            //1.ProductIndex
            columns.Add(new DataColumn("ProductIndex", System.Type.GetType("System.Int32")));
            //2.UserAction
            columns.Add(new DataColumn("UserAction", System.Type.GetType("System.String")));
            //3. CBE Product
            //3.1 CBEGroup
            columns.Add(new DataColumn("CBEGroup", System.Type.GetType("System.String")));
            //3.2 General
            columns.Add(new DataColumn("ArtNo",System.Type.GetType("System.String")));
            // ArtDesc through Plates1_PreStage have no Unit column right after them, so each is
            // written as a plain element without a Unit attribute.
            columns.Add(new DataColumn("ArtDesc",System.Type.GetType("System.String")));
            columns.Add(new DataColumn("Get_Description",System.Type.GetType("System.String")));            
            columns.Add(new DataColumn("Type",System.Type.GetType("System.String")));            
            columns.Add(new DataColumn("Quantity",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Plates1",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Plates1_AfterStage",System.Type.GetType("System.String")));			
			columns.Add(new DataColumn("Plates1_PreStage",System.Type.GetType("System.String")));			           
            //3.3 Regional Variations
            columns.Add(new DataColumn("F1", System.Type.GetType("System.String")));  
            columns.Add(new DataColumn("F2", System.Type.GetType("System.String")));  
            columns.Add(new DataColumn("F3", System.Type.GetType("System.String")));  
            columns.Add(new DataColumn("F4", System.Type.GetType("System.String")));  
            columns.Add(new DataColumn("F5", System.Type.GetType("System.String")));  
            columns.Add(new DataColumn("F6", System.Type.GetType("System.String")));

            // Together with F1..F6 above and the two Desc groups below, these twenty-four columns
            // carry no units and are written and read as plain elements.
            columns.Add(new DataColumn("P1", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("P2", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("P3", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("P4", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("P5", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("P6", System.Type.GetType("System.String")));

            columns.Add(new DataColumn("F1Desc", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("F2Desc", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("F3Desc", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("F4Desc", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("F5Desc", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("F6Desc", System.Type.GetType("System.String")));

            columns.Add(new DataColumn("P1Desc", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("P2Desc", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("P3Desc", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("P4Desc", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("P5Desc", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("P6Desc", System.Type.GetType("System.String")));

            //3.4 Add Article Mapping
            columns.Add(new DataColumn("AddArtNo1", System.Type.GetType("System.String")));
            // AddArtNo1..AddArtNo10 hold article numbers that ReadPBSdfData later joins, by
            // position, with the Default attribute of each AddAccessoriesNo mapping element.
            columns.Add(new DataColumn("AddArtNo2", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("AddArtNo3", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("AddArtNo4", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("AddArtNo5", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("AddArtNo6", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("AddArtNo7", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("AddArtNo8", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("AddArtNo9", System.Type.GetType("System.String")));
            columns.Add(new DataColumn("AddArtNo10", System.Type.GetType("System.String")));
            //3.5 Steam Calc
            columns.Add(new DataColumn("HeatLoad",System.Type.GetType("System.String")));
            // From here most measured quantities are a value column directly followed by its Unit
            // column; for example HeatLoad "12" with HeatLoadUnit "kW" is saved as one HeatLoad
            // element with text 12 and a Unit attribute of kW, and ReadPBSdfData splits it back
            // into the two columns.
            columns.Add(new DataColumn("HeatLoadUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("InTemp1",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("InTemp1Unit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("InTemp2",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("InTemp2Unit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("OutTemp1",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("OutTemp1Unit",System.Type.GetType("System.String")));
            columns.Add(new DataColumn("OutTemp2",System.Type.GetType("System.String")));
            columns.Add(new DataColumn("OutTemp2Unit", System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Flow1",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Flow1Unit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Flow2",System.Type.GetType("System.String")));
            columns.Add(new DataColumn("Flow2Unit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("PressureDrop1",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("PressureDrop1Unit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("PressureDrop2",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("PressureDrop2Unit",System.Type.GetType("System.String")));
			// Stage variants append _AfterStage or _PreStage to the base name;
			// SetExtraColumnAsNULL relies on exactly these suffixes to find the companion columns
			// it fills with "null".
			columns.Add(new DataColumn("PressureDrop1_AfterStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("PressureDrop1_AfterStageUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("PressureDrop2_AfterStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("PressureDrop2_AfterStageUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("PressureDrop1_PreStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("PressureDrop1_PreStageUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("PressureDrop2_PreStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("PressureDrop2_PreStageUnit",System.Type.GetType("System.String")));			
			columns.Add(new DataColumn("EvapTemp",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("EvapTempUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("CondTemp",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("CondTempUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Area",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("AreaUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("OS",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("OSUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("OS_AfterStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("OS_AfterStageUnit",System.Type.GetType("System.String")));			
			columns.Add(new DataColumn("OS_PreStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("OS_PreStageUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("LMTD",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("LMTDUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("LMTD_AfterStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("LMTD_AfterStageUnit",System.Type.GetType("System.String")));			
			columns.Add(new DataColumn("LMTD_PreStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("LMTD_PreStageUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("OHTC",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("OHTCUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("OHTC_AfterStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("OHTC_AfterStageUnit",System.Type.GetType("System.String")));			
			columns.Add(new DataColumn("OHTC_PreStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("OHTC_PreStageUnit",System.Type.GetType("System.String")));
			// Fluid1, Fluid2, FluidGas1 and FluidGas2 are not followed by a Unit column, so they
			// are stored without a Unit attribute.
			columns.Add(new DataColumn("Fluid1",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Fluid2",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("FluidConc1",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("FluidConc1Unit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("FluidConc2",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("FluidConc2Unit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("FluidGas1",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("FluidGas2",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("FluidPress1",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("FluidPress1Unit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("FluidPress2",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("FluidPress2Unit",System.Type.GetType("System.String")));
			// The NumOfChannels columns, PlateMaterial and LocationID have no Unit partners either
			// and are handled as plain elements.
			columns.Add(new DataColumn("NumOfChannels1",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("NumOfChannels2",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("NumOfChannels1_AfterStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("NumOfChannels2_AfterStage",System.Type.GetType("System.String")));			
			columns.Add(new DataColumn("NumOfChannels1_PreStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("NumOfChannels2_PreStage",System.Type.GetType("System.String")));
			// CalcType is paired with CalcTypeUnit like the measured values, so it too is saved
			// with a Unit attribute.
			columns.Add(new DataColumn("CalcType",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("CalcTypeUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("PlateMaterial",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("LocationID",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Vol1",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Vol1Unit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Vol2",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Vol2Unit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Vol1_AfterStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Vol1_AfterStageUnit",System.Type.GetType("System.String")));			
			columns.Add(new DataColumn("Vol2_AfterStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Vol2_AfterStageUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Vol1_PreStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Vol1_PreStageUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Vol2_PreStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Vol2_PreStageUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("MaxWorkPress",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("MaxWorkPressUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("TestPress",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("TestPressUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("MaxWorkTemp",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("MaxWorkTempUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Height",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("HeightUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Width",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("WidthUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Length",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("LengthUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Length_AfterStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Length_AfterStageUnit",System.Type.GetType("System.String")));			
			columns.Add(new DataColumn("Length_PreStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("Length_PreStageUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("WeightEmpty",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("WeightEmptyUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("WeightEmpty_AfterStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("WeightEmpty_AfterStageUnit",System.Type.GetType("System.String")));			
			columns.Add(new DataColumn("WeightEmpty_PreStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("WeightEmpty_PreStageUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("WeightFull",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("WeightFullUnit",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("WeightFull_AfterStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("WeightFull_AfterStageUnit",System.Type.GetType("System.String")));			
			columns.Add(new DataColumn("WeightFull_PreStage",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("WeightFull_PreStageUnit",System.Type.GetType("System.String")));
			// GWP100 has no Unit partner, so it is written as a plain element.
			columns.Add(new DataColumn("GWP100",System.Type.GetType("System.String")));

            // Warehouse and System_Quantity are read from the MiscData element and from the
            // System's Quantity attribute rather than from CBE, yet UpdateCBEInfoInPBFile still
            // writes them into CBE like every other non-accessory column.
            columns.Add(new DataColumn("Warehouse",System.Type.GetType("System.String")));
            columns.Add(new DataColumn("System_Quantity",System.Type.GetType("System.String")));

			// AddAccessoriesNo1..10 are skipped when CBE is rebuilt; on reading they receive
			// "article/default" strings assembled from the ArtAccMapping element.
			columns.Add(new DataColumn("AddAccessoriesNo1",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("AddAccessoriesNo2",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("AddAccessoriesNo3",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("AddAccessoriesNo4",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("AddAccessoriesNo5",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("AddAccessoriesNo6",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("AddAccessoriesNo7",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("AddAccessoriesNo8",System.Type.GetType("System.String")));
			columns.Add(new DataColumn("AddAccessoriesNo9",System.Type.GetType("System.String")));
            columns.Add(new DataColumn("AddAccessoriesNo10", System.Type.GetType("System.String")));

            // Each call returns a separate instance with no rows, so the live table and both
            // backups never share one.
            return dtAllSDFData;
        }

        /// <summary>
        /// Builds the three-column accessory table and stores it straight into the static field as
        /// well as returning it, which is why callers can invoke it without using the result.
        /// </summary>
        private static DataTable CreateNADataBase()
        {
            m_NAAccessData = new DataTable("NAAccessData");
            DataColumnCollection columns = m_NAAccessData.Columns;
            //1.
            columns.Add(new DataColumn("AccessArticleNo", System.Type.GetType("System.String")));
            //2.
            columns.Add(new DataColumn("Denomination", System.Type.GetType("System.String")));
            //3.
            columns.Add(new DataColumn("Quantity", System.Type.GetType("System.String")));

            return m_NAAccessData;
        }

        /// <summary>
        /// WriteDataTableToXml
        /// </summary>
        private static void WriteDataTableToXml()
        {
            // Writes pending basket changes to the file. It loads the current file, rewrites the
            // CBE element of each node whose row is marked "Edit", removes the nodes and rows
            // marked "Delete", saves the whole document back and regenerates the SDF data file
            // from it. When the file does not exist, it shows at most an error message.
            XmlTextWriter xw = null;            
            string strPathTemp = "";
            string sFilePathFolder = "";
            // The write path uses this fixed name, whereas ReadPBSdfData and the other helpers
            // take the name from the ProductBasketFileName setting.
            string sFilename = "ProductBasket.xml";
            // To check whether the SDF data folder exists or not
            bool IsSDFFolderExist = System.IO.Directory.Exists(Properties.Settings.Default.SDFDataPath);
            // If the SDF data path is blank or the folder does not exist, then use the default folder which contains sdf and pb file 
            if ((Properties.Settings.Default.SDFDataPath.Equals("")) || !IsSDFFolderExist)
            {
                // Example: with SDFDataPath blank or pointing at a missing folder, the file
                // resolves to SELDALIX\SSP\Products\ProductBasket.xml under the user's Personal
                // folder.
                sFilePathFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\" + "Products";
            }
            else
            {
                sFilePathFolder = Properties.Settings.Default.SDFDataPath;
            }
            strPathTemp = sFilePathFolder + "\\" + sFilename;
            // Stored in the shared field, which every read and write overwrites with the path it
            // resolves.
            PBFilePath = strPathTemp;

            // Replaces the shared document; UpdateCBEInfoInPBFile and AddXMLElement create their
            // elements from this instance, so they can only be called after this point.
            xmlDoc = new XmlDocument();

            // Without a file there is nothing to merge into, so the method returns before saving
            // and before the SDF file is regenerated; the error is shown only when rows are
            // waiting to be written.
            if (!File.Exists(PBFilePath))
            {
                if (m_AllSDFData.Rows.Count > 0)
                {
                    MessageBox.Show("Unable to update the SDF data.\n ProductBasket file is unavailable.", "ProductBasket Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }
            try
            {
                // FileShare.ReadWrite lets the load succeed while another handle has the file open
                // for reading or writing.
                using (FileStream fs = new FileStream(PBFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        xmlDoc.Load(sr);
                    }
                }
            }
            catch (Exception ex)
            {
                // The empty-root case is recognised by comparing the exception message with a
                // translated text, so it only applies when the translation matches the runtime
                // message in the current language; any other load failure is rethrown so the
                // basket file is left untouched.
                if (ex.Message.Equals(FormTranslator.Translate("SELDALIX.SSP.Text.RootElementISMissing", Properties.Settings.Default.WorkingLanguage, "Root element is missing.")))
                {
                    // A file with no root element is deleted and recreated empty; the new root
                    // exists only in xmlDoc until the save below writes it.
                    File.Delete(PBFilePath);
                    
                    // File.Create leaves a zero-length file; this writer is closed again without
                    // writing anything.
                    xw = new XmlTextWriter(File.Create(PBFilePath), null);

                    XmlNode decl = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    xmlDoc.AppendChild(decl);
                    // The same PRODUCTBASKET root with Version 1.0 is what RemoveProduct and
                    // GetProduct create for a new file.
                    XmlElement xmlRoot = xmlDoc.CreateElement("PRODUCTBASKET");
                    xmlRoot.SetAttribute("Version", "1.0");
                    xmlDoc.AppendChild(xmlRoot);

                    xw.Close();
                }
                else
                    throw;
            }

            // FileMode.Create truncates the file here, and it is refilled only by the Save at the
            // end of the block, after all edits and removals have been applied to xmlDoc.
            using (xw = new XmlTextWriter(File.Open(PBFilePath, FileMode.Create, FileAccess.ReadWrite), null))
            {
                // Either the loaded root or the freshly created empty PRODUCTBASKET element.
                XmlElement xmlRoot = xmlDoc.DocumentElement;


                // With no rows, the document is saved back unchanged.
                if (m_AllSDFData.Rows.Count > 0)
                {
                    // Holds {ProductIndex, "System" or "Product"} pairs; nodes and rows are
                    // removed only after the scan, so no rows vanish from m_AllSDFData while the
                    // indexed loop walks it.
                    ArrayList arr = new ArrayList();

                    DataRow drRow = null;
                    /// Get all nodes
                    XmlNodeList xmladminnodes = xmlRoot.SelectNodes("Product | System");
                    XmlNode xmlnodes = null;
                    // Rows of one System share a ProductIndex and are expected to sit next to each
                    // other, as ReadPBSdfData adds them. The filter below gathers all of them, and
                    // a group of more than one row is handled as a System. Example: rows 0 and 1
                    // with ProductIndex 3 are handled together at iRowCnt 0, the inner loop bumps
                    // iRowCnt to 1, and the outer loop continues at row 2.
                    for (int iRowCnt = 0; iRowCnt < m_AllSDFData.Rows.Count; iRowCnt++)
                    {
                        /// Get the datarow.
                        drRow = m_AllSDFData.Rows[iRowCnt];
                        /// Based on that get the information from the corresponding xml node.
                        DataRow[] dRows = m_AllSDFData.Select("ProductIndex='" + drRow["ProductIndex"].ToString() + "'");
                        /// if more than one datarow is returned then, it is a System Selection.
                        if (dRows.Length > 1)
                        {
                            // Any row of the group marked "Delete" marks the whole System for
                            // removal. The first inner pass records it and clears the flag, so
                            // later passes fall into the else branch, which still looks up the
                            // System, applies any "Edit" and advances iRowCnt past the group.
                            Boolean bDelete = false;
                            foreach (DataRow Row in dRows)
                            {
                                if (Row["UserAction"].ToString().Equals("Delete"))
                                    bDelete = true;

                            }
                            for (int iCntSystem = 0; iCntSystem < dRows.Length; iCntSystem++)
                            {
                                if (bDelete)
                                {
                                    arr.Add(new string[] { drRow["ProductIndex"].ToString(), "System" });
                                    bDelete = false;
                                }
                                else
                                {
                                    // The System node is found by the ProductIndex of the group's
                                    // first row, drRow, which is the same value for every row in
                                    // the group.
                                    xmlnodes = xmlRoot.SelectSingleNode("System[@ProductIndex='" + drRow["ProductIndex"].ToString() + "']");
                                    /// Get all the products under system node.
                                    XmlNodeList xmlCBEProductNode = xmlnodes.SelectNodes("Product");
                                    // Data rows are matched to nested Product elements by
                                    // position: the n-th row of the group updates the n-th Product
                                    // under the System.
                                    if (dRows[iCntSystem]["UserAction"].ToString().Equals("Edit"))
                                    {
                                        /// Update the CBE node information in appropriately.
                                        UpdateCBEInfoInPBFile(xmlCBEProductNode[iCntSystem], dRows[iCntSystem]);
                                    }
                                    ///Skip some rows in the Allsdfdata, because it contains the same product Number
                                    if (iCntSystem > 0) iRowCnt++;
                                }

                            }
                        }
                        else
                        {
                            // A single row maps to a standalone Product element; rows with any
                            // other UserAction, including an empty one, leave the file untouched.
                            if (dRows[0]["UserAction"].ToString().Equals("Delete"))
                            {
                                arr.Add(new string[] { dRows[0]["ProductIndex"].ToString(), "Product" });
                            }
                            else if (dRows[0]["UserAction"].ToString().Equals("Edit"))
                            {
                                /// Get node name to update
                                xmlnodes = xmlRoot.SelectSingleNode("Product[@ProductIndex='" + dRows[0]["ProductIndex"].ToString() + "']");
                                /// Update the CBE node information in appropriately.
                                UpdateCBEInfoInPBFile(xmlnodes, dRows[0]);
                            }
                            else
                                continue;
                        }
                    }
                    /// Delete the node because user has already deleted the
                    /// product in the Product Basket.
                    for (int iCntr = 0; iCntr < arr.Count; iCntr++)
                    {
                        // values[0] is the ProductIndex text and values[1] names the element type
                        // to look for.
                        string[] values = (string[])arr[iCntr];


                        // The XPath is chosen by element type, so a Product and a System with the
                        // same index are never confused.
                        if (values[1].Equals("System"))
                            xmlnodes = xmlRoot.SelectSingleNode("System[@ProductIndex='" + values[0] + "']");
                        else
                            xmlnodes = xmlRoot.SelectSingleNode("Product[@ProductIndex='" + values[0] + "']");
                        // Remove the Product node
                        xmlRoot.RemoveChild(xmlnodes);

                        // Remove all the datarows with the product Index
                        DataRow[] dataRow = m_AllSDFData.Select("ProductIndex='" + Convert.ToInt32(values[0]) + "'");
                        // Removes every row sharing the index, so all rows of a deleted System
                        // leave the table together.
                        for (int iDelCnt = 0; iDelCnt < dataRow.Length; iDelCnt++)
                        {
                            m_AllSDFData.Rows.Remove(dataRow[iDelCnt]);
                        }
                        // AcceptChanges commits the table's row state after the removals.
                        m_AllSDFData.AcceptChanges();
                    }                    
                }
                // Save the file
                xmlDoc.Save(xw);
            }
            // Runs after the using block has closed the writer, so the basket file is fully
            // written before the SDF data file is generated from the same in-memory document.
            ProductExport.GenerateSDFDataFile(xmlDoc);
        }

        /// <summary>
        /// Replaces ProductNode's CBE child with one rebuilt from every column of the row except
        /// AddAccessoriesNo*. A column followed by a "...Unit" column becomes an element with a
        /// Unit attribute, Unit columns themselves are taken by the preceding column, and all other
        /// columns become plain elements; empty values are written as "null". Elements come from
        /// the static xmlDoc, so ProductNode has to belong to that document.
        /// </summary>
        private static XmlElement UpdateCBEInfoInPBFile(XmlNode ProductNode, DataRow row)
        {
            /// create a create node called "CBE"
            /// Get all the node which are there in the PB file [if any]
            /// Remove the CBE node in the productnode.
            /// Add all the attribute and value in the datatable.            

            XmlNode CBENode = ProductNode.SelectSingleNode("CBE");
            // An absent CBE is not treated as an error; a new one is simply added.
            if (CBENode != null)
            {
                ProductNode.RemoveChild(CBENode);
            }
            /// Creates CBE node with the desired attributes and the value in PB file.
            XmlElement xmlEle = xmlDoc.CreateElement("CBE");
            // Iterates in schema order, which is what makes the look-ahead pairing of value and
            // Unit columns work.
            for (int iCnt = 0; iCnt < m_AllSDFData.Columns.Count; iCnt++)
            {
                if (!m_AllSDFData.Columns[iCnt].ColumnName.Contains("AddAccessoriesNo"))
                {
                    /// For the unit attribute is available.
                    if ((iCnt < m_AllSDFData.Columns.Count - 1) && (m_AllSDFData.Columns[iCnt + 1].ColumnName.EndsWith("Unit")))
                    {
                        // Example: OutTemp2 "60" followed by OutTemp2Unit "°C" yields an OutTemp2
                        // element with text 60 and Unit "°C". The Count - 1 check keeps the
                        // look-ahead inside the column list.
                        XmlElement xmlEle1 = AddXMLElement(m_AllSDFData.Columns[iCnt].ColumnName, row[m_AllSDFData.Columns[iCnt].ColumnName].ToString(), xmlEle);
                        // The Unit value is written as it is, so an empty unit becomes an empty
                        // attribute rather than "null"; ReadPBSdfData turns an empty Unit back
                        // into "null".
                        AddXMLAttribute(xmlEle1, "Unit", row[m_AllSDFData.Columns[iCnt + 1].ColumnName].ToString(), xmlEle);
                        // Appending an element that is already a child moves it to the end, so the
                        // repeated calls leave a single CBE as ProductNode's last child.
                        ProductNode.AppendChild(xmlEle);
                    }
                    /// it is new field, which does not have dimensional value.
                    else if (!m_AllSDFData.Columns[iCnt].ColumnName.EndsWith("Unit"))
                    {
                        // Reached for unit-less columns such as ArtNo or F1; Unit columns fail
                        // both tests, because their value has already gone out with the preceding
                        // column.
                        XmlElement xmlEle2 = AddXMLElement(m_AllSDFData.Columns[iCnt].ColumnName, row[m_AllSDFData.Columns[iCnt].ColumnName].ToString(), xmlEle);
                        ProductNode.AppendChild(xmlEle);
                    }
                }
            }
            // Returns the new CBE element, already attached to ProductNode.
            return xmlEle;
        }

        /// <summary>
        /// Creates a child element under xmlRoot in the shared document; a null or empty Value is
        /// stored as the text "null", which matches how ReadPBSdfData marks missing values.
        /// </summary>
        private static XmlElement AddXMLElement(string Elementname, string Value, XmlElement xmlRoot)
        {
            XmlElement xmlEle = xmlDoc.CreateElement(Elementname);
            if (Value == null || Value.Equals(""))
            {
                Value = "null";
            }

            xmlEle.InnerText = Value;
            xmlRoot.AppendChild(xmlEle);
            return xmlEle;
        }

        /// <summary>
        /// Sets the attribute and appends XMLElement to xmlRoot again; when it is already xmlRoot's
        /// last child, as in UpdateCBEInfoInPBFile, its position does not change.
        /// </summary>
        private static void AddXMLAttribute(XmlElement XMLElement, string AttributeName, string AttributeValue, XmlElement xmlRoot)
        {
            XMLElement.SetAttribute(AttributeName, AttributeValue);
            xmlRoot.AppendChild(XMLElement);
        }

        /// <summary>
        /// ReadPBSdfData
        /// </summary>
        public static DataTable ReadPBSdfData()
        {
            // Loads the basket file into SDFData and NAAccessData and returns SDFData. When the
            // file is missing, the tables are returned as they are, without being cleared. Any
            // exception while reading or mapping deletes the file and retries, so a damaged basket
            // is replaced by empty tables instead of being reported.
            string strPathTemp = "";
            string sFilePathFolder = "";
            string sFilename = SELDALIX.SSP.Properties.Settings.Default.ProductBasketFileName;
            // To check whether the SDF data folder exists or not
            bool IsSDFFolderExist = System.IO.Directory.Exists(Properties.Settings.Default.SDFDataPath);
            // If the SDF data path is blank or the folder does not exist, then use the default folder which contains sdf and pb file 
            if ((Properties.Settings.Default.SDFDataPath.Equals("")) || !IsSDFFolderExist)
            {
                sFilePathFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\" + "Products";
            }
            else
            {
                sFilePathFolder = Properties.Settings.Default.SDFDataPath;
            }
            strPathTemp = sFilePathFolder + "\\" + sFilename;

            PBFilePath = strPathTemp;

            // Ensures both tables exist before they are cleared and filled; CreateNADataBase
            // stores its table in the field itself.
            if (m_AllSDFData == null)
                m_AllSDFData = CreateDatabase();


            if (m_NAAccessData == null)
                CreateNADataBase();
            FileStream fs = null;
            try
            {
                /// Get the xml node to import in the Data table
                XmlNodeList xmlnodeList = null;
                // Without a file, neither table is cleared, so existing rows are kept.
                if (File.Exists(PBFilePath))
                {
                    // The shared xmlDoc is replaced by the loaded file; a later write loads its
                    // own copy again.
                    xmlDoc = new XmlDocument();
                    using (FileStream f1 = new FileStream(PBFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        using (StreamReader sr = new StreamReader(f1))
                        {
                            xmlDoc.Load(sr);
                            sr.Close();
                        }
                        f1.Close();
                    }


                    // SelectNodes returns the union in document order, so rows are added in the
                    // order the elements appear in the file; the grouping of System rows in
                    // WriteDataTableToXml depends on that.
                    xmlnodeList = xmlDoc.SelectNodes("PRODUCTBASKET/Product | PRODUCTBASKET/System | PRODUCTBASKET/MiscAccessories");
                    // Existing rows are dropped only once the file has loaded, just before
                    // refilling.
                    m_AllSDFData.Rows.Clear();
                    m_NAAccessData.Rows.Clear();
                    XmlNode xmlCBENode = null;
                    XmlNode xmlMISCData = null;
                    XmlNode xmlArticleNode = null;                    
                    DataRow drRow = null;
                    // Product elements fill one row and break to the shared tail after the switch;
                    // System and MiscAccessories elements add their own rows and continue,
                    // skipping that tail.
                    foreach (XmlNode xn in xmlnodeList)
                    {
                        switch (xn.Name)
                        {
                            case "Product":
                                /// Get the information REGARDING Program Index, so that user is able to delete the product
                                /// properly in the instance later.
                                xmlCBENode = xn.SelectSingleNode("CBE");
                                // A standalone Product gives exactly one row.
                                drRow = m_AllSDFData.NewRow();

                                // The ProductIndex attribute must exist and parse as an integer;
                                // otherwise the read fails into the catch and the file is deleted.
                                drRow["ProductIndex"] = Convert.ToInt32(xn.Attributes["ProductIndex"].Value);
                                // The text "null" in CBEGroup marks a standalone Product; System
                                // rows store the System's Name here instead.
                                drRow["CBEGroup"] = "null";
                                /// Remaining attributes are taken from the CBE node
                                foreach (XmlNode xnCBE in xmlCBENode)
                                {
                                    // Each CBE child is stored under the column of the same name,
                                    // so an element name with no such column throws and ends in
                                    // the catch. Empty text is stored as "null".
                                    drRow[xnCBE.Name] = (xnCBE.InnerText != String.Empty) ? xnCBE.InnerText : "null";
                                    // Any attribute on a non-AddArtNo element is read as its Unit
                                    // and stored under the element name plus "Unit"; for example
                                    // an LMTD element with Unit "K" fills LMTDUnit, and an empty
                                    // unit becomes "null".
                                    if ((!xnCBE.Name.Contains("AddArtNo")) && (xnCBE.Attributes.Count > 0))
                                    {
                                        // Add check for null unit.
                                        drRow[String.Format("{0}{1}", xnCBE.Name, "Unit")] = (xnCBE.Attributes["Unit"].Value.ToString() != String.Empty) ? xnCBE.Attributes["Unit"].Value.ToString() : "null";
                                    }
                                    // Runs after each element and fills that element's stage
                                    // companions that are still empty with "null"; a later element
                                    // in the loop still overwrites such a cell, because the
                                    // assignment above is unconditional.
                                    SetExtraColumnAsNULL(drRow, xnCBE.Name);
                                }
                                // break leads to the shared MiscData and ArtAccMapping handling
                                // after the switch, which also adds the row.
                                break;
                            // Every Product nested in a System becomes its own row, all carrying
                            // the System's ProductIndex, its Name in CBEGroup and its Quantity in
                            // System_Quantity, and they are added one after another.
                            case "System":
                                XmlNodeList xmlCBEProdNodeList = xn.SelectNodes("Product");
                                foreach (XmlNode xnCBEProd in xmlCBEProdNodeList)
                                {
                                    /// CBE Node
                                    xmlCBENode = xnCBEProd.SelectSingleNode("CBE");

                                    // A fresh row for each nested Product; these rows never reach
                                    // the shared tail used by standalone Products.
                                    drRow = m_AllSDFData.NewRow();
                                    drRow["ProductIndex"] = Convert.ToInt32(xn.Attributes["ProductIndex"].Value);
                                    /// Name of the System, just to distinguish between product and system.
                                    drRow["CBEGroup"] = xn.Attributes["Name"].Value.ToString();
                                    /// Remaining attributes are taken from the CBE node
                                    foreach (XmlNode xnCBE in xmlCBENode)
                                    {
                                        drRow[xnCBE.Name] = (xnCBE.InnerText != String.Empty) ? xnCBE.InnerText : "null";
                                        // Unlike the standalone case, AddArtNo elements are not
                                        // excluded here, so an attributed element of any name
                                        // needs a matching Unit column.
                                        if (xnCBE.Attributes.Count > 0)
                                        {
                                            /// Unit contains values, if user has done some calculation on that product                                
                                            drRow[String.Format("{0}{1}", xnCBE.Name, "Unit")] = (xnCBE.Attributes["Unit"].Value.ToString() != String.Empty) ? xnCBE.Attributes["Unit"].Value.ToString() : "null";
                                        }
                                        SetExtraColumnAsNULL(drRow, xnCBE.Name);
                                    }
                                    /// Misc node
                                    xmlMISCData = xnCBEProd.SelectSingleNode("MiscData");
                                    /// MiscData 's value would be null, but not string empty
                                    drRow["Warehouse"] = (xmlMISCData.SelectSingleNode("Warehouse") != null) ? xmlMISCData.SelectSingleNode("Warehouse").InnerText : "null";
                                    // Every row of the System gets the same Quantity value, and
                                    // the attribute has to be present.
                                    drRow["System_Quantity"] = xn.Attributes["Quantity"].Value.ToString();
                                    
                                    /// Get the Accessory articles attached to this product
                                    xmlArticleNode = xnCBEProd.SelectSingleNode("ArtAccMapping");
                                    // ArtAccMapping is optional; without it the AddAccessoriesNo
                                    // columns stay DBNull.
                                    if (xmlArticleNode != null)
                                    {
                                        // iCount numbers the AddAccessoriesNo elements in the
                                        // order met, pairing the first with AddArtNo1, the second
                                        // with AddArtNo2 and so on, whatever suffix the element
                                        // itself has.
                                        Int32 iCount = 1;
                                        foreach (XmlNode xnArticle in xmlArticleNode)
                                        {
                                            if (xnArticle.Name.Contains("AddAccessoriesNo"))
                                            {
                                                // Example: AddArtNo1 "X" and a first mapping element
                                                // with Default "Y" give "X/Y"; an AddArtNo that was
                                                // never set gives "/Y". Each mapping element needs a
                                                // Default attribute and a name that is an existing
                                                // column.
                                                drRow[xnArticle.Name] = String.Format("{0}/{1}", 
                                                    drRow[String.Format("AddArtNo{0}", (iCount))].ToString(),
                                                    xmlArticleNode.SelectSingleNode(xnArticle.Name).Attributes["Default"].Value.ToString());
                                                iCount++;
                                            }
                                        }
                                    }

                                    // Added inside the loop, so the System's rows sit next to each
                                    // other in the table.
                                    m_AllSDFData.Rows.Add(drRow);
                                }
                                // continue skips the shared tail below, which would add the last
                                // row a second time.
                                continue;
                            // Rows go to NAAccessData, not SDFData; each child contributes its
                            // text as the article number plus its Denomination and Quantity
                            // attributes, both of which are required.
                            case "MiscAccessories":
                                foreach (XmlNode xnAccessory in xn)
                                {
                                    drRow = m_NAAccessData.NewRow();

                                    drRow["AccessArticleNo"] = xnAccessory.InnerText;
                                    drRow["Denomination"] = xnAccessory.Attributes["Denomination"].Value;
                                    drRow["Quantity"] = xnAccessory.Attributes["Quantity"].Value;

                                    m_NAAccessData.Rows.Add(drRow);
                                }
                                continue;
                            default:
                                continue;
                        }

                        // Shared tail, reached only from the Product case. The MiscData element
                        // and its Warehouse child must both exist here; the Warehouse text is
                        // copied as it is, so an empty Warehouse yields an empty string rather
                        // than "null".
                        xmlMISCData = xn.SelectSingleNode("MiscData");
                        /// MiscData 's value would be null, but not string empty
                        drRow["Warehouse"] = (xmlMISCData.SelectSingleNode("Warehouse").InnerText != null) ? xmlMISCData.SelectSingleNode("Warehouse").InnerText : "null";
                        /// Get the Accessory articles attached to this product
                        xmlArticleNode = xn.SelectSingleNode("ArtAccMapping");
                        // Same positional pairing of AddAccessoriesNo elements with AddArtNo
                        // columns as for System products.
                        if (xmlArticleNode != null)
                        {
                            Int32 iCount = 1;
                            foreach (XmlNode xnArticle in xmlArticleNode)
                            {
                                if (xnArticle.Name.Contains("AddAccessoriesNo"))
                                {
                                    drRow[xnArticle.Name] = String.Format("{0}/{1}", 
                                        drRow[String.Format("AddArtNo{0}", (iCount))].ToString(),
                                        xmlArticleNode.SelectSingleNode(xnArticle.Name).Attributes["Default"].Value.ToString());
                                    iCount++;
                                }
                            }
                        }

                        // The standalone Product row is added only now, after its MiscData and
                        // mapping values are set.
                        m_AllSDFData.Rows.Add(drRow);
                    }
                }
                // Also returned when no file exists, in which case it holds whatever rows it had.
                return m_AllSDFData;
            }
            catch (Exception)
            {
                ///Try to close the fileStrem has open, it is kinda taking more time. In order to make it faster.
                if (fs != null)
                    fs.Close();

                // Deleting the file makes the retry below take the no-file path and return at
                // once.
                if (File.Exists(PBFilePath))
                    File.Delete(PBFilePath);

                // Dropping the table makes the retry create a new empty one; NAAccessData keeps
                // whatever rows it had when the failure happened.
                m_AllSDFData = null;
                /// Create the empty DB 's
                return ReadPBSdfData();
            }
        }

        /// <summary>
        /// Refreshes only NAAccessData from the MiscAccessories element of the basket file and
        /// returns it; SDFData is not touched. On any failure the basket file, products included,
        /// is deleted and an empty accessory table is returned.
        /// </summary>
        public static DataTable ReadPBSdfDataForAccNA()
        {
            string strPathTemp = "";
            string sFilePathFolder = "";
            string sFilename = SELDALIX.SSP.Properties.Settings.Default.ProductBasketFileName;
            // To check whether the SDF data folder exists or not
            bool IsSDFFolderExist = System.IO.Directory.Exists(Properties.Settings.Default.SDFDataPath);
            // If the SDF data path is blank or the folder does not exist, then use the default folder which contains sdf and pb file 
            if ((Properties.Settings.Default.SDFDataPath.Equals("")) || !IsSDFFolderExist)
            {
                sFilePathFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\" + "Products";
            }
            else
            {
                sFilePathFolder = Properties.Settings.Default.SDFDataPath;
            }
            strPathTemp = sFilePathFolder + "\\" + sFilename;
            
            PBFilePath = strPathTemp;

            // Existing rows are dropped before the file is checked, so a missing file returns an
            // empty table, unlike ReadPBSdfData.
            if (m_NAAccessData != null)
                m_NAAccessData.Clear();
            if (m_NAAccessData == null)
                CreateNADataBase();

            FileStream fs = null;
            try
            {
                /// Get the xml node to import in the Data table
                XmlNodeList xmlnodeList = null;
                if (File.Exists(PBFilePath))
                {
                    xmlDoc = new XmlDocument();
                    using (FileStream f1 = new FileStream(PBFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        using (StreamReader sr = new StreamReader(f1))
                        {
                            xmlDoc.Load(sr);
                            sr.Close();
                        }
                        f1.Close();
                    }


                    // Only MiscAccessories elements are selected, so the switch has a single case
                    // to handle.
                    xmlnodeList = xmlDoc.SelectNodes("PRODUCTBASKET/MiscAccessories");
                    m_NAAccessData.Rows.Clear();
                    foreach (XmlNode xn in xmlnodeList)
                    {
                        switch (xn.Name)
                        {
                            case "MiscAccessories":
                                DataRow drNARow = null;
                                foreach (XmlNode xnAccessory in xn)
                                {
                                    drNARow = m_NAAccessData.NewRow();

                                    drNARow["AccessArticleNo"] = xnAccessory.InnerText;
                                    drNARow["Denomination"] = xnAccessory.Attributes["Denomination"].Value;
                                    drNARow["Quantity"] = xnAccessory.Attributes["Quantity"].Value;

                                    m_NAAccessData.Rows.Add(drNARow);
                                }

                                break;
                        }
                    }
                }
                // Empty when the file is missing or has no MiscAccessories element.
                return m_NAAccessData;
            }
            catch (Exception)
            {
                /// Try to close the fileStrem has open, it is kinda taking more time. In order to make it faster.
                if (fs != null)
                    fs.Close();

                // Deletes the whole basket file, not only the accessory part, then retries against
                // the missing file.
                if (File.Exists(PBFilePath))
                    File.Delete(PBFilePath);

                // Nulling the field makes the retry build a fresh empty table through
                // CreateNADataBase.
                m_NAAccessData = null;
                /// Create the empty DB 's
                return ReadPBSdfDataForAccNA();
            }
        }

        /// <summary>
        /// Fills the stage-related companions of a CBE element name with "null" while they are
        /// still DBNull, so rows of products without staged values get no empty cells. Cells that
        /// already hold a value are never changed.
        /// </summary>
        private static void SetExtraColumnAsNULL(DataRow thisRow, String sNodeName)
        {
            // Base name, e.g. "OS": fills OS_AfterStage, OS_AfterStageUnit, OS_PreStage and
            // OS_PreStageUnit. Only existing columns are touched, so "Plates1" fills
            // Plates1_AfterStage and Plates1_PreStage but no Unit columns.
            if (!sNodeName.Contains("_AfterStage") && !sNodeName.Contains("_PreStage"))
            {
                if (thisRow.Table.Columns.Contains(String.Format("{0}_AfterStage", sNodeName)) &&
                    thisRow[String.Format("{0}_AfterStage", sNodeName)] == DBNull.Value)
                    /// Actually Null for the radiator. in the ProdututBasket.xml
                    thisRow[String.Format("{0}_AfterStage", sNodeName)] = "null";

                if (thisRow.Table.Columns.Contains(String.Format("{0}_AfterStageUnit", sNodeName)) &&
                    thisRow[String.Format("{0}_AfterStageUnit", sNodeName)] == DBNull.Value)
                    thisRow[String.Format("{0}_AfterStageUnit", sNodeName)] = "null";

                if (thisRow.Table.Columns.Contains(String.Format("{0}_PreStage", sNodeName)) &&
                    thisRow[String.Format("{0}_PreStage", sNodeName)] == DBNull.Value)
                    thisRow[String.Format("{0}_PreStage", sNodeName)] = "null";

                if (thisRow.Table.Columns.Contains(String.Format("{0}_PreStageUnit", sNodeName)) &&
                    thisRow[String.Format("{0}_PreStageUnit", sNodeName)] == DBNull.Value)
                    thisRow[String.Format("{0}_PreStageUnit", sNodeName)] = "null";
            }
            else
            {
                /// Remove the appended string "_AfterStage/_PreStage"
                if (sNodeName.Contains("_AfterStage"))
                    sNodeName = sNodeName.Remove(sNodeName.IndexOf("_AfterStage"), sNodeName.Length - sNodeName.IndexOf("_AfterStage"));
                else if (sNodeName.Contains("_PreStage"))
                    sNodeName = sNodeName.Remove(sNodeName.IndexOf("_PreStage"), sNodeName.Length - sNodeName.IndexOf("_PreStage"));

                // Stage name, e.g. "LMTD_PreStage": the suffix has been cut off above, so LMTD and
                // LMTDUnit are filled here if still empty.
                if (thisRow.Table.Columns.Contains(sNodeName) && thisRow[sNodeName] == DBNull.Value)
                    /// Actually Null for the radiator. in the ProdututBasket.xml
                    thisRow[sNodeName] = "null";

                // For a base without a Unit column, such as Plates1, Contains is false and nothing
                // is set.
                if (thisRow.Table.Columns.Contains(String.Format("{0}Unit", sNodeName)) &&
                    thisRow[String.Format("{0}Unit", sNodeName)] == DBNull.Value)
                    thisRow[String.Format("{0}Unit", sNodeName)] = "null";
            }
        }

        /// <summary>
        /// ClearSDFTable
        /// </summary>
        public static void ClearSDFTable()
        {
            // A null table is first loaded from the file, which can also delete a file that cannot
            // be read. If that read fails it returns a new empty table.
            if (m_AllSDFData == null)
                m_AllSDFData = ReadPBSdfData();
            // Clears rows in memory only; the basket file is not touched.
            m_AllSDFData.Rows.Clear();
        }

        /// <summary>
        /// Deletes the basket file and the SDF data file named by the SDFDataFileName setting from
        /// the resolved folder; the in-memory tables keep their rows.
        /// </summary>
        public static void ClearProductBasketData()
        {
            string strPathTemp = "";
            string sFilePathFolder = "";
            string sFilename = SELDALIX.SSP.Properties.Settings.Default.ProductBasketFileName;
            // To check whether the SDF data folder exists or not
            bool IsSDFFolderExist = System.IO.Directory.Exists(Properties.Settings.Default.SDFDataPath);
            // If the SDF data path is blank or the folder does not exist, then use the default folder which contains sdf and pb file 
            if ((Properties.Settings.Default.SDFDataPath.Equals("")) || !IsSDFFolderExist)
            {
                sFilePathFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\" + "Products";
            }
            else
            {
                sFilePathFolder = Properties.Settings.Default.SDFDataPath;
            }
            strPathTemp = sFilePathFolder + "\\" + sFilename;
            PBFilePath = strPathTemp;

            // A missing file is skipped, so the method can be called repeatedly.
            if (File.Exists(PBFilePath))
                File.Delete(PBFilePath);
            string sFile = sFilePathFolder + "\\" + Properties.Settings.Default.SDFDataFileName;

            if (File.Exists(sFile))
                File.Delete(sFile);            
        }

        /// <summary>
        /// Removes a top-level Product element chosen by position and saves the file. RowInAllSDF
        /// counts only direct Product children of PRODUCTBASKET, so System elements do not count:
        /// with children Product, System, Product, index 1 removes the second Product. It works on
        /// a local document, so the shared xmlDoc and the tables stay as they are.
        /// </summary>
        internal static void RemoveProduct(short RowInAllSDF)
        {
            XmlTextWriter xw = null;
            // This local document hides the static field of the same name for the rest of the
            // method.
            XmlDocument xmlDoc = null;
            String sFilePathFolder = String.Empty;
            String sFilePathWithName = String.Empty;
            String sFilename = Properties.Settings.Default.ProductBasketFileName;
            // To check whether the SDF data folder exists or not
            bool IsSDFFolderExist = System.IO.Directory.Exists(Properties.Settings.Default.SDFDataPath);
            // If the SDF data path is blank or the folder does not exist, then use the default folder which contains sdf and pb file 
            if ((Properties.Settings.Default.SDFDataPath.Equals("")) || !IsSDFFolderExist)
            {
                sFilePathFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\" + "Products";
            }
            else
            {
                sFilePathFolder = Properties.Settings.Default.SDFDataPath;
            }
            sFilePathWithName = sFilePathFolder + "\\" + sFilename;

            // A missing file is created empty and given a PRODUCTBASKET root in memory, which the
            // save below writes.
            if (!File.Exists(sFilePathWithName))
            {
                xw = new XmlTextWriter(File.Create(sFilePathWithName), null);
                xmlDoc = new XmlDocument();
                XmlNode decl = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                xmlDoc.AppendChild(decl);
                XmlElement xmlRoot = xmlDoc.CreateElement("PRODUCTBASKET");
                xmlRoot.SetAttribute("Version", "1.0");
                xmlDoc.AppendChild(xmlRoot);
                xw.Close();
            }
            else
            {
                try
                {
                    xmlDoc = new XmlDocument();
                    using (FileStream fs = new FileStream(sFilePathWithName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        using (StreamReader sr = new StreamReader(fs))
                        {
                            xmlDoc.Load(sr);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Same message-based empty-root recovery as in WriteDataTableToXml; other load
                    // failures propagate to the caller.
                    if (ex.Message.Equals(FormTranslator.Translate("SELDALIX.SSP.Text.RootElementISMissing", Properties.Settings.Default.WorkingLanguage, "Root element is missing.")))
                    {

                        File.Delete(sFilePathWithName);
                        xw = new XmlTextWriter(File.Create(sFilePathWithName), null);
                        xmlDoc = new XmlDocument();
                        XmlNode decl = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                        xmlDoc.AppendChild(decl);
                        XmlElement xmlRoot = xmlDoc.CreateElement("PRODUCTBASKET");
                        xmlRoot.SetAttribute("Version", "1.0");
                        xmlDoc.AppendChild(xmlRoot);
                        xw.Close();
                    }
                    else
                        throw;
                } 
            }

            // Truncates the file and rewrites it from the in-memory document after the removal
            // below.
            using (xw = new XmlTextWriter(File.Open(sFilePathWithName, FileMode.Create, FileAccess.ReadWrite), null))
            {
                // SelectNodes returns the Product children in document order, and the one at
                // position RowInAllSDF is detached from the root before saving.
                XmlElement xmlRoot = xmlDoc.DocumentElement;

                /// Get all nodes
                XmlNodeList xmladminnodes = xmlDoc.SelectNodes("PRODUCTBASKET/Product");
                /// Remove the node at the index position.
                xmlDoc.SelectSingleNode("PRODUCTBASKET").RemoveChild(xmladminnodes[RowInAllSDF]);
                /// Save the file
                xmlDoc.Save(xw);
                xw.Close();
            }
        }

        /// <summary>
        /// Looks up the Product or System element with the given ProductIndex in a freshly loaded
        /// copy of the file and returns it, or null when nothing matches. The file is still
        /// truncated and saved back from the loaded document, and a missing or root-less file is
        /// first created with an empty PRODUCTBASKET root. The returned node belongs to this local
        /// document, not to the shared xmlDoc.
        /// </summary>
        internal static XmlNode GetProduct(Int32 ProductIndex)
        {
            XmlTextWriter xw = null;
            XmlDocument xmlDoc = null;
            String sFilePathFolder = String.Empty;
            String sFilePathWithName = String.Empty;
            String sFilename = Properties.Settings.Default.ProductBasketFileName;
            // To check whether the SDF data folder exists or not
            bool IsSDFFolderExist = System.IO.Directory.Exists(Properties.Settings.Default.SDFDataPath);
            // If the SDF data path is blank or the folder does not exist, then use the default folder which contains sdf and pb file 
            if ((Properties.Settings.Default.SDFDataPath.Equals("")) || !IsSDFFolderExist)
            {
                sFilePathFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\" + "Products";
            }
            else
            {
                sFilePathFolder = Properties.Settings.Default.SDFDataPath;
            }
            sFilePathWithName = sFilePathFolder + "\\" + sFilename;

            // Same empty-file creation as in RemoveProduct.
            if (!File.Exists(sFilePathWithName))
            {
                xw = new XmlTextWriter(File.Create(sFilePathWithName), null);
                xmlDoc = new XmlDocument();
                XmlNode decl = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                xmlDoc.AppendChild(decl);
                XmlElement xmlRoot = xmlDoc.CreateElement("PRODUCTBASKET");
                xmlRoot.SetAttribute("Version", "1.0");
                xmlDoc.AppendChild(xmlRoot);
                xw.Close();
            }
            else
            {
                try
                {
                    xmlDoc = new XmlDocument();
                    using (FileStream fs = new FileStream(sFilePathWithName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        using (StreamReader sr = new StreamReader(fs))
                        {
                            xmlDoc.Load(sr);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (ex.Message.Equals(FormTranslator.Translate("SELDALIX.SSP.Text.RootElementISMissing", Properties.Settings.Default.WorkingLanguage, "Root element is missing.")))
                    {

                        File.Delete(sFilePathWithName);
                        xw = new XmlTextWriter(File.Create(sFilePathWithName), null);
                        xmlDoc = new XmlDocument();
                        XmlNode decl = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                        xmlDoc.AppendChild(decl);
                        XmlElement xmlRoot = xmlDoc.CreateElement("PRODUCTBASKET");
                        xmlRoot.SetAttribute("Version", "1.0");
                        xmlDoc.AppendChild(xmlRoot);
                        xw.Close();
                    }
                    else
                        throw;
                }
            }

            using (xw = new XmlTextWriter(File.Open(sFilePathWithName, FileMode.Create, FileAccess.ReadWrite), null))
            {
                XmlElement xmlRoot = xmlDoc.DocumentElement;

                // The union matches either element type; when several match, the first in document
                // order is returned.
                XmlNode productNode = xmlDoc.SelectSingleNode("PRODUCTBASKET/Product[@ProductIndex='" + ProductIndex + "'] | PRODUCTBASKET/System[@ProductIndex='" + ProductIndex + "']");
                /// Save the file
                xmlDoc.Save(xw);
                xw.Close();
                // Returned after the writer has closed; the node stays usable because its document
                // remains in memory.
                return productNode;
            }
        }

        /// <summary>
        /// Evaluates XpathQuery against the basket element of the product described by a row tag
        /// and returns the text found, or an empty string. The tag is a string array: element 0 is
        /// the ProductIndex and an optional element 2 names the unit type. As a side effect, a
        /// three-element tag sets the shared ProductData.BPHEUnitType.
        /// </summary>
        internal static String GetCalResultValueFromProductBasket(String XpathQuery, Object ProductBasketRowTag)
        {
            // The cast throws if the tag is not a string array.
            String[] ProductBasketRowTagArr = (String[])ProductBasketRowTag;

            Int32 iProductIndex = Convert.ToInt32(ProductBasketRowTagArr[0]);
            BPHEUnitType enumBPHEUnitType = BPHEUnitType.Default;
            // Set CBEType to BPHE, Radiator and TwoStage before accessing the values 
            string sHE = string.Empty;
            // Only a third element equal to "TwoStage" selects the second nested Product of a
            // System below; every other tag uses the first.
            if ((ProductBasketRowTagArr.Length > 2) && (ProductBasketRowTagArr[2] == BPHEUnitType.TwoStage.ToString()))
            {
                enumBPHEUnitType = BPHEUnitType.TwoStage;

            }

            // Reloads the file on every call through GetProduct, which also saves it back.
            XmlNode productNode = GetProduct(iProductIndex);
            // The shared unit type is set only for tags of exactly three elements; longer tags
            // still steer the local choice above.
            if (ProductBasketRowTagArr.Length == 3)
            {
                switch (ProductBasketRowTagArr[2])
                {
                    case "Default":
                        // Default means Radiator for a System element and BPHE for a standalone
                        // Product.
                        if (productNode.Name.Equals("System"))
                            SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.BPHEUnitType = BPHEType.Radiator;
                        else
                            SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.BPHEUnitType = BPHEType.BPHE;
                        break;
                    case "TwoStage":
                        SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.BPHEUnitType = BPHEType.TwoStage;
                        break;
                    // Any other third element falls back to BPHE.
                    default:
                        SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.BPHEUnitType = BPHEType.BPHE;
                        break;
                }
            }
            XmlNodeList systemNode = null;
            // For a System, the query is redirected to one of its nested Product elements unless
            // it asks for the System's own @ProductIndex.
            if (productNode.Name.Equals("System"))
            {
                systemNode = productNode.SelectNodes("Product");
                // Fix issue in Twostage, where mouse hovering on
                // product basket once more resets header content.
                if (enumBPHEUnitType == BPHEUnitType.Default)
                {
                    // Added to fix showing of product code instead of product name in product basket
                    if (XpathQuery != "@ProductIndex")
                    {
                        // Default: the first nested Product.
                        productNode = systemNode[0];
                    }
                    if (productNode.SelectSingleNode(XpathQuery) != null)
                    {
                        sHE = productNode.SelectSingleNode(XpathQuery).Value;
                    }
                }
                else
                {
                    // Added to fix showing of product code instead of product name in product basket
                    if (XpathQuery != "@ProductIndex")
                    {
                        // TwoStage: the second nested Product, so the System has to contain at
                        // least two.
                        productNode = systemNode[1];
                    }
                    if (productNode.SelectSingleNode(XpathQuery) != null)
                    {
                        sHE = productNode.SelectSingleNode(XpathQuery).Value;
                    }
                }
            }
            // Always runs and overwrites any sHE set above, so the System branch only decides
            // which node is queried. An element result returns its InnerText, e.g. the text of
            // CBE/ArtNo.
            if (productNode.SelectSingleNode(XpathQuery) is XmlElement)
            {
                sHE = productNode.SelectSingleNode(XpathQuery).InnerText;
            }
            else
            {
                string sData;
                // Attributes and other node types also return InnerText, which for an attribute is
                // its value; a missing node or empty text yields String.Empty.
                sData = (productNode.SelectSingleNode(XpathQuery) != null && productNode.SelectSingleNode(XpathQuery).InnerText != String.Empty) ? productNode.SelectSingleNode(XpathQuery).InnerText : String.Empty;
                sHE = sData;
            }
            // Example: a tag {"5", any, "TwoStage"} with query "CBE/ArtNo" on System 5 returns the
            // ArtNo text of its second Product, while query "@ProductIndex" stays on the System
            // and returns "5".
            return sHE;
        }
    }
}
