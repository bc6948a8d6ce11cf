// Stand-in for the SSP.Engine calculation engine (product database), which the program loads with
// Assembly.Load("SSP.Engine") and which can't be had here. Only what the program calls.
using System;
using System.Data;
using System.IO;

namespace SELDALIX.SSP
{
    public class Database
    {
        private static Database s_Database;

        public static Database GetDatabase()
        {
            if (s_Database == null)
                s_Database = new Database();
            return s_Database;
        }

        public string DatabasePath = AppDomain.CurrentDomain.BaseDirectory;
        public DataSet Products = new DataSet("Products");
        public DataSet Data = new DataSet("Data");
        public DataTable PrintoutTranslations = new DataTable("PrintoutTranslations");
        public DataTable PrintoutFonts = new DataTable("PrintoutFonts");
        public DataTable PrintoutFluidLanguages = new DataTable("PrintoutFluidLanguages");
        public DataTable WarningsTranslations = new DataTable("WarningsTranslations");

        public void ForceLoadDatabases() { }
    }
}
