using System;
using System.Drawing;
using ZedGraph;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
    /// <summary>
    /// A class representing a Symbol object that is derived from
    /// GraphObj base class.
    /// This object comprises the core Symbol object.
    /// </summary> 
    internal class SymbolObj : GraphObj
    {
        /// <summary>
        /// the Symbol object to be associated with this SymbolObj
        /// </summary>
        private Symbol symbol;

        #region Constructors
        // Constructors
        public SymbolObj( SymbolType type, Color color, PointF position,float size )
            : base()
        {
            // The marker keeps its own Symbol so the type, colour and size survive in copies made
            // through the copy constructor.
            symbol = new Symbol( type, color );
            symbol.Size = size;

            // Draw thicker cross / exes
            // When we squeeze lines they become small and look lost compared to all the other
            //  shapes that ZedGraph has, so the border width is raised.
            if (type == SymbolType.Star ||
                type == SymbolType.XCross ||
                type == SymbolType.HDash ||
                type == SymbolType.VDash ||
                type == SymbolType.Plus)
            {
                // Markers smaller than 4 keep the default border width, so a 3-pixel stroke does
                // not swamp a tiny shape.
                if(size >= 4)
                    symbol.Border.Width = 3;
            }

            // The fill uses the same colour as the border, so the marker reads as one solid
            // colour.
            symbol.Fill.IsVisible = true;
            symbol.Fill.Color = color;
            this.Location.X = position.X;
            this.Location.Y = position.Y;
        }
        /// <summary>
        /// The Copy Constructor
        /// </summary>
        /// <param name="rhs">The SymbolObj object from which to copy</param>
        public SymbolObj( SymbolObj rhs )
            : base( rhs )
        {
            // A new Symbol is built from the source so the copy and the original do not share
            // border and fill settings; the location is copied by the base constructor.
            this.symbol = new Symbol( rhs.symbol );
        }
        #endregion

        #region Methods
        /// <summary>
        /// Draw the Symbol.
        /// </summary>
        /// <param name="g">
        /// A graphic device object to be drawn into.  This is normally e.Graphics from the
        /// PaintEventArgs argument to the Paint() method.
        /// </param>
        /// <param name="pane">
        /// A GraphPane reference that indicates the parent GraphPane object of this object.
        /// </param>
        public override void Draw( Graphics g, PaneBase pane, float scaleFactor )
        {
            // The pane must be a GraphPane; any other PaneBase throws InvalidCastException here.
            GraphPane gp = (GraphPane)pane;

            string label = String.Empty;

            // Create a single-point curve
            LineItem curve = gp.AddCurve( label, new double[] {  this.Location.X },
                new double[] {  this.Location.Y },
                this.symbol.Fill.Color, SymbolType.Diamond );
            // The curve's fill is replaced with a solid fill of the stored colour, so the diamond
            // is filled rather than drawn as an outline.
            curve.Symbol.Fill = new Fill( this.symbol.Fill.Color );
        }
        /// <summary>
        /// Get the Coords (HTML Image Client Map) for the point
        /// </summary>
        /// <param name="pane">
        /// A GraphPane reference that indicates the parent GraphPane object of this object.
        /// </param>
        /// <param name="g">
        /// A graphic device object to be drawn into.  This is normally e.Graphics from the
        /// PaintEventArgs argument to the Paint() method.
        /// </param>
        /// <param name="scaleFactor">
        /// The scaling factor to be used for rendering objects.  This is calculated and
        /// passed down by the parent <see cref="ZedGraph.GraphPane.Draw(Graphics)" /> method, and
        /// is used to proportionally adjust font sizes, etc. according to the actual size of
        /// the graph.
        /// </param>
        /// <param name="shape">
        /// The HTML client map area shape description.
        /// </param>
        /// <param name="coords">
        /// The HTML client map area coordinate list, given as "x, y".
        /// </param>
        public override void GetCoords( PaneBase pane, Graphics g, float scaleFactor,
            out string shape, out string coords )
        {
            shape = "point";
            // The doubles are formatted with the current culture, so a location of 1.5, 2 gives
            // "1.5, 2" in English but "1,5, 2" where the decimal separator is a comma.
            coords = "" + this.Location.X +
                 ", " + this.Location.Y;
        }
        #endregion
    }
}
