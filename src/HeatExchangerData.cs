/*
 * Holds the product data for one heat exchanger selection and computes its weight and connection
 * pressure drops. Setting the XPC code parts or Passes, through the constructor or the properties,
 * runs AllXpcSet. Once class, type, size, subtype and either execution or passes are known, it
 * looks up a row in the CBEMeas table of the shared product database and copies that row's
 * measurements, tolerances, weight factors and sketch name into the fields; otherwise it clears
 * height, width and sketch. Setting ArtNo rebuilds the Connections dictionary from the
 * BaseArticleNumbers_c table. ConnectionPressuredrop combines those connections with the port data
 * of the attached CalculationResult to estimate a static pressure change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;
using System.Text;
using System.Drawing;

namespace SELDALIX.SSP
{
    public class HeatExchangerData
    {
        #region Properties

        #region XPC - stuff

        private ArrayList m_Accessories = null;
        /// <summary>
        /// Set from the A and B columns of the matched CBEMeas row when those are non-empty, and
        /// cleared to null by ResetData when the XPC becomes incomplete.
        /// </summary>
        private double? m_Height = null;
        private double? m_Width = null;
        private string m_XpcClass = null;
        private string m_XpcType = null;
        private string m_XpcSize = null;
        private string m_XpcMaterial = null;
        private string m_XpcSubtype = null;
        private string m_XpcExecution = null;
        private string m_XpcPressure = null;
        /// <summary>
        /// Taken from the XPC column of the matched row, and only readable from outside through the
        /// Xpc property.
        /// </summary>
        private string m_Xpc = null;
        private string m_CCHeight = null;
        private string m_CCHeightTol = null;
        private string m_CCWidth = null;
        private string m_CCWidthTol = null;
        private string m_ConnHeight1 = null;
        private string m_ConnHeight1Tol = null;
        private string m_DepthTol = null;
        private string m_OffsetDepth = null;
        private string m_OffsetDepthTol = null;
        private string m_CCWidth2 = null;
        private string m_CCWidth2Tol = null;
        private string m_CCWidth3 = null;
        private string m_CCWidth3Tol = null;
        private string m_CCF2F3_Height = null;
        private string m_CCF2F3_HeightTol = null;
        private string m_CCF2F3_Width = null;
        private string m_CCF2F3_WidthTol = null;
        private string m_CCF5F6 = null;
        private string m_CCF5F6Tol = null;
        private string m_Radius1 = null;
        private string m_Radius2 = null;
        /// <summary>
        /// Base resource name of the sketch, taken from the Sketch column or set to B_sketch as a
        /// fallback; the CBESketch getter may append an execution or passes suffix before the
        /// resource lookup.
        /// </summary>
        private string m_CBESketch = null;
        /// <summary>
        /// Keyed by connection name, F1 to F6 and P1 to P6; cleared and refilled whenever ArtNo
        /// changes to a new value, and read by ConnectionPressuredrop.
        /// </summary>
        private Dictionary<string, Connection> m_Connections = new Dictionary<string, Connection>();
        private string m_Factory = null;
        private string m_Warehouse = null;
        private string m_ArtNo = null;
        /// <summary>
        /// True after AllXpcSet found the minimum XPC parts and ran FillData, false after it reset;
        /// it does not tell whether a database row actually matched, and callers may overwrite it
        /// through XpcDataSet.
        /// </summary>
        private bool m_XpcDataSet;

        #endregion
        #region CBE - measurements

        private double m_PP_Start;
        private double m_PP_Plate;
        private double m_PP_LessChpl;
        private double m_PP_Add;
        /// <summary>
        /// Read from the Weight_Start, Weight_Plate and Weight_LessChpl columns by GetCBEMeasData
        /// and combined in Weight; all stay 0 until a row has been read.
        /// </summary>
        private double m_WeightStart;
        private double m_WeightPlate;
        private double m_WeightLessChanPlate;
        /// <summary>
        /// Depth factors reachable both as public fields and through properties; F_Add and
        /// F_LessChpl fall back to 0.0 when the row holds DBNull.
        /// </summary>
        public double m_F_Start = 0.0;
        public double m_F_Plate = 0.0;
        public double m_F_Add = 0.0;
        public double m_F_LessChpl = 0.0;

        private string m_A = null;
        private string m_Tol_A_pos_mm = null;
        private string m_Tol_A_neg_mm = null;
        private string m_B = null;
        private string m_Tol_B_pos_mm = null;
        private string m_Tol_B_neg_mm = null;
        private string m_C = null;
        private string m_Tol_C_pos_mm = null;
        private string m_Tol_C_neg_mm = null;
        private string m_D = null;
        private string m_Tol_D_pos_mm = null;
        private string m_Tol_D_neg_mm = null;
        private string m_E_1 = null;
        private string m_E_2 = null;
        private string m_Tol_E_pos_mm = null;
        private string m_Tol_E_neg_mm = null;
        private string m_Tol_F_pos_percent = null;
        private string m_Tol_F_neg_percent = null;
        private string m_G = null;
        private string m_Tol_G_pos_mm = null;
        private string m_Tol_G_neg_mm = null;
        private string m_H = null;
        private string m_Tol_H_pos_mm = null;
        private string m_Tol_H_neg_mm = null;
        private string m_I = null;
        private string m_Tol_I_pos_mm = null;
        private string m_Tol_I_neg_mm = null;
        private string m_J = null;
        private string m_K = null;
        private string m_L = null;
        private string m_M = null;
        private string m_Tol_M_pos_mm = null;
        private string m_Tol_M_neg_mm = null;
        private string m_N = null;
        private string m_O = null;
        private string m_P = null;
        private string m_Q = null;
        private string m_R = null;
        private string m_S = null;
        private string m_T = null;
        private string m_U = null;
        private string m_V = null;
        private string m_Tol_V_pos_mm = null;
        private string m_Tol_V_neg_mm = null;
        /// <summary>
        /// Used in place of the execution code when that is null: formatted as 2P for the exact
        /// lookup and as the prefix 2 for the looser one when Passes is 2.
        /// </summary>
        private int? m_Passes = null;

        #endregion

        /// <summary>
        /// Required by ConnectionPressuredrop, which returns 0.0 while it is null.
        /// </summary>
        private CalculationResult m_CalculationResult = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor of class.
        /// </summary>
        public HeatExchangerData() { }

        /// <summary>
        /// Constructor of class, with calculationresult as param.
        /// </summary>
        /// <param name="result"></param>
        public HeatExchangerData(CalculationResult result)
        {
            // Only attaches the result; no XPC lookup runs, so XpcDataSet stays false until XPC
            // parts are set.
            this.m_CalculationResult = result;
        }

        /// <summary>
        /// Constructor of class, with the XPC parts as params.
        /// </summary>
        public HeatExchangerData(string xpcClass, string xpcType, string xpcSize, string xpcMaterial, string xpcSubtype, string xpcExecution, string xpcPressure)
        {
            this.m_XpcClass = xpcClass;
            this.m_XpcType = xpcType;
            this.m_XpcSize = xpcSize;
            this.m_XpcMaterial = xpcMaterial;
            this.m_XpcSubtype = xpcSubtype;
            this.m_XpcExecution = xpcExecution;
            this.m_XpcPressure = xpcPressure;

            // Runs the database lookup immediately, so this constructor already queries the
            // CBEMeas table.
            this.AllXpcSet();
        }
        #endregion

        #region Access methods

        /// <summary>
        /// Get, set the calculation result.
        /// </summary>
        public CalculationResult CalculationResult
        {
            get { return this.m_CalculationResult; }
            set { this.m_CalculationResult = value; }
        }

        public string XpcClass
        {
            get { return m_XpcClass; }
            set
            {
                // Each XPC setter re-evaluates the whole code. Assigning the parts one by one
                // therefore repeats the lookup every time the minimum set is complete, and setting
                // a required part to null clears height, width and sketch again.
                m_XpcClass = value;
                AllXpcSet();
            }
        }
        public string XpcType
        {
            get { return m_XpcType; }
            set
            {
                m_XpcType = value;
                AllXpcSet();
            }
        }
        public string XpcSize
        {
            get { return m_XpcSize; }
            set
            {
                m_XpcSize = value;
                AllXpcSet();
            }
        }
        public string XpcMaterial
        {
            get { return m_XpcMaterial; }
            set
            {
                m_XpcMaterial = value;
                AllXpcSet();
            }
        }
        public string XpcSubtype
        {
            get { return m_XpcSubtype; }
            set
            {
                m_XpcSubtype = value;
                AllXpcSet();
            }
        }
        public string XpcExecution
        {
            get { return m_XpcExecution; }
            set
            {
                m_XpcExecution = value;
                AllXpcSet();
            }
        }
        public string XpcPressure
        {
            get { return m_XpcPressure; }
            set
            {
                m_XpcPressure = value;
                AllXpcSet();
            }
        }

        public int? Passes
        {
            get { return m_Passes; }
            set
            {
                // Passes can stand in for a missing execution code, so changing it also re-runs
                // the lookup.
                m_Passes = value;
                AllXpcSet();
            }
        }

        public string Xpc
        {
            // Stays null until GetCBEMeasData reaches the XPC column of a matched row.
            get { return m_Xpc; }
        }
        public string Factory
        {
            get { return m_Factory; }
            set { m_Factory = value; }
        }

        public string Warehouse
        {
            get { return m_Warehouse; }
            set { m_Warehouse = value; }
        }

        public string ArtNo
        {
            get { return m_ArtNo; }
            set
            {
                // Connections are reloaded only when the value actually changes; assigning the
                // same number again keeps the current dictionary as it is.
                if (m_ArtNo != value)
                {
                    m_ArtNo = value;
                    this.LoadConnections(m_ArtNo);
                }
            }
        }

        public ArrayList Accessories
        {
            get { return m_Accessories; }
            set { m_Accessories = value; }
        }

        public bool XpcDataSet
        {
            get { return m_XpcDataSet; }
            set { m_XpcDataSet = value; }
        }

        public Image CBESketch
        {
            get
            {
                // Builds a resource name from m_CBESketch, Passes and the execution code, then
                // returns the resource image of that name with its Tag set to the name that was
                // used.
                Image img = null;
                string s = m_CBESketch;

                if (m_CBESketch != null)
                {
                    // Applies to the generic B sketch when Passes is known. Execution D gives
                    // B_sketch_D; otherwise the pass count is appended, so Passes 3 gives
                    // B_sketch_3P.
                    if (Passes != null && m_CBESketch.Equals("B_sketch"))
                    {
                        if (m_XpcExecution != null && m_XpcExecution.Equals("D"))
                        {
                            s = string.Format("{0}_{1}", m_CBESketch, m_XpcExecution.ToString());
                        }
                        else
                        {
                            s = string.Format("{0}_{1}P", m_CBESketch, Passes.ToString());
                        }
                    }
                    else if (Passes != null && m_CBESketch.Contains("B35T"))
                    {
                        if (m_XpcExecution != null && m_XpcExecution.Equals("D"))
                        {
                            s = string.Format("{0}_{1}", m_CBESketch, m_XpcExecution.ToString());
                        }
                        else if (Passes.ToString() == "2")
                        {
                            s = string.Format("{0}_{1}P", m_CBESketch, Passes.ToString());
                        }
                        else
                        {
                            s = string.Format("{0}", m_CBESketch);
                        }
                    }

                    // When Passes is null, or the name matches neither rule, the stored name is
                    // used unchanged. ResourceManager.GetObject returns null for an unknown name,
                    // which leads to the empty sketch instead of an error.
                    img = (Image)Properties.Resources.ResourceManager.GetObject(s);
                    if (img != null)
                    {
                        img.Tag = s;
                    }
                    else
                    {
                        img = Properties.Resources.Empty_sketch;
                        img.Tag = "Empty_sketch";
                    }
                }
                else
                {
                    // A missing sketch name, for example after ResetData, also yields the empty
                    // sketch tagged Empty_sketch.
                    img = Properties.Resources.Empty_sketch;
                    img.Tag = "Empty_sketch";
                }
                return img;
            }
        }
        public Dictionary<string, Connection> Connections
        {
            // Exposes the live dictionary, which LoadConnections clears and refills in place when
            // ArtNo changes.
            get { return m_Connections; }
        }


        #region Nya CBE-mått

        /// <summary>
        /// CC Height(A)
        /// </summary>
        public string A
        {
            // A and the other letter measurements and tolerances hold the text of the matching
            // CBEMeas column, with an empty string for DBNull; their setters only store the value
            // and trigger no lookup.
            get { return m_A; }
            set
            {
                m_A = value;
            }
        }
        /// <summary>
        /// CC Height positive tolerans(Tol_A_pos_mm)
        /// </summary>
        public string Tol_A_pos_mm
        {
            get { return m_Tol_A_pos_mm; }
            set
            {
                m_Tol_A_pos_mm = value;
            }
        }
        /// <summary>
        /// CC Height negative tolerans(Tol_A_neg_mm)
        /// </summary>
        public string Tol_A_neg_mm
        {
            get { return m_Tol_A_neg_mm; }
            set
            {
                m_Tol_A_neg_mm = value;
            }
        }
        /// <summary>
        /// CC Width(B)
        /// </summary>
        public string B
        {
            get { return m_B; }
            set
            {
                m_B = value;
            }
        }
        /// <summary>
        /// CC Width positive tolerans(Tol_B_pos_mm)
        /// </summary>
        public string Tol_B_pos_mm
        {
            get { return m_Tol_B_pos_mm; }
            set
            {
                m_Tol_B_pos_mm = value;
            }
        }
        /// <summary>
        /// CC Width negative tolerans(Tol_B_neg_mm)
        /// </summary>
        public string Tol_B_neg_mm
        {
            get { return m_Tol_B_neg_mm; }
            set
            {
                m_Tol_B_neg_mm = value;
            }
        }
        /// <summary>
        /// CC Width(C)
        /// </summary>
        public string C
        {
            get { return m_C; }
            set
            {
                m_C = value;
            }
        }
        /// <summary>
        /// CC Width positive tolerans(Tol_C_pos_mm)
        /// </summary>
        public string Tol_C_pos_mm
        {
            get { return m_Tol_C_pos_mm; }
            set
            {
                m_Tol_C_pos_mm = value;
            }
        }
        /// <summary>
        /// CC Width negative tolerans(Tol_C_neg_mm)
        /// </summary>
        public string Tol_C_neg_mm
        {
            get { return m_Tol_C_neg_mm; }
            set
            {
                m_Tol_C_neg_mm = value;
            }
        }
        /// <summary>
        /// Conn Height1 F1/F2(D)
        /// </summary>
        public string D
        {
            get { return m_D; }
            set
            {
                m_D = value;
            }
        }
        /// <summary>
        /// Height positive tolerans(Tol_D_pos_mm)
        /// </summary>
        public string Tol_D_pos_mm
        {
            get { return m_Tol_D_pos_mm; }
            set
            {
                m_Tol_D_pos_mm = value;
            }
        }
        /// <summary>
        /// Height negative tolerans(Tol_D_neg_mm)
        /// </summary>
        public string Tol_D_neg_mm
        {
            get { return m_Tol_D_neg_mm; }
            set
            {
                m_Tol_D_neg_mm = value;
            }
        }
        /// <summary>
        /// Depth Tolerance(E_1)
        /// </summary>
        public string E_1
        {
            get { return m_E_1; }
            set
            {
                m_E_1 = value;
            }
        }
        /// <summary>
        /// Offset Depth(E_2)
        /// </summary>
        public string E_2
        {
            get { return m_E_2; }
            set
            {
                m_E_2 = value;
            }
        }
        /// <summary>
        /// Depth positive tolerans(Tol_E_pos_mm)
        /// </summary>
        public string Tol_E_pos_mm
        {
            get { return m_Tol_E_pos_mm; }
            set
            {
                m_Tol_E_pos_mm = value;
            }
        }
        /// <summary>
        /// Depth negative tolerans(Tol_E_neg_mm)
        /// </summary>
        public string Tol_E_neg_mm
        {
            get { return m_Tol_E_neg_mm; }
            set
            {
                m_Tol_E_neg_mm = value;
            }
        }
        /// <summary>
        /// Start depth(F_Start)
        /// </summary>
        public double F_Start
        {
            // Parsed from the F_Start column text; unlike F_Add and F_LessChpl, this value has no
            // DBNull fallback.
            get { return m_F_Start; }
            set
            {
                m_F_Start = value;
            }
        }
        /// <summary>
        /// Start depth positive tolerans(Tol_F_pos_percent)
        /// </summary>
        public string Tol_F_pos_percent
        {
            get { return m_Tol_F_pos_percent; }
            set
            {
                m_Tol_F_pos_percent = value;
            }
        }
        /// <summary>
        /// Start depth negative tolerans(Tol_F_neg_percent)
        /// </summary>
        public string Tol_F_neg_percent
        {
            get { return m_Tol_F_neg_percent; }
            set
            {
                m_Tol_F_neg_percent = value;
            }
        }
        /// <summary>
        /// Plate depth(F)
        /// </summary>
        public double F_Plate
        {
            get { return m_F_Plate; }
            set
            {
                m_F_Plate = value;
            }
        }
        /// <summary>
        /// Added depth for every plate after LessChpl(F_Add)
        /// </summary>
        public double F_Add
        {
            get { return m_F_Add; }
            set
            {
                m_F_Add = value;
            }
        }
        /// <summary>
        /// Plates until F equals F_Add(F_LessChpl)
        /// </summary>
        public double F_LessChpl
        {
            get { return m_F_LessChpl; }
            set
            {
                m_F_LessChpl = value;
            }
        }
        /// <summary>
        /// B2 IP(CC1F2 Height)
        /// </summary>
        public string G
        {
            get { return m_G; }
            set
            {
                m_G = value;
            }
        }
        /// <summary>
        /// CC1F2 Height positive tolerans(Tol_G_pos_mm)
        /// </summary>
        public string Tol_G_pos_mm
        {
            get { return m_Tol_G_pos_mm; }
            set
            {
                m_Tol_G_pos_mm = value;
            }
        }
        /// <summary>
        /// CC1F2 Height negative tolerans(Tol_G_neg_mm)
        /// </summary>
        public string Tol_G_neg_mm
        {
            get { return m_Tol_G_neg_mm; }
            set
            {
                m_Tol_G_neg_mm = value;
            }
        }
        /// <summary>
        /// B4 IP(Conn Height2 F3/F4)
        /// </summary>
        public string H
        {
            get { return m_H; }
            set
            {
                m_H = value;
            }
        }
        /// <summary>
        /// Conn Height2 F3/F4 positive tolerans(Tol_H_pos_mm)
        /// </summary>
        public string Tol_H_pos_mm
        {
            get { return m_Tol_H_pos_mm; }
            set
            {
                m_Tol_H_pos_mm = value;
            }
        }
        /// <summary>
        /// Conn Height2 F3/F4 negative tolerans(Tol_H_neg_mm)
        /// </summary>
        public string Tol_H_neg_mm
        {
            get { return m_Tol_H_neg_mm; }
            set
            {
                m_Tol_H_neg_mm = value;
            }
        }
        /// <summary>
        /// C2 IP(CC1F2 Width)
        /// </summary>
        public string I
        {
            get { return m_I; }
            set
            {
                m_I = value;
            }
        }
        /// <summary>
        /// CC1F2 Width positive tolerans(Tol_I_pos_mm)
        /// </summary>
        public string Tol_I_pos_mm
        {
            get { return m_Tol_I_pos_mm; }
            set
            {
                m_Tol_I_pos_mm = value;
            }
        }
        /// <summary>
        /// CC1F2 Width negative tolerans(Tol_I_neg_mm)
        /// </summary>
        public string Tol_I_neg_mm
        {
            get { return m_Tol_I_neg_mm; }
            set
            {
                m_Tol_I_neg_mm = value;
            }
        }
        /// <summary>
        /// Text of column J of the matched row; like every letter property, it is overwritten by
        /// the next successful lookup.
        /// </summary>
        public string J
        {
            get { return m_J; }
            set
            {
                m_J = value;
            }
        }
        public string K
        {
            get { return m_K; }
            set
            {
                m_K = value;
            }
        }
        public string L
        {
            get { return m_L; }
            set
            {
                m_L = value;
            }
        }
        /// <summary>
        /// CC Height(M)
        /// </summary>
        public string M
        {
            get { return m_M; }
            set
            {
                m_M = value;
            }
        }
        /// <summary>
        /// Height positive tolerans(Tol_M_pos_mm)
        /// </summary>
        public string Tol_M_pos_mm
        {
            get { return m_Tol_M_pos_mm; }
            set
            {
                m_Tol_M_pos_mm = value;
            }
        }
        /// <summary>
        /// Height negative tolerans(Tol_M_neg_mm)
        /// </summary>
        public string Tol_M_neg_mm
        {
            get { return m_Tol_M_neg_mm; }
            set
            {
                m_Tol_M_neg_mm = value;
            }
        }
        public string N
        {
            get { return m_N; }
            set
            {
                m_N = value;
            }
        }
        public string O
        {
            get { return m_O; }
            set
            {
                m_O = value;
            }
        }
        /// <summary>
        /// CC2 Height(P)
        /// </summary>
        public string P
        {
            get { return m_P; }
            set
            {
                m_P = value;
            }
        }
        public string Q
        {
            get { return m_Q; }
            set
            {
                m_Q = value;
            }
        }
        public string R
        {
            get { return m_R; }
            set
            {
                m_R = value;
            }
        }
        public string S
        {
            get { return m_S; }
            set
            {
                m_S = value;
            }
        }
        /// <summary>
        /// CC2F3 Height(T)
        /// </summary>
        public string T
        {
            get { return m_T; }
            set
            {
                m_T = value;
            }
        }
        /// <summary>
        /// CC2F3 Width(U)
        /// </summary>
        public string U
        {
            get { return m_U; }
            set
            {
                m_U = value;
            }
        }
        /// <summary>
        /// CC1F5 Width(V)
        /// </summary>    
        public string V
        {
            get { return m_V; }
            set
            {
                m_V = value;
            }
        }
        /// <summary>
        /// CC1F5 Width positive tolerans(Tol_V_pos_mm)
        /// </summary>
        public string Tol_V_pos_mm
        {
            get { return m_Tol_V_pos_mm; }
            set
            {
                m_Tol_V_pos_mm = value;
            }
        }
        /// <summary>
        /// CC1F5 Width negative tolerans(Tol_V_neg_mm)
        /// </summary>     
        public string Tol_V_neg_mm
        {
            get { return m_Tol_V_neg_mm; }
            set
            {
                m_Tol_V_neg_mm = value;
            }
        }

        /// <summary>
        /// Gets the height.
        /// </summary>
        public double? Height
        {
            // Null until a matched row with a non-empty A has been read; ResetData sets it back to
            // null.
            get { return m_Height; }
        }
        /// <summary>
        /// Gets the width.
        /// </summary>
        public double? Width
        {
            // Null until a matched row with a non-empty B has been read; ResetData sets it back to
            // null.
            get { return m_Width; }
        }

        /// <summary>
        /// Gets whether the XPC is fully specified.
        /// </summary>
        public bool FullySpecifiedXPC
        {
            // Stricter than AllXpcSet: all seven parts must be set here, including material and
            // pressure, and Passes cannot replace the execution code.
            get { return (m_XpcClass != null && m_XpcType != null && m_XpcSize != null && m_XpcMaterial != null && m_XpcSubtype != null && m_XpcExecution != null && m_XpcPressure != null); }
        }
        #endregion
        #endregion

        #region Local methodes

        private void AllXpcSet()
        {
            // Material and pressure are not required because FillData substitutes SC and S for
            // them. Execution may be missing when Passes is known, so class, type, size, subtype
            // and Passes 2 are enough to run a lookup.
            if (m_XpcClass != null && m_XpcType != null && m_XpcSize != null && m_XpcSubtype != null && (m_XpcExecution != null || m_Passes != null))
            {
                FillData();
                m_XpcDataSet = true;
            }
            else
            {
                ResetData();
                m_XpcDataSet = false;
            }
        }

        /// <summary>
        /// Escapes a value for use inside a quoted filter expression literal.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // Doubling each single quote keeps a value such as 5'A inside its quoted literal in
            // DataTable.Select and DataView filter expressions. Null stays null and formats as an
            // empty literal.
            return value == null ? null : value.Replace("'", "''");
        }

        private void FillData()
        {
            // Tries an exact match on all seven parts first, then a looser match; from either
            // query only the first returned row is used.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Class = '{0}'", EscapeFilterValue(m_XpcClass));
            sb.AppendFormat(" AND Type = '{0}'", EscapeFilterValue(m_XpcType));
            sb.AppendFormat(" AND Size = '{0}'", EscapeFilterValue(m_XpcSize));
            // Missing material and pressure default to SC and S, and a missing execution becomes
            // the pass count followed by P.
            sb.AppendFormat(" AND Material = '{0}'", EscapeFilterValue(m_XpcMaterial ?? "SC"));
            sb.AppendFormat(" AND Subtype = '{0}'", EscapeFilterValue(m_XpcSubtype));
            sb.AppendFormat(" AND Execution = '{0}'", EscapeFilterValue(m_XpcExecution ?? string.Format("{0}P", m_Passes)));
            sb.AppendFormat(" AND Pressure = '{0}'", EscapeFilterValue(m_XpcPressure ?? "S"));
            DataRow[] dr = Database.GetDatabase().Products.Tables["CBEMeas"].Select(sb.ToString());

            if (dr.Length > 0)
            {
                GetCBEMeasData(dr[0]);
                m_CBESketch = dr[0]["Sketch"].ToString();
            }
            else
            {
                // The second query filters on material and pressure only when they were set. It
                // also accepts any execution that starts with the execution code or the bare pass
                // count, such as Execution LIKE '2*' for Passes 2.
                sb = new StringBuilder();
                sb.AppendFormat("Class = '{0}'", EscapeFilterValue(m_XpcClass));
                sb.AppendFormat(" AND Type = '{0}'", EscapeFilterValue(m_XpcType));
                sb.AppendFormat(" AND Size = '{0}'", EscapeFilterValue(m_XpcSize));
                if (m_XpcMaterial != null)
                    sb.AppendFormat(" AND Material = '{0}'", EscapeFilterValue(m_XpcMaterial));
                sb.AppendFormat(" AND Subtype = '{0}'", EscapeFilterValue(m_XpcSubtype));
                sb.AppendFormat(" AND Execution LIKE '{0}*'", EscapeFilterValue(m_XpcExecution ?? m_Passes.ToString()));
                if (m_XpcPressure != null)
                    sb.AppendFormat(" AND Pressure = '{0}'", EscapeFilterValue(m_XpcPressure));
                dr = Database.GetDatabase().Products.Tables["CBEMeas"].Select(sb.ToString());

                if (dr.Length > 0)
                {
                    GetCBEMeasData(dr[0]);
                    m_CBESketch = dr[0]["Sketch"].ToString();
                }
                else
                {
                    // With no row at all, class B still gets the generic sketch name. For any
                    // other class, the measurement fields and the sketch keep whatever an earlier
                    // lookup left in them.
                    if (XpcClass.Equals("B"))
                    {
                        m_CBESketch = "B_sketch";
                    }
                }
            }
        }

        /// <summary>
        /// Performs the same two-step lookup from an array indexed 0 to 6 as class, type, size,
        /// material, subtype, execution and pressure, so it needs at least seven elements. It does
        /// not store those parts, does not change XpcDataSet and does not apply the B_sketch
        /// fallback.
        /// </summary>
        public void FillData(string[] XPC)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Class = '{0}'", EscapeFilterValue(XPC[0]));
            sb.AppendFormat(" AND Type = '{0}'", EscapeFilterValue(XPC[1]));
            sb.AppendFormat(" AND Size = '{0}'", EscapeFilterValue(XPC[2]));
            sb.AppendFormat(" AND Material = '{0}'", EscapeFilterValue(XPC[3] ?? "SC"));
            sb.AppendFormat(" AND Subtype = '{0}'", EscapeFilterValue(XPC[4]));
            sb.AppendFormat(" AND Execution = '{0}'", EscapeFilterValue(XPC[5] ?? string.Format("{0}P", m_Passes)));
            sb.AppendFormat(" AND Pressure = '{0}'", EscapeFilterValue(XPC[6] ?? "S"));
            DataRow[] dr = Database.GetDatabase().Products.Tables["CBEMeas"].Select(sb.ToString());

            if (dr.Length > 0)
            {
                GetCBEMeasData(dr[0]);
                m_CBESketch = dr[0]["Sketch"].ToString();
            }
            else
            {
                sb = new StringBuilder();
                sb.AppendFormat("Class = '{0}'", EscapeFilterValue(XPC[0]));
                sb.AppendFormat(" AND Type = '{0}'", EscapeFilterValue(XPC[1]));
                sb.AppendFormat(" AND Size = '{0}'", EscapeFilterValue(XPC[2]));
                // In the looser query, whether the material and pressure filters are added depends
                // on this object's own fields, while the compared values come from the array.
                if (m_XpcMaterial != null)
                    sb.AppendFormat(" AND Material = '{0}'", EscapeFilterValue(XPC[3]));
                sb.AppendFormat(" AND Subtype = '{0}'", EscapeFilterValue(XPC[4]));
                // When the array has no execution, the bare pass count of this object is used as
                // the prefix.
                sb.AppendFormat(" AND Execution LIKE '{0}*'", EscapeFilterValue(XPC[5] ?? m_Passes.ToString()));
                if (m_XpcPressure != null)
                    sb.AppendFormat(" AND Pressure = '{0}'", EscapeFilterValue(XPC[6]));
                dr = Database.GetDatabase().Products.Tables["CBEMeas"].Select(sb.ToString());

                if (dr.Length > 0)
                {
                    GetCBEMeasData(dr[0]);
                    m_CBESketch = dr[0]["Sketch"].ToString();
                }
            }
        }

        private void GetCBEMeasData(DataRow dr)
        {
            // Copies the row column by column in order. The first exception, such as a missing
            // column, non-numeric F_Start text or an A value not stored as float, silently stops
            // the copy and leaves every later field with its previous value.
            try
            {
                this.m_A = dr["A"].ToString();
                this.m_Tol_A_pos_mm = dr["Tol_A_pos_mm"].ToString();
                this.m_Tol_A_neg_mm = dr["Tol_A_neg_mm"].ToString();
                // DBNull turns into an empty string through ToString, so a null A or B leaves the
                // previous Height or Width in place; the unboxing cast succeeds only when the
                // column holds a float.
                if (dr["A"].ToString() != string.Empty)
                {
                    m_Height = (float)dr["A"];
                }
                this.m_B = dr["B"].ToString();
                this.m_Tol_B_pos_mm = dr["Tol_B_pos_mm"].ToString();
                this.m_Tol_B_neg_mm = dr["Tol_B_neg_mm"].ToString();
                if (dr["B"].ToString() != string.Empty)
                {
                    m_Width = (float)dr["B"];
                }
                this.m_C = dr["C"].ToString();
                this.m_Tol_C_pos_mm = dr["Tol_C_pos_mm"].ToString();
                this.m_Tol_C_neg_mm = dr["Tol_C_neg_mm"].ToString();
                this.m_D = dr["D"].ToString();
                this.m_Tol_D_pos_mm = dr["Tol_D_pos_mm"].ToString();
                this.m_Tol_D_neg_mm = dr["Tol_D_neg_mm"].ToString();
                this.m_E_1 = dr["E_1"].ToString();
                this.m_E_2 = dr["E_2"].ToString();
                this.m_Tol_E_pos_mm = dr["Tol_E_pos_mm"].ToString();
                this.m_Tol_E_neg_mm = dr["Tol_E_neg_mm"].ToString();
                this.m_F_Start = Convert.ToDouble(dr["F_Start"].ToString());
                this.m_F_Plate = Convert.ToDouble(dr["F_Plate"].ToString());
                // These two columns are checked for DBNull explicitly and become 0.0 instead of
                // ending the copy.
                this.m_F_Add = dr["F_Add"] != DBNull.Value ? Convert.ToDouble(dr["F_Add"]) : 0.0;
                this.m_F_LessChpl = dr["F_LessChpl"] != DBNull.Value ? Convert.ToDouble(dr["F_LessChpl"]) : 0.0;
                this.m_Tol_F_pos_percent = dr["Tol_F_pos_percent"].ToString();
                this.m_Tol_F_neg_percent = dr["Tol_F_neg_percent"].ToString();
                this.m_G = dr["G"].ToString();
                this.m_Tol_G_pos_mm = dr["Tol_G_pos_mm"].ToString();
                this.m_Tol_G_neg_mm = dr["Tol_G_neg_mm"].ToString();
                this.m_H = dr["H"].ToString();
                this.m_Tol_H_pos_mm = dr["Tol_H_pos_mm"].ToString();
                this.m_Tol_H_neg_mm = dr["Tol_H_neg_mm"].ToString();
                this.m_I = dr["I"].ToString();
                this.m_Tol_I_pos_mm = dr["Tol_I_pos_mm"].ToString();
                this.m_Tol_I_neg_mm = dr["Tol_I_neg_mm"].ToString();
                this.m_J = dr["J"].ToString();
                this.m_K = dr["K"].ToString();
                this.m_L = dr["L"].ToString();
                this.m_M = dr["M"].ToString();
                this.m_Tol_M_pos_mm = dr["Tol_M_pos_mm"].ToString();
                this.m_Tol_M_neg_mm = dr["Tol_M_neg_mm"].ToString();
                this.m_N = dr["N"].ToString();
                this.m_O = dr["O"].ToString();
                this.m_P = dr["P"].ToString();
                this.m_Q = dr["Q"].ToString();
                this.m_R = dr["R"].ToString();
                this.m_S = dr["S"].ToString();
                this.m_T = dr["T"].ToString();
                this.m_U = dr["U"].ToString();
                this.m_V = dr["V"].ToString();
                this.m_Tol_V_pos_mm = dr["Tol_V_pos_mm"].ToString();
                this.m_Tol_V_neg_mm = dr["Tol_V_neg_mm"].ToString();

                this.m_WeightLessChanPlate = Convert.ToDouble(dr["Weight_LessChpl"]);
                this.m_WeightPlate = Convert.ToDouble(dr["Weight_Plate"]);
                this.m_WeightStart = Convert.ToDouble(dr["Weight_Start"]);

                // Read last, so Xpc is set only when every earlier column converted without error.
                this.m_Xpc = (string)dr["XPC"];
            }
            catch (Exception)
            { }
        }

        public double Weight(double? Plates)
        {
            // Adds the plate weight for each plate above Weight_LessChpl to the start weight, then
            // rounds to two decimals. For example, start 1.2, plate 0.1, LessChpl 2 and 20 plates
            // give 1.2 + 0.1 × 18 = 3.0. A null plate count counts as 0.
            return Math.Round(m_WeightStart + (m_WeightPlate * ((Plates ?? 0) - m_WeightLessChanPlate)), 2);
        }


        public int RemoveAllExceptNum(string input)
        {
            // The pattern matches ASCII letters and also the pipe character, because | inside the
            // brackets is a literal; every matched character is dropped, so AB123 becomes 123.
            Regex myRegex = new Regex("[a-z|A-Z]");

            StringBuilder sb = new StringBuilder();
            foreach (char c in input)
            {
                if (!myRegex.IsMatch(c.ToString()))
                    sb.Append(c);
            }
            // Convert.ToInt16 limits the result to -32768 through 32767. It throws when nothing is
            // left or the rest is not an integer, and a null input already fails in the loop.
            return Convert.ToInt16(sb.ToString());
        }

        /// <summary>
        /// Resets the data provided by the XPC.
        /// </summary>
        private void ResetData()
        {
            // Only height, width and sketch are cleared; the letter measurements, tolerances,
            // weights and Xpc keep their last values.
            this.m_Height = null;
            this.m_Width = null;
            this.m_CBESketch = null;
        }

        /// <summary>
        /// Loads the connections for the specified artnumber.
        /// </summary>
        /// <param name="artNo">Artnumber to load connections for.</param>
        private void LoadConnections(string artNo)
        {
            // The dictionary is cleared first, so an article number with no row leaves it empty.
            this.m_Connections.Clear();
            DataView data = new DataView(Database.GetDatabase().Products.Tables["BaseArticleNumbers_c"], string.Format("BaseArtNo = '{0}'", EscapeFilterValue(artNo)), "BaseArtNo ASC", DataViewRowState.CurrentRows);
            // Only the first matching row is read. Each non-null column from F1 to F6 and P1 to P6
            // is cast to string, so these columns are expected to hold text.
            if (data.Count > 0)
            {
                if (data[0]["F1"] != DBNull.Value)
                    this.CreateConnection("F1", (string)data[0]["F1"]);
                if (data[0]["F2"] != DBNull.Value)
                    this.CreateConnection("F2", (string)data[0]["F2"]);
                if (data[0]["F3"] != DBNull.Value)
                    this.CreateConnection("F3", (string)data[0]["F3"]);
                if (data[0]["F4"] != DBNull.Value)
                    this.CreateConnection("F4", (string)data[0]["F4"]);
                if (data[0]["F5"] != DBNull.Value)
                    this.CreateConnection("F5", (string)data[0]["F5"]);
                if (data[0]["F6"] != DBNull.Value)
                    this.CreateConnection("F6", (string)data[0]["F6"]);
                if (data[0]["P1"] != DBNull.Value)
                    this.CreateConnection("P1", (string)data[0]["P1"]);
                if (data[0]["P2"] != DBNull.Value)
                    this.CreateConnection("P2", (string)data[0]["P2"]);
                if (data[0]["P3"] != DBNull.Value)
                    this.CreateConnection("P3", (string)data[0]["P3"]);
                if (data[0]["P4"] != DBNull.Value)
                    this.CreateConnection("P4", (string)data[0]["P4"]);
                if (data[0]["P5"] != DBNull.Value)
                    this.CreateConnection("P5", (string)data[0]["P5"]);
                if (data[0]["P6"] != DBNull.Value)
                    this.CreateConnection("P6", (string)data[0]["P6"]);
            }
        }

        private void CreateConnection(string connectionName, string connectionArtNo)
        {
            int arinr;
            // Values that do not parse as int are skipped. Any exception from building or adding
            // the Connection is swallowed, so that entry is simply absent.
            if (int.TryParse(connectionArtNo, out arinr))
            {
                try
                {
                    this.m_Connections.Add(connectionName, new Connection(arinr));
                }
                catch { }
            }
        }

        // Purpose: Return the pressure drop for a specific connection on a heat exchanger
        public double ConnectionPressuredrop(string connection)
        {
            double inletDiam;

            // Each missing input returns 0.0 instead of failing: no calculation result, a null or
            // empty article number, no connection of that name, or no matching port.
            if (this.m_CalculationResult == null)
                return 0.0;
            if (this.m_ArtNo == null)
                return 0.0;
            if (this.m_ArtNo.Length == 0)
                return 0.0;
            if (!this.m_Connections.ContainsKey(connection))
                return 0.0;
            // Port data are keyed with F names, so each P in the connection name is replaced by F
            // for the port lookup; P2 reads port F2, while the connection itself stays under P2.
            if (!this.m_CalculationResult.Ports.ContainsKey(connection.Replace('P', 'F')))
                return 0.0;

            inletDiam = this.m_Connections[connection].InnerDiameter;
            // Check for invalid inlet aperture
            if (inletDiam <= 0.0)
                return 0.0;

            PortInformation pi = this.m_CalculationResult.Ports[connection.Replace('P', 'F')];
            // The flow direction decides which diameter counts as the inlet. Flow into the
            // exchanger runs from the connection into the port, and flow out runs from the port
            // into the connection.
            if (pi.IsInlet)
                return SAC(pi.MassFlow, pi.Density, inletDiam, pi.PortDiameter);
            else
                return SAC(pi.MassFlow, pi.Density, pi.PortDiameter, inletDiam);
        }

        /// <summary>
        /// Function that calculates the static pressure change.
        /// Formula 4 - page 54 in "Pressure drop in single-phase pipe flow through restrictions"
        /// </summary>
        private double SAC(double flow, double density, double inletDiam, double outletDiam)
        {
            // Averages the minimum and maximum estimates. For a widening both use DarrDiv and are
            // equal, so only a narrowing gives a spread; a ratio of 0.25 gives coefficients 0.09
            // and 0.35625, averaging 0.223125 times the outlet dynamic pressure.
            return (SACMin(flow, density, inletDiam, outletDiam) + SACMax(flow, density, inletDiam, outletDiam)) / 2.0;
        }

        /// <summary>
        /// Function that calculates the static pressure change - for minimum pressure drop.
        /// Formula 3 - page 54 in "Pressure drop in single-phase pipe flow through restrictions"
        /// </summary>
        /// <param name="flow">Mass flow</param>
        /// <param name="density">Density in kg/m3</param>
        /// <param name="inletDiam">Diameter in meters of the inlet port</param>
        /// <param name="outletDiam">Diameter in meters of the outlet port</param>
        /// <returns>Static pressure change (in Pascal)</returns>
        private double SACMin(double flow, double density, double inletDiam, double outletDiam)
        {
            // Dividing flow by density gives a volume flow, and dividing that by each
            // cross-section area gives the velocities. So velocityInlet / velocityOutlet equals
            // areaOutlet / areaInlet, the square of the outlet-to-inlet diameter ratio.
            double massFlow = flow / density;

            double areaInlet = Math.PI * inletDiam * inletDiam / 4.0;
            double areaOutlet = Math.PI * outletDiam * outletDiam / 4.0;

            double velocityInlet = massFlow / areaInlet;
            double velocityOutlet = massFlow / areaOutlet;

            // A smaller inlet means a widening, with a ratio above 1. Equal areas fall into the
            // contraction branch with ratio 1, where both contraction coefficients are 0, so the
            // result is 0.
            if (areaInlet < areaOutlet) // Diffusor
            {
                // The widening loss scales with the inlet dynamic pressure; diameters 0.02 and
                // 0.04 give ratio 4 and a DarrDiv coefficient of about 0.5689.
                return this.DarrDiv(velocityInlet / velocityOutlet) * velocityInlet * velocityInlet / 2.0 * density;
            }
            else // Contractor
            {
                // A narrowing gives a ratio of at most 1, and its loss scales with the outlet
                // dynamic pressure, the faster side.
                return this.DarrConvMin(velocityInlet / velocityOutlet) * velocityOutlet * velocityOutlet / 2.0 * density;
            }
        }

        /// <summary>
        /// Function that calculates the static pressure change - for maximum pressure drop.
        /// Formula 4 - page 54 in "Pressure drop in single-phase pipe flow through restrictions"
        /// </summary>
        /// <param name="flow">Mass flow</param>
        /// <param name="density">Density in kg/m3</param>
        /// <param name="inletDiam">Diameter in meters of the inlet port</param>
        /// <param name="outletDiam">Diameter in meters of the outlet port</param>
        /// <returns>Static pressure change (in Pascal)</returns>
        private double SACMax(double flow, double density, double inletDiam, double outletDiam)
        {
            // Uses the same velocity derivation as SACMin; only the contraction coefficient
            // differs.
            double massFlow = flow / density;

            double areaInlet = Math.PI * inletDiam * inletDiam / 4.0;
            double areaOutlet = Math.PI * outletDiam * outletDiam / 4.0;

            double velocityInlet = massFlow / areaInlet;
            double velocityOutlet = massFlow / areaOutlet;

            if (areaInlet < areaOutlet) // Diffusor
            {
                return this.DarrDiv(velocityInlet / velocityOutlet) * velocityInlet * velocityInlet / 2.0 * density;
            }
            else // Contractor
            {
                // DarrConvMax gives the larger contraction coefficient; at ratio 0.25 it gives
                // 0.35625, against 0.09 from DarrConvMin.
                return this.DarrConvMax(velocityInlet / velocityOutlet) * velocityOutlet * velocityOutlet / 2.0 * density;
            }
        }

        private double DarrDiv(double velocityRelation)
        {
            // A quadratic fit covers ratios from 1 up to, but not including, 5, and 1 - 1.75 /
            // ratio is used above that. The two nearly meet at 5, at about 0.6463 and 0.65, and at
            // ratio 1 the fit gives about 0.0023.
            if (velocityRelation >= 1.0 && velocityRelation < 5.0)
            {
                return (-0.027857 * velocityRelation * velocityRelation) + (0.328143 * velocityRelation) - 0.298;
            }
            return 1.0 - (1.75 / velocityRelation);
        }

        private double DarrConvMin(double velocityRelation)
        {
            // Linear in the ratio, falling from 0.12 at ratio 0 to 0 at ratio 1; a ratio of 0.25
            // gives 0.09.
            return 0.12 - (0.12 * velocityRelation);
        }

        private double DarrConvMax(double velocityRelation)
        {
            if (velocityRelation > 0.2 && velocityRelation <= 1.0)
            {
                return 0.475 - (0.475 * velocityRelation);
            }
            return 0.95 - (2.85 * velocityRelation);
        }
        #endregion
    }
}
