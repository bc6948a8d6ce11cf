namespace SELDALIX.SSP.User_Interface.SSPZedGraph
{
    /// <summary>
    /// The ZedGraph control the program's graphs are drawn in.
    /// </summary>
    public class SSPZedGraphControl : ZedGraph.ZedGraphControl
    {
    }
}
