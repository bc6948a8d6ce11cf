using System.Windows.Forms;
using System.Xml;

namespace SELDALIX.SSP.Utilities.ProductBasket
{
    public partial class ProductExport
    {
        private static ProductExport m_ProductExport;

        private XmlTextWriter twProdBask;

        private XmlDocument xmlProdDoc;

        private XmlElement xmlProduct;

        private XmlElement xmlSystem;

        /// <summary>
        /// Private so GetInstance is the only way to obtain an exporter.
        /// </summary>
        private ProductExport()
        {

        }

        public static ProductExport GetInstance()
        {
            if( m_ProductExport != null )
            {
                return m_ProductExport;
            }

            // Lazily created on first call; the check is not synchronized, so concurrent first
            // calls from different threads may each construct an instance.
            m_ProductExport = new ProductExport();

            return m_ProductExport;
        }
    }

}
