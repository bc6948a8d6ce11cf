using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace SELDALIX.SSP.FluidEditor
{
    /// <summary>
    /// The property curves of a fluid in the editor: the property chosen in the list against temperature.
    /// The plot items are the editor's column headers, the plot data one array of values per column
    /// (temperature first) as the fluid library gives it.
    /// </summary>
    internal class FluidEditorGraph : UserControl
    {
        private readonly string[] m_PlotItems;
        private readonly ArrayList m_PlotData;
        private ComboBox cbProperty;
        private ZedGraphControl zedGraph;

        public FluidEditorGraph(string[] PlotItems, ArrayList UDFPlotData, FluidEditorCtrl.UDFInfo udfInfo)
        {
            m_PlotItems = PlotItems;
            m_PlotData = new ArrayList(UDFPlotData);
            // A two-phase fluid without glide has one pressure column in the editor for both the bubble
            // and the dew pressure.
            if (udfInfo.category == "LIQVAP" && !udfInfo.glide && m_PlotData.Count > PlotItems.Length)
                m_PlotData.RemoveAt(2);

            cbProperty = new ComboBox();
            cbProperty.Dock = DockStyle.Top;
            cbProperty.DropDownStyle = ComboBoxStyle.DropDownList;
            zedGraph = new ZedGraphControl();
            zedGraph.Dock = DockStyle.Fill;
            Controls.Add(zedGraph);
            Controls.Add(cbProperty);

            zedGraph.GraphPane.Title.Text = udfInfo.helpname;
            zedGraph.GraphPane.XAxis.Title.Text = PlotItems[0];
            for (int i = 1; i < PlotItems.Length; i++)
                cbProperty.Items.Add(PlotItems[i]);
            cbProperty.SelectedIndexChanged += new EventHandler(cbProperty_SelectedIndexChanged);
            if (cbProperty.Items.Count > 0)
                cbProperty.SelectedIndex = 0;
        }

        /// <summary>
        /// The property shown (an index into the plot items).
        /// </summary>
        internal int PlottedItem
        {
            get { return cbProperty.SelectedIndex + 1; }
        }

        /// <summary>
        /// The points of the shown curve.
        /// </summary>
        internal IPointList PlottedPoints
        {
            get { return zedGraph.GraphPane.CurveList.Count > 0 ? zedGraph.GraphPane.CurveList[0].Points : null; }
        }

        private void cbProperty_SelectedIndexChanged(object sender, EventArgs e)
        {
            int item = cbProperty.SelectedIndex + 1;
            GraphPane pane = zedGraph.GraphPane;
            pane.CurveList.Clear();
            pane.YAxis.Title.Text = m_PlotItems[item];
            LineItem curve = pane.AddCurve(m_PlotItems[item], (double[])m_PlotData[0], (double[])m_PlotData[item], Color.Blue, SymbolType.Circle);
            curve.Symbol.Fill = new Fill(Color.Blue);
            pane.Legend.IsVisible = false;
            zedGraph.AxisChange();
            zedGraph.Invalidate();
        }
    }
}
