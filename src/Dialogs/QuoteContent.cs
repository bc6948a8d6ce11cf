/*
 * Holds the text values of one quote (customer, references, price, delivery, packing, comments,
 * logo path, header and footer) as plain strings behind read/write properties. It does no checking
 * or conversion: each property just returns or replaces its backing field, so callers either pass
 * every value through the eleven-argument constructor or set properties one by one after the empty
 * constructor.
 */
using System.Windows.Forms;

namespace SELDALIX.SSP.Dialogs
{
    public class QuoteContent
    {
        private string m_Customer;         // customer name
        private string m_CustomerAddress;  // customer address
        private string m_Reference;        // reference
        private string m_OurRef;           // our ref.
        private string m_CalcPrice;        // calc. price.
        private string m_DeliveryTime;     // delivery time
        private string m_Packing;          // packing
        private string m_Comments;         // comments
        private string m_UserLogoAdress;   // user logo path
        private string m_HeaderText;       // header text
        private string m_FooterText;       // footer text

        #region "Constructor"

        /// <summary>
        /// Leaves every field null until its property is set, so readers must allow for null
        /// values.
        /// </summary>
        public QuoteContent()
        {
        }
        // constructor
        public QuoteContent(string oneCustomer, string oneReference, string oneOurRef, string oneCalcPrice, string oneDeliveryTime, string onePacking, string oneComments, string oneUserLogoAdress, string oneHeaderText, string oneFooterText, string oneCustomerAddress)
        {
            // Arguments arrive in a different order than they are stored: the customer address is
            // the last parameter, not the second, so positional calls must put it after the footer
            // text.
            Customer = oneCustomer;
            CustomerAddress = oneCustomerAddress;
            Reference = oneReference;
            OurRef = oneOurRef;
            CalcPrice = oneCalcPrice;
            DeliveryTime = oneDeliveryTime;
            Packing = onePacking;
            Comments = oneComments;
            UserLogoAdress = oneUserLogoAdress;
            HeaderText = oneHeaderText;
            FooterText = oneFooterText;
        }

        #endregion

        //**********************************
        //*      Property
        //**********************************

        // stores customer
        public string Customer
        {
            get { return m_Customer; }
            set { m_Customer = value; }
        }

        // stores customer address
        public string CustomerAddress
        {
            get { return m_CustomerAddress; }
            set { m_CustomerAddress = value; }
        }

        // stores reference
        public string Reference
        {
            get { return m_Reference; }
            set { m_Reference = value; }
        }

        // stores OurRef
        public string OurRef
        {
            get { return m_OurRef; }
            set { m_OurRef = value; }
        }

        // stores calc. price
        public string CalcPrice
        {
            // The price stays text; nothing here parses, rounds or formats it, so any numeric
            // handling belongs to callers.
            get { return m_CalcPrice; }
            set { m_CalcPrice = value; }
        }

        // stores delivery time
        public string DeliveryTime
        {
            get { return m_DeliveryTime; }
            set { m_DeliveryTime = value; }
        }

        // stores packing
        public string Packing
        {
            get { return m_Packing; }
            set { m_Packing = value; }
        }

        // stores comments
        public string Comments
        {
            get { return m_Comments; }
            set { m_Comments = value; }
        }

        //stores user logo path
        public string UserLogoAdress
        {
            // The path is kept as given; this class never checks that the file exists and never
            // loads it.
            get { return m_UserLogoAdress; }
            set { m_UserLogoAdress = value; }
        }

        //stores user header text
        public string HeaderText
        {
            get { return m_HeaderText; }
            set { m_HeaderText = value; }
        }

        //stores user footer text
        public string FooterText
        {
            // Like every other property, this setter accepts null or empty text without complaint.
            get { return m_FooterText; }
            set { m_FooterText = value; }
        }

    }
}
