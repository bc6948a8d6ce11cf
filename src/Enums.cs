namespace SELDALIX.SSP
{
    /// <summary>How the licence registration started from Program.Apply ended.</summary>
    public enum ApplyResult
    {
        None,
        Ok,
        Attention,
        Cancel,
        NoConnection
    }

    /// <summary>Whether the user's machine reaches the internet and the vendor's services.</summary>
    public enum UserNetworkState
    {
        NoConnection,
        SELDALIXConnectionPassed,
        SELDALIXConnectionFailed
    }

    /// <summary>The kind of product a basket entry holds.</summary>
    public enum BPHEType
    {
        Single,
        TwoStage,
        Radiator,
        BPHE
    }

    /// <summary>Whether a product added to the basket is appended to it or replaces it.</summary>
    public enum AddingProductToPBSetting
    {
        Appending,
        NotAppending
    }

    /// <summary>The user's answer to the question whether to put a shortcut on the desktop.</summary>
    public enum AddDesktopShortcutSettings
    {
        NotSet,
        Yes,
        No
    }

    /// <summary>The kind of data an Excel sheet holds; its name ends the sheet's name.</summary>
    public enum ExcelSheetDataType
    {
        Indata
    }

    /// <summary>Which engine interface a calculation tab works with.</summary>
    public enum CALCULATIONINTERFACETYPE
    {
        ICALCULATION,
        IAPPLICATION,
        OTHER
    }
}

namespace SELDALIX.SSP.UserControls
{
    /// <summary>How a row of the start page is drawn.</summary>
    public enum TextTypes
    {
        HEADER,
        NORMAL,
        PACKAGE
    }
}
