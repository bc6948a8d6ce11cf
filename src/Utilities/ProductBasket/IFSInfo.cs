/*
 * Plain data holders for a product basket (a named basket with rod tags, a chosen product with its
 * accessory indexes, and a misc-accessory selection with a quantity), filled and read only through
 * their properties.
 */
namespace SELDALIX.SSP.Utilities.ProductBasket
{
    public class IFSInfo
    {
        private string m_BasketName;
        private System.Collections.Generic.List<string> m_RodTag;

        public string BasketName
        {
            get { return m_BasketName; }
            set { m_BasketName = value; }
        }

        public System.Collections.Generic.List<string> RodTag
        {
            get { return m_RodTag; }
            set { m_RodTag = value; }
        }

        public IFSInfo()
        {
            // Starting with an empty list lets callers add tags straight after construction
            // without a null check, though the RodTag setter can still replace it with null.
            RodTag = new System.Collections.Generic.List<string>();
        }
    }

    public class IFSSelectedProduct
    {

        /// <summary>
        /// ArrayList holds untyped objects, so whatever is stored must be cast back by the reader;
        /// the field initializer makes it non-null on a new instance.
        /// </summary>
        System.Collections.ArrayList m_SelectedAccessoriesIndex = new System.Collections.ArrayList();

        private int m_ProductIndex;
        private string m_ProductType;
        private string m_ArticleNumber;
        
       

        public int ProductIndex
        {
            get
            {
                return m_ProductIndex;
            }
            set
            {
                m_ProductIndex = value;
            }
        }

        public string ProductType
        {
            get
            {
                return m_ProductType;
            }
            set
            {
                m_ProductType = value;
            }
        }

        /// <summary>
        /// The getter returns the live list, so adding to the returned object changes this
        /// instance's selection.
        /// </summary>
        public System.Collections.ArrayList SelectedAccessoriesIndex
        {
            get
            {
                return m_SelectedAccessoriesIndex;
            }
            set
            {
                m_SelectedAccessoriesIndex = value;
            }
        }

        public string ArticleNumber
        {
            get
            {
                return m_ArticleNumber;
            }
            set
            {
                m_ArticleNumber = value;
            }
        }
        
    }

    public class IFSSelectedMiscAcc
    {
        /// <summary>
        /// The quantity is kept as a string and is neither parsed nor validated here.
        /// </summary>
        private string m_SelectedMiscAccessQunatity;
        /// <summary>
        /// Starts empty for the same reason as the product's accessory list; its element type is
        /// also unchecked.
        /// </summary>
        System.Collections.ArrayList m_SelectedMiscAccessoriesIndex = new System.Collections.ArrayList();

        public System.Collections.ArrayList SelectedMiscAccessoriesIndex
        {
            get
            {
                return m_SelectedMiscAccessoriesIndex;
            }
            set
            {
                m_SelectedMiscAccessoriesIndex = value;
            }
        }

        public string SelectedMiscAccessQunatity
        {
            get
            {
                return m_SelectedMiscAccessQunatity;
            }
            set
            {
                m_SelectedMiscAccessQunatity = value;
            }
        }

    }
}
