/*
 * Draws a square log-log chart on which each port's result appears as one marker, plotted by void
 * fraction against flow-regime parameter, over fixed coloured regions and region labels. Region
 * shapes and label positions are fixed at construction, and the Load handler adds them to the pane
 * once. Every data change then goes through the port-keyed dictionary: the result event adds or
 * replaces an entry, the remove event deletes one, and UpdateGraph rebuilds every marker curve
 * from the dictionary. Each region's gradient colour is cached as a lazily built Fill that is set
 * to null and rebuilt whenever the colour object is replaced or raises GradientChanged, followed
 * by a repaint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using ZedGraph;
using SELDALIX.SSP.User_Interface.SSPZedGraph;
using SELDALIX.SSP.PropertyTypes;
using SELDALIX.SSP.UserControls.ConnImpact;

namespace SELDALIX.SSP.UserControls.TwoPhaseFlMap {
    public partial class TwoPhaseFlowMap : UserControl {

        #region Private fields
        /// <summary>
        /// Corners of the bubble polygon in axis units (void fraction, flow-regime parameter). They
        /// are static, so every instance shares the same shape. Point 4 (0.1, 0.1) equals annular
        /// point 2, and point 3 (1, 0.55) equals slug point 3, so neighbouring regions meet without
        /// a gap.
        /// </summary>
        private static PointD m_BubblePoint1 = new PointD(0.1, 0.01);
        private static PointD m_BubblePoint2 = new PointD(1, 0.01);
        private static PointD m_BubblePoint3 = new PointD(1, 0.55);
        private static PointD m_BubblePoint4 = new PointD(0.1, 0.1);

        /// <summary>
        /// Annular polygon corners; x = 0.0001 matches the X axis minimum set in Load, so the
        /// region starts at the left edge of the chart.
        /// </summary>
        private static PointD m_AnnularPoint1 = new PointD(0.0001, 0.1);
        private static PointD m_AnnularPoint2 = new PointD(0.1, 0.1);
        private static PointD m_AnnularPoint3 = new PointD(0.43, 0.3);
        private static PointD m_AnnularPoint4 = new PointD(0.0001, 0.3);

        /// <summary>
        /// Corners 1 and 2 repeat the top edge of the annular polygon (y = 0.3) and corner 4
        /// repeats the bottom of the wavy-stratified polygon (y = 0.7), so this five-sided region
        /// fills the band between them.
        /// </summary>
        private static PointD m_AnnularWavySlugPoint1 = new PointD(0.0001, 0.3);
        private static PointD m_AnnularWavySlugPoint2 = new PointD(0.43, 0.3);
        private static PointD m_AnnularWavySlugPoint3 = new PointD(1, 0.55);
        private static PointD m_AnnularWavySlugPoint4 = new PointD(1, 0.7);
        private static PointD m_AnnularWavySlugPoint5 = new PointD(0.0001, 0.7);

        /// <summary>
        /// Wavy-stratified corners reach y = 10, the Y axis maximum set in Load, so this region
        /// fills the top of the chart.
        /// </summary>
        private static PointD m_WavyStratifiedPoint1 = new PointD(0.0001, 0.7);
        private static PointD m_WavyStratifiedPoint2 = new PointD(1, 0.7);
        private static PointD m_WavyStratifiedPoint3 = new PointD(1, 10);
        private static PointD m_WavyStratifiedPoint4 = new PointD(0.0001, 10);

        /// <summary>
        /// Set only in the Load handler; until then it is null, and members that need the pane
        /// before Load use zedGraphControl1.GraphPane instead.
        /// </summary>
        private GraphPane m_Pane;

        /// <summary>
        /// Cached fills built on demand by the matching private properties; null means the Fill has
        /// to be rebuilt from the current gradient colours.
        /// </summary>
        private Fill m_MistFill;
        private Fill m_FrothFill;
        private Fill m_BubbleFill;
        private Fill m_AnnularFill;
        private Fill m_AnnularWavySlugFill;
        private Fill m_WavyStratifiedFill;
        private Fill m_BackgroundFill;

        /// <summary>
        /// Delegates subscribed to each gradient object's GradientChanged event; the property
        /// setters check them before subscribing to a newly assigned gradient.
        /// </summary>
        private EventHandler MistFillGradientChanged;
        private EventHandler FrothFillGradientChanged;
        private EventHandler BubbleFillGradientChanged;
        private EventHandler AnnularFillGradientChanged;
        private EventHandler AnnularWavySlugFillGradientChanged;
        private EventHandler WavyStratifiedFillGradientChanged;
        private EventHandler BackgroundFillGradientChanged;

        /// <summary>
        /// Latest plot point per port, keyed by the port's string form; UpdateGraph turns each
        /// entry into one curve.
        /// </summary>
        private Dictionary<string, PlotData> m_PlotDataDictionary = new Dictionary<string, PlotData>();
        private CurveList m_TestList = new CurveList();
        #endregion

        #region Variabels for region filling
        /// <summary>
        /// Rectangles in axis units with width 0.0099 and 0.09: the mist box spans x 0.0001 to 0.01
        /// (0.0001 + 0.0099) and the froth box starts at x 0.01 and ends at 0.1, so the two boxes
        /// meet at x = 0.01.
        /// </summary>
        private BoxObj m_MistRegion = new BoxObj(0.0001, 0.1, 0.0099, 0.9);
        private BoxObj m_FrothRegion = new BoxObj(0.01, 0.1, 0.09, 0.9);

        /// <summary>
        /// Polygons built from the static corner points, so the shared corners keep adjacent
        /// regions touching exactly.
        /// </summary>
        private PolyObj m_BubblePolyRegion = new PolyObj(new PointD[] { m_BubblePoint1
                                                                      ,m_BubblePoint2
                                                                      ,m_BubblePoint3
                                                                      ,m_BubblePoint4});

        private PolyObj m_AnnularPolyRegion = new PolyObj(new PointD[]{m_AnnularPoint1
                                                                     , m_AnnularPoint2 
                                                                     , m_AnnularPoint3 
                                                                     , m_AnnularPoint4});

        private PolyObj m_AnnularWavySlugPolyRegion = new PolyObj(new PointD[]{ m_AnnularWavySlugPoint1 
                                                                              , m_AnnularWavySlugPoint2 
                                                                              , m_AnnularWavySlugPoint3 
                                                                              , m_AnnularWavySlugPoint4 
                                                                              , m_AnnularWavySlugPoint5});

        private PolyObj m_WavyStratifiedPolyRegion = new PolyObj(new PointD[]{m_WavyStratifiedPoint1
                                                                            , m_WavyStratifiedPoint2
                                                                            , m_WavyStratifiedPoint3
                                                                            , m_WavyStratifiedPoint4});
        #endregion

        #region Variables for Flow regime text
        /// <summary>
        /// Region labels placed in axis units inside their regions, e.g. "Bubble" at (0.35, 0.055)
        /// lies in the bubble polygon, between x 0.1 and 1 and above its bottom edge at y 0.01.
        /// </summary>
        private TextObj m_WavyStratifiedText = new TextObj("Wavy - Stratified", 0.01, 5);

        private TextObj m_SlugText = new TextObj("Slug", 0.3, 1);

        private TextObj m_SlugAnnularText = new TextObj("Slug - Annular", 0.1, 0.5);

        private TextObj m_WavyAnnularText = new TextObj("Wavy - Annular", 0.001, 0.5);

        private TextObj m_AnnularText = new TextObj("Annular", 0.005, 0.2);

        private TextObj m_BubbleText = new TextObj("Bubble", 0.35, 0.055);

        private TextObj m_FrothText = new TextObj("Froth", 0.035, 0.055);

        private TextObj m_MistText = new TextObj("Mist", 0.001, 0.055);

        #endregion

        #region Properties  
        /// <summary>
        /// Gradient for the mist region. Assigning a new object subscribes the change handler to
        /// it, drops the cached Fill, reassigns the region fill so it is rebuilt from the new
        /// colours, and repaints the graph.
        /// </summary>
        [Category("Graph region color")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientFill MistColor {
            get { return m_MistColor; }
            set {
                m_MistColor = value;
                if (MistFillGradientChanged != null)
                    m_MistColor.GradientChanged -= MistColor_GradientChanged;
                // The new gradient gets its own subscription, so later edits to its colours also
                // reach the change handler.
                MistFillGradientChanged = new EventHandler(MistColor_GradientChanged);
                m_MistColor.GradientChanged += MistFillGradientChanged;
                // Must be cleared before MistFill is read on the next line, otherwise the getter
                // returns the Fill built from the old colours.
                m_MistFill = null;
                m_MistRegion.Fill = MistFill;
                zedGraphControl1.Invalidate();
            }
        } private GradientFill m_MistColor = new GradientFill();


        /// <summary>
        /// Same steps as MistColor, applied to the froth box.
        /// </summary>
        [Category("Graph region color")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientFill FrothColor {
            get { return m_FrothColor; }
            set {
                m_FrothColor = value;
                if (FrothFillGradientChanged != null)
                    m_FrothColor.GradientChanged -= FrothColor_GradientChanged;
                FrothFillGradientChanged = new EventHandler(FrothColor_GradientChanged);
                m_FrothColor.GradientChanged += FrothFillGradientChanged;
                m_FrothFill = null;
                m_FrothRegion.Fill = FrothFill;
                zedGraphControl1.Invalidate();
            }
        } private GradientFill m_FrothColor = new GradientFill();

        /// <summary>
        /// Same steps as MistColor, applied to the bubble polygon.
        /// </summary>
        [Category("Graph region color")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientFill BubbleColor {
            get { return m_BubbleColor; }
            set {
                m_BubbleColor = value;
                if (BubbleFillGradientChanged != null)
                    m_BubbleColor.GradientChanged -= BubbleColor_GradientChanged;
                BubbleFillGradientChanged = new EventHandler(BubbleColor_GradientChanged);
                m_BubbleColor.GradientChanged += BubbleFillGradientChanged;
                m_BubbleFill = null; ;
                m_BubblePolyRegion.Fill = BubbleFill;
                zedGraphControl1.Invalidate();
            }
        } private GradientFill m_BubbleColor = new GradientFill();

        /// <summary>
        /// Same steps as MistColor, applied to the annular polygon.
        /// </summary>
        [Category("Graph region color")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientFill AnnularColor {
            get { return m_AnnularColor; }
            set {
                m_AnnularColor = value;
                if (AnnularFillGradientChanged != null)
                    m_AnnularColor.GradientChanged -= AnnularColor_GradientChanged;
                AnnularFillGradientChanged = new EventHandler(AnnularColor_GradientChanged);
                m_AnnularColor.GradientChanged += AnnularFillGradientChanged;
                m_AnnularFill = null;
                m_AnnularPolyRegion.Fill = AnnularFill;
                zedGraphControl1.Invalidate();
            }
        } private GradientFill m_AnnularColor = new GradientFill();

        /// <summary>
        /// Same steps as MistColor, applied to the five-sided region between the annular and
        /// wavy-stratified regions.
        /// </summary>
        [Category("Graph region color")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientFill AnnularWavySlugColor {
            get { return m_AnnularWavySlugColor; }
            set {
                m_AnnularWavySlugColor = value;
                if (AnnularWavySlugFillGradientChanged != null)
                    m_AnnularWavySlugColor.GradientChanged -= AnnularWavySlugColor_GradientChanged;
                AnnularWavySlugFillGradientChanged = new EventHandler(AnnularWavySlugColor_GradientChanged);
                m_AnnularWavySlugColor.GradientChanged += AnnularWavySlugFillGradientChanged;
                m_AnnularWavySlugFill = null;
                m_AnnularWavySlugPolyRegion.Fill = AnnularWavySlugFill;
                zedGraphControl1.Invalidate();
            }
        } private GradientFill m_AnnularWavySlugColor = new GradientFill();

        /// <summary>
        /// Same steps as MistColor, applied to the wavy-stratified polygon.
        /// </summary>
        [Category("Graph region color")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientFill WavyStratifiedColor {
            get { return m_WavyStratifiedColor; }
            set {
                m_WavyStratifiedColor = value;
                if (WavyStratifiedFillGradientChanged != null)
                    m_WavyStratifiedColor.GradientChanged -= WavyStratifiedColor_GradientChanged;
                WavyStratifiedFillGradientChanged = new EventHandler(WavyStratifiedColor_GradientChanged);
                m_WavyStratifiedColor.GradientChanged += WavyStratifiedFillGradientChanged;
                m_WavyStratifiedFill = null;
                m_WavyStratifiedPolyRegion.Fill = WavyStratifiedFill;
                zedGraphControl1.Invalidate();
            }
        } private GradientFill m_WavyStratifiedColor = new GradientFill();

        /// <summary>
        /// Gradient for the chart area behind all regions; it goes to the pane's Chart.Fill and not
        /// to a graph object.
        /// </summary>
        [Category("Graph general property")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GradientFill BackgroundColor {
            get { return m_BackgroundColor; }
            set {
                m_BackgroundColor = value;
                if (BackgroundFillGradientChanged != null)
                    m_BackgroundColor.GradientChanged -= BackgroundColor_GradientChanged;
                BackgroundFillGradientChanged = new EventHandler(BackgroundColor_GradientChanged);
                m_BackgroundColor.GradientChanged += BackgroundFillGradientChanged;
                m_BackgroundFill = null;
                // Before Load m_Pane is still null, so the control's own GraphPane is used; after
                // Load m_Pane refers to that same pane.
                if (m_Pane == null)
                    zedGraphControl1.GraphPane.Chart.Fill = BackgroundFill;
                else
                    m_Pane.Chart.Fill = BackgroundFill;
                zedGraphControl1.Invalidate();
            }
        } private GradientFill m_BackgroundColor = new GradientFill();

        /// <summary>
        /// Reads and writes the pane title, falling back to the control's GraphPane before Load.
        /// Load overwrites the title, so a value set before Load does not stay.
        /// </summary>
        [Category("Graph general property")]
        public string Title {
            get {
                if (m_Pane != null)
                    return m_Pane.Title.Text;
                else
                    return zedGraphControl1.GraphPane.Title.Text;
            }
            set {
                if (m_Pane != null)
                    m_Pane.Title.Text = value;
                else
                    zedGraphControl1.GraphPane.Title.Text = value;
                zedGraphControl1.Invalidate();
            }
        }
        #endregion

        #region Private properties
        /// <summary>
        /// Builds the Fill only when the cache is null, from the gradient's two colours and the
        /// float returned by GradientFillStyleToFloat as the Fill's angle argument, and returns the
        /// same object on later reads until the cache is cleared.
        /// </summary>
        private Fill MistFill {
            get {
                if (m_MistFill == null)
                    m_MistFill = new Fill(new Color[]{ m_MistColor.ColorA,m_MistColor.ColorB}
                                        , m_MistColor.GradientFillStyleToFloat());
                return m_MistFill;
            }
        }
        private Fill FrothFill {
            get {
                if (m_FrothFill == null)
                    m_FrothFill = new Fill(new Color[]{ m_FrothColor.ColorA,m_FrothColor.ColorB}
                                        , m_FrothColor.GradientFillStyleToFloat());
                return m_FrothFill;
            }
        }
        private Fill BubbleFill {
            get {
                if (m_BubbleFill == null)
                    m_BubbleFill = new Fill(new Color[]{ m_BubbleColor.ColorA,m_BubbleColor.ColorB}
                                        , m_BubbleColor.GradientFillStyleToFloat());
                return m_BubbleFill;
            }
        }
        private Fill AnnularFill {
            get {
                if (m_AnnularFill == null)
                    m_AnnularFill = new Fill(new Color[]{ m_AnnularColor.ColorA,m_AnnularColor.ColorB}
                                        , m_AnnularColor.GradientFillStyleToFloat());
                return m_AnnularFill;
            }
        }
        private Fill AnnularWavySlugFill {
            get {
                if (m_AnnularWavySlugFill == null)
                    m_AnnularWavySlugFill = new Fill(new Color[]{ m_AnnularWavySlugColor.ColorA,m_AnnularWavySlugColor.ColorB}
                                        , m_AnnularWavySlugColor.GradientFillStyleToFloat());
                return m_AnnularWavySlugFill;
            }
        }
        private Fill WavyStratifiedFill {
            get {
                if (m_WavyStratifiedFill == null)
                    m_WavyStratifiedFill = new Fill(new Color[]{ m_WavyStratifiedColor.ColorA,m_WavyStratifiedColor.ColorB}
                                        , m_WavyStratifiedColor.GradientFillStyleToFloat());
                return m_WavyStratifiedFill;
            }
        }
        /// <summary>
        /// Same lazy build as the region fills, for the chart background.
        /// </summary>
        private Fill BackgroundFill {
            get {
                if (m_BackgroundFill == null)
                    m_BackgroundFill = new Fill(new Color[]{ m_BackgroundColor.ColorA,m_BackgroundColor.ColorB}
                                        , m_BackgroundColor.GradientFillStyleToFloat());
                return m_BackgroundFill;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Hooks the change handlers to the default gradient objects so edits to their colours
        /// repaint the chart before any property is assigned.
        /// </summary>
        public TwoPhaseFlowMap() {
            InitializeComponent();

            MistFillGradientChanged = new EventHandler(this.MistColor_GradientChanged);
            m_MistColor.GradientChanged += MistFillGradientChanged;
            FrothFillGradientChanged = new EventHandler(this.FrothColor_GradientChanged);
            m_FrothColor.GradientChanged += FrothFillGradientChanged;
            BubbleFillGradientChanged = new EventHandler(this.BubbleColor_GradientChanged);
            m_BubbleColor.GradientChanged += BubbleFillGradientChanged;
            AnnularFillGradientChanged = new EventHandler(this.AnnularColor_GradientChanged);
            m_AnnularColor.GradientChanged += AnnularFillGradientChanged;
            AnnularWavySlugFillGradientChanged = new EventHandler(this.AnnularWavySlugColor_GradientChanged);
            m_AnnularWavySlugColor.GradientChanged += AnnularWavySlugFillGradientChanged;
            WavyStratifiedFillGradientChanged = new EventHandler(this.WavyStratifiedColor_GradientChanged);
            m_WavyStratifiedColor.GradientChanged += WavyStratifiedFillGradientChanged;
            BackgroundFillGradientChanged = new EventHandler(this.BackgroundColor_GradientChanged);
            m_BackgroundColor.GradientChanged += BackgroundFillGradientChanged;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Keeps the layout panel square and centred, with a side equal to the shorter client
        /// dimension. Example: a 377 x 296 client gives a 296 x 296 panel at x = (377 - 296) / 2 =
        /// 40, y = 0.
        /// </summary>
        private void SetSize() {
            //The height of the UC is smaller than or equal to the width
            if (ClientRectangle.Height <= ClientRectangle.Width) {
                tableLayoutPanel1.Size = new Size(ClientRectangle.Height, ClientRectangle.Height);
                int x = (ClientRectangle.Width - tableLayoutPanel1.Size.Width) / 2;
                tableLayoutPanel1.Location = new Point(x, 0);
            } else //The height is bigger than the width
              {
                // Taller than wide: the side is the width and the panel is centred vertically
                // instead.
                tableLayoutPanel1.Size = new Size(ClientRectangle.Width, ClientRectangle.Width);
                int y = (ClientRectangle.Height - tableLayoutPanel1.Size.Height) / 2;
                tableLayoutPanel1.Location = new Point(0, y);
            }
        }

        /// <summary>
        /// Maps a curve's 1-based position to a marker shape. Values 1 to 7 get distinct shapes and
        /// anything else falls back to Circle, so the eighth curve has the same shape as the first.
        /// </summary>
        private SymbolType GetASymbol(int x) {
            switch (x) {
                case 1:
                    return SymbolType.Circle;
                case 2:
                    return SymbolType.Diamond;
                case 3:
                    return SymbolType.Square;
                case 4:
                    return SymbolType.Triangle;
                case 5:
                    return SymbolType.Star;
                case 6:
                    return SymbolType.TriangleDown;
                case 7:
                    return SymbolType.Plus;
                default:
                    return SymbolType.Circle;
            }
        }

        /// <summary>
        /// Marker fill colour for a curve's 1-based position; outside 1 to 7 it returns Red, so the
        /// eighth curve is a red circle and differs from the first, a black circle, only in colour.
        /// </summary>
        private Color GetAColor(int x) {
            switch (x) {
                case 1:
                    return Color.Black;
                case 2:
                    return Color.Blue;
                case 3:
                    return Color.Green;
                case 4:
                    return Color.Red;
                case 5:
                    return Color.Purple;
                case 6:
                    return Color.Magenta;
                case 7:
                    return Color.Violet;
                default:
                    return Color.Red;
            }
        }
        #endregion

        #region Public methdos
        /// <summary>
        /// Subscribes to both result events of the given SelectorData. Each call adds another pair
        /// of handlers, so calling it twice for the same object makes every event handled twice.
        /// </summary>
        public void SetSelectorData(SelectorData data) {
            data.TwoPhaseFlowMapResultEvent += new SelectorData.TwoPhaseFlowMapResultHandler(data_TwoPhaseFlowMapResultEvent);
            data.TwoPhaseFlowMapRemoveResultEvent += new SelectorData.TwoPhaseFlowMapRemoveResultHandler(data_TwoPhaseFlowMapRemoveResultEvent);
        }

        /// <summary>
        /// The indexer adds a new port or replaces that port's earlier point, so each port keeps at
        /// most one entry. The graph does not change until UpdateGraph runs.
        /// </summary>
        public void AddPlotData(string port, PlotData data) {
            m_PlotDataDictionary[port] = data;
        }

        /// <summary>
        /// A port that is not in the dictionary leaves it unchanged.
        /// </summary>
        public void RemovePlotData(string port) {
            m_PlotDataDictionary.Remove(port);
        }

        /// <summary>
        /// Rebuilds all markers from the dictionary. Needs m_Pane, so it can only run after Load.
        /// </summary>
        public void UpdateGraph() {
            int i = 1;
            // Clearing first means removed ports disappear and replaced points are not drawn
            // twice.
            ClearPlotDataFromGraph();
            foreach (KeyValuePair<string, PlotData> data in m_PlotDataDictionary) {
                // Each port becomes a one-point curve named after the port, with x = void fraction
                // and y = flow-regime parameter. Shape and colour follow the entry's position in
                // the enumeration, i, and not the port, so they can shift to other ports when
                // entries are added or removed.
                LineItem myCurve = m_Pane.AddCurve(data.Key, new double[] { data.Value.m_VoidFraction },
                                                            new double[] { data.Value.m_FlowRegime },
                                                             Color.Black, GetASymbol(i));
                // Hiding the line leaves only the marker, since a one-point curve has no segment
                // to draw.
                myCurve.Line.IsVisible = false;
                myCurve.Symbol.Fill = new Fill(GetAColor(i));
                myCurve.Symbol.Size = 15;
                // A clone keeps the legend font independent of the title; later title font changes
                // do not reach the labels.
                myCurve.Label.FontSpec = m_Pane.Title.FontSpec.Clone();
                i++;
            }

        }

        /// <summary>
        /// Empties only the curve list; the regions and labels live in GraphObjList and stay on the
        /// chart.
        /// </summary>
        public void ClearPlotDataFromGraph() {
            m_Pane.CurveList.Clear();
        }
        #endregion

        /// <summary>
        /// Runs once when the control loads: sets zoom, pan and anti-aliasing options, sets up the
        /// log axes, adds the regions and labels, and sets the initial square size. m_Pane is
        /// assigned here, so the pane-dependent public methods only work after this handler has
        /// run.
        /// </summary>
        private void TwoPhaseFlowMap_Load(object sender, System.EventArgs e) {
            zedGraphControl1.IsEnableHZoom = true;
            zedGraphControl1.IsEnableVZoom = true;
            zedGraphControl1.IsSynchronizeXAxes = true;
            zedGraphControl1.IsSynchronizeYAxes = true;
            zedGraphControl1.IsEnableWheelZoom = true;
            zedGraphControl1.IsAntiAlias = true;
            zedGraphControl1.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(zedGraphControl1_ContextMenuBuilder);
            // From here on m_Pane is the control's GraphPane, the same object the properties fall
            // back to before Load.
            m_Pane = zedGraphControl1.GraphPane;
            m_Pane.Title.FontSpec.Size = 21f;
            m_Pane.Title.Text = "HTRI Two Phase Flow Map (At Evaporator Inlet only)";

            m_Pane.XAxis.Title.FontSpec.Size = 21f;
            m_Pane.YAxis.Title.FontSpec.Size = 21f;
            m_Pane.XAxis.Title.Text = "Connection void fraction";
            m_Pane.YAxis.Title.Text = "Flow regime parameter";

            // Log axis from 0.0001 to 1; the region corners use the same minimum, so the regions
            // start exactly at the left edge of the axis.
            m_Pane.XAxis.Scale.Min = 0.0001;
            m_Pane.XAxis.Scale.Max = 1;
            m_Pane.XAxis.Scale.IsUseTenPower = false;
            m_Pane.XAxis.Type = AxisType.Log;
            m_Pane.XAxis.Scale.Format = "N4";
            m_Pane.XAxis.MajorGrid.IsVisible = true;
            m_Pane.XAxis.Scale.FontSpec.Size = 20;

            // Log axis from 0.01 to 10, matching the lowest bubble corner (0.01) and the highest
            // wavy-stratified corner (10), so the regions cover the chart from bottom to top.
            m_Pane.YAxis.Scale.Min = 0.01;
            m_Pane.YAxis.Scale.Max = 10;
            m_Pane.YAxis.Scale.IsUseTenPower = false;
            m_Pane.YAxis.Type = AxisType.Log;
            m_Pane.YAxis.Scale.Format = "N2";
            m_Pane.YAxis.MajorGrid.IsVisible = true;
            m_Pane.YAxis.Scale.FontSpec.Size = 20;

            // Uses the lazy getter, so a background colour set before Load is already in this
            // Fill.
            m_Pane.Chart.Fill = BackgroundFill;

            //Filling in the boxes
            m_MistRegion.IsClippedToChartRect = true;
            // Every region is clipped to the chart rectangle, so the parts outside the axis ranges
            // are cut off when zooming or panning.
            m_MistRegion.Fill = MistFill;
            m_MistRegion.ZOrder = ZOrder.C_BehindChartBorder;
            m_Pane.GraphObjList.Add(m_MistRegion);

            m_FrothRegion.IsClippedToChartRect = true;
            m_FrothRegion.Fill = FrothFill;
            m_FrothRegion.ZOrder = ZOrder.C_BehindChartBorder;
            m_Pane.GraphObjList.Add(m_FrothRegion);

            m_BubblePolyRegion.IsClippedToChartRect = true;
            m_BubblePolyRegion.Fill = BubbleFill;
            m_BubblePolyRegion.ZOrder = ZOrder.C_BehindChartBorder;
            m_Pane.GraphObjList.Add(m_BubblePolyRegion);

            m_AnnularPolyRegion.IsClippedToChartRect = true;
            m_AnnularPolyRegion.Fill = AnnularFill;
            m_AnnularPolyRegion.ZOrder = ZOrder.C_BehindChartBorder;
            m_Pane.GraphObjList.Add(m_AnnularPolyRegion);

            m_AnnularWavySlugPolyRegion.IsClippedToChartRect = true;
            m_AnnularWavySlugPolyRegion.Fill = AnnularWavySlugFill;
            m_AnnularWavySlugPolyRegion.ZOrder = ZOrder.C_BehindChartBorder;
            m_Pane.GraphObjList.Add(m_AnnularWavySlugPolyRegion);

            m_WavyStratifiedPolyRegion.IsClippedToChartRect = true;
            m_WavyStratifiedPolyRegion.Fill = WavyStratifiedFill;
            m_WavyStratifiedPolyRegion.ZOrder = ZOrder.C_BehindChartBorder;
            m_Pane.GraphObjList.Add(m_WavyStratifiedPolyRegion);

            //Adding Text
            m_MistText.IsClippedToChartRect = true;
            // Labels are added after the regions and also clipped, so a label whose anchor point
            // leaves the visible range is cut off.
            m_MistText.ZOrder = ZOrder.D_BehindAxis;
            m_MistText.FontSpec.Size = 25f;
            m_Pane.GraphObjList.Add(m_MistText);

            m_FrothText.IsClippedToChartRect = true;
            m_FrothText.ZOrder = ZOrder.D_BehindAxis;
            m_FrothText.FontSpec.Size = 25f;
            m_Pane.GraphObjList.Add(m_FrothText);

            m_BubbleText.IsClippedToChartRect = true;
            m_BubbleText.ZOrder = ZOrder.D_BehindAxis;
            m_BubbleText.FontSpec.Size = 25f;
            m_Pane.GraphObjList.Add(m_BubbleText);

            m_AnnularText.IsClippedToChartRect = true;
            m_AnnularText.ZOrder = ZOrder.D_BehindAxis;
            m_AnnularText.FontSpec.Size = 25f;
            m_Pane.GraphObjList.Add(m_AnnularText);

            m_WavyAnnularText.IsClippedToChartRect = true;
            m_WavyAnnularText.ZOrder = ZOrder.D_BehindAxis;
            m_WavyAnnularText.FontSpec.Size = 25f;
            m_Pane.GraphObjList.Add(m_WavyAnnularText);

            m_SlugAnnularText.IsClippedToChartRect = true;
            m_SlugAnnularText.ZOrder = ZOrder.D_BehindAxis;
            m_SlugAnnularText.FontSpec.Size = 25f;
            m_Pane.GraphObjList.Add(m_SlugAnnularText);

            m_SlugText.IsClippedToChartRect = true;
            m_SlugText.ZOrder = ZOrder.D_BehindAxis;
            m_SlugText.FontSpec.Size = 25f;
            m_Pane.GraphObjList.Add(m_SlugText);

            m_WavyStratifiedText.IsClippedToChartRect = true;
            m_WavyStratifiedText.ZOrder = ZOrder.D_BehindAxis;
            m_WavyStratifiedText.FontSpec.Size = 25f;
            m_Pane.GraphObjList.Add(m_WavyStratifiedText);

            //Remain the the chart fills the control
            zedGraphControl1.AxisChange();
            // Sets the initial square layout; after this, later sizing comes from the Resize
            // handler.
            SetSize();
            m_TestList.Add(new LineItem("Help", new double[] { 5 }, new double[] { 5 },
                                         Color.Red, SymbolType.Diamond));
        }

        //Handles events when data whas changes in selector from reservoire flowmap
        //Whas in result tab. 
        public void data_TwoPhaseFlowMapResultEvent(object sender, TwoPhaseFlowMapEventArgs args) {
            // Layout is suspended while the curves are rebuilt and resumed before the repaint.
            zedGraphControl1.SuspendLayout();
            //Don't plot a point where the value is -1 - then it will be a nan. 
            if (args.VoidFraction != -1 && args.FlowRegime != -1) {
                // Both values at -1 means no result; the point is skipped so no NaN marker is
                // drawn. A valid result replaces any earlier point for the same port, then all
                // markers are rebuilt.
                AddPlotData(Utils.PortToString(
                                                args.Port), args.GetAsPlotData());
                UpdateGraph();
            }
            zedGraphControl1.ResumeLayout();
            zedGraphControl1.Invalidate();
        }

        /// <summary>
        /// Removes a port's point and rebuilds the markers. When the pane has no curves there is
        /// nothing to remove, so the dictionary is left unchanged.
        /// </summary>
        public void data_TwoPhaseFlowMapRemoveResultEvent(object sender, PORT port) {
            //Remove the plot when there is no data. 
            if (m_Pane.CurveList.Count != 0) {
                // The port is turned into the same string key the result handler uses with
                // AddPlotData, so the matching entry is the one removed.
                zedGraphControl1.SuspendLayout();
                RemovePlotData(Utils.PortToString(port));
                UpdateGraph();
                zedGraphControl1.ResumeLayout();
                zedGraphControl1.Invalidate();
            }
        }

        /// <summary>
        /// Trims ZedGraph's default context menu each time it is built. The item at index 7 goes
        /// first, while indexes still match the original order; the loop then removes the first six
        /// items, so original item 6 and the items after index 7 remain. The menu therefore needs
        /// at least eight items.
        /// </summary>
        private void zedGraphControl1_ContextMenuBuilder(ZedGraph.ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraph.ZedGraphControl.ContextMenuObjectState objState) {
            //Need to remove the Parabar item becase it's not "nice" plot it.
            menuStrip.Items.RemoveAt(7);
            for (int i = 0; i < 6; i++)
                menuStrip.Items.RemoveAt(0);
        }

        //Handle when the size an Graph changes 
        private void TwoPhaseFlowMap_Resize(object sender, System.EventArgs e) {
            // Keeps the chart square at the new size, then repaints.
            SetSize();
            Invalidate();
        }

        //Handle when the colors on Box in the Pane schange 
        private void WavyStratifiedColor_GradientChanged(object sender, System.EventArgs e) {
            // Rebuilds this region's Fill from the changed colours and repaints; the other colour
            // handlers follow the same three steps for their own region.
            m_WavyStratifiedFill = null;
            m_WavyStratifiedPolyRegion.Fill = WavyStratifiedFill;
            zedGraphControl1.Invalidate();
        }

        private void AnnularWavySlugColor_GradientChanged(object sender, System.EventArgs e) {
            m_AnnularWavySlugFill = null;
            m_AnnularWavySlugPolyRegion.Fill = AnnularWavySlugFill;
            zedGraphControl1.Invalidate();
        }

        private void AnnularColor_GradientChanged(object sender, System.EventArgs e) {
            m_AnnularFill = null;
            m_AnnularPolyRegion.Fill = AnnularFill;
            zedGraphControl1.Invalidate();
        }

        private void BubbleColor_GradientChanged(object sender, System.EventArgs e) {
            m_BubbleFill = null;
            m_BubblePolyRegion.Fill = BubbleFill;
            zedGraphControl1.Invalidate();
        }

        private void FrothColor_GradientChanged(object sender, System.EventArgs e) {
            m_FrothFill = null;
            m_FrothRegion.Fill = FrothFill;
            zedGraphControl1.Invalidate();
        }

        private void MistColor_GradientChanged(object sender, System.EventArgs e) {
            m_MistFill = null;
            m_MistRegion.Fill = MistFill;
            zedGraphControl1.Invalidate();
        }

        /// <summary>
        /// Background version: the rebuilt Fill goes to the chart fill, using the control's pane
        /// before Load.
        /// </summary>
        private void BackgroundColor_GradientChanged(object sender, EventArgs e) {
            m_BackgroundFill = null;
            if (m_Pane == null)
                zedGraphControl1.GraphPane.Chart.Fill = BackgroundFill;
            else
                m_Pane.Chart.Fill = BackgroundFill;
            zedGraphControl1.Invalidate();
        }
    }
}
