/*
 * Fills a two-panel port view (a front FlowConfig on the left and a back FlowConfig on the right,
 * six PortDetails each) with fluid side, optional temperature, article text, denomination and flow
 * images for one product. A caller sets the label, temperature, unit, flag and calculation-type
 * properties and the static port-configuration dictionary, then calls FlowInfoConfiguration. That
 * method runs a fixed pipeline: choose one dictionary entry, render text for every position, draw
 * flow images, show or hide the middle ports, then clear mirrored conflicts and move flow images
 * between faces. Two static dictionaries are shared by every instance, and any exception in the
 * pipeline hides all twelve port displays.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SELDALIX.SSP.Filters;
using static SELDALIX.SSP.UserControls.ConnImpact.Utils;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using SELDALIX.SSP.Properties;

namespace SELDALIX.SSP.UserControls.ProductSelector
{

    public partial class PortFlowInfoConfiguration : UserControl
    {
        #region Private Members

        /// <summary>
        /// AssignPortValues matches this exactly, case-sensitively, against nine upper-case values,
        /// and GetDualTypes searches it for "DUAL". When DualType is not Dual it must be non-null,
        /// or GetDualTypes throws inside the pipeline.
        /// </summary>
        private String m_sCalculationType;
        /// <summary>
        /// When true, the render methods take each position's side, temperature and gating label
        /// from another position. SetPortImage also sends each corner port id's image to the
        /// diagonally opposite corner.
        /// </summary>
        private bool m_IsPortSwitch = false;
        /// <summary>
        /// When true, the render methods swap inlet and outlet temperatures on the side-2 ports
        /// (the middle ports in Dual mode). PortConfigForCascade and the crossflow branches of
        /// GetTopInBottomOut never read it.
        /// </summary>
        private bool m_IsCounterCurrent = false;
        /// <summary>
        /// Only the Dual value is tested directly. Dual turns on the middle up/down ports and makes
        /// the render methods put side 1 on all four corners and side 2 in the middle. GetDualTypes
        /// combines it with the calculation type.
        /// </summary>
        private SELDALIX.SSP.Filters.StandardSizes.DualTypes m_DualType;
        /// <summary>
        /// Port names that ExtractFluidDirectionInfo looks for, as substrings, in each dictionary
        /// key. The list is read only when the shared dictionary holds two or more entries.
        /// </summary>
        private List<string> m_sCurrentArtclePorts = null;
        /// <summary>
        /// Temperature texts are shown verbatim after a ':' and before the unit text; nothing in
        /// this class parses them as numbers. A null value concatenates as empty.
        /// </summary>
        private string m_sSide1InLetTemp = string.Empty;
        private string m_sSide2InLetTemp = string.Empty;
        private string m_sSide1OutLetTemp = string.Empty;
        private string m_sSide2OutLetTemp = string.Empty;
        /// <summary>
        /// Unit suffixes are appended directly after the temperature with no separator. For
        /// example, temperature "25" with unit "C" renders as ":25C".
        /// </summary>
        private string m_sSide1InLetUnitType = string.Empty;
        private string m_sSide1OutLetUnitType = string.Empty;
        private string m_sSide2InLetUnitType = string.Empty;
        private string m_sSide2OutLetUnitType = string.Empty;
        /// <summary>
        /// Backing text for the model-name heading; only the HEModelName setter writes it, and that
        /// setter pushes it into lblModelName at once.
        /// </summary>
        private string m_sLabelModelName = string.Empty;

        /// <summary>
        /// Article label texts per position: the LabelFSide fields feed the front panel and the
        /// LabelPSide fields the back panel. A non-empty value enables the temperature suffix
        /// wherever it is used as the gate. A non-blank value on both positions of a mirrored pair
        /// triggers the reset in RemovePortsIfSideConflilcted.
        /// </summary>
        private string m_sLabelFSideTopLeft = string.Empty;
        private string m_sLabelFSideTopRight = string.Empty;
        private string m_sLabelPSideTopLeft = string.Empty;
        private string m_sLabelPSideTopRight = string.Empty;
        /// <summary>
        /// The dual up/down labels are passed to RenderPortInformation only in the Dual branches.
        /// The conflict check still compares them in every mode.
        /// </summary>
        private string m_sLabelFSideDualUp = string.Empty;
        private string m_sLabelPSideDualUp = string.Empty;

        private string m_sLabelFSideBottomLeft = string.Empty;
        private string m_sLabelFSideBottomRight = string.Empty;
        private string m_sLabelPSideBottomLeft = string.Empty;
        private string m_sLabelPSideBottomRight = string.Empty;
        private string m_sLabelFSideDualDown = string.Empty;
        private string m_sLabelPSideDualDown = string.Empty;
        /// <summary>
        /// Selects the crossflow branches in both render methods and is also passed to every
        /// PortDetail.SetPortImage call. PortConfigForCascade ignores it.
        /// </summary>
        private bool m_bIsCrossflow = false;
        /// <summary>
        /// Static, so a value assigned through dicPortConfigInfoForPS is seen by every instance of
        /// this control. Keys are split on '/' and ',' in ExtractFluidDirectionInfo, and the values
        /// are the PortConfiguration arrays that SetPortImages draws.
        /// </summary>
        static Dictionary<string, PortConfiguration[]> m_dicPortConfigInfoForPS = null;
        #endregion

        #region Public Members
        /// <summary>
        /// Denomination texts are passed as the last RenderPortInformation argument with a fixed
        /// mapping in every branch: F1–F4 to front LT/RT/LB/RB, P2/P1/P4/P3 to back LT/RT/LB/RB,
        /// and F6/F5 and P6/P5 to the middle up/down ports.
        /// </summary>
        public string F1Denomination { get; set; }
        public string F2Denomination { get; set; }
        public string F3Denomination { get; set; }
        public string F4Denomination { get; set; }
        public string F5Denomination { get; set; }
        public string F6Denomination { get; set; }
        public string P1Denomination { get; set; }
        public string P2Denomination { get; set; }
        public string P3Denomination { get; set; }
        public string P4Denomination { get; set; }
        public string P5Denomination { get; set; }
        public string P6Denomination { get; set; }
        /// <summary>
        /// The getter returns exactly the list last assigned, which may be null. With null,
        /// ExtractFluidDirectionInfo throws as soon as the shared dictionary has two or more
        /// entries, and FlowInfoConfiguration then hides all ports.
        /// </summary>
        public List<string> PortsAvailableForCurrentArt
        {
            get { return m_sCurrentArtclePorts; }
            set
            {
                if (m_sCurrentArtclePorts == null)
                {
                    m_sCurrentArtclePorts = new List<string>();
                }
                m_sCurrentArtclePorts = value;
            }
        }

        /// <summary>
        /// The temperature and label properties are plain pass-throughs, read only when
        /// FlowInfoConfiguration runs. Changing them has no visible effect until the next call.
        /// </summary>
        public string Side1InLetTemp
        {
            get { return m_sSide1InLetTemp; }
            set { m_sSide1InLetTemp = value; }
        }
        public string Side1OutLetTemp
        {
            get { return m_sSide1OutLetTemp; }
            set { m_sSide1OutLetTemp = value; }
        }
        public string Side2InLetTemp
        {
            get { return m_sSide2InLetTemp; }
            set { m_sSide2InLetTemp = value; }
        }
        public string Side2OutLetTemp
        {
            get { return m_sSide2OutLetTemp; }
            set { m_sSide2OutLetTemp = value; }
        }
        /// <summary>
        /// A null label makes the Trim in GetConflictsBetweenTwoPorts or the Length test in
        /// GetPortTempIfArticleValueNotNull throw. The catch in FlowInfoConfiguration then hides
        /// every port.
        /// </summary>
        public string LabelFSideTopLeft
        {
            get { return m_sLabelFSideTopLeft; }
            set { m_sLabelFSideTopLeft = value; }
        }
        public string LabelFSideTopRight
        {
            get { return m_sLabelFSideTopRight; }
            set { m_sLabelFSideTopRight = value; }
        }
        public string LabelPSideTopLeft
        {
            get { return m_sLabelPSideTopLeft; }
            set { m_sLabelPSideTopLeft = value; }
        }
        public string LabelPSideTopRight
        {
            get { return m_sLabelPSideTopRight; }
            set { m_sLabelPSideTopRight = value; }
        }

        public string LabelFSideDualUp
        {
            get { return m_sLabelFSideDualUp; }
            set { m_sLabelFSideDualUp = value; }
        }
        public string LabelPSideDualUp
        {
            get { return m_sLabelPSideDualUp; }
            set { m_sLabelPSideDualUp = value; }
        }

        public string LabelFSideBottomLeft
        {
            get { return m_sLabelFSideBottomLeft; }
            set { m_sLabelFSideBottomLeft = value; }
        }
        public string LabelFSideBottomRight
        {
            get { return m_sLabelFSideBottomRight; }
            set { m_sLabelFSideBottomRight = value; }
        }
        public string LabelPSideBottomLeft
        {
            get { return m_sLabelPSideBottomLeft; }
            set { m_sLabelPSideBottomLeft = value; }
        }
        public string LabelPSideBottomRight
        {
            get { return m_sLabelPSideBottomRight; }
            set { m_sLabelPSideBottomRight = value; }
        }
        public string LabelFSideDualDown
        {
            get { return m_sLabelFSideDualDown; }
            set { m_sLabelFSideDualDown = value; }
        }
        public string LabelPSideDualDown
        {
            get { return m_sLabelPSideDualDown; }
            set { m_sLabelPSideDualDown = value; }
        }

        public string CalculationType
        {
            get { return m_sCalculationType; }
            set { m_sCalculationType = value; }
        }

        public SELDALIX.SSP.Filters.StandardSizes.DualTypes DualType
        {
            get { return m_DualType; }
            set { m_DualType = value; }
        }

        public bool IsCounterCurrent
        {
            get { return m_IsCounterCurrent; }
            set { m_IsCounterCurrent = value; }
        }

        public bool IsPortSwitch
        {
            get { return m_IsPortSwitch; }
            set { m_IsPortSwitch = value; }
        }

        /// <summary>
        /// Unlike the other properties, the setter writes straight into lblModelName, so the
        /// heading changes without a FlowInfoConfiguration call. The designer gives that label
        /// AutoSize with zero initial width, so it shows nothing until this is set.
        /// </summary>
        public String HEModelName
        {
            get { return m_sLabelModelName; }
            set
            {
                m_sLabelModelName = value;
                lblModelName.Text = m_sLabelModelName;
            }
        }

        public string Side1InLetUnitType
        {
            get { return m_sSide1InLetUnitType; }
            set { m_sSide1InLetUnitType = value; }
        }

        public string Side1OutLetUnitType
        {
            get { return m_sSide1OutLetUnitType; }
            set { m_sSide1OutLetUnitType = value; }
        }

        public string Side2InLetUnitType
        {
            get { return m_sSide2InLetUnitType; }
            set { m_sSide2InLetUnitType = value; }
        }

        public string Side2OutLetUnitType
        {
            get { return m_sSide2OutLetUnitType; }
            set { m_sSide2OutLetUnitType = value; }
        }

        /// <summary>
        /// Assigning this replaces the dictionary for all instances. ExtractFluidDirectionInfo
        /// reads it at the start of each FlowInfoConfiguration call, so it has to be set before
        /// that call to take effect.
        /// </summary>
        public static Dictionary<string, PortConfiguration[]> dicPortConfigInfoForPS
        {
            get { return PortFlowInfoConfiguration.m_dicPortConfigInfoForPS; }
            set { PortFlowInfoConfiguration.m_dicPortConfigInfoForPS = value; }
        }

        public bool ISCrossFlow
        {
            get { return m_bIsCrossflow; }
            set { m_bIsCrossflow = value; }
        }
        #endregion
        /// <summary>
        /// Only builds the designer controls. No port text or image is rendered until
        /// FlowInfoConfiguration is called.
        /// </summary>
        public PortFlowInfoConfiguration()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Static result of ExtractFluidDirectionInfo, read by SetPortImages in the same call. It
        /// holds the same reference as the shared dictionary when that has one entry, a new
        /// dictionary with at most one matching entry otherwise, or null when the shared dictionary
        /// is null or empty.
        /// </summary>
        static Dictionary<string, PortConfiguration[]> dicFluidDirection = null;
        /// <summary>
        /// Redraws everything from the current property values. The steps run in this order because
        /// each later step reads or overwrites what the earlier ones produced.
        /// </summary>
        public void FlowInfoConfiguration()
        {
            try
            {
                // Must come before SetPortImages, which draws only the entry chosen here.
                ExtractFluidDirectionInfo();
                // Text is rendered before any conflict handling, because ReAssignPortImages later
                // reads the fluid-info and article label texts this step writes.
                AssignPortValues();
                // SetPortImages resets every image first, so images from a previous call do not
                // survive a redraw.
                SetPortImages();
                // The raw DualType is tested here, not GetDualTypes. A non-Dual type with a
                // calculation type containing "DUAL" therefore still hides the middle ports.
                if ( DualType == SELDALIX.SSP.Filters.StandardSizes.DualTypes.Dual )
                {
                    FlowConfigFrontSide.portDetailMU.Visible = true;
                    FlowConfigFrontSide.portDetailMD.Visible = true;

                    FlowConfigBackSide.portDetailMU.Visible = true;
                    FlowConfigBackSide.portDetailMD.Visible = true;
                }
                else
                {
                    FlowConfigFrontSide.portDetailMU.Visible = false;
                    FlowConfigFrontSide.portDetailMD.Visible = false;

                    FlowConfigBackSide.portDetailMU.Visible = false;
                    FlowConfigBackSide.portDetailMD.Visible = false;
                }

                // Runs after rendering because it resets values that AssignPortValues has just
                // written; run earlier, the render would write them back.
                RemovePortsIfSideConflilcted();
                // Acts only when GetDualTypes returns Single, and compares the flow images that
                // SetPortImages has just drawn.
                RemoveFlowDirectionIfConflicted();
                // Last step, because it reads label text and moves images, so it has to see the
                // state left by both conflict passes.
                ReAssignPortImages();
            }
            catch (Exception ex)
            {
                // Any exception here ends the pipeline where it happened. Examples are a child
                // control that Controls.Find does not find, a null label, list or calculation
                // type. All twelve PortDetails are then hidden and the exception message is shown
                // in a MessageBox.
                SetNoPortsInfoAvaialble();
                MessageBox.Show(ex.Message.ToString());
            }

        }

        /// <summary>
        /// Chooses which port-configuration entry gets drawn. A single entry is used as-is, with no
        /// port check. With several entries, the first one in enumeration order whose key passes
        /// the port test is copied into a new dictionary, and the search stops.
        /// </summary>
        private void ExtractFluidDirectionInfo()
        {
            if (m_dicPortConfigInfoForPS != null && m_dicPortConfigInfoForPS.Count > 0)
            {
                if (m_dicPortConfigInfoForPS.Count == 1)
                {
                    // This is the same object as the shared dictionary, not a copy, and
                    // PortsAvailableForCurrentArt is not consulted at all in this case.
                    dicFluidDirection = m_dicPortConfigInfoForPS;
                }
                else
                {
                    dicFluidDirection = new Dictionary<string, PortConfiguration[]>();
                    string[] sPortKeyInfo;
                    foreach (KeyValuePair<string, PortConfiguration[]> entry in m_dicPortConfigInfoForPS)
                    {
                        // Only the number of key parts is used below; the parts themselves are
                        // never compared with the port names.
                        sPortKeyInfo = entry.Key.Split('/', ',');
                        // The entry is accepted when the first N available ports each occur in the
                        // key, where N is the number of key parts. Example: key "F1/F2,P1" gives N
                        // = 3; with ports [F1, F2, P1, P2], indexes 0, 1 and 2 all match, and at
                        // index 2 the entry is added. With fewer than N ports in the list, the
                        // entry is never added.
                        for (int iPorts = 0; iPorts < PortsAvailableForCurrentArt.Count; iPorts++)
                        {
                            // This is a substring test on the whole key, so a short port name also
                            // matches inside any longer text containing it. The first port that
                            // fails rejects the whole entry.
                            if (!entry.Key.Contains(PortsAvailableForCurrentArt[iPorts].ToString()))
                                break;

                            if (iPorts == sPortKeyInfo.Length - 1)
                            {
                                dicFluidDirection.Add(entry.Key, entry.Value);
                                break;
                            }
                        }
                        // Stops at the first accepted entry, so the new dictionary never holds
                        // more than one. With no match it stays empty, and SetPortImages then only
                        // resets images.
                        if (dicFluidDirection.Count > 0)
                            break;
                    }
                }
            }
            else
            {
                // A null or empty shared dictionary leaves nothing to draw; SetPortImages checks
                // for null.
                dicFluidDirection = null;
            }

        }

        /// <summary>
        /// Pairs front and back positions as mirror images: front top-left with back top-right,
        /// front top-right with back top-left, the bottom corners likewise, and each middle port
        /// with the same middle port on the other face. When both labels of a pair are non-blank,
        /// ResetOnlyPortValues is called on both PortDetails of that pair.
        /// </summary>
        private void RemovePortsIfSideConflilcted()
        {
            if (GetConflictsBetweenTwoPorts(LabelFSideTopLeft, LabelPSideTopRight))
            {
                FlowConfigFrontSide.portDetailLT.ResetOnlyPortValues();
                FlowConfigBackSide.portDetailRT.ResetOnlyPortValues();
            }
            if (GetConflictsBetweenTwoPorts(LabelFSideTopRight, LabelPSideTopLeft))
            {
                FlowConfigFrontSide.portDetailRT.ResetOnlyPortValues();
                FlowConfigBackSide.portDetailLT.ResetOnlyPortValues();

            }
            if (GetConflictsBetweenTwoPorts(LabelFSideBottomLeft, LabelPSideBottomRight))
            {
                FlowConfigFrontSide.portDetailLB.ResetOnlyPortValues();
                FlowConfigBackSide.portDetailRB.ResetOnlyPortValues();

            }
            if (GetConflictsBetweenTwoPorts(LabelFSideBottomRight, LabelPSideBottomLeft))
            {
                FlowConfigFrontSide.portDetailRB.ResetOnlyPortValues();
                FlowConfigBackSide.portDetailLB.ResetOnlyPortValues();
            }

            // The middle-port pairs are checked in every mode, including when those ports are
            // hidden because DualType is not Dual.
            if (GetConflictsBetweenTwoPorts(LabelFSideDualUp, LabelPSideDualUp))
            {
                FlowConfigFrontSide.portDetailMU.ResetOnlyPortValues();
                FlowConfigBackSide.portDetailMU.ResetOnlyPortValues();
            }
            if (GetConflictsBetweenTwoPorts(LabelFSideDualDown, LabelPSideDualDown))
            {
                FlowConfigFrontSide.portDetailMD.ResetOnlyPortValues();
                FlowConfigBackSide.portDetailMD.ResetOnlyPortValues();
            }
        }

        /// <summary>
        /// Returns true only when both texts contain something other than whitespace. For example,
        /// ("F1", " ") gives false and ("F1", "P1") gives true. A null argument throws at Trim.
        /// </summary>
        private bool GetConflictsBetweenTwoPorts(string slblFSidePort, string slblPSidePort)
        {
            bool status = false;
            string lblFSidePort = slblFSidePort;
            string lblPSidePort = slblPSidePort;

            if (lblFSidePort.Trim().Length > 0 && lblPSidePort.Trim().Length > 0)
            {
                status = true;
            }
            return status;
        }

        /// <summary>
        /// Fallback for a failed pipeline: it hides all twelve PortDetails. The model-name and side
        /// captions remain visible.
        /// </summary>
        private void SetNoPortsInfoAvaialble()
        {
            FlowConfigFrontSide.portDetailLT.Visible = false;
            FlowConfigFrontSide.portDetailRT.Visible = false;
            FlowConfigFrontSide.portDetailLB.Visible = false;
            FlowConfigFrontSide.portDetailRB.Visible = false;
            FlowConfigFrontSide.portDetailMU.Visible = false;
            FlowConfigFrontSide.portDetailMD.Visible = false;

            FlowConfigBackSide.portDetailLT.Visible = false;
            FlowConfigBackSide.portDetailRT.Visible = false;
            FlowConfigBackSide.portDetailLB.Visible = false;
            FlowConfigBackSide.portDetailRB.Visible = false;
            FlowConfigBackSide.portDetailMD.Visible = false;
            FlowConfigBackSide.portDetailMU.Visible = false;
        }

        /// <summary>
        /// Runs only when GetDualTypes returns Single, that is, DualType is not Dual but the
        /// calculation type contains "DUAL". For each mirrored front/back pair whose flow images
        /// encode to the same bytes, with neither being the plain port image, the back-side image
        /// is set to Resources.Port.
        /// </summary>
        private void RemoveFlowDirectionIfConflicted()
        {
            if (GetDualTypes() != SELDALIX.SSP.Filters.StandardSizes.DualTypes.Dual && GetDualTypes() != SELDALIX.SSP.Filters.StandardSizes.DualTypes.NotDual)
            {
                if (GetFlowConflictsBetweenTwoPorts(FlowConfigFrontSide.portDetailLT, FlowConfigBackSide.portDetailRT))
                {
                    // Only the back-side PortDetail changes; the front one keeps its flow image.
                    FlowConfigBackSide.portDetailRT.PortFlowDirectionImage = Resources.Port;
                }
                if (GetFlowConflictsBetweenTwoPorts(FlowConfigFrontSide.portDetailRT, FlowConfigBackSide.portDetailLT))
                {
                    FlowConfigBackSide.portDetailLT.PortFlowDirectionImage = Resources.Port;
                }
                if (GetFlowConflictsBetweenTwoPorts(FlowConfigFrontSide.portDetailLB, FlowConfigBackSide.portDetailRB))
                {
                    FlowConfigBackSide.portDetailRB.PortFlowDirectionImage = Resources.Port;
                }
                if (GetFlowConflictsBetweenTwoPorts(FlowConfigFrontSide.portDetailRB, FlowConfigBackSide.portDetailLB))
                {
                    FlowConfigBackSide.portDetailLB.PortFlowDirectionImage = Resources.Port;
                }
                if (GetFlowConflictsBetweenTwoPorts(FlowConfigFrontSide.portDetailMU, FlowConfigBackSide.portDetailMU))
                {
                    FlowConfigBackSide.portDetailMU.PortFlowDirectionImage = Resources.Port;
                }
                if (GetFlowConflictsBetweenTwoPorts(FlowConfigFrontSide.portDetailMD, FlowConfigBackSide.portDetailMD))
                {
                    FlowConfigBackSide.portDetailMD.PortFlowDirectionImage = Resources.Port;
                }
            }
        }

        /// <summary>
        /// Pairs the top and bottom PortDetails of one column on the same face, left and right on
        /// each face, and lets ReAssignPortsIfConnImpactMissmatchToResult move the pair's images to
        /// the other face. The first argument's article label decides which face the images move
        /// to.
        /// </summary>
        private void ReAssignPortImages()
        {
            ReAssignPortsIfConnImpactMissmatchToResult(FlowConfigFrontSide.portDetailLB, FlowConfigFrontSide.portDetailLT);
            ReAssignPortsIfConnImpactMissmatchToResult(FlowConfigFrontSide.portDetailRT, FlowConfigFrontSide.portDetailRB);
            ReAssignPortsIfConnImpactMissmatchToResult(FlowConfigBackSide.portDetailLB, FlowConfigBackSide.portDetailLT);
            ReAssignPortsIfConnImpactMissmatchToResult(FlowConfigBackSide.portDetailRT, FlowConfigBackSide.portDetailRB);
            // GetDualTypes returns Dual exactly when DualType is Dual, so the middle pair is
            // handled under the same condition that made it visible.
            if (GetDualTypes() == SELDALIX.SSP.Filters.StandardSizes.DualTypes.Dual)
            {
                ReAssignPortsIfConnImpactMissmatchToResult(FlowConfigFrontSide.portDetailMU, FlowConfigFrontSide.portDetailMD);
                ReAssignPortsIfConnImpactMissmatchToResult(FlowConfigBackSide.portDetailMU, FlowConfigBackSide.portDetailMD);
            }
        }

        /// <summary>
        /// Returns true when the two images are Equal to each other and neither Equals
        /// Resources.Port.
        /// </summary>
        private bool GetFlowConflictsBetweenTwoPorts(Image picFSidePortImage, Image picPSidePortImage)
        {
            bool status = false;
            if (!picFSidePortImage.Equals(Resources.Port) && !picPSidePortImage.Equals(Resources.Port) && picFSidePortImage.Equals(picPSidePortImage))
            {
                status = true;
            }
            return status;
        }

        /// <summary>
        /// Finds each PortDetail's nested child named "picFlowType" and compares the two images by
        /// their base64-encoded saved bytes, each saved in its own RawFormat. Two separate image
        /// objects with the same saved content therefore count as equal. The result is true only
        /// when the encodings match and neither image Equals Resources.Port.
        /// </summary>
        private bool GetFlowConflictsBetweenTwoPorts(PortDetail portFSide, PortDetail portPSide)
        {
            bool status = false;

            // Controls.Find searches nested controls. When nothing matches it returns an empty
            // array, and indexing [0] throws, which ends in the hidden-ports fallback of
            // FlowInfoConfiguration.
            PictureBox pictureBoxFSide = (PictureBox)portFSide.Controls.Find("picFlowType", true)[0];
            PictureBox pictureBoxPSide = (PictureBox)portPSide.Controls.Find("picFlowType", true)[0];

            MemoryStream msSides = new MemoryStream();
            pictureBoxFSide.Image.Save(msSides, pictureBoxFSide.Image.RawFormat);
            string base64FSide = Convert.ToBase64String(msSides.ToArray());
            msSides.Position = 0;

            pictureBoxPSide.Image.Save(msSides, pictureBoxPSide.Image.RawFormat);

            string base64PSide = Convert.ToBase64String(msSides.ToArray());

            msSides.Close();

            if (!pictureBoxFSide.Image.Equals(Resources.Port) && !pictureBoxPSide.Image.Equals(Resources.Port) && base64FSide.Equals(base64PSide))
            {
                status = true;
            }
            return status;
        }

        /// <summary>
        /// Called with two PortDetails of the same face. It returns true when both picFlowType
        /// images save to the same base64 bytes as Resources.Port, meaning neither shows a flow
        /// image. The reference encoding is made by assigning Resources.Port to a temporary
        /// PictureBox and saving it in its RawFormat, the same way as the two compared images.
        /// </summary>
        private bool CheckNoFlowBetweenTwoPortsOnSameSide(PortDetail portFSide, PortDetail portPSide)
        {
            PictureBox pictureBoxEmptyFSide = new PictureBox();
            pictureBoxEmptyFSide.Image = Resources.Port;

            MemoryStream msEmptyFSide = new MemoryStream();
            pictureBoxEmptyFSide.Image.Save(msEmptyFSide, pictureBoxEmptyFSide.Image.RawFormat);
            string base64EmptyFSide = Convert.ToBase64String(msEmptyFSide.ToArray());
            msEmptyFSide.Position = 0;

            msEmptyFSide.Close();

            bool status = false;

            PictureBox pictureBoxFSide = (PictureBox)portFSide.Controls.Find("picFlowType", true)[0];
            PictureBox pictureBoxPSide = (PictureBox)portPSide.Controls.Find("picFlowType", true)[0];

            MemoryStream msFSide = new MemoryStream();
            pictureBoxFSide.Image.Save(msFSide, pictureBoxFSide.Image.RawFormat);
            string base64FSide = Convert.ToBase64String(msFSide.ToArray());
            msFSide.Position = 0;

            pictureBoxPSide.Image.Save(msFSide, pictureBoxPSide.Image.RawFormat);

            string base64PSide = Convert.ToBase64String(msFSide.ToArray());

            msFSide.Close();

            // Both ports must match the plain port encoding; a plain port beside a flow image
            // gives false.
            if (base64FSide.Equals(base64EmptyFSide) && base64PSide.Equals(base64EmptyFSide))
            {
                status = true;
            }
            return status;
        }

        /// <summary>
        /// Moves a column's pair of flow images to the mirrored column on the other face. It acts
        /// only when none of the four label texts (fluid info and article value of both ports)
        /// contains ':', at least one of the two ports shows a non-plain image, and both
        /// destination ports show plain images. Afterwards both source ports show Resources.Port.
        /// </summary>
        private void ReAssignPortsIfConnImpactMissmatchToResult(PortDetail portDetOld1, PortDetail portDetOld2)
        {
            string[] sFluidInfo1 = new string[2];
            string[] sArtVal1 = new string[2];

            PictureBox pictureBox1 = (PictureBox)portDetOld1.Controls.Find("picFlowType", true)[0];
            // Split(':') returns a single element when the text has no ':', so the Length <= 1
            // tests below mean "no colon in this label".
            sFluidInfo1 = ((Label)portDetOld1.Controls.Find("lblFluidInfo", true)[0]).Text.Trim().Split(':');
            sArtVal1 = ((Label)portDetOld1.Controls.Find("lblArticleVal", true)[0]).Text.Trim().Split(':');

            string[] sFluidInfo2 = new string[2];
            string[] sArtVal2 = new string[2];

            PictureBox pictureBox2 = (PictureBox)portDetOld2.Controls.Find("picFlowType", true)[0];
            sFluidInfo2 = ((Label)portDetOld2.Controls.Find("lblFluidInfo", true)[0]).Text.Trim().Split(':');
            sArtVal2 = ((Label)portDetOld2.Controls.Find("lblArticleVal", true)[0]).Text.Trim().Split(':');

            if (sFluidInfo1.Length <= 1 && sFluidInfo2.Length <= 1 && sArtVal1.Length <= 1 && sArtVal2.Length <= 1 && !CheckNoFlowBetweenTwoPortsOnSameSide(portDetOld1, portDetOld2))
            {
                // Article text containing "F" sends the images to the back panel; otherwise text
                // containing "P" sends them to the front. Text containing neither leaves
                // everything as it is. The test is case-sensitive, and "F" wins when both letters
                // occur.
                if (((Label)portDetOld1.Controls.Find("lblArticleVal", true)[0]).Text.Contains("F"))
                {
                    // The destination is looked up by name. For a PortDetail whose Name contains
                    // "LB", the search is for the same name with "RB", so a left column lands on
                    // the right column of the other face. A name with no corner code is searched
                    // unchanged on the other face.
                    PortDetail portDetOld12 = (PortDetail)FlowConfigBackSide.Controls.Find(PortNameForAlterNateSide(portDetOld1.Name), true)[0];
                    PortDetail portDetOld22 = (PortDetail)FlowConfigBackSide.Controls.Find(PortNameForAlterNateSide(portDetOld2.Name), true)[0];
                    PictureBox pictureBox12 = (PictureBox)portDetOld12.Controls.Find("picFlowType", true)[0];
                    PictureBox pictureBox22 = (PictureBox)portDetOld22.Controls.Find("picFlowType", true)[0];
                    // Moves only into an empty destination pair, so flow images already on the
                    // other face are never overwritten.
                    if (CheckNoFlowBetweenTwoPortsOnSameSide(portDetOld12, portDetOld22))
                    {
                        // The destination PictureBoxes get the source Image objects first; then
                        // the sources are set to the plain port image.
                        pictureBox12.Image = pictureBox1.Image;
                        pictureBox22.Image = pictureBox2.Image;

                        pictureBox1.Image = Resources.Port;
                        pictureBox2.Image = Resources.Port;
                    }
                }
                else if (((Label)portDetOld1.Controls.Find("lblArticleVal", true)[0]).Text.Contains("P"))
                {
                    PortDetail portDetOld12 = (PortDetail)FlowConfigFrontSide.Controls.Find(PortNameForAlterNateSide(portDetOld1.Name), true)[0];
                    PortDetail portDetOld22 = (PortDetail)FlowConfigFrontSide.Controls.Find(PortNameForAlterNateSide(portDetOld2.Name), true)[0];
                    PictureBox pictureBox12 = (PictureBox)portDetOld12.Controls.Find("picFlowType", true)[0];
                    PictureBox pictureBox22 = (PictureBox)portDetOld22.Controls.Find("picFlowType", true)[0];
                    if (CheckNoFlowBetweenTwoPortsOnSameSide(portDetOld12, portDetOld22))
                    {

                        pictureBox12.Image = pictureBox1.Image;
                        pictureBox22.Image = pictureBox2.Image;

                        pictureBox1.Image = Resources.Port;
                        pictureBox2.Image = Resources.Port;
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the left/right code in a corner name, LT↔RT and LB↔RB. It tests LT, RT, RB and LB
        /// in that order and acts on the first code found, replacing every occurrence of that code.
        /// For example, "portDetailRT" becomes "portDetailLT". A name with none of the four codes,
        /// such as a middle port, comes back unchanged.
        /// </summary>
        private string PortNameForAlterNateSide(string sPortName)
        {
            string contraPortName = sPortName;
            if (sPortName.Contains("LT"))
            {
                contraPortName = sPortName.Replace("LT", "RT");
            }
            else if (sPortName.Contains("RT"))
            {
                contraPortName = sPortName.Replace("RT", "LT");
            }
            else if (sPortName.Contains("RB"))
            {
                contraPortName = sPortName.Replace("RB", "LB");
            }
            else if (sPortName.Contains("LB"))
            {
                contraPortName = sPortName.Replace("LB", "RB");
            }
            return contraPortName;
        }

        /// <summary>
        /// Routes on the exact, case-sensitive calculation type. Five types use the
        /// bottom-in/top-out layout, three use top-in/bottom-out, and CASCADE has its own. Any
        /// other string, including null, renders nothing, so port texts from an earlier call stay
        /// as they were.
        /// </summary>
        private void AssignPortValues()
        {
            switch (m_sCalculationType)
            {
                case "SINGLEPHASE":
                    GetBottomInTopOut();
                    break;
                case "SINGLEPHASEDUAL":
                    GetBottomInTopOut();
                    break;
                case "EVAPORATOR":
                    GetBottomInTopOut();
                    break;
                case "EVAPORATORDUAL":
                    GetBottomInTopOut();
                    break;
                case "NHPEVAPORATOR":
                    GetBottomInTopOut();
                    break;
                case "CASCADE":
                    PortConfigForCascade();
                    break;
                case "CONDENSER":
                    GetTopInBottomOut();
                    break;
                case "CONDENSERDUAL":
                    GetTopInBottomOut();
                    break;
                case "NHPCONDENSER":
                    GetTopInBottomOut();
                    break;
            }
        }

        /// <summary>
        /// Renders every position through RenderPortInformation(fluid text, port id, article label,
        /// denomination). Port id, article label and denomination are fixed per position in every
        /// branch. The branches change only the fluid text: the side number, the temperature and
        /// unit, and which label gates the temperature suffix.
        /// </summary>
        private void GetTopInBottomOut()
        {
            string test;
            // In the non-Dual branches the four corners carry both sides, and the middle ports are
            // not rendered.
            if (DualType != SELDALIX.SSP.Filters.StandardSizes.DualTypes.Dual)
            {
                if (!ISCrossFlow)
                {
                    if (!IsPortSwitch)
                    {
                        if (!IsCounterCurrent)
                        {
                            // Straight layout: top ports show inlet temperatures and bottom ports
                            // outlet ones, with side 1 on front-left/back-right and side 2 on
                            // front-right/back-left. For example, LabelFSideTopLeft "A",
                            // Side1InLetTemp "80" and unit "C" give "S1:80C"; with an empty label
                            // the text is just "S1".
                            FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                            FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side2InLetTemp, Side2InLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                            FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                            FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side2OutLetTemp, Side2OutLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);

                            FlowConfigBackSide.portDetailLT.RenderPortInformation("S"+ "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side2InLetTemp, Side2InLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                            FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1InLetTemp, Side1InLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                            FlowConfigBackSide.portDetailLB.RenderPortInformation("S"+ "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side2OutLetTemp, Side2OutLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                            FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                        }
                        else
                        {
                            // Counter-current: side-1 ports stay as in the straight layout, while
                            // the side-2 ports swap inlet and outlet, so front top-right now shows
                            // the side-2 outlet temperature.
                            FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                            FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side2OutLetTemp, Side2OutLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                            FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                            FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side2InLetTemp, Side2InLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);

                            FlowConfigBackSide.portDetailLT.RenderPortInformation("S"+ "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side2OutLetTemp, Side2OutLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                            FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1InLetTemp, Side1InLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                            FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side2InLetTemp, Side2InLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                            FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                        }
                    }
                    else
                    {
                        if (!IsCounterCurrent)
                        {
                            // Port switch: each position shows the side and temperature of its
                            // diagonally opposite corner, gated by that corner's label, but keeps
                            // its own port id, article label and denomination. For example, front
                            // top-left shows side 2 outlet, gated by LabelFSideBottomRight.
                            FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side2OutLetTemp, Side2OutLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                            FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                            FlowConfigFrontSide.portDetailLB.RenderPortInformation("S"+ "2" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side2InLetTemp, Side2InLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                            FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);

                            FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                            FlowConfigBackSide.portDetailRT.RenderPortInformation("S"+ "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side2OutLetTemp, Side2OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                            FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1InLetTemp, Side1InLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                            FlowConfigBackSide.portDetailRB.RenderPortInformation("S"+ "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side2InLetTemp, Side2InLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                        }
                        else
                        {
                            // Port switch with counter-current: the two left positions still take
                            // their diagonal corner, but the right positions take a corner in the
                            // same row. Front top-right shows side 1 inlet gated by
                            // LabelFSideTopLeft.
                            FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side2OutLetTemp, Side2OutLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                            FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                            FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side2InLetTemp, Side2InLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                            FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);

                            FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1InLetTemp, Side1InLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                            FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side2OutLetTemp, Side2OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                            FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                            FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side2InLetTemp, Side2InLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                        }
                    }
                }
                else
                {
                    // Crossflow without Dual: neither port switch nor counter-current is
                    // consulted. Front top-left shows side 2 and front top-right side 1, each
                    // gated by its own label.
                    FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side2OutLetTemp, Side2InLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                    FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side1InLetTemp, Side1OutLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                    FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1OutLetTemp, Side2OutLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                    FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side2InLetTemp, Side1InLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);
                    FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side1InLetTemp, Side1InLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                    FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side2OutLetTemp, Side2OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                    FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side2InLetTemp, Side2InLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                    FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                    test = ((Label)FlowConfigFrontSide.portDetailLB.Controls.Find("LblFluidInfo", true)[0]).Text.ToString();
                    ((Label)FlowConfigFrontSide.portDetailLB.Controls.Find("LblFluidInfo", true)[0]).Text = test;
                    ((Label)FlowConfigFrontSide.portDetailRB.Controls.Find("LblFluidInfo", true)[0]).Text = ((Label)FlowConfigFrontSide.portDetailRB.Controls.Find("LblFluidInfo", true)[0]).Text;

                }
            }
            else
            {
                // Dual: port switch is not consulted in these branches. The four corners all carry
                // side 1, inlet on top and outlet below, and the middle ports carry side 2.
                if (!ISCrossFlow)
                {
                    if (!IsCounterCurrent)
                    {
                        FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                        FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side1InLetTemp, Side1InLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                        FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                        FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side1OutLetTemp, Side1OutLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);
                        FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side1InLetTemp, Side1InLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                        FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1InLetTemp, Side1InLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                        FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side1OutLetTemp, Side1OutLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                        FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                        // Without counter-current, middle up shows the side-2 inlet and middle
                        // down the side-2 outlet. The counter-current branch below swaps only
                        // these two; the corners stay identical.
                        FlowConfigFrontSide.portDetailMU.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideDualUp, Side2InLetTemp, Side2InLetUnitType), "F" + "6", LabelFSideDualUp, F6Denomination);
                        FlowConfigFrontSide.portDetailMD.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideDualDown, Side2OutLetTemp, Side2OutLetUnitType), "F" + "5", LabelFSideDualDown, F5Denomination);
                        FlowConfigBackSide.portDetailMU.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideDualUp, Side2InLetTemp, Side2InLetUnitType), "P" + "6", LabelPSideDualUp, P6Denomination);
                        FlowConfigBackSide.portDetailMD.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideDualDown, Side2OutLetTemp, Side2OutLetUnitType), "P" + "5", LabelPSideDualDown, P5Denomination);
                    }
                    else
                    {
                        FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                        FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side1InLetTemp, Side1InLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                        FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                        FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side1OutLetTemp, Side1OutLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);
                        FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side1InLetTemp, Side1InLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                        FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1InLetTemp, Side1InLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                        FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side1OutLetTemp, Side1OutLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                        FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                        FlowConfigFrontSide.portDetailMU.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideDualUp, Side2OutLetTemp, Side2OutLetUnitType), "F" + "6", LabelFSideDualUp, F6Denomination);
                        FlowConfigFrontSide.portDetailMD.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideDualDown, Side2InLetTemp, Side2InLetUnitType), "F" + "5", LabelFSideDualDown, F5Denomination);
                        FlowConfigBackSide.portDetailMU.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideDualUp, Side2OutLetTemp, Side2OutLetUnitType), "P" + "6", LabelPSideDualUp, P6Denomination);
                        FlowConfigBackSide.portDetailMD.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideDualDown, Side2InLetTemp, Side2InLetUnitType), "P" + "5", LabelPSideDualDown, P5Denomination);
                    }
                }
                else
                {
                    // Dual crossflow: counter-current is not consulted, and the middle ports use
                    // the same temperatures as the Dual counter-current branch (up = side 2
                    // outlet). On the back face, top-right and bottom-left carry side 2.
                    FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1InLetTemp, Side2InLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                    FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side1InLetTemp, Side1OutLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                    FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1OutLetTemp, Side2OutLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                    FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side1OutLetTemp, Side1InLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);
                    FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side1InLetTemp, Side1InLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                    FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side2OutLetTemp, Side2OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                    FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side2InLetTemp, Side2InLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                    FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);

                    FlowConfigFrontSide.portDetailMU.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideDualUp, Side2OutLetTemp, Side2OutLetUnitType), "F" + "6", LabelFSideDualUp, F6Denomination);
                    FlowConfigFrontSide.portDetailMD.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideDualDown, Side2InLetTemp, Side2InLetUnitType), "F" + "5", LabelFSideDualDown, F5Denomination);
                    FlowConfigBackSide.portDetailMU.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideDualUp, Side2OutLetTemp, Side2OutLetUnitType), "P" + "6", LabelPSideDualUp, P6Denomination);
                    FlowConfigBackSide.portDetailMD.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideDualDown, Side2InLetTemp, Side2InLetUnitType), "P" + "5", LabelPSideDualDown, P5Denomination);
                    test = ((Label)FlowConfigFrontSide.portDetailLB.Controls.Find("LblFluidInfo", true)[0]).Text.ToString();
                    ((Label)FlowConfigFrontSide.portDetailLB.Controls.Find("LblFluidInfo", true)[0]).Text = test;
                    ((Label)FlowConfigFrontSide.portDetailRB.Controls.Find("LblFluidInfo", true)[0]).Text = ((Label)FlowConfigFrontSide.portDetailRB.Controls.Find("LblFluidInfo", true)[0]).Text;

                }
            }
        }

        /// <summary>
        /// Counterpart of GetTopInBottomOut with the same fixed port id, article label and
        /// denomination per position. In the straight layout, bottom ports show inlet temperatures
        /// and top ports outlet ones.
        /// </summary>
        private void GetBottomInTopOut()
        {
            if (DualType != SELDALIX.SSP.Filters.StandardSizes.DualTypes.Dual)
            {
                if (!ISCrossFlow)
                {
                    if (!IsPortSwitch)
                    {
                        if (!IsCounterCurrent)
                        {
                            // For example, front bottom-left shows "S1" plus the side-1 inlet
                            // temperature when LabelFSideBottomLeft is non-empty, while front
                            // top-left shows the side-1 outlet.
                            FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                            FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side2OutLetTemp, Side2OutLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                            FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                            FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side2InLetTemp, Side2InLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);

                            FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side2OutLetTemp, Side2OutLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                            FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                            FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side2InLetTemp, Side2InLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                            FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1InLetTemp, Side1InLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                        }
                        else
                        {
                            // Counter-current: only the side-2 ports swap inlet and outlet. Front
                            // top-right now carries the side-2 inlet and front bottom-right the
                            // outlet.
                            FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                            FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side2InLetTemp, Side2InLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                            FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                            FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side2OutLetTemp, Side2OutLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);

                            FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side2InLetTemp, Side2InLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                            FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                            FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side2OutLetTemp, Side2OutLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                            FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1InLetTemp, Side1InLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                        }
                    }
                    else
                    {
                        if (!IsCounterCurrent)
                        {
                            // Port switch here exchanges each position with its neighbour in the
                            // same row: front top-left shows side 2 outlet gated by
                            // LabelFSideTopRight. The temperatures are those of the straight
                            // layout, with the sides exchanged.
                            FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side2OutLetTemp, Side2OutLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                            FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                            FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side2InLetTemp, Side2InLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                            FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);

                            FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                            FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side2OutLetTemp, Side2OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                            FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1InLetTemp, Side1InLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                            FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side2InLetTemp, Side2InLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                        }
                        else
                        {
                            // Port switch with counter-current: these eight calls are identical to
                            // the matching branch of GetTopInBottomOut, so the choice between the
                            // two layouts makes no difference in this case.
                            FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side2OutLetTemp, Side2OutLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                            FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                            FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side2InLetTemp, Side2InLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                            FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);

                            FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1InLetTemp, Side1InLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                            FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side2OutLetTemp, Side2OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                            FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                            FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side2InLetTemp, Side2InLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                        }
                    }
                }
                else
                {
                    // Crossflow without Dual: this branch reads the port-switch flag, and
                    // counter-current is not consulted.
                    if (!IsPortSwitch)
                    {
                        // On the front, side 1 has its inlet on bottom-left and outlet on
                        // top-right, and side 2 its inlet on top-left and outlet on bottom-right.
                        // The back face has side 1 on bottom-right/top-left and side 2 on
                        // top-right/bottom-left.
                        FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side1OutLetTemp, Side1OutLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                        FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side2InLetTemp, Side2InLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                        FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                        FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side2OutLetTemp, Side2OutLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);
                        FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side1OutLetTemp, Side2InLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                        FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side2InLetTemp, Side1OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                        FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side2OutLetTemp, Side2OutLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                        FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1InLetTemp, Side1InLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                    }
                    else
                    {
                        // Port switch: each front position takes its gating label from the other
                        // row of the same column, while the back positions keep their own labels.
                        FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                        FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side2InLetTemp, Side2InLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                        FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side2OutLetTemp, Side2OutLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                        FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side1InLetTemp, Side1InLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);
                        FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side2InLetTemp, Side2InLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                        FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                        FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side1InLetTemp, Side2OutLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                        FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side2OutLetTemp, Side1InLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                    }
                }
            }
            else
            {
                // Dual: all four corners carry side 1, with inlet at the bottom and outlet on top,
                // and the middle ports carry side 2. Without counter-current, up is the outlet and
                // down the inlet; with it, the reverse.
                if (!ISCrossFlow)
                {
                    if (!IsCounterCurrent)
                    {
                        FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                        FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side1OutLetTemp, Side1OutLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                        FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                        FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side1InLetTemp, Side1InLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);
                        FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side1OutLetTemp, Side1OutLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                        FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                        FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side1InLetTemp, Side1InLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                        FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1InLetTemp, Side1InLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                        FlowConfigFrontSide.portDetailMU.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideDualUp, Side2OutLetTemp, Side2OutLetUnitType), "F" + "6", LabelFSideDualUp, F6Denomination);
                        FlowConfigFrontSide.portDetailMD.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideDualDown, Side2InLetTemp, Side2InLetUnitType), "F" + "5", LabelFSideDualDown, F5Denomination);
                        FlowConfigBackSide.portDetailMU.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideDualUp, Side2OutLetTemp, Side2OutLetUnitType), "P" + "6", LabelPSideDualUp, P6Denomination);
                        FlowConfigBackSide.portDetailMD.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideDualDown, Side2InLetTemp, Side2InLetUnitType), "P" + "5", LabelPSideDualDown, P5Denomination);
                    }
                    else
                    {
                        FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                        FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side1OutLetTemp, Side1OutLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                        FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                        FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side1InLetTemp, Side1InLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);

                        FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side1OutLetTemp, Side1OutLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                        FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                        FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side1InLetTemp, Side1InLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                        FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1InLetTemp, Side1InLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);

                        FlowConfigFrontSide.portDetailMU.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideDualUp, Side2InLetTemp, Side2InLetUnitType), "F" + "6", LabelFSideDualUp, F6Denomination);
                        FlowConfigFrontSide.portDetailMD.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideDualDown, Side2OutLetTemp, Side2OutLetUnitType), "F" + "5", LabelFSideDualDown, F5Denomination);
                        FlowConfigBackSide.portDetailMU.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideDualUp, Side2InLetTemp, Side2InLetUnitType), "P" + "6", LabelPSideDualUp, P6Denomination);
                        FlowConfigBackSide.portDetailMD.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideDualDown, Side2OutLetTemp, Side2OutLetUnitType), "P" + "5", LabelPSideDualDown, P5Denomination);
                    }
                }
                else
                {
                    // Dual crossflow reads port switch but not counter-current. Without the
                    // switch, every port's side and temperature equal those of the Dual
                    // non-counter-current branch above.
                    if (!IsPortSwitch)
                    {
                        FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1OutLetTemp, Side2OutLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                        FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side1OutLetTemp, Side1OutLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                        FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                        FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side1InLetTemp, Side2InLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);
                        FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side1OutLetTemp, Side1OutLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                        FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                        FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side1InLetTemp, Side1InLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                        FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1InLetTemp, Side1InLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);

                        FlowConfigFrontSide.portDetailMU.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideDualUp, Side2OutLetTemp, Side2OutLetUnitType), "F" + "6", LabelFSideDualUp, F6Denomination);
                        FlowConfigFrontSide.portDetailMD.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideDualDown, Side2InLetTemp, Side2InLetUnitType), "F" + "5", LabelFSideDualDown, F5Denomination);
                        FlowConfigBackSide.portDetailMU.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideDualUp, Side2OutLetTemp, Side2OutLetUnitType), "P" + "6", LabelPSideDualUp, P6Denomination);
                        FlowConfigBackSide.portDetailMD.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideDualDown, Side2InLetTemp, Side2InLetUnitType), "P" + "5", LabelPSideDualDown, P5Denomination);
                    }
                    else
                    {
                        // In the Dual crossflow port-switch case, only the eight corner ports are
                        // rendered; the middle ports get no RenderPortInformation call here.
                        FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                        FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side2InLetTemp, Side2InLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                        FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side2OutLetTemp, Side2OutLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                        FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side1InLetTemp, Side1InLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);
                        FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side2InLetTemp, Side2InLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                        FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                        FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side1InLetTemp, Side2OutLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                        FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side2OutLetTemp, Side1InLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
                    }
                }
            }
        }

        /// <summary>
        /// CASCADE layout: only the port-switch flag is consulted, so dual type, crossflow and
        /// counter-current do not affect the text. The straight form puts side 1 outlet top-left
        /// and inlet bottom-left on the front, and side 2 inlet top-right and outlet bottom-right.
        /// </summary>
        private void PortConfigForCascade()
        {
            if (!IsPortSwitch)
            {
                FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side2InLetTemp, Side2InLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side2OutLetTemp, Side2OutLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);
                FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side2InLetTemp, Side2InLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side2OutLetTemp, Side2OutLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1InLetTemp, Side1InLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
            }
            else
            {
                // Port switch swaps only the side digit (S1↔S2). Temperatures, units and gating
                // labels stay as in the branch above, so front top-left becomes "S2" with the
                // side-1 outlet temperature.
                FlowConfigFrontSide.portDetailLT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideTopLeft, Side1OutLetTemp, Side1OutLetUnitType), "F" + "1", LabelFSideTopLeft, F1Denomination);
                FlowConfigFrontSide.portDetailRT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideTopRight, Side2InLetTemp, Side2InLetUnitType), "F" + "2", LabelFSideTopRight, F2Denomination);
                FlowConfigFrontSide.portDetailLB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelFSideBottomLeft, Side1InLetTemp, Side1InLetUnitType), "F" + "3", LabelFSideBottomLeft, F3Denomination);
                FlowConfigFrontSide.portDetailRB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelFSideBottomRight, Side2OutLetTemp, Side2OutLetUnitType), "F" + "4", LabelFSideBottomRight, F4Denomination);
                FlowConfigBackSide.portDetailLT.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideTopLeft, Side2InLetTemp, Side2InLetUnitType), "P" + "2", LabelPSideTopLeft, P2Denomination);
                FlowConfigBackSide.portDetailRT.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideTopRight, Side1OutLetTemp, Side1OutLetUnitType), "P" + "1", LabelPSideTopRight, P1Denomination);
                FlowConfigBackSide.portDetailLB.RenderPortInformation("S" + "1" + GetPortTempIfArticleValueNotNull(LabelPSideBottomLeft, Side2OutLetTemp, Side2OutLetUnitType), "P" + "4", LabelPSideBottomLeft, P4Denomination);
                FlowConfigBackSide.portDetailRB.RenderPortInformation("S" + "2" + GetPortTempIfArticleValueNotNull(LabelPSideBottomRight, Side1InLetTemp, Side1InLetUnitType), "P" + "3", LabelPSideBottomRight, P3Denomination);
            }
        }

        /// <summary>
        /// Builds the optional temperature suffix: ':' + temperature + unit when the gating label
        /// has at least one character, else empty. Whitespace counts as content here, though
        /// GetConflictsBetweenTwoPorts trims it away, and a null label throws. Example: label "F3",
        /// temperature "12.5", unit "K" give ":12.5K", so the fluid text becomes "S1:12.5K".
        /// </summary>
        private string GetPortTempIfArticleValueNotNull(string sPortArticleVal, string sPortTemperature, string unitType)
        {
            string Value =  string.Empty;
            if (sPortArticleVal.Length > 0)
            {

                Value = ":" + sPortTemperature + unitType;
            }
            return Value;
        }

        /// <summary>
        /// Calls ResetPortInfo on all twelve PortDetails. FlowInfoConfiguration does not call it
        /// and resets only images, so clearing port information before a redraw is left to the
        /// caller.
        /// </summary>
        internal void ResetAllPortInfo()
        {
            FlowConfigFrontSide.portDetailLT.ResetPortInfo();
            FlowConfigFrontSide.portDetailRT.ResetPortInfo();
            FlowConfigFrontSide.portDetailLB.ResetPortInfo();
            FlowConfigFrontSide.portDetailRB.ResetPortInfo();
            FlowConfigFrontSide.portDetailMU.ResetPortInfo();
            FlowConfigFrontSide.portDetailMD.ResetPortInfo();

            FlowConfigBackSide.portDetailLT.ResetPortInfo();
            FlowConfigBackSide.portDetailRT.ResetPortInfo();
            FlowConfigBackSide.portDetailLB.ResetPortInfo();
            FlowConfigBackSide.portDetailRB.ResetPortInfo();
            FlowConfigBackSide.portDetailMU.ResetPortInfo();
            FlowConfigBackSide.portDetailMD.ResetPortInfo();
        }

        /// <summary>
        /// Resets images on all twelve PortDetails. SetPortImages calls it first, so a redraw
        /// starts from reset images even when no entry or licence package leads to any image being
        /// set.
        /// </summary>
        private void ResetAllPortImages()
        {
            FlowConfigFrontSide.portDetailLT.ResetOnlyPortImages();
            FlowConfigFrontSide.portDetailRT.ResetOnlyPortImages();
            FlowConfigFrontSide.portDetailLB.ResetOnlyPortImages();
            FlowConfigFrontSide.portDetailRB.ResetOnlyPortImages();
            FlowConfigFrontSide.portDetailMU.ResetOnlyPortImages();
            FlowConfigFrontSide.portDetailMD.ResetOnlyPortImages();

            FlowConfigBackSide.portDetailLT.ResetOnlyPortImages();
            FlowConfigBackSide.portDetailRT.ResetOnlyPortImages();
            FlowConfigBackSide.portDetailLB.ResetOnlyPortImages();
            FlowConfigBackSide.portDetailRB.ResetOnlyPortImages();
            FlowConfigBackSide.portDetailMU.ResetOnlyPortImages();
            FlowConfigBackSide.portDetailMD.ResetOnlyPortImages();
        }

        /// <summary>
        /// Draws the flow images for every PortConfiguration in the chosen entry. With a null or
        /// empty dictionary, only the reset happens.
        /// </summary>
        private void SetPortImages()
        {
            ResetAllPortImages();
            if (dicFluidDirection != null && dicFluidDirection.Count > 0)
            {
                foreach (KeyValuePair<string, PortConfiguration[]> entry in dicFluidDirection)
                {

                    // Depends only on DualType and CalculationType, so it gives the same value for
                    // every entry. A null CalculationType with a non-Dual type throws here.
                    SELDALIX.SSP.Filters.StandardSizes.DualTypes DualTypeTemp = GetDualTypes();

                    foreach (PortConfiguration entryValue in entry.Value)
                    {
                        SetPortImage(entryValue, DualTypeTemp);
                    }
                }
            }
        }
        /// <summary>
        /// Maps one configuration's port id to a PortDetail and forwards side, portlet, the switch
        /// flag, the dual type, the calculation type and the crossflow flag to
        /// PortDetail.SetPortImage. Nothing is drawn unless the current licence's packages contain
        /// one of the three names tested, so other licences see only reset images.
        /// </summary>
        private void SetPortImage(PortConfiguration portInformation, SELDALIX.SSP.Filters.StandardSizes.DualTypes DualTypeTempForImageRender)
        {
            if (License.CurrentLicense().Packages.Contains("SELDALIX Internal") || License.CurrentLicense().Packages.Contains("Superuser") || License.CurrentLicense().Packages.Contains("R&D"))
            {
                string sPortValue = portInformation.Port.ToString();
                // Without port switch, F1–F4 go to front LT/RT/LB/RB and P1–P4 to back
                // RT/LT/RB/LB, matching the text layout. With port switch, each corner id goes to
                // the diagonally opposite corner, for example F1 to RB and P2 to RB. F5/F6 and
                // P5/P6 go to the middle down/up ports in every case, and other ids are ignored.
                switch (sPortValue)
                {
                    case "F1":
                        // This case tests the negated flag with its branches in reverse order,
                        // which gives the same mapping pattern as the other corner cases.
                        if (!IsPortSwitch)
                            FlowConfigFrontSide.portDetailLT.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        else
                            FlowConfigFrontSide.portDetailRB.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        break;
                    case "F2":
                        if (IsPortSwitch)
                            FlowConfigFrontSide.portDetailLB.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        else
                            FlowConfigFrontSide.portDetailRT.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        break;
                    case "F3":
                        if (IsPortSwitch)
                            FlowConfigFrontSide.portDetailRT.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        else
                            FlowConfigFrontSide.portDetailLB.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        break;
                    case "F4":
                        if (IsPortSwitch)
                            FlowConfigFrontSide.portDetailLT.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        else
                            FlowConfigFrontSide.portDetailRB.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        break;
                    case "F5":
                        FlowConfigFrontSide.portDetailMD.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        break;
                    case "F6":
                        FlowConfigFrontSide.portDetailMU.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        break;
                    case "P1":
                        if (IsPortSwitch)
                            FlowConfigBackSide.portDetailLB.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        else
                            FlowConfigBackSide.portDetailRT.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        break;
                    case "P2":
                        if (IsPortSwitch)
                            FlowConfigBackSide.portDetailRB.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        else
                            FlowConfigBackSide.portDetailLT.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        break;
                    case "P3":
                        if (IsPortSwitch)
                            FlowConfigBackSide.portDetailLT.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        else
                            FlowConfigBackSide.portDetailRB.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        break;
                    case "P4":
                        if (IsPortSwitch)
                            FlowConfigBackSide.portDetailRT.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        else
                            FlowConfigBackSide.portDetailLB.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        break;
                    case "P5":
                        FlowConfigBackSide.portDetailMD.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        break;
                    case "P6":
                        FlowConfigBackSide.portDetailMU.SetPortImage(portInformation.Side, portInformation.Portlet, m_IsPortSwitch, DualTypeTempForImageRender, m_sCalculationType, ISCrossFlow);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns an effective dual type: Dual when DualType is Dual, Single when DualType is
        /// anything else and the calculation type contains "DUAL", otherwise NotDual. For example,
        /// NotDual with "CONDENSERDUAL" gives Single, and Single with "CONDENSER" gives NotDual.
        /// </summary>
        private SELDALIX.SSP.Filters.StandardSizes.DualTypes GetDualTypes()
        {
            SELDALIX.SSP.Filters.StandardSizes.DualTypes DualTypeTemp = SELDALIX.SSP.Filters.StandardSizes.DualTypes.NotDual;

            if (DualType == SELDALIX.SSP.Filters.StandardSizes.DualTypes.Dual)
            {
                DualTypeTemp = SELDALIX.SSP.Filters.StandardSizes.DualTypes.Dual;
            }
            else if (DualType != SELDALIX.SSP.Filters.StandardSizes.DualTypes.Dual && CalculationType.Contains("DUAL"))
            {
                DualTypeTemp = SELDALIX.SSP.Filters.StandardSizes.DualTypes.Single;
            }

            return DualTypeTemp;
        }
    }
}
