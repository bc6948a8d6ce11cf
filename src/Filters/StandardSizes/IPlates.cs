namespace SELDALIX.SSP.Filters.StandardSizes
{
    /// <summary>How the channels of a model are split: one circuit per side or two on side 1.</summary>
    public enum DualTypes
    {
        None,
        Dual,
        Single,
        Vapour,
        Liquid,
        NotDual
    }

    /// <summary>Steps through the plate counts a stock holds for a model (WarehousePlates).</summary>
    public interface IPlates
    {
        int Plates { get; }
        int Passes { get; }
        int Parallel { get; }
        DualTypes IsDual { get; }
        bool ChangePlates(bool currentOk);
        bool ChangePlates(bool currentOk, bool maldistribution);
        bool ChangePlates(bool currentOk, bool maldistribution, bool addParallel);
    }
}
