namespace SELDALIX.SSP.Filters
{
    /// <summary>
    /// A filter that fixes parts of the product code (XPC), the factory or the warehouse of the
    /// results it lets through; the calculation screens copy them into each result's data.
    /// </summary>
    public interface IFilterXPC
    {
        string XpcClass { get; }
        string XpcType { get; }
        string XpcSize { get; }
        string XpcMaterial { get; }
        string XpcSubtype { get; }
        string XpcExecution { get; }
        string XpcPressure { get; }
        string Factory { get; }
        string Warehouse { get; }
    }

    /// <summary>Stock the warehouse filter limits to; the number is the warehouse's WAREHOUSE_NBR.</summary>
    public enum Warehouses
    {
        Standard = 0,
        CEW = 1,
        NAW = 2,
        CCW = 3,
        ACW = 4,
        ICW = 5,
        BCW = 6,
        RLW = 7,
        Stockholm = 8
    }
}
