/*
 * A user control that plots two matching series from one calculation against each other on a
 * ZedGraph chart, with toolbar buttons to copy, save, print and restore the scale. The caller
 * fills HeaderText, UtilityName, PlotDataPoints and, for "CIP Tool", PlotDataPointsforMPD, then
 * assigns PlotItemsSelector to bind the axis choice combo box. GenerateGraph builds the chart from
 * these fields, and each change of the combo selection calls RedrawGraph, which swaps in a fresh
 * pane and builds it again. For "CIP Tool" a second "Measured Data" curve is added, each measured
 * point is marked red or black against a reference value, and an information label row is shown;
 * otherwise the graph also covers that label row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SELDALIX.SSP.Utilities;
using ZedGraph;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using SELDALIX.SSP.ErrorHandling;
using SELDALIX.SSP.Properties;

namespace SELDALIX.SSP
{
    public partial class PressureFlowGraphControl : UserControl
    {
        #region "MemberVariables"
        /// <summary>
        /// Element 0 is the list of first-series values and element 1 the list of second-series
        /// values; both are read by index, so they are expected to have the same length.
        /// </summary>
        private ArrayList m_PlotDataPoints = new ArrayList();
        /// <summary>
        /// Measured data for "CIP Tool": element 0 and element 1 are the two measured series and
        /// element 2 holds the reference value for each point; it is only read when it has more
        /// than two elements.
        /// </summary>
        private ArrayList m_PlotDataPointsforMPD = new ArrayList();
        private List<KeyValuePair<int, string>> m_PlotItemsSelector;
        /// <summary>
        /// Axis captions, where entry 0 names the first series and entry 1 the second, with an
        /// optional unit in square brackets, such as "Flow [m3/h]".
        /// </summary>
        private string[] m_HeaderText;
        private string m_UtilityName;
        /// <summary>
        /// Pieces of the current axis captions cut at '[' and ']', kept so the point tooltip can
        /// show name and unit apart.
        /// </summary>
        private string[] splitXAxis;
        private string[] splitYAxis;
        #endregion

        #region "Properties"
        /// <summary>
        /// Get PressureDropZedGraph 
        /// </summary>
        internal ZedGraphControl PressureDropZedGraph
        {
            get { return ZedGraphControl; }
        }

        /// <summary>
        /// Get or Set HeaderText value
        /// </summary>
        internal string[] HeaderText
        {
            get { return m_HeaderText; }
            set { m_HeaderText = value; }
        }

        /// <summary>
        /// Get or Set UtilityName value
        /// </summary>
        internal string UtilityName
        {
            get { return m_UtilityName; }
            set { m_UtilityName = value; }
        }

        internal ArrayList PlotDataPoints
        {
            set { m_PlotDataPoints = value; }
        }

        internal ArrayList PlotDataPointsforMPD
        {
            set { m_PlotDataPointsforMPD = value; }
        }

        internal List<KeyValuePair<int, string>> PlotItemsSelector
        {
            set
            {
                // The combo box shows each pair's Value text and returns its Key as the selected
                // value; the order of the pairs sets which index GenerateGraph reads.
                m_PlotItemsSelector = value;

                tscmbBxPlot.ComboBox.DataSource = m_PlotItemsSelector;
                tscmbBxPlot.ComboBox.DisplayMember = "Value";
                tscmbBxPlot.ComboBox.ValueMember = "Key";
            }
        }
        #endregion

        #region "Constructor"
        public PressureFlowGraphControl()
        {
            InitializeComponent();
        }
        #endregion

        #region "Method"
        public void GenerateGraph()
        {
            try
            {

            ArrayList xAxisPlotDataPoints = new ArrayList();
            ArrayList yAxisPlotDataPoints = new ArrayList();
            string plotTitle = string.Empty;
            string xLabel = string.Empty;
            string yLabel = string.Empty;
            

            if (this.m_PlotDataPoints != null)
            {
                // Copies of the two inner lists; if PlotDataPoints has fewer than two elements the
                // indexer throws and the outer catch reports and logs it.
                xAxisPlotDataPoints = new ArrayList((ArrayList)m_PlotDataPoints[0]);
                yAxisPlotDataPoints = new ArrayList((ArrayList)m_PlotDataPoints[1]);

                if (xAxisPlotDataPoints.Count == 0 || yAxisPlotDataPoints.Count == 0)
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.PlotDataNotAvailableForThisProperty", Settings.Default.WorkingLanguage, "Plot data not available for this property!\nChoose other property"), "Pressure Drop", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            else
            {
                xAxisPlotDataPoints = new ArrayList();
                yAxisPlotDataPoints = new ArrayList();
            }

            // Index 0 puts caption 0 on the X axis and caption 1 on the Y axis, index 1 swaps
            // them; any other index, including -1 with nothing selected, leaves both captions
            // empty and the title becomes just "  V/s  ".
            int i = tscmbBxPlot.SelectedIndex;

            switch (i)
            {
                case 0:
                    xLabel = m_HeaderText[0];
                    yLabel = m_HeaderText[1];
                    break;
                case 1:
                    xLabel = m_HeaderText[1];
                    yLabel = m_HeaderText[0];
                    break;                
            }

            plotTitle = yLabel + "  V/s  " + xLabel;   //Plot Title

            //Fill PointPairList Object
            PointPairList pointPairList = new PointPairList();
            try
            {
                // The first entry is found by comparing display strings of the selected item and
                // item 0; in that case X takes the second list's value and Y the first list's
                // value, otherwise X takes the first list and Y the second.
                if (tscmbBxPlot.SelectedItem.ToString() == tscmbBxPlot.Items[0].ToString())
                {

                    for (int i1 = 0; i1 < xAxisPlotDataPoints.Count; i1++)
                    {
                        double x = Convert.ToDouble(yAxisPlotDataPoints[i1]);
                        double y = Convert.ToDouble(xAxisPlotDataPoints[i1]);

                        pointPairList.Add(x, y);

                    }
                }
                else
                {
                    for (int j1 = 0; j1 < yAxisPlotDataPoints.Count; j1++)
                    {
                        double a = Convert.ToDouble(xAxisPlotDataPoints[j1]);
                        double b = Convert.ToDouble(yAxisPlotDataPoints[j1]);
                        pointPairList.Add(a, b);
                    }
                }
            }
            catch (Exception)
            {
               
            }

            // "Flow [m3/h]" splits into "Flow ", "m3/h" and "", so index 0 is the name and index 1
            // the unit; a caption without brackets gives a single piece.
            splitXAxis = xLabel.Split(new char[] { '[', ']' });
            splitYAxis = yLabel.Split(new char[] { '[', ']' });

            GraphPane myPane = ZedGraphControl.GraphPane;
            // Curves are cleared first so a rebuild replaces earlier plots instead of adding to
            // them.
            myPane.CurveList.Clear();


            if (m_UtilityName == "CIP Tool")
            {
                // The measured curve is added before the calculated one, so both share the pane
                // and the later SetGraphVisualProperty call sets the final titles and scale.
                GenerateGraphForMPD(myPane, plotTitle, xLabel, yLabel);
                LineItem myCurveMPDPressureFlow = myPane.AddCurve("Calculated Data",
                  pointPairList, System.Drawing.Color.Blue, SymbolType.Circle);
                this.SetGraphVisualProperty(myPane, myCurveMPDPressureFlow, plotTitle, xLabel, yLabel);


            }
            else
            {

                // Spanning two rows lets the graph cover the information label row, which only the
                // "CIP Tool" case uses.
                tblLayout.SetRowSpan(ZedGraphControl, 2);
                LineItem myCurvePressureFlow = myPane.AddCurve("Calculated Data",
                  pointPairList, System.Drawing.Color.Red, SymbolType.Circle);

                this.SetGraphVisualProperty(myPane, myCurvePressureFlow, plotTitle, xLabel, yLabel);

                // 415 is the designer height of the graph row, 388, plus the label row, 27.
                ZedGraphControl.Size = new Size(416, 415);
            }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:"+ex.Message, FormTranslator.Translate("SELDALIX.SSP.Pressuredrop", Settings.Default.WorkingLanguage, "Pressure Drop"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                SELDALIX.SSP.ErrorHandling.ErrHandler.LogError(ex);
            }
        }

        private void GenerateGraphForMPD(GraphPane myPane, string title, string xlabel, string ylabel)
        {

            double x;
            double y;//Temporary Variables
            //Fill PointPairList Object
            PointPairList pointPairListMPD = new PointPairList();
            // The seven-entry arrays keep the values in fixed slots, so an eighth point throws
            // inside the try below, and the points gathered until then are kept.
            if (m_UtilityName == "CIP Tool")
            {
                ArrayList yAxisPlotDataPointsForMPD = new ArrayList();
                ArrayList xAxisPlotDataPointsForMPD = new ArrayList();
                ArrayList DataforCTOMaxPressureDrop = new ArrayList();

                double[] xvalues = new double[7];
                double[] yvalues = new double[7];//Values to be plotted in graph for CIP case
                double[] dataforCTOMaxPressureDrop = new double[7];//Data checking
                if (m_PlotDataPointsforMPD != null)
                {
                    if ((m_PlotDataPointsforMPD.Count != 0) && (m_PlotDataPointsforMPD.Count > 2))
                    {
                        xAxisPlotDataPointsForMPD = new ArrayList((ArrayList)m_PlotDataPointsforMPD[0]);
                        yAxisPlotDataPointsForMPD = new ArrayList((ArrayList)m_PlotDataPointsforMPD[1]);
                        DataforCTOMaxPressureDrop = new ArrayList((ArrayList)m_PlotDataPointsforMPD[2]);
                    }
                }
                try
                {
                    // In both branches xvalues keeps the element 0 value and yvalues the element 1
                    // value; only the pair given to the curve is swapped, to match the axis
                    // choice.
                    if (tscmbBxPlot.SelectedItem.ToString() == tscmbBxPlot.Items[0].ToString())
                    {

                        for (int i1 = 0; i1 < yAxisPlotDataPointsForMPD.Count; i1++)
                        {
                            x = Convert.ToDouble(xAxisPlotDataPointsForMPD[i1]);
                            y = Convert.ToDouble(yAxisPlotDataPointsForMPD[i1]);
                            xvalues[i1] = x;
                            yvalues[i1] = y;
                            dataforCTOMaxPressureDrop[i1] = Convert.ToDouble(DataforCTOMaxPressureDrop[i1]);
                            pointPairListMPD.Add(x, y);
                        }
                    }
                    else
                    {
                        for (int j1 = 0; j1 < xAxisPlotDataPointsForMPD.Count; j1++)
                        {
                            x = Convert.ToDouble(yAxisPlotDataPointsForMPD[j1]);
                            y = Convert.ToDouble(xAxisPlotDataPointsForMPD[j1]);
                            yvalues[j1] = x; xvalues[j1] = y;
                            dataforCTOMaxPressureDrop[j1] = Convert.ToDouble(DataforCTOMaxPressureDrop[j1]);
                            pointPairListMPD.Add(x, y);
                        }
                    }
                }
                catch (Exception)
                {
                    
                }

                tblLayout.SetRowSpan(ZedGraphControl, 1);
                // The translated text stores line breaks as the two characters backslash and n,
                // which are turned into real line breaks here.
                lblPlotInfo.Text = FormTranslator.Translate("CIPGraphInformationText", Settings.Default.WorkingLanguage, "")
                    .Replace("\\n", Environment.NewLine);

                if (m_PlotDataPointsforMPD != null)
                {
                    SymbolObj symbolObject = null;
                    PointF point = new PointF();
                    for (int i1 = 0; i1 < yAxisPlotDataPointsForMPD.Count; i1++)
                    {
                        if (tscmbBxPlot.SelectedItem.ToString() == tscmbBxPlot.Items[0].ToString())
                        {
                            // The marker position is the same swapped or unswapped pair that went
                            // into the curve, so markers sit on the measured points.
                            point = new PointF((float)xvalues[i1], (float)yvalues[i1]);
                        }
                        else
                        {
                            point = new PointF((float)yvalues[i1], (float)xvalues[i1]);
                        }

                        // A point turns red when its element 1 value reaches 1.3 times its
                        // reference: with a reference of 2.0, a value of 2.7 (over 2.6) is red and
                        // 2.5 is black.
                        if (yvalues[i1] >= (1.3 * dataforCTOMaxPressureDrop[i1]))
                        {
                            symbolObject = new SymbolObj(SymbolType.Circle, Color.Red, point, 2f);
                        }
                        else
                        {
                            symbolObject = new SymbolObj(SymbolType.Circle, Color.Black, point, 2f);
                        }

                        // The markers are drawn straight onto the control's surface with the
                        // pane's current scale rather than added to the pane as objects.
                        Graphics grfx = ZedGraphControl.CreateGraphics();
                        symbolObject.Draw(grfx, myPane, 2);
                    }

                    LineItem myCurveMPDPressureFlow = myPane.AddCurve("Measured Data",
                         pointPairListMPD, System.Drawing.Color.Black, SymbolType.Circle);
                    this.SetGraphVisualProperty(myPane, myCurveMPDPressureFlow, title, xlabel, ylabel);
                }

            }
        }

        /// <summary>
        /// Applies the titles, fonts, grids and colours to the pane and curve, hooks the tooltip
        /// and zoom handlers, then calls AxisChange so the scales are worked out from the curves
        /// already added; it must run after AddCurve.
        /// </summary>
        private void SetGraphVisualProperty(GraphPane myPane, LineItem myCurve, string title, string xlabel, string ylabel)
        {
            myPane.Title.Text = title;
            myPane.XAxis.Title.Text = xlabel;
            myPane.YAxis.Title.Text = ylabel;
            myCurve.Symbol.Fill = new Fill(Color.White);
            myPane.Title.FontSpec.Size = 24;
            myPane.YAxis.Title.FontSpec.Size = 18;
            myPane.XAxis.Title.FontSpec.Size = 18;
            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.XAxis.MinorGrid.IsVisible = true;
            myPane.YAxis.Scale.FontSpec.FontColor = Color.Red;
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.YAxis.MajorGrid.IsZeroLine = false;
            myPane.YAxis.MinorGrid.IsVisible = true;
            myPane.YAxis.MajorGrid.IsVisible = true;
            
            myPane.YAxis.Scale.Align = AlignP.Inside;
            myPane.Chart.Fill = new Fill(Color.White, Color.LightGray, 75);


            ZedGraphControl.IsShowHScrollBar = true;
            ZedGraphControl.IsShowVScrollBar = true;
            ZedGraphControl.IsAutoScrollRange = true;
            ZedGraphControl.IsShowPointValues = true;
            // The tooltip handler reads splitXAxis and splitYAxis, which GenerateGraph fills
            // before this call.
            ZedGraphControl.PointValueEvent += new ZedGraphControl.PointValueHandler(MyPointValueHandler);
            ZedGraphControl.ZoomEvent += new ZedGraphControl.ZoomEventHandler(MyZoomEvent);
            ZedGraphControl.AxisChange();
        }

        public void RedrawGraph()
        {
            // Emptying the pane list and setting a new GraphPane drops titles, scales and curves
            // of the last plot before GenerateGraph rebuilds it.
            this.ZedGraphControl.MasterPane.PaneList.Clear();
            this.ZedGraphControl.GraphPane = new GraphPane();
            GenerateGraph();
        }

        private void SetSize()
        {
            // Leaves a 10-pixel margin at each side and 80 pixels above: for a 420 by 451 client
            // area the graph becomes 400 by 351.
            ZedGraphControl.Location = new Point(10, 80);
            // Leave a small margin around the outside of the control
            ZedGraphControl.Size = new Size(ClientRectangle.Width - 20, ClientRectangle.Height - 100);
        }

        /// <summary>
        /// The tooltip of a point: the curve, then x and y with the names and units of the axes.
        /// </summary>
        private string MyPointValueHandler(ZedGraphControl control, GraphPane pane, CurveItem curve, int iPt)
        {
            // For the caption "Flow [m3/h]" and X = 12.34567, the X line reads "Flow: 12.346
            // m3/h"; values are rounded to at most three decimals and an absent unit gives an
            // empty string.
            PointPair point = curve[iPt];
            return string.Format("{0}\n{1}: {2:0.###} {3}\n{4}: {5:0.###} {6}", curve.Label.Text,
                splitXAxis[0].Trim(), point.X, splitXAxis.Length > 1 ? splitXAxis[1] : string.Empty,
                splitYAxis[0].Trim(), point.Y, splitYAxis.Length > 1 ? splitYAxis[1] : string.Empty);
        }

        private void MyZoomEvent(ZedGraphControl control, ZoomState oldState, ZoomState newState)
        {
            //Do Nothing
        }
        #endregion

        #region "Events"
        private void ZedGraphControl_Load(object sender, EventArgs e)
        {

        }

        private void ZedGraphControl_Resize(object sender, EventArgs e)
        {
            SetSize();
        }

        private void tsbCopy_Click(object sender, EventArgs e)
        {
            if (tsbPrint != null)
            {
                // The true argument asks ZedGraph to report the copy with a message.
                ZedGraphControl.Copy(true);
            }
        }

        private void tsbSaveAs_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveGraph = new SaveFileDialog();
                saveGraph.Filter = "(*.jpeg)|*.jpeg|*.bmp|*.png";
                // Any failure while showing the dialog or writing the image is ignored, and no
                // message appears.
                if (saveGraph.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Image image = ZedGraphControl.GetImage();
                    image.Save(saveGraph.FileName);

                }
                saveGraph.Dispose();
            }
            catch
            {
            }
        }

        private void tsbPrint_Click(object sender, EventArgs e)
        {
            ZedGraphControl.DoPrint();
        }

        private void tsbZoomOut_Click(object sender, EventArgs e)
        {
            // This button is hidden in the designer, so it only acts if it is made visible.
            ZedGraphControl.ZoomOut(ZedGraphControl.GraphPane);
        }

        private void tsbRestore_Click(object sender, EventArgs e)
        {
            // Puts the pane back to its automatic scale, undoing any zoom or pan.
            ZedGraphControl.RestoreScale(ZedGraphControl.GraphPane);
        }

        private void tscmbBxPlot_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each change of axis choice rebuilds the whole chart, with labels and point order
            // taken from the new selection.
            RedrawGraph();
        }

        #endregion       
    }
}
