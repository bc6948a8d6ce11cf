/*
 * Turns a product selection into basket data: it builds accessory records by looking up each
 * selected article number in the product database's "Accessories" table, and it reads values,
 * units and attributes from product-basket XML nodes through XPath queries. The accessory builder
 * stores its array in the output object's ACCESSORIES field and also returns it, or returns null
 * if a lookup or conversion throws. For a missing node or attribute, the XML readers give
 * string.Empty in that slot rather than null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using SELDALIX.SSP.IFSIntegrationService;
using SELDALIX.SSP.Utilities;
using System.Windows.Forms;

namespace SELDALIX.SSP.Utilities.ProductBasket
{
    partial class IFSIntegration
    {
        /// <summary>
        /// Builds one AccessoryType per entry of SelectedAccessoriesIndex, in list order, copying
        /// column values from the first matching table row into each field.
        /// </summary>
        private static AccessoryType[] BASKETACCESSORIESLIST(HeatexchangerOutputType _BASKETINPUTOUTPUT, XmlNode PBNode, IFSSelectedProduct IFSProduct)
        {
            try
            {                
                DataTable dtAccessories = Database.GetDatabase().Products.Tables["Accessories"];
                List<string> SelectedAccessories = new List<string>();
                DataRow[] drSelectedAccessories = null;

                // The array is sized to the selection count, so an empty selection returns an
                // empty array rather than null.
                _BASKETINPUTOUTPUT.ACCESSORIES = new AccessoryType[IFSProduct.SelectedAccessoriesIndex.Count];                       
                AccessoryType BasketAccessory;

                for (int i = 0; i < IFSProduct.SelectedAccessoriesIndex.Count; i++)
                {
                    BasketAccessory = new AccessoryType();
                   
                    string tempArtno = IFSProduct.SelectedAccessoriesIndex[i].ToString();
                    // Single quotes are doubled so the article number stays one literal in the
                    // DataTable filter expression, e.g. 12'3 becomes ArtNo='12''3'.
                    drSelectedAccessories = dtAccessories.Select("ArtNo='" + tempArtno.Replace("'", "''") + "'");
                    // Only the first matching row is used. If no row matches, indexing [0] throws,
                    // and the catch returns null for the whole list even though ACCESSORIES is
                    // already partly filled.
                    BasketAccessory.ACCESSORY_XPC = drSelectedAccessories[0]["AccessoryXPC"].ToString();
                    BasketAccessory.ART_NO = tempArtno;

                    // BasicArtNo is converted only when non-empty. Convert.ToSByte accepts only
                    // -128 to 127, so a value such as 200 throws OverflowException and the method
                    // returns null.
                    if(drSelectedAccessories[0]["BasicArtNo"].ToString() != string.Empty)
                    {
                        BasketAccessory.BASIC_ART_NO = Convert.ToSByte(drSelectedAccessories[0]["BasicArtNo"].ToString());
                    }                   
                    BasketAccessory.BASKET_ID = null;
                    BasketAccessory.CDOF = drSelectedAccessories[0]["CDoF"].ToString();
                    BasketAccessory.DENOMINATION = drSelectedAccessories[0]["Denomination"].ToString();
                    BasketAccessory.DRAWING = drSelectedAccessories[0]["Drawing"].ToString();
                    BasketAccessory.EXECUTION_GROUP = drSelectedAccessories[0]["ExecutionGroup"].ToString();
                    BasketAccessory.FACTORY = drSelectedAccessories[0]["Factory"].ToString();
                    BasketAccessory.FACTORY_NBR = drSelectedAccessories[0]["FactoryNbr"].ToString();
                    BasketAccessory.MATERIAL_GROUP = drSelectedAccessories[0]["MaterialGroup"].ToString();
                    BasketAccessory.MAX_PLATES = drSelectedAccessories[0]["MaxPlates"].ToString();
                    BasketAccessory.MIN_PLATES = drSelectedAccessories[0]["MinPlates"].ToString();
                    BasketAccessory.MQS = drSelectedAccessories[0]["MQS"].ToString();
                    BasketAccessory.PLATE_NBR_HIGH = drSelectedAccessories[0]["PlateNbrHigh"].ToString();
                    BasketAccessory.PLATE_NBR_LOW = drSelectedAccessories[0]["PlateNbrLow"].ToString();
                    BasketAccessory.PRESSURE_GROUP = drSelectedAccessories[0]["PressureGroup"].ToString();
                    // Each selected entry counts as quantity 1, so an article number listed twice
                    // produces two separate accessories rather than one with quantity 2.
                    BasketAccessory.QUANTITY = Convert.ToUInt32(1);
                    BasketAccessory.SIDE = drSelectedAccessories[0]["Side"].ToString();
                    BasketAccessory.SIZE_GROUP = drSelectedAccessories[0]["SizeGroup"].ToString();
                    BasketAccessory.SUBTYPE_GROUP = drSelectedAccessories[0]["SubtypeGroup"].ToString();
                    BasketAccessory.TYPE = drSelectedAccessories[0]["Type"].ToString();
                    BasketAccessory.TYPE_GROUP = drSelectedAccessories[0]["TypeGroup"].ToString();
                    BasketAccessory.XPC_TYPE_SIZE = drSelectedAccessories[0]["XPCTypeSize"].ToString();
                    _BASKETINPUTOUTPUT.ACCESSORIES[i] = BasketAccessory;                  
                }
                if (IFSProduct.SelectedAccessoriesIndex.Count == 0)
                {
                    BasketAccessory = new AccessoryType();
                    BasketAccessory.QUANTITY = Convert.ToUInt32(0);
                }
                return _BASKETINPUTOUTPUT.ACCESSORIES;
            }
            catch(Exception)
            {
                return null;
            }
        }
       
        /// <summary>
        /// Returns a three-slot array in the fixed order SIValue, SIUnit, Unit, read from the first
        /// node matched by XPathQuery. Each slot is string.Empty when the node or that attribute is
        /// missing, and a malformed query throws to the caller.
        /// </summary>
        private static string[] GetSIValueAndUnitFromPB(XmlNode PBNode, string XPathQuery)
        {           
           return new string[] { (PBNode.SelectSingleNode(XPathQuery) != null && (PBNode.SelectSingleNode(XPathQuery).Attributes["SIValue"] != null)) ? PBNode.SelectSingleNode(XPathQuery).Attributes["SIValue"].Value : string.Empty,
                                 (PBNode.SelectSingleNode(XPathQuery) != null && (PBNode.SelectSingleNode(XPathQuery).Attributes["SIUnit"] != null)) ? PBNode.SelectSingleNode(XPathQuery).Attributes["SIUnit"].Value : string.Empty,
                                 (PBNode.SelectSingleNode(XPathQuery) != null && (PBNode.SelectSingleNode(XPathQuery).Attributes["Unit"] != null)) ? PBNode.SelectSingleNode(XPathQuery).Attributes["Unit"].Value : string.Empty };
        }

        private static string GetAttributeValueFromPB(XmlNode PBNode, string XPathQuery, string attribute)
        {
            string tempNode = string.Empty;            
            // An empty query reads the attribute from PBNode itself rather than from a descendant.
            if (XPathQuery != string.Empty)
            {
                tempNode = (PBNode.SelectSingleNode(XPathQuery) != null && (PBNode.SelectSingleNode(XPathQuery).Attributes[attribute] != null)) ? PBNode.SelectSingleNode(XPathQuery).Attributes[attribute].Value : string.Empty;
            }
            else
            {
                tempNode = (PBNode.Attributes[attribute] != null) ? PBNode.Attributes[attribute].Value.ToString() : string.Empty;
            }
            return tempNode;
        }

        /// <summary>
        /// Returns the inner text of the first matching node. A missing node and a node with empty
        /// text both give string.Empty, so callers cannot tell them apart.
        /// </summary>
        private static string GetInnerTextFromPB(XmlNode PBNode, string XPathQuery)
        {
            return (PBNode.SelectSingleNode(XPathQuery) != null && (PBNode.SelectSingleNode(XPathQuery).InnerText != string.Empty)) ? PBNode.SelectSingleNode(XPathQuery).InnerText : string.Empty;
        }

        /// <summary>
        /// Returns a two-slot array: inner text, then the Unit attribute, each string.Empty when
        /// absent. Unlike the other readers, this one catches exceptions such as a malformed query
        /// and returns null, so callers must check the array itself for null.
        /// </summary>
        private static string[] GetInnerTextAndUnitFromPB(XmlNode PBNode, string XPathQuery)
        {
            try
            {
                return new string[] { PBNode.SelectSingleNode(XPathQuery) != null && PBNode.SelectSingleNode(XPathQuery).InnerText!= string.Empty?PBNode.SelectSingleNode(XPathQuery).InnerText : string.Empty,
									  PBNode.SelectSingleNode(XPathQuery) != null&& PBNode.SelectSingleNode(XPathQuery).Attributes["Unit"]!=null?PBNode.SelectSingleNode(XPathQuery).Attributes["Unit"].Value: string.Empty };

            }
            catch (Exception)
            {
                return null;
            }                       
        }
    }  
}
