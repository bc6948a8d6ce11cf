/*
 * Builds a WordprocessingML (Word 2003 XML) report in memory with XmlDocument, and lets callers
 * fill it with body paragraphs, tables, nested tables and cell content such as text, hyperlinks,
 * page-number fields and PNG images. DefaultWmlLayout must run first. It creates the document, its
 * fonts, styles and settings, and one body section with headers, footers and page setup, and it
 * caches the nodes that later calls insert into. Location-based methods take a cached node and
 * search it for a table, while node-based overloads work on a table the caller already holds. Most
 * failures are caught and shown in a message box rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Globalization;
using System.Xml.XPath;

namespace SELDALIX.SSP 
{
    /// <summary>
    /// One instance owns one document: myDocument plus the cached body, section, header and footer
    /// nodes that every insert method appends to. Calling DefaultWmlLayout again replaces
    /// myDocument and those cached nodes, so any node a caller obtained earlier then belongs to a
    /// document this instance no longer builds. Every element and attribute is created with an
    /// explicit prefix and namespace URI. Each node therefore carries its namespace itself, and the
    /// xmlns declarations on the root only decide how prefixes are written when the document is
    /// saved.
    /// </summary>
    class GenericWML
    {
        /// <summary>
        /// We are using Microsoft WordML Format to generate the print out for reporting and printouts.
        /// </summary>

        #region Local Variables
        private const string WORDML_NAMESPACE = "http://schemas.microsoft.com/office/word/2003/wordml";
        /// <summary>
        /// Namespace URIs passed to the CreateNode calls. The same values are declared on the root
        /// by fn_AddNameSpace and registered for XPath by NameSpaceMgr. A prefix such as wx
        /// therefore stands for one URI in created nodes, in the saved file and in queries. The
        /// main WordML namespace is bound to w by the root element itself, which is created in it.
        /// </summary>
        private const string WORDML_NAMESPACE_wx = "http://schemas.microsoft.com/office/word/2003/auxHint";
        private const string WORDML_NAMESPACE_v = "urn:schemas-microsoft-com:vml";
        private const string WORDML_NAMESPACE_o = "urn:schemas-microsoft-com:office:office";
        private const string WORDML_NAMESPACE_w10 = "urn:schemas-microsoft-com:office:word";
        private const string WORDML_NAMESPACE_sl = "http://schemas.microsoft.com/schemaLibrary/2003/core";
        private const string WORDML_NAMESPACE_aml = "http://schemas.microsoft.com/aml/2001/core";
        private const string WORDML_NAMESPACE_dt = "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882";
        private const string WORDML_NAMESPACE_wsp = "http://schemas.microsoft.com/office/word/2003/wordml/sp2";

        /// <summary>
        /// Output path. DefaultWmlLayout opens its XmlTextWriter on this value, so it has to be set
        /// through WMLFileName before that call.
        /// </summary>
        private string m_WMLFileName;
        private string m_ImagePath;
        private static int m_RectImgID;

        /// <summary>
        /// Limits for the RowId and ColumnId checks in the Location-based and parent-table insert
        /// methods. They change only through the NoOfRows and NoOfColumns setters, and none of the
        /// table builders update them. The caller therefore has to keep them in step with the table
        /// being addressed.
        /// </summary>
        private int m_tblNoOfRows;
        private int m_tblNoOfColumns;

        // Wordml Contents
        public System.Xml.XmlTextWriter xmlTxtWriter;
        /// <summary>
        /// The document being built. It is null until DefaultWmlLayout runs, and every helper
        /// creates its nodes through it. Calling any other member first ends in a
        /// NullReferenceException, which most methods catch and show as a message.
        /// </summary>
        public System.Xml.XmlDocument myDocument;
        private System.Xml.XmlProcessingInstruction xmlProcessInstruction;
        /// <summary>
        /// The w:wordDocument element. fn_AddNameSpace adds its namespace declarations and its
        /// document flags to it.
        /// </summary>
        private System.Xml.XmlNode rootNode;
        /// <summary>
        /// The same element as rootNode once DefaultWmlLayout has read it back from
        /// DocumentElement. The ignore list, fonts, styles, docPr and body are appended to it in
        /// that order. fn_GetTableNodeList also refreshes it.
        /// </summary>
        private System.Xml.XmlElement docRoot;
        /// <summary>
        /// The w:body element. Location-based methods use it as the search root for Body, and
        /// MergeTableCells and the table insert methods read its children to find the section.
        /// </summary>
        private System.Xml.XmlNode bodyNode;
        /// <summary>
        /// The wx:sect that holds the body's content. AddBodyText, both AddBodyTextWithTab
        /// overloads and the Body table builders add their nodes to it.
        /// </summary>
        private System.Xml.XmlNode sectNode;
        /// <summary>
        /// Section properties. They hold the even and odd headers and footers first, then page
        /// size, margins, columns and the document grid.
        /// </summary>
        private System.Xml.XmlNode sectPrNode;
        /// <summary>
        /// Assigned twice by fn_DefaultFooter, so after the layout it points at the odd-page
        /// footer. Every Footer location reads and inserts into that footer only.
        /// </summary>
        private System.Xml.XmlNode ftrNode;
        /// <summary>
        /// Assigned twice by fn_DefaultHeader, so after the layout it points at the odd-page
        /// header. Every Header location reads and inserts into that header only.
        /// </summary>
        private System.Xml.XmlNode hdrNode;
        /// <summary>
        /// The w:docPr element that fn_DocProperty creates and fills with document-wide settings.
        /// </summary>
        private System.Xml.XmlNode docPrNode;

        /// <summary>
        /// Cached prefix map for XPath. It is built on the first read of NameSpaceMgr after the
        /// document exists, and is never rebuilt afterwards.
        /// </summary>
        private System.Xml.XmlNamespaceManager m_NameSpaceMgr;
        private System.Drawing.Image m_Image;
        #endregion
                        
        #region Public Methods
        
        /// <summary>
        /// Namespace manager for XPath over this document, used by the indexed GetTableNode
        /// overload. It is created lazily from myDocument's NameTable. Before DefaultWmlLayout it
        /// returns null, and an XPath call that uses prefixes such as wx with a null manager
        /// throws.
        /// </summary>
        internal System.Xml.XmlNamespaceManager NameSpaceMgr
        {
            get {

                // Both checks matter. Without a document there is no NameTable to build on, and
                // once the manager exists it is returned as is, so every later read gets the same
                // instance.
                if ( myDocument != null && m_NameSpaceMgr == null)
                {
                    m_NameSpaceMgr = new System.Xml.XmlNamespaceManager(myDocument.NameTable);

                    // Each prefix is mapped to the same URI the nodes were created with. XPath
                    // matches the URI, not the prefix text seen in the saved file.
                    m_NameSpaceMgr.AddNamespace("aml", WORDML_NAMESPACE_aml);
                    m_NameSpaceMgr.AddNamespace("dt", WORDML_NAMESPACE_dt); 
                    m_NameSpaceMgr.AddNamespace("ve", "http://schemas.openxmlformats.org/markup-compatibility/2006"); 
                    m_NameSpaceMgr.AddNamespace("o", WORDML_NAMESPACE_o);
                    m_NameSpaceMgr.AddNamespace("v", WORDML_NAMESPACE_v);
                    m_NameSpaceMgr.AddNamespace("w10", WORDML_NAMESPACE_w10);
                    // w has to be registered even though the root declares it. SelectNodes and
                    // SelectSingleNode resolve prefixes only through this manager, never through
                    // declarations inside the document.
                    m_NameSpaceMgr.AddNamespace("w", WORDML_NAMESPACE);
                    m_NameSpaceMgr.AddNamespace("wx", WORDML_NAMESPACE_wx);
                    m_NameSpaceMgr.AddNamespace("wsp", WORDML_NAMESPACE_wsp);
                    m_NameSpaceMgr.AddNamespace("sl", WORDML_NAMESPACE_sl);
                    // ns0 is the query prefix for the smart-tag namespace, which the root declares
                    // as st1. The two prefixes differ, but both stand for one URI, and the URI is
                    // what matching uses.
                    m_NameSpaceMgr.AddNamespace("ns0", "urn:schemas-microsoft-com:office:smarttags");
                }

                return m_NameSpaceMgr;
            
            }            
        }

        public System.Drawing.Image Image_Logo
        {
            get { return m_Image; }
            set { m_Image = value; }
        }

        /// <summary>
        /// Output path. It must be set before DefaultWmlLayout, which creates or overwrites the
        /// file at this path as soon as it opens its XmlTextWriter.
        /// </summary>
        public string WMLFileName 
        { 
            get { return m_WMLFileName; }
            set { m_WMLFileName = value; }
        }

        /// <summary>
        /// Image folder path held for callers; nothing in this class reads it.
        /// </summary>
        public string ImagePath
        {
            get { return m_ImagePath; }
            set { m_ImagePath = value; }
        }

        /// <summary>
        /// The highest RowId the insert methods accept. They reject a RowId below 0 or above this
        /// value, and nothing else sets it.
        /// </summary>
        public int NoOfRows
        {
            get { return m_tblNoOfRows; }
            set { m_tblNoOfRows = value; }
        }

        /// <summary>
        /// The highest ColumnId the insert methods accept. A ColumnId below 0 or above this value
        /// stops those methods with a message.
        /// </summary>
        public int NoOfColumns
        {
            get { return m_tblNoOfColumns; }
            set { m_tblNoOfColumns = value; }
        }
        #endregion
        
        #region Internal Element Creation

        /// <summary>
        /// Paragraph Properties - <w:pPr>
        /// </summary>
        /// <returns>XmlElement - <w:pPr></returns>
        private System.Xml.XmlElement fn_CreateParagraphProperty_pPr()
        {           
            try
            {
                // Creates an empty w:pPr without attaching it. Callers append it to a w:p or a
                // style and then add jc, pStyle, tabs, windowControl or a paragraph-mark rPr under
                // it.
                System.Xml.XmlNode ndParaProp = myDocument.CreateNode(XmlNodeType.Element, "w", "pPr", 
                                                                                WORDML_NAMESPACE);
                return (System.Xml.XmlElement)(ndParaProp);

            }
            catch (Exception ex)
            {
                // The error is shown and null is returned, a pattern most factories here share. A
                // caller that appends the result without checking then throws on the null.
                MessageBox.Show("Error : \n" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Run Properties - <w:rPr>
        /// </summary>
        /// <param name="ParentNode">Run Properties - Parent Node</param>
        private void fn_RunProperty_rPr(System.Xml.XmlElement ParentNode, string rFonts, bool bNoProof, string colorVal, bool bold,
                                        bool italic, bool underline, double szVal, string langVal)
        {
            try
            {
                // Builds one w:rPr and appends it at once to ParentNode. ParentNode is either a
                // run (w:r) or a w:pPr; under w:pPr the properties format the paragraph mark, not
                // any text. Optional properties are written only when their argument asks for
                // them, always in the order rFonts, noProof, color, b/b-cs, u, i, sz/sz-cs, lang.
                // Two calls with the same arguments therefore give identical markup.
                System.Xml.XmlNode ndRunProperty = myDocument.CreateNode(XmlNodeType.Element, "w", "rPr", 
                                                                                                WORDML_NAMESPACE);
                ParentNode.AppendChild(ndRunProperty);

                // An empty font name leaves out w:rFonts, so the run keeps its style's font.
                // Otherwise the same name goes into the ascii, h-ansi and cs slots, and Latin and
                // complex-script text share one face.
                if (rFonts != string.Empty)
                {
                    System.Xml.XmlNode ndRunPrFonts = myDocument.CreateNode(XmlNodeType.Element, "w", 
                                                        "rFonts", WORDML_NAMESPACE);
                    ndRunProperty.AppendChild(ndRunPrFonts);
                    System.Xml.XmlNode ndascii = myDocument.CreateNode(XmlNodeType.Attribute, "w", "ascii",
                                                                        WORDML_NAMESPACE);
                    ndascii.Value = rFonts;
                    ndRunPrFonts.Attributes.SetNamedItem(ndascii);

                    System.Xml.XmlNode ndhasi = myDocument.CreateNode(XmlNodeType.Attribute, "w", "h-ansi",
                                                                        WORDML_NAMESPACE);
                    ndhasi.Value = rFonts;
                    ndRunPrFonts.Attributes.SetNamedItem(ndhasi);

                    System.Xml.XmlNode ndcs = myDocument.CreateNode(XmlNodeType.Attribute, "w", "cs",
                                                                            WORDML_NAMESPACE);
                    ndcs.Value = rFonts;
                    ndRunPrFonts.Attributes.SetNamedItem(ndcs);
                }

                //To make text appear without red wiggly as we typing
                if (bNoProof)
                {
                    // w:noProof stops the spelling and grammar checker from marking this text. No
                    // caller in this class passes true.
                    System.Xml.XmlNode ndnoProof = myDocument.CreateNode(XmlNodeType.Element, "w", "noProof", 
                                                                            WORDML_NAMESPACE);
                    ndRunProperty.AppendChild(ndnoProof);
                }

                // Callers pass six hex digits built from Color.ToArgb, such as FF0000. They are
                // lowercased to ff0000 before being written, and an empty string writes no
                // w:color.
                if (colorVal != string.Empty)
                {
                    System.Xml.XmlNode ndcolor = myDocument.CreateNode(XmlNodeType.Element, "w", "color", 
                                                                            WORDML_NAMESPACE);
                    ndRunProperty.AppendChild(ndcolor);
                    System.Xml.XmlNode ndValue = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val",
                                                                            WORDML_NAMESPACE);
                    
                    // Lowercasing here means FF0000 and ff0000 give the same markup.
                    ndValue.Value = colorVal.ToLowerInvariant() ;

                    ndcolor.Attributes.SetNamedItem(ndValue);
                }
                
                //To make text appear bold
                if (bold)
                {
                    // w:b covers normal text and w:b-cs complex-script text, so one bold flag sets
                    // both.
                    System.Xml.XmlNode ndbold = myDocument.CreateNode(XmlNodeType.Element, "w", "b", 
                                                                            WORDML_NAMESPACE);
                    ndRunProperty.AppendChild(ndbold);

                    System.Xml.XmlNode ndcs = myDocument.CreateNode(XmlNodeType.Element, "w", "b-cs", 
                                                                            WORDML_NAMESPACE);
                    ndRunProperty.AppendChild(ndcs);
                }

                //To underline the text
                if (underline)
                {
                    // Only the single underline style can be produced; the flag cannot choose any
                    // other.
                    System.Xml.XmlNode ndUnderline = myDocument.CreateNode(XmlNodeType.Element, "w", "u",
                                                                            WORDML_NAMESPACE);
                    ndRunProperty.AppendChild(ndUnderline);

                    System.Xml.XmlNode ndValue = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val",
                                                                            WORDML_NAMESPACE);
                    // The value written is always single.
                    ndValue.Value = "single";

                    ndUnderline.Attributes.SetNamedItem(ndValue);
                }

                // To make the text italic
                if (italic)
                {
                    // Only w:i is written, so the italic flag leaves complex-script text upright.
                    System.Xml.XmlNode ndItalic = myDocument.CreateNode(XmlNodeType.Element, "w", "i", 
                                                                            WORDML_NAMESPACE);
                    ndRunProperty.AppendChild(ndItalic);
                }

                // To make the text size
                if ((szVal >= 1) && (szVal <= 1638))
                {
                    // A size in the range 1 to 1638 points is written. A size of 0, which several
                    // callers pass for paragraph marks, or anything else outside the range writes
                    // no w:sz, and the style's size applies. For example, 10.5 becomes 21 and 12
                    // becomes 24, after rounding to two decimals.
                    System.Xml.XmlNode ndsz = myDocument.CreateNode(XmlNodeType.Element, "w", "sz", 
                                                                        WORDML_NAMESPACE);
                    ndRunProperty.AppendChild(ndsz);

                    System.Xml.XmlNode ndValue = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val",
                                                                        WORDML_NAMESPACE);

                    //WML sz consider the the fonts in half-points ( that is fontsize * 2 )
                    ndValue.Value = DoubleToStringValue((szVal * 2), 2 ,System.Globalization.CultureInfo.InvariantCulture);
                    ndsz.Attributes.SetNamedItem(ndValue);

                    // w:sz-cs gets the same half-point value as w:sz, so complex-script text
                    // matches the size of Latin text.
                    System.Xml.XmlNode ndszcs = myDocument.CreateNode(XmlNodeType.Element, "w", "sz-cs", 
                                                                            WORDML_NAMESPACE);
                    ndRunProperty.AppendChild(ndszcs);

                    System.Xml.XmlNode ndValue2 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val",
                                                                        WORDML_NAMESPACE);
                    //WML sz consider the the fonts in half-points ( that is fontsize * 2 )
                    ndValue2.Value = DoubleToStringValue((szVal * 2),2, System.Globalization.CultureInfo.InvariantCulture);
                    ndszcs.Attributes.SetNamedItem(ndValue2);
                }
                
                // To set the text language
                if (langVal != string.Empty)
                {
                    // An empty language writes no w:lang. The table methods pass EN-US or EN-GB,
                    // and the tab methods pass an empty value for their paragraph mark.
                    System.Xml.XmlNode ndlang = myDocument.CreateNode(XmlNodeType.Element, "w", "lang", 
                                                                            WORDML_NAMESPACE);
                    ndRunProperty.AppendChild(ndlang);

                    System.Xml.XmlNode ndValue = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val",
                                                                            WORDML_NAMESPACE);
                    ndValue.Value = langVal;
                    
                    ndlang.Attributes.SetNamedItem(ndValue);
                }

            }
            catch (Exception ex)
            {
                // The w:rPr was attached before its children, so a failure partway through leaves
                // the properties added so far in the tree.
                MessageBox.Show("Error : \n" + ex.Message);

            }
        }

        private string DoubleToStringValue(double Value, int precision, CultureInfo cultureInfo)
        {
            // Rounds to the given number of decimals and then formats with the invariant culture.
            // The separator is therefore always a dot, and whole values print without decimals:
            // 12240.0 gives 12240, and 9302.4 * 33 / 100 = 3069.792 gives 3069.79. Math.Round with
            // no midpoint argument rounds an exact half to the even neighbour.
            Value = System.Math.Round(Value, precision);
            string val = Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return val;
        }

        /// <summary>
        /// Create Run - <w:r>
        /// </summary>
        /// <returns>XmlElement - <w:r></returns>
        private System.Xml.XmlElement fn_CreateRun_r()
        {
            // create a run <w:r> element
            try
            {
                // Creates a detached w:r. Callers append it to a paragraph or a w:hlink first and
                // then call fn_RunProperty_rPr before fn_text. Both append, so that order puts
                // w:rPr ahead of w:t inside the run.
                System.Xml.XmlNode ndRun = myDocument.CreateNode(XmlNodeType.Element, "w", "r", WORDML_NAMESPACE);

                return (System.Xml.XmlElement)ndRun;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
                return null;
            }
        }

        private void fn_TableBorderProperty(System.Xml.XmlNode tblBordersNode, string sType, string sVal, string sSz,
                                            string sbdrWidth, string sColor)
        {
            // Appends one border element, named by sType, to w:tblBorders. The callers here use
            // top, left, bottom, right, insideH and insideV. It carries w:val for the line style,
            // w:sz in eighths of a point, the auxiliary wx:bdrwidth and w:color, all written as
            // passed without checks.
            System.Xml.XmlNode border = myDocument.CreateNode(XmlNodeType.Element, "w", sType, WORDML_NAMESPACE);
            tblBordersNode.AppendChild(border);

            System.Xml.XmlNode val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
            val.Value = sVal;
            border.Attributes.SetNamedItem(val);

            System.Xml.XmlNode sz = myDocument.CreateNode(XmlNodeType.Attribute, "w", "sz", WORDML_NAMESPACE);
            sz.Value = sSz;
            border.Attributes.SetNamedItem(sz);

            // bdrwidth belongs to the wx auxiliary namespace, not to w, so it needs the other URI
            // and prefix.
            System.Xml.XmlNode bdrWidth = myDocument.CreateNode(XmlNodeType.Attribute, "wx", "bdrwidth", WORDML_NAMESPACE_wx);
            bdrWidth.Value = sbdrWidth;
            border.Attributes.SetNamedItem(bdrWidth);

            System.Xml.XmlNode color = myDocument.CreateNode(XmlNodeType.Attribute, "w", "color", WORDML_NAMESPACE);
            color.Value = sColor;
            border.Attributes.SetNamedItem(color);
        }
        
        /// <summary>
        /// Create Row - <w:tr>
        /// </summary>
        /// <returns>XmlElement - <w:tr></returns>
        private System.Xml.XmlElement fn_CreateRow_tr(System.Xml.XmlElement tblNode)
        {
            // Unlike the paragraph and run factories, the row and cell factories attach the new
            // node to its parent before returning it. Rows and cells therefore appear in the order
            // of the calls.
            System.Xml.XmlNode row = myDocument.CreateNode(XmlNodeType.Element, "w", "tr", WORDML_NAMESPACE);
            tblNode.AppendChild(row);
            
            return (System.Xml.XmlElement)(row);
        }

        /// <summary>
        /// Create Column - <w:tc>
        /// </summary>
        /// <returns>XmlElement - <w:tc></returns>
        private System.Xml.XmlElement fn_CreateColumn_tc(System.Xml.XmlElement tr)
        {
            // The cell is appended to the row at once, after the w:trPr the caller may already
            // have added.
            System.Xml.XmlNode Column = myDocument.CreateNode(XmlNodeType.Element, "w", "tc", WORDML_NAMESPACE);
            tr.AppendChild(Column);

            return (System.Xml.XmlElement)(Column);
        }

        /// <summary>
        /// Create Tabs Information - <w:tabs>
        /// </summary>
        /// <returns>XmlElement - <w:tabs></returns>
        private System.Xml.XmlElement fn_CreateTabs_tabs()
        {
            try
            {
                // Creates a detached w:tabs container for tab stops.
                System.Xml.XmlNode tabs = myDocument.CreateNode(XmlNodeType.Element, "w", "tabs", WORDML_NAMESPACE);

                return (System.Xml.XmlElement)tabs;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
                return null;
            }
        }

        private void fn_tabNode_wx(System.Xml.XmlElement ParentNode, string wTabVal, string tlcVal, string cTlcVal)
        {
            try
            {
                // Appends a bare w:tab with no attributes. Inside a run and before the w:t, this
                // is a tab character that moves the following text to the next tab stop. Both
                // AddBodyTextWithTab overloads line up their text this way.
                System.Xml.XmlNode tab = myDocument.CreateNode(XmlNodeType.Element, "w", "tab", WORDML_NAMESPACE);
                ParentNode.AppendChild(tab);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
            }
        }

        private void fn_tabNode_w (System.Xml.XmlElement ParentNode, string sVal , string sPos)
        {
            try
            {
                // Appends a w:tab with an alignment in w:val and a position in twips in w:pos. The
                // element goes straight under ParentNode as given. As called here, 2880 twips
                // places a left stop 2 inches in from the margin.
                System.Xml.XmlNode tab = myDocument.CreateNode(XmlNodeType.Element, "w", "tab", WORDML_NAMESPACE);
                ParentNode.AppendChild(tab);

                System.Xml.XmlNode val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val.Value = sVal;
                tab.Attributes.SetNamedItem(val);
                
                System.Xml.XmlNode pos = myDocument.CreateNode(XmlNodeType.Attribute, "w", "pos", WORDML_NAMESPACE);
                pos.Value = sPos;
                tab.Attributes.SetNamedItem(pos);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
            }
        }

        /// <summary>
        /// Set the Paragraph Property - <w:pPr>
        /// </summary>
        /// <param name="pNode">Parent Paragraph Node <w:p></param>
        /// <param name="pStyleVal">Paragraph Style ID</param>
        private System.Xml.XmlElement fn_ParagraphProperty_pPr(System.Xml.XmlElement pNode, string pStyleVal, string WindowControlVal,
                                                               string align) 
        {
            try
            {
                // Creates the w:pPr, attaches it to pNode at once and fills it. A caller that
                // appends the returned node again only moves it to the end of pNode, where it
                // already is, so the paragraph still has a single w:pPr.
                System.Xml.XmlElement ParaProp = fn_CreateParagraphProperty_pPr();
                pNode.AppendChild(ParaProp);

                // Lowercasing makes Left or CENTER work. Any other value, such as justify, writes
                // no w:jc. A null align throws on this line, and the catch then returns null
                // instead of the pPr, which stays attached to pNode.
                align = align.ToLowerInvariant();
                if (align != string.Empty)
                {
                    if (align == "left" || align == "center" || align == "right")
                    {
                        System.Xml.XmlNode ndAlign = myDocument.CreateNode(XmlNodeType.Element, "w", "jc",
                                                                                        WORDML_NAMESPACE);
                        ParaProp.AppendChild(ndAlign);
                        System.Xml.XmlNode ndValue = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val",
                                                                                WORDML_NAMESPACE);
                        ndValue.Value = align;
                        ndAlign.Attributes.SetNamedItem(ndValue);
                    }
                }

                // An empty style id writes no w:pStyle, and the paragraph stays on the default
                // Normal style.
                if (pStyleVal != string.Empty)
                {
                    System.Xml.XmlNode ndpStyle = myDocument.CreateNode(XmlNodeType.Element, "w", "pStyle",
                                                                                    WORDML_NAMESPACE);
                    System.Xml.XmlNode ndValue = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", 
                                                                                WORDML_NAMESPACE);
                    ndValue.Value = pStyleVal;
                    ndpStyle.Attributes.SetNamedItem(ndValue);
                        
                    ParaProp.AppendChild(ndpStyle);
                }

                // The value is lowercased, so Off and off give the same markup. AddBodyText passes
                // off here.
                if (WindowControlVal != string.Empty)
                {
                    System.Xml.XmlNode ndwindowControl = myDocument.CreateNode(XmlNodeType.Element, "w", "windowControl",
                                                                                            WORDML_NAMESPACE);
                    System.Xml.XmlNode ndValue = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val",
                                                                                    WORDML_NAMESPACE);
                    ndValue.Value = WindowControlVal.ToLowerInvariant();
                    ndwindowControl.Attributes.SetNamedItem(ndValue);
                       
                    ParaProp.AppendChild(ndwindowControl);
                }
                // The returned w:pPr is already a child of pNode.
                return ParaProp;

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
                return null;

            }

        }

        /// <summary>
        /// Paragraph indentation - <w:ind>
        /// </summary>
        /// <param name="pPrNode">Paragraph Property - Parent Node <w:pPr></param>
        /// <param name="sSide">Side of indentation - left, right, start, end</param>
        /// <param name="sVal"> Indentation value</param>
        private void fn_Indentation_ind(System.Xml.XmlElement pPrNode, string sSide, string sVal)
        {
            try
            {
                // Appends a w:ind whose only attribute is named by sSide, so one call sets one
                // side. A second call adds a second w:ind instead of extending the first.
                System.Xml.XmlNode indEle = myDocument.CreateNode(XmlNodeType.Element, "w", "ind", WORDML_NAMESPACE);
                pPrNode.AppendChild(indEle);

                // sVal is written as given, with no unit or range check.
                System.Xml.XmlNode sValue = myDocument.CreateNode(XmlNodeType.Attribute, "w", sSide, WORDML_NAMESPACE);
                sValue.Value = sVal;
                indEle.Attributes.SetNamedItem(sValue);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
            }
        }

        /// <summary>
        /// Paragraph field - <w:fldChar>
        /// </summary>
        /// <param name="rNode">Run Parent node</param>
        /// <param name="sType">Field Type</param>
        private void fn_fldChar(System.Xml.XmlElement rNode, string sType)
        {
            try
            {
                // A Word field spans several runs: a begin marker, a run with the instruction, a
                // separate marker, the runs holding the shown result, and an end marker. This
                // writes one of those markers. sType has to be begin, separate or end, used in
                // that order around an instruction, for Word to recognise the field.
                System.Xml.XmlNode fldEle = myDocument.CreateNode(XmlNodeType.Element, "w", "fldChar", WORDML_NAMESPACE);
                rNode.AppendChild(fldEle);

                System.Xml.XmlNode sFldType = myDocument.CreateNode(XmlNodeType.Attribute, "w", "fldCharType",
                                                                        WORDML_NAMESPACE);
                sFldType.Value = sType;
                fldEle.Attributes.SetNamedItem(sFldType);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
            }
        }

        /// <summary>
        /// Instruction to execute - <w:instrText>
        /// </summary>
        /// <param name="rNode">Run Parent Node</param>
        /// <param name="sText">Text/Number/Date to execute</param>
        private void fn_instrText(System.Xml.XmlElement rNode, string sText)
        {
            try
            {
                // Writes field code text such as PAGE or NUMPAGES into its own run. The padding
                // spaces in the callers' strings are kept because the root carries
                // xml:space=preserve.
                System.Xml.XmlNode instr = myDocument.CreateNode(XmlNodeType.Element, "w", "instrText", WORDML_NAMESPACE);
                rNode.AppendChild(instr);

                // For a Text node, CreateNode ignores the name and namespace and returns an empty
                // text node, which is then given sText.
                System.Xml.XmlNode txt = myDocument.CreateNode(XmlNodeType.Text, "txt", WORDML_NAMESPACE);

                txt.Value = sText;

                instr.AppendChild(txt);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
            }
        }

        /// <summary>
        /// Create Paragraph - <w:p>
        /// </summary>
        /// <returns>XmlElement - <w:p></returns>
        private System.Xml.XmlElement fn_CreateParagraph_p()
        {
            try
            {
                // Creates a detached w:p. Callers decide where it goes, for example before
                // sectPrNode in the body, into a header, or at the end of a table cell.
                System.Xml.XmlNode Paragraph = myDocument.CreateNode(XmlNodeType.Element, "w", "p", WORDML_NAMESPACE);

                return (System.Xml.XmlElement)Paragraph;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
                return null;
            }
        }

        public System.Xml.XmlNodeList fn_GetTableNodeList()
        {
            try
            {
                // Also refreshes docRoot from the document. The walk follows only the fixed path
                // root, w:body, wx:sect, w:tbl. It returns the child list of the first table found
                // on that path: its w:tblPr, its w:tblGrid and its rows. It returns null when any
                // step of the path is absent.
                docRoot = myDocument.DocumentElement;

                System.Xml.XmlNodeList rootNodeList = docRoot.ChildNodes;
                for (int irootId = 0; irootId < rootNodeList.Count; irootId++)
                {
                    // Names are compared with their prefixes. They match because every node here
                    // is created with the w and wx prefixes.
                    if (rootNodeList[irootId].Name == "w:body")
                    {
                        System.Xml.XmlNodeList bodyNodeList = rootNodeList[irootId].ChildNodes;
                        for (int ibodyId = 0; ibodyId < bodyNodeList.Count; ibodyId++)
                        {
                            if (bodyNodeList[ibodyId].Name == "wx:sect")
                            {
                                System.Xml.XmlNodeList sectNodeList = bodyNodeList[ibodyId].ChildNodes;
                                for (int isectId = 0; isectId < sectNodeList.Count; isectId++)
                                {
                                    if (sectNodeList[isectId].Name == "w:tbl")
                                    {
                                        System.Xml.XmlNodeList tblNodeList = sectNodeList[isectId].ChildNodes;
                                        // A ChildNodes list is live, so rows added to this table
                                        // later also appear in the returned list.
                                        return tblNodeList;
                                    }
                                }
                            }
                        }
                    }
                }
                // No table sits directly in the body's section.
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Set the Text <w:t>
        /// </summary>
        /// <param name="ParentNode">Parent Node</param>
        /// <param name="txtVal">Text</param>
        private void fn_text(System.Xml.XmlElement ParentNode, string txtVal) 
        {
            try
            {
                // Wraps the text in a w:t inside ParentNode, which is a run in every caller here.
                // The text is kept as a text node, so characters such as < and & are escaped on
                // save and appear literally in Word.
                System.Xml.XmlNode t = myDocument.CreateNode(XmlNodeType.Element, "w", "t", WORDML_NAMESPACE);
                ParentNode.AppendChild(t);

                // As in fn_instrText, the name and namespace given for a Text node are ignored.
                System.Xml.XmlNode txt = myDocument.CreateNode(XmlNodeType.Text, "txt", WORDML_NAMESPACE);

                txt.Value = txtVal;

                t.AppendChild(txt);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
            }
        }
        #endregion
        
        #region WordML File Layout (Header, Footer, Body)
        /// <summary>
        /// This methods use to add the default word ml file layout which assumes the page are in letter Portrait size. 
        /// But this default method will not create any tables which will be specificly for the report purpose. 
        /// It will just add the default paragraph and section properties.
        /// </summary>
        public void DefaultWmlLayout()
        {
            try
            {
                // Constructing the writer creates or truncates the file at WMLFileName straight
                // away. If the name is empty or the path is bad, the exception is caught below
                // before a new document is created, and none of the layout is built.
                xmlTxtWriter = new XmlTextWriter(m_WMLFileName, System.Text.Encoding.UTF8);

                myDocument = new XmlDocument();

                // Create the processing instruction, and insert it before the root node.
                xmlProcessInstruction = myDocument.CreateProcessingInstruction("mso-application",
                                                                               "progid=\"Word.Document\"");
                // The mso-application instruction with progid Word.Document marks the saved XML as
                // a Word document. It has to come before the root element, so it is appended to
                // the document first.
                myDocument.AppendChild(xmlProcessInstruction);

                //Create the root node, and append it to the document.
                rootNode = myDocument.CreateNode(XmlNodeType.Element, "w", "wordDocument", WORDML_NAMESPACE);
                // The root is created in the WordML namespace with the w prefix, which lets it
                // carry the xmlns:w declaration itself when the document is saved.
                myDocument.AppendChild(rootNode);
                // fn_AddNameSpace works on rootNode, so it must run after the root is created.
                fn_AddNameSpace();

                // get literal for docText document element
                docRoot = myDocument.DocumentElement;
                // The order of these calls sets the order of the root's children: ignoreElements,
                // fonts, styles, docPr and then body. fn_DefaultBodyNodes must run before the page
                // step, because the header, footer and page setup are appended to the sectPrNode
                // it creates.
                fn_IgnoreElements();
                fn_DefaultFonts();
                fn_DefaultStyles();
                fn_DocProperty();
                fn_DefaultBodyNodes();
                
                // All values are inches, in the order height, width, top, bottom, right, left,
                // header, footer, gutter. This gives a US Letter portrait page of 8.5 by 11 inches
                // with 1-inch top, left and right margins, a 0.5-inch bottom margin, the header at
                // 0.25 inches, the footer at 0.2 inches and no gutter.
                fn_DefaultHeaderFooterAndPageProperty(11, 8.5, 1, 0.5, 1, 1, 0.25, 0.2, 0);// Portrait Mode
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : DefaultWmlLayout \n" + ex.Message);
            }
        
        }

        /// <summary>
        /// To add the Adding XmlNameSpace - Word Processing Markup Language
        /// and Enhanced Metafile Format For Word Processing Documents Specifications
        /// </summary>
        private void fn_AddNameSpace()
        {
            try
            {
                // Declares the remaining prefixes on the root. Elements created in those
                // namespaces can then use them without repeating declarations on inner elements
                // when saved. The smart-tag namespace is declared as st1.
                System.Xml.XmlElement ele = rootNode as System.Xml.XmlElement;
                ele.SetAttribute("xmlns:v", WORDML_NAMESPACE_v);
                ele.SetAttribute("xmlns:w10", WORDML_NAMESPACE_w10);
                ele.SetAttribute("xmlns:sl", WORDML_NAMESPACE_sl);
                ele.SetAttribute("xmlns:aml", WORDML_NAMESPACE_aml);
                ele.SetAttribute("xmlns:wx", WORDML_NAMESPACE_wx);
                ele.SetAttribute("xmlns:o", WORDML_NAMESPACE_o);
                ele.SetAttribute("xmlns:dt", WORDML_NAMESPACE_dt);
                ele.SetAttribute("xmlns:wsp", WORDML_NAMESPACE_wsp);
                // st1 only controls how the smart-tag prefix is written. NameSpaceMgr reaches the
                // same URI through ns0.
                ele.SetAttribute("xmlns:st1", "urn:schemas-microsoft-com:office:smarttags");
                // These three document flags state that the file has no macros, no embedded
                // objects and no ActiveX controls.
                ele.SetAttribute("w:macrosPresent", "no");
                ele.SetAttribute("w:embeddedObjPresent", "no"); ;
                ele.SetAttribute("w:ocxPresent", "no");
                // xml:space=preserve keeps leading and trailing spaces in every text node below
                // the root, including w:t values and field instructions.
                ele.SetAttribute("xml:space", "preserve"); 
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
            }
        }

        /// <summary>
        /// Just Specifies that Microsoft Word should ignore all WordProcessingML elements in the element. 
        /// This element won't have any affect on the report.
        /// </summary>
        private void fn_IgnoreElements()
        {
            try
            {
                // Tells Word to skip elements in the wsp namespace instead of treating them as
                // errors. This is the first child appended under the root.
                System.Xml.XmlNode IgnoreElements = myDocument.CreateNode(XmlNodeType.Element, "w", 
                                                                                "ignoreElements", WORDML_NAMESPACE);
                docRoot.AppendChild(IgnoreElements);
                
                System.Xml.XmlNode val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", 
                                                                                WORDML_NAMESPACE);
                val.Value = WORDML_NAMESPACE_wsp;
                IgnoreElements.Attributes.SetNamedItem(val);
            
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
            
            }
        }

        /// <summary>
        /// To add the default fonts for the report
        /// </summary>
        private void fn_DefaultFonts()
        {
            try
            {
                // Sets Verdana as the document default for ASCII, East Asian, high-ANSI and
                // complex-script text, matching the wx:font hints written into the styles.
                System.Xml.XmlNode FontsNode = myDocument.CreateNode(XmlNodeType.Element, "w", "fonts",
                                                                                WORDML_NAMESPACE);
                docRoot.AppendChild(FontsNode);

                System.Xml.XmlNode DefaultFontsNode = myDocument.CreateNode(XmlNodeType.Element, "w", "defaultFonts", 
                                                                                    WORDML_NAMESPACE);
                
                System.Xml.XmlNode ascii = myDocument.CreateNode(XmlNodeType.Attribute, "w", "ascii",
                                                                    WORDML_NAMESPACE);
                ascii.Value = "Verdana";
                DefaultFontsNode.Attributes.SetNamedItem(ascii);

                System.Xml.XmlNode fareast = myDocument.CreateNode(XmlNodeType.Attribute, "w", "fareast",
                                                                    WORDML_NAMESPACE);
                fareast.Value = "Verdana";
                DefaultFontsNode.Attributes.SetNamedItem(fareast);

                System.Xml.XmlNode hansi = myDocument.CreateNode(XmlNodeType.Attribute, "w", "h-ansi",
                                                                    WORDML_NAMESPACE);
                hansi.Value = "Verdana";
                DefaultFontsNode.Attributes.SetNamedItem(hansi);

                System.Xml.XmlNode cs = myDocument.CreateNode(XmlNodeType.Attribute, "w", "cs",
                                                                    WORDML_NAMESPACE);
                cs.Value = "Verdana";
                DefaultFontsNode.Attributes.SetNamedItem(cs);

                // DefaultFontsNode is filled before it is attached, which gives the same XML as
                // attaching it first.
                FontsNode.AppendChild(DefaultFontsNode);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
            
            }
        
        }

        /// <summary>
        /// To add the defult style names for the report
        /// </summary>
        private void fn_DefaultStyles()
        {
            try
            {
                System.Xml.XmlElement StyleNode;
                // Defines the styles that the rest of the class refers to by id: Normal, Heading1,
                // Heading2, DefaultParagraphFont, TableNormal, NoList, Header and Footer. The
                // three-argument fn_CreateStyleNode marks Normal, DefaultParagraphFont,
                // TableNormal and NoList as defaults for their type. The headings, Header and
                // Footer use the two-argument form. Sizes are in half-points and spacing in twips.
                System.Xml.XmlNode StylesNode = myDocument.CreateNode(XmlNodeType.Element, "w", "styles",
                                                                        WORDML_NAMESPACE);
                docRoot.AppendChild(StylesNode);
                
                System.Xml.XmlNode VversionOfBuiltInStylenames = myDocument.CreateNode(XmlNodeType.Element, "w",
                                                                                            "versionOfBuiltInStylenames",
                                                                                            WORDML_NAMESPACE);
                StylesNode.AppendChild(VversionOfBuiltInStylenames);

                System.Xml.XmlNode val2 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", 
                                                                            WORDML_NAMESPACE);
                val2.Value = "4";
                VversionOfBuiltInStylenames.Attributes.SetNamedItem(val2);

                System.Xml.XmlNode latentStyles = myDocument.CreateNode(XmlNodeType.Element, "w", "latentStyles", 
                                                                            WORDML_NAMESPACE);
                
                System.Xml.XmlNode defLockedState = myDocument.CreateNode(XmlNodeType.Attribute, "w",
                                                                                "defLockedState", WORDML_NAMESPACE);
                defLockedState.Value = "off";
                latentStyles.Attributes.SetNamedItem(defLockedState);

                System.Xml.XmlNode latentStyleCount = myDocument.CreateNode(XmlNodeType.Attribute, "w",
                                                                                "latentStyleCount", WORDML_NAMESPACE);
                latentStyleCount.Value = "156";
                latentStyles.Attributes.SetNamedItem(latentStyleCount);

                StylesNode.AppendChild(latentStyles);

                // Normal holds the base run formatting that the other paragraph styles inherit
                // through basedOn. It sets a Verdana hint, size 20 half-points (10 pt), and EN-US
                // for Latin and East Asian text with AR-SA for bidirectional text.
                StyleNode = fn_CreateStyleNode("paragraph", "on", "Normal");
                StylesNode.AppendChild(StyleNode);

                System.Xml.XmlNode name = myDocument.CreateNode(XmlNodeType.Element, "w", "name", WORDML_NAMESPACE);
                System.Xml.XmlNode val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val.Value = "Normal";
                name.Attributes.SetNamedItem(val);
                StyleNode.AppendChild(name);

                // The w:rPr is attached before its children are added. Each child is appended
                // right after its attribute is set.
                System.Xml.XmlElement RunPropNode2 = fn_CreateRunProperty();
                StyleNode.AppendChild(RunPropNode2);
                System.Xml.XmlNode font = myDocument.CreateNode(XmlNodeType.Element, "wx", "font", 
                                                                    WORDML_NAMESPACE_wx);
                System.Xml.XmlNode val1 = myDocument.CreateNode(XmlNodeType.Attribute, "wx", "val", 
                                                                    WORDML_NAMESPACE_wx);
                val1.Value = "Verdana";
                font.Attributes.SetNamedItem(val1);
                RunPropNode2.AppendChild(font);
                
                System.Xml.XmlNode sz = myDocument.CreateNode(XmlNodeType.Element, "w", "sz", WORDML_NAMESPACE);
                System.Xml.XmlNode val2x = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val2x.Value = "20";
                sz.Attributes.SetNamedItem(val2x);
                RunPropNode2.AppendChild(sz);

                System.Xml.XmlNode szcs = myDocument.CreateNode(XmlNodeType.Element, "w", "sz-cs", WORDML_NAMESPACE);
                System.Xml.XmlNode val3 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val3.Value = "20";
                szcs.Attributes.SetNamedItem(val3);
                RunPropNode2.AppendChild(szcs);

                System.Xml.XmlNode lang = myDocument.CreateNode(XmlNodeType.Element, "w", "lang", WORDML_NAMESPACE);
                System.Xml.XmlNode val4 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val",WORDML_NAMESPACE);
                val4.Value = "EN-US";
                lang.Attributes.SetNamedItem(val4);
                System.Xml.XmlNode fareast = myDocument.CreateNode(XmlNodeType.Attribute, "w", "fareast",
                                                                        WORDML_NAMESPACE);
                fareast.Value = "EN-US";
                lang.Attributes.SetNamedItem(fareast);
                System.Xml.XmlNode bidi = myDocument.CreateNode(XmlNodeType.Attribute, "w", "bidi",
                                                                    WORDML_NAMESPACE);
                bidi.Value = "AR-SA";
                lang.Attributes.SetNamedItem(bidi);
                RunPropNode2.AppendChild(lang);

                // Heading1 is based on the Header style defined further down and is followed by
                // Normal. Its paragraph properties keep it with the next paragraph, add 240 twips
                // (12 pt) before and 60 twips (3 pt) after, and put it at outline level 0, the top
                // level.
                StyleNode = fn_CreateStyleNode("paragraph", "Heading1");
                StylesNode.AppendChild(StyleNode);
                name = myDocument.CreateNode(XmlNodeType.Element, "w", "name", WORDML_NAMESPACE);
                val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val.Value = "heading 1";
                name.Attributes.SetNamedItem(val);
                StyleNode.AppendChild(name);

                System.Xml.XmlNode uiName = myDocument.CreateNode(XmlNodeType.Element, "wx", "uiName",
                                                                    WORDML_NAMESPACE_wx);
                System.Xml.XmlNode val5 = myDocument.CreateNode(XmlNodeType.Attribute, "wx", "val", 
                                                                    WORDML_NAMESPACE_wx);
                val5.Value = "Heading 1";
                uiName.Attributes.SetNamedItem(val5);
                StyleNode.AppendChild(uiName);

                // basedOn and next both refer to other styles by their styleId.
                System.Xml.XmlNode basedOn = myDocument.CreateNode(XmlNodeType.Element, "w", "basedOn", WORDML_NAMESPACE);
                StyleNode.AppendChild(basedOn);
                System.Xml.XmlNode val6 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val6.Value = "Header";
                basedOn.Attributes.SetNamedItem(val6);

                System.Xml.XmlNode next = myDocument.CreateNode(XmlNodeType.Element, "w", "next", WORDML_NAMESPACE);
                StyleNode.AppendChild(next);
                System.Xml.XmlNode val7 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val7.Value = "Normal";
                next.Attributes.SetNamedItem(val7);

                System.Xml.XmlElement PrPrNode = fn_CreateParagraphProperty_pPr();
                StyleNode.AppendChild(PrPrNode);
                System.Xml.XmlNode pStyle = myDocument.CreateNode(XmlNodeType.Element, "w", "pStyle",
                                                                        WORDML_NAMESPACE);
                PrPrNode.AppendChild(pStyle);
                System.Xml.XmlNode val8 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val",
                                                                    WORDML_NAMESPACE);
                val8.Value = "Heading1";
                pStyle.Attributes.SetNamedItem(val8);

                // keepNext holds the heading on the same page as the paragraph after it.
                System.Xml.XmlNode keepNext = myDocument.CreateNode(XmlNodeType.Element, "w", "keepNext",
                                                                                WORDML_NAMESPACE);
                PrPrNode.AppendChild(keepNext);
                System.Xml.XmlNode spacing = myDocument.CreateNode(XmlNodeType.Element, "w", "spacing", WORDML_NAMESPACE);
                PrPrNode.AppendChild(spacing);
                System.Xml.XmlNode before = myDocument.CreateNode(XmlNodeType.Attribute, "w", "before", WORDML_NAMESPACE);
                before.Value = "240";
                spacing.Attributes.SetNamedItem(before);
                System.Xml.XmlNode after = myDocument.CreateNode(XmlNodeType.Attribute, "w", "after",WORDML_NAMESPACE);
                after.Value = "60";
                spacing.Attributes.SetNamedItem(after);

                System.Xml.XmlNode outlineLvl = myDocument.CreateNode(XmlNodeType.Element, "w", "outlineLvl",
                                                                        WORDML_NAMESPACE);
                PrPrNode.AppendChild(outlineLvl);
                System.Xml.XmlNode val9 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val9.Value = "0";
                outlineLvl.Attributes.SetNamedItem(val9);

                // Heading1's run formatting sets the complex-script font to Arial, complex-script
                // bold, kerning, and a complex-script size of 32 half-points (16 pt). Latin text
                // keeps the size and weight inherited through its base style.
                RunPropNode2 = fn_CreateRunProperty();
                StyleNode.AppendChild(RunPropNode2);
                                
                System.Xml.XmlNode rFonts = myDocument.CreateNode(XmlNodeType.Element, "w", "rFonts", WORDML_NAMESPACE);
                RunPropNode2.AppendChild(rFonts);
                System.Xml.XmlNode cs = myDocument.CreateNode(XmlNodeType.Attribute, "w", "cs", WORDML_NAMESPACE);
                cs.Value = "Arial";
                rFonts.Attributes.SetNamedItem(cs);

                font = myDocument.CreateNode(XmlNodeType.Element, "wx", "font", WORDML_NAMESPACE_wx);
                val1 = myDocument.CreateNode(XmlNodeType.Attribute, "wx", "val", WORDML_NAMESPACE_wx);
                val1.Value = "Verdana";
                font.Attributes.SetNamedItem(val1);
                RunPropNode2.AppendChild(font);

                System.Xml.XmlNode bcs = myDocument.CreateNode(XmlNodeType.Element, "w", "b-cs", WORDML_NAMESPACE);
                RunPropNode2.AppendChild(bcs);
                
                System.Xml.XmlNode kern = myDocument.CreateNode(XmlNodeType.Element, "w", "kern", WORDML_NAMESPACE);
                RunPropNode2.AppendChild(kern);
                System.Xml.XmlNode val10 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE_wx); 
                val10.Value = "32";
                kern.Attributes.SetNamedItem(val10);

                szcs = myDocument.CreateNode(XmlNodeType.Element, "w", "sz-cs", WORDML_NAMESPACE);
                RunPropNode2.AppendChild(szcs);
                val3 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val3.Value = "32";
                szcs.Attributes.SetNamedItem(val3);

                // Heading2 is based on Normal and sits at outline level 1, with the same keep and
                // spacing as Heading1. Its run sets bold for Latin text and bold and italic for
                // complex script, with a complex-script size of 28 half-points (14 pt).
                StyleNode = fn_CreateStyleNode("paragraph", "Heading2");
                StylesNode.AppendChild(StyleNode);
                name = myDocument.CreateNode(XmlNodeType.Element, "w", "name", WORDML_NAMESPACE);
                val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val.Value = "heading 2";
                name.Attributes.SetNamedItem(val);
                StyleNode.AppendChild(name);

                uiName = myDocument.CreateNode(XmlNodeType.Element, "wx", "uiName", WORDML_NAMESPACE_wx);
                val5 = myDocument.CreateNode(XmlNodeType.Attribute, "wx", "val", WORDML_NAMESPACE_wx);
                val5.Value = "Heading 2";
                uiName.Attributes.SetNamedItem(val5);
                StyleNode.AppendChild(uiName);

                basedOn = myDocument.CreateNode(XmlNodeType.Element, "w", "basedOn", WORDML_NAMESPACE);
                StyleNode.AppendChild(basedOn);
                val6 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val6.Value = "Normal";
                basedOn.Attributes.SetNamedItem(val6);

                next = myDocument.CreateNode(XmlNodeType.Element, "w", "next", WORDML_NAMESPACE);
                StyleNode.AppendChild(next);
                val7 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val7.Value = "Normal";
                next.Attributes.SetNamedItem(val7);

                PrPrNode = fn_CreateParagraphProperty_pPr();
                StyleNode.AppendChild(PrPrNode);
                pStyle = myDocument.CreateNode(XmlNodeType.Element, "w", "pStyle", WORDML_NAMESPACE);
                PrPrNode.AppendChild(pStyle);
                val8 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val8.Value = "Heading2";
                pStyle.Attributes.SetNamedItem(val8);
                
                keepNext = myDocument.CreateNode(XmlNodeType.Element, "w", "keepNext", WORDML_NAMESPACE);
                PrPrNode.AppendChild(keepNext);

                spacing = myDocument.CreateNode(XmlNodeType.Element, "w", "spacing", WORDML_NAMESPACE);
                PrPrNode.AppendChild(spacing);
                
                before = myDocument.CreateNode(XmlNodeType.Attribute, "w", "before", WORDML_NAMESPACE);
                before.Value = "240";
                spacing.Attributes.SetNamedItem(before);

                after = myDocument.CreateNode(XmlNodeType.Attribute, "w", "after", WORDML_NAMESPACE);
                after.Value = "60";
                spacing.Attributes.SetNamedItem(after);

                outlineLvl = myDocument.CreateNode(XmlNodeType.Element, "w", "outlineLvl", WORDML_NAMESPACE);
                PrPrNode.AppendChild(outlineLvl);
                val9 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val9.Value = "1";
                outlineLvl.Attributes.SetNamedItem(val9);

                RunPropNode2 = fn_CreateRunProperty();
                StyleNode.AppendChild(RunPropNode2);
                                
                rFonts = myDocument.CreateNode(XmlNodeType.Element, "w", "rFonts", WORDML_NAMESPACE);
                RunPropNode2.AppendChild(rFonts);
                cs = myDocument.CreateNode(XmlNodeType.Attribute, "w", "cs", WORDML_NAMESPACE);
                cs.Value = "Arial";
                rFonts.Attributes.SetNamedItem(cs);

                font = myDocument.CreateNode(XmlNodeType.Element, "wx", "font", WORDML_NAMESPACE_wx);
                val1 = myDocument.CreateNode(XmlNodeType.Attribute, "wx", "val", WORDML_NAMESPACE_wx);
                val1.Value = "Verdana";
                font.Attributes.SetNamedItem(val1);
                RunPropNode2.AppendChild(font);

                System.Xml.XmlNode b = myDocument.CreateNode(XmlNodeType.Element, "w", "b", WORDML_NAMESPACE);
                RunPropNode2.AppendChild(b);

                bcs = myDocument.CreateNode(XmlNodeType.Element, "w", "b-cs", WORDML_NAMESPACE);
                RunPropNode2.AppendChild(bcs);

                System.Xml.XmlNode icsNode = myDocument.CreateNode(XmlNodeType.Element, "w", "i-cs", WORDML_NAMESPACE);
                RunPropNode2.AppendChild(icsNode);

                szcs = myDocument.CreateNode(XmlNodeType.Element, "w", "sz-cs", WORDML_NAMESPACE);
                RunPropNode2.AppendChild(szcs);
                val3 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val3.Value = "28";
                szcs.Attributes.SetNamedItem(val3);

                // The default character style. w:semiHidden keeps it out of Word's style list.
                StyleNode = fn_CreateStyleNode("character", "on", "DefaultParagraphFont");
                StylesNode.AppendChild(StyleNode);
                name = myDocument.CreateNode(XmlNodeType.Element, "w", "name", WORDML_NAMESPACE);
                val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val.Value = "Default Paragraph Font";
                name.Attributes.SetNamedItem(val);
                StyleNode.AppendChild(name);

                System.Xml.XmlNode semiHidden = myDocument.CreateNode(XmlNodeType.Element, "w", "semiHidden",
                                                                        WORDML_NAMESPACE);
                StyleNode.AppendChild(semiHidden);


                
                // The default table style, also semi-hidden, with zero table indent and the cell
                // margins added below. Tables built by InsertTableIntoDocument and
                // InsertTableIntoDoc set all four margins to 0 in their own w:tblCellMar. Tables
                // from CreateTableForPrintoutBlock write no margins of their own.
                StyleNode = fn_CreateStyleNode("table", "on", "TableNormal");
                StylesNode.AppendChild(StyleNode);
                name = myDocument.CreateNode(XmlNodeType.Element, "w", "name", WORDML_NAMESPACE);
                val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val.Value = "Normal Table";
                name.Attributes.SetNamedItem(val);
                StyleNode.AppendChild(name);

                uiName = myDocument.CreateNode(XmlNodeType.Element, "wx", "uiName", WORDML_NAMESPACE_wx);
                val5 = myDocument.CreateNode(XmlNodeType.Attribute, "wx", "val", WORDML_NAMESPACE_wx);
                val5.Value = "Table Normal";
                uiName.Attributes.SetNamedItem(val5);
                StyleNode.AppendChild(uiName);

                semiHidden = myDocument.CreateNode(XmlNodeType.Element, "w", "semiHidden", WORDML_NAMESPACE);
                StyleNode.AppendChild(semiHidden);

                RunPropNode2 = fn_CreateRunProperty();
                StyleNode.AppendChild(RunPropNode2);
                                
                font = myDocument.CreateNode(XmlNodeType.Element, "wx", "font", WORDML_NAMESPACE_wx);
                val1 = myDocument.CreateNode(XmlNodeType.Attribute, "wx", "val", WORDML_NAMESPACE_wx);
                val1.Value = "Verdana";
                font.Attributes.SetNamedItem(val1);
                RunPropNode2.AppendChild(font);

                // Table-level properties of the style: indent and default cell margins.
                System.Xml.XmlNode tblpr = myDocument.CreateNode(XmlNodeType.Element, "w", "tblPr", WORDML_NAMESPACE);
                StyleNode.AppendChild(tblpr);

                System.Xml.XmlNode tblInd = myDocument.CreateNode(XmlNodeType.Element, "w", "tblInd", WORDML_NAMESPACE);
                tblpr.AppendChild(tblInd);
                System.Xml.XmlNode w = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);
                w.Value = "0";
                tblInd.Attributes.SetNamedItem(w);
                System.Xml.XmlNode type = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                type.Value = "dxa";
                tblInd.Attributes.SetNamedItem(type);

                System.Xml.XmlNode tblCellMar = myDocument.CreateNode(XmlNodeType.Element, "w", "tblCellMar",
                                                                    WORDML_NAMESPACE);
                tblpr.AppendChild(tblCellMar);
                // Top 0.0pt  Left 5.4pt Bottom 0.0pt Right 5.4pt
                fn_tblCellMarElements((System.Xml.XmlElement)tblCellMar, "top", "0", "dxa"); 
                fn_tblCellMarElements((System.Xml.XmlElement)tblCellMar, "left", "108", "dxa"); 
                fn_tblCellMarElements((System.Xml.XmlElement)tblCellMar, "bottom", "0", "dxa"); 
                fn_tblCellMarElements((System.Xml.XmlElement)tblCellMar, "right", "108", "dxa");

                // Default list style NoList, semi-hidden. No list definitions are written anywhere
                // in this class.
                StyleNode = fn_CreateStyleNode("list", "on", "NoList");
                StylesNode.AppendChild(StyleNode);
                name = myDocument.CreateNode(XmlNodeType.Element, "w", "name", WORDML_NAMESPACE);
                StyleNode.AppendChild(name);
                val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val.Value = "No List";
                name.Attributes.SetNamedItem(val);

                semiHidden = myDocument.CreateNode(XmlNodeType.Element, "w", "semiHidden", WORDML_NAMESPACE);
                StyleNode.AppendChild(semiHidden);

                // Header style, based on Normal. It has a center tab stop at 4320 twips (3 in) and
                // a right stop at 8640 twips (6 in), so header text can be split into left, middle
                // and right parts with tab characters. fn_DefaultHeader uses this id for its empty
                // paragraphs.
                StyleNode = fn_CreateStyleNode("paragraph", "Header");
                StylesNode.AppendChild(StyleNode);
                name = myDocument.CreateNode(XmlNodeType.Element, "w", "name", WORDML_NAMESPACE);
                StyleNode.AppendChild(name);
                val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val.Value = "header";
                name.Attributes.SetNamedItem(val);
                                
                uiName = myDocument.CreateNode(XmlNodeType.Element, "wx", "uiName", WORDML_NAMESPACE_wx);
                StyleNode.AppendChild(uiName);
                val5 = myDocument.CreateNode(XmlNodeType.Attribute, "wx", "val", WORDML_NAMESPACE_wx);
                val5.Value = "Header";
                uiName.Attributes.SetNamedItem(val5);

                basedOn = myDocument.CreateNode(XmlNodeType.Element, "w", "basedOn", WORDML_NAMESPACE);
                StyleNode.AppendChild(basedOn);
                val6 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val6.Value = "Normal";
                basedOn.Attributes.SetNamedItem(val6);

                PrPrNode = fn_CreateParagraphProperty_pPr();
                StyleNode.AppendChild(PrPrNode);
                pStyle = myDocument.CreateNode(XmlNodeType.Element, "w", "pStyle", WORDML_NAMESPACE);
                PrPrNode.AppendChild(pStyle);
                val8 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val8.Value = "Header";
                pStyle.Attributes.SetNamedItem(val8);

                // The two stops sit inside w:tabs within the style's w:pPr.
                System.Xml.XmlNode tabs = myDocument.CreateNode(XmlNodeType.Element, "w", "tabs", WORDML_NAMESPACE);
                PrPrNode.AppendChild(tabs);
                System.Xml.XmlNode tab = myDocument.CreateNode(XmlNodeType.Element, "w", "tab", WORDML_NAMESPACE);
                tabs.AppendChild(tab);
                System.Xml.XmlNode tabVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                tabVal.Value = "center";
                tab.Attributes.SetNamedItem(tabVal);
                System.Xml.XmlNode tabPos = myDocument.CreateNode(XmlNodeType.Attribute, "w", "pos", WORDML_NAMESPACE);
                tabPos.Value = "4320";
                tab.Attributes.SetNamedItem(tabPos);

                tab = myDocument.CreateNode(XmlNodeType.Element, "w", "tab", WORDML_NAMESPACE);
                tabs.AppendChild(tab);
                tabVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                tabVal.Value = "right";
                tab.Attributes.SetNamedItem(tabVal);
                tabPos = myDocument.CreateNode(XmlNodeType.Attribute, "w", "pos", WORDML_NAMESPACE);
                tabPos.Value = "8640";
                tab.Attributes.SetNamedItem(tabPos);

                RunPropNode2 = fn_CreateRunProperty();
                StyleNode.AppendChild(RunPropNode2);
                                
                font = myDocument.CreateNode(XmlNodeType.Element, "wx", "font", WORDML_NAMESPACE_wx);
                RunPropNode2.AppendChild(font);
                val1 = myDocument.CreateNode(XmlNodeType.Attribute, "wx", "val", WORDML_NAMESPACE_wx);
                val1.Value = "Verdana";
                font.Attributes.SetNamedItem(val1);

                // Footer repeats Header, with the same basedOn, the same stops and the same font
                // hint. fn_DefaultFooter uses this id.
                StyleNode = fn_CreateStyleNode("paragraph", "Footer");
                StylesNode.AppendChild(StyleNode);
                name = myDocument.CreateNode(XmlNodeType.Element, "w", "name", WORDML_NAMESPACE);
                StyleNode.AppendChild(name);
                val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val.Value = "footer";
                name.Attributes.SetNamedItem(val);

                uiName = myDocument.CreateNode(XmlNodeType.Element, "wx", "uiName", WORDML_NAMESPACE_wx);
                StyleNode.AppendChild(uiName);
                val5 = myDocument.CreateNode(XmlNodeType.Attribute, "wx", "val", WORDML_NAMESPACE_wx);
                val5.Value = "Footer";
                uiName.Attributes.SetNamedItem(val5);
                
                basedOn = myDocument.CreateNode(XmlNodeType.Element, "w", "basedOn", WORDML_NAMESPACE);
                StyleNode.AppendChild(basedOn);
                val6 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val6.Value = "Normal";
                basedOn.Attributes.SetNamedItem(val6);

                PrPrNode = fn_CreateParagraphProperty_pPr();
                StyleNode.AppendChild(PrPrNode);
                pStyle = myDocument.CreateNode(XmlNodeType.Element, "w", "pStyle", WORDML_NAMESPACE);
                PrPrNode.AppendChild(pStyle);
                val8 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val8.Value = "Footer";
                pStyle.Attributes.SetNamedItem(val8);

                tabs = myDocument.CreateNode(XmlNodeType.Element, "w", "tabs", WORDML_NAMESPACE);
                PrPrNode.AppendChild(tabs);
                tab = myDocument.CreateNode(XmlNodeType.Element, "w", "tab", WORDML_NAMESPACE);
                tabs.AppendChild(tab);
                tabVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                tabVal.Value = "center";
                tab.Attributes.SetNamedItem(tabVal);
                tabPos = myDocument.CreateNode(XmlNodeType.Attribute, "w", "pos", WORDML_NAMESPACE);
                tabPos.Value = "4320";
                tab.Attributes.SetNamedItem(tabPos);

                tab = myDocument.CreateNode(XmlNodeType.Element, "w", "tab", WORDML_NAMESPACE);
                tabs.AppendChild(tab);
                tabVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                tabVal.Value = "right";
                tab.Attributes.SetNamedItem(tabVal);
                tabPos = myDocument.CreateNode(XmlNodeType.Attribute, "w", "pos", WORDML_NAMESPACE);
                tabPos.Value = "8640";
                tab.Attributes.SetNamedItem(tabPos);

                RunPropNode2 = fn_CreateRunProperty();

                StyleNode.AppendChild(RunPropNode2);
                                
                font = myDocument.CreateNode(XmlNodeType.Element, "wx", "font", WORDML_NAMESPACE_wx);
                RunPropNode2.AppendChild(font);
                val1 = myDocument.CreateNode(XmlNodeType.Attribute, "wx", "val", WORDML_NAMESPACE_wx);
                val1.Value = "Verdana";
                font.Attributes.SetNamedItem(val1);
            
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);

            }
        }

        /// <summary>
        /// Create a WordML style node
        /// </summary>
        /// <param name="sType">Style Type</param>
        /// <param name="sDefault">Default</param>
        /// <param name="sStyleId">Style Id</param>
        private System.Xml.XmlElement fn_CreateStyleNode(string sType, string sDefault, string sStyleId)
        {
            try
            {
                // Creates a detached w:style with w:type, w:default and w:styleId. The caller
                // appends it to w:styles and then adds its name, pPr and rPr children. sDefault is
                // written as given; every call here passes on.
                System.Xml.XmlNode StyleNode = myDocument.CreateNode(XmlNodeType.Element, "w", "style", WORDML_NAMESPACE);
                System.Xml.XmlNode type = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                type.Value = sType;
                StyleNode.Attributes.SetNamedItem(type);

                System.Xml.XmlNode def = myDocument.CreateNode(XmlNodeType.Attribute, "w", "default", WORDML_NAMESPACE);
                def.Value = sDefault;
                StyleNode.Attributes.SetNamedItem(def);

                System.Xml.XmlNode styleId = myDocument.CreateNode(XmlNodeType.Attribute, "w", "styleId", WORDML_NAMESPACE);
                styleId.Value = sStyleId;
                StyleNode.Attributes.SetNamedItem(styleId);

                return (System.Xml.XmlElement)StyleNode;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Create a WordML style node
        /// </summary>
        /// <param name="sType">Style Type</param>
        /// <param name="sStyleId">Style Id</param>
        private System.Xml.XmlElement fn_CreateStyleNode(string sType, string sStyleId)
        {
            try
            {
                // Same as the three-argument form but without w:default, for styles that are not
                // the default of their type.
                System.Xml.XmlNode StyleNode = myDocument.CreateNode(XmlNodeType.Element, "w", "style", WORDML_NAMESPACE);
                System.Xml.XmlNode type = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                type.Value = sType;
                StyleNode.Attributes.SetNamedItem(type);

                System.Xml.XmlNode styleId = myDocument.CreateNode(XmlNodeType.Attribute, "w", "styleId", WORDML_NAMESPACE);
                styleId.Value = sStyleId;
                StyleNode.Attributes.SetNamedItem(styleId);

                return (System.Xml.XmlElement)StyleNode;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Run Property - <w:rPr>
        /// </summary>
        private System.Xml.XmlElement fn_CreateRunProperty()
        {
            try
            {
                // Creates a detached, empty w:rPr for style definitions. Run formatting for text
                // goes through fn_RunProperty_rPr, which attaches and fills in one step.
                System.Xml.XmlNode RunProperty = myDocument.CreateNode(XmlNodeType.Element, "w", "rPr", WORDML_NAMESPACE);
                return (System.Xml.XmlElement)RunProperty;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Table Cell Margin Elements
        /// </summary>
        private void fn_tblCellMarElements(System.Xml.XmlElement tblCellMarNode, string sElementName, string sW, string sType)
        {
            try
            {
                // Adds one side (top, left, bottom or right) to a w:tblCellMar, with width sW in
                // the unit sType. Every call here passes dxa, so the widths are twips.
                System.Xml.XmlNode ele = myDocument.CreateNode(XmlNodeType.Element, "w", sElementName, WORDML_NAMESPACE);
                tblCellMarNode.AppendChild(ele);
                System.Xml.XmlNode w = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);
                w.Value = sW;
                ele.Attributes.SetNamedItem(w);
                System.Xml.XmlNode type = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                type.Value = sType;
                ele.Attributes.SetNamedItem(type);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);

            }
        }

        private void fn_DocProperty()
        {
            try
            {
                // Builds the document-wide settings under w:docPr. They cover print layout at 100%
                // zoom, proofing state, a default tab stop, character-spacing and schema options,
                // defaults for shapes in headers, and the footnote and endnote separators.
                // docPrNode is appended after the styles and before the body.
                docPrNode = myDocument.CreateNode(XmlNodeType.Element, "w", "docPr", WORDML_NAMESPACE);
                docRoot.AppendChild(docPrNode);
                
                // The document opens in print layout.
                System.Xml.XmlNode view = myDocument.CreateNode(XmlNodeType.Element, "w", "view", WORDML_NAMESPACE);
                docPrNode.AppendChild(view);
                System.Xml.XmlNode val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                val.Value = "print";
                view.Attributes.SetNamedItem(val);

                System.Xml.XmlNode zoom = myDocument.CreateNode(XmlNodeType.Element, "w", "zoom", WORDML_NAMESPACE);
                docPrNode.AppendChild(zoom);
                System.Xml.XmlNode percent = myDocument.CreateNode(XmlNodeType.Attribute, "w", "percent", WORDML_NAMESPACE);
                percent.Value = "100";
                zoom.Attributes.SetNamedItem(percent);

                // Empty flag elements such as this one switch a setting on simply by being
                // present.
                System.Xml.XmlNode doNotEmbedSystemFonts = myDocument.CreateNode(XmlNodeType.Element, "w", "doNotEmbedSystemFonts", WORDML_NAMESPACE);
                docPrNode.AppendChild(doNotEmbedSystemFonts);

                // grammar records the grammar check as already done.
                System.Xml.XmlNode proofState = myDocument.CreateNode(XmlNodeType.Element, "w", "proofState", WORDML_NAMESPACE);
                docPrNode.AppendChild(proofState);
                System.Xml.XmlNode grammar = myDocument.CreateNode(XmlNodeType.Attribute, "w", "grammar", WORDML_NAMESPACE);
                grammar.Value = "clean";
                proofState.Attributes.SetNamedItem(grammar);

                System.Xml.XmlNode attachedTemplate = myDocument.CreateNode(XmlNodeType.Element, "w", "attachedTemplate", WORDML_NAMESPACE);
                docPrNode.AppendChild(attachedTemplate);
                System.Xml.XmlNode Tval = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                Tval.Value = string.Empty;
                attachedTemplate.Attributes.SetNamedItem(Tval);

                // A default tab stop falls every 720 twips (half an inch) where a paragraph
                // defines no stop of its own.
                System.Xml.XmlNode defaultTabStop = myDocument.CreateNode(XmlNodeType.Element, "w", "defaultTabStop", WORDML_NAMESPACE);
                docPrNode.AppendChild(defaultTabStop);
                System.Xml.XmlNode tabVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                tabVal.Value = "720";
                defaultTabStop.Attributes.SetNamedItem(tabVal);

                System.Xml.XmlNode punctuationKerning = myDocument.CreateNode(XmlNodeType.Element, "w", "punctuationKerning", WORDML_NAMESPACE);
                docPrNode.AppendChild(punctuationKerning);

                // DontCompress leaves character spacing uncompressed.
                System.Xml.XmlNode characterSpacingControl = myDocument.CreateNode(XmlNodeType.Element, "w", "characterSpacingControl", WORDML_NAMESPACE);
                docPrNode.AppendChild(characterSpacingControl);
                System.Xml.XmlNode ChaVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                ChaVal.Value = "DontCompress";
                characterSpacingControl.Attributes.SetNamedItem(ChaVal);

                // optimizeForBrowser and validateAgainstSchema are switched on by their presence.
                // saveInvalidXML, ignoreMixedContent and alwaysShowPlaceholderText are written
                // with val=off.
                System.Xml.XmlNode optimizeForBrowser = myDocument.CreateNode(XmlNodeType.Element, "w", "optimizeForBrowser", WORDML_NAMESPACE);
                docPrNode.AppendChild(optimizeForBrowser);

                System.Xml.XmlNode validateAgainstSchema = myDocument.CreateNode(XmlNodeType.Element, "w", "validateAgainstSchema", WORDML_NAMESPACE);
                docPrNode.AppendChild(validateAgainstSchema);
                System.Xml.XmlNode saveInvalidXML = myDocument.CreateNode(XmlNodeType.Element, "w", "saveInvalidXML", WORDML_NAMESPACE);
                System.Xml.XmlNode offVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                offVal.Value = "off";
                saveInvalidXML.Attributes.SetNamedItem(offVal);
                docPrNode.AppendChild(saveInvalidXML);

                System.Xml.XmlNode ignoreMixedContent = myDocument.CreateNode(XmlNodeType.Element, "w", "ignoreMixedContent", WORDML_NAMESPACE);
                docPrNode.AppendChild(ignoreMixedContent);
                System.Xml.XmlNode mixedVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                mixedVal.Value = "off";
                ignoreMixedContent.Attributes.SetNamedItem(mixedVal);

                System.Xml.XmlNode alwaysShowPlaceholderText = myDocument.CreateNode(XmlNodeType.Element, "w", "alwaysShowPlaceholderText", WORDML_NAMESPACE);
                docPrNode.AppendChild(alwaysShowPlaceholderText);
                System.Xml.XmlNode placeHolderVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                placeHolderVal.Value = "off";
                alwaysShowPlaceholderText.Attributes.SetNamedItem(placeHolderVal);

                // Defaults for shapes placed in headers. The o:shapedefaults element and its
                // colour list and colour menu children carry fixed values, and v:ext=edit marks
                // each one as editable.
                System.Xml.XmlNode hdrShapeDefaults = myDocument.CreateNode(XmlNodeType.Element, "w", "hdrShapeDefaults", WORDML_NAMESPACE);
                docPrNode.AppendChild(hdrShapeDefaults);
                System.Xml.XmlNode shapedefaults = myDocument.CreateNode(XmlNodeType.Element, "o", "shapedefaults", WORDML_NAMESPACE_o);
                hdrShapeDefaults.AppendChild(shapedefaults);
                System.Xml.XmlNode ext = myDocument.CreateNode(XmlNodeType.Attribute, "v", "ext", WORDML_NAMESPACE_v);
                ext.Value = "edit";
                shapedefaults.Attributes.SetNamedItem(ext);
                System.Xml.XmlElement extElement = (System.Xml.XmlElement)shapedefaults;
                extElement.SetAttribute("spidmax", "5122");

                System.Xml.XmlNode colormru = myDocument.CreateNode(XmlNodeType.Element, "o", "colormru", WORDML_NAMESPACE_o);
                shapedefaults.AppendChild(colormru);
                System.Xml.XmlNode extcolor = myDocument.CreateNode(XmlNodeType.Attribute, "v", "ext", WORDML_NAMESPACE_v);
                extcolor.Value = "edit";
                colormru.Attributes.SetNamedItem(extcolor);
                System.Xml.XmlElement extColorElement = (System.Xml.XmlElement)colormru;
                extColorElement.SetAttribute("colors", "#b4cae4");

                System.Xml.XmlNode colormenu = myDocument.CreateNode(XmlNodeType.Element, "o", "colormenu", WORDML_NAMESPACE_o);
                shapedefaults.AppendChild(colormenu);
                System.Xml.XmlNode extmenu = myDocument.CreateNode(XmlNodeType.Attribute, "v", "ext", WORDML_NAMESPACE_v);
                extmenu.Value = "edit";
                colormenu.Attributes.SetNamedItem(extmenu);
                System.Xml.XmlElement extMenuElement = (System.Xml.XmlElement)colormenu;
                extMenuElement.SetAttribute("fillcolor", "#b4cae4");
                extMenuElement.SetAttribute("strokecolor", "none");

                // Footnotes get a separator and a continuation separator. Each is a paragraph with
                // one run holding the matching empty marker element. Only the separators are
                // written; no note content is.
                System.Xml.XmlNode footnotePr = myDocument.CreateNode(XmlNodeType.Element, "w", "footnotePr", WORDML_NAMESPACE);
                docPrNode.AppendChild(footnotePr);
                System.Xml.XmlNode footnote = myDocument.CreateNode(XmlNodeType.Element, "w", "footnote", WORDML_NAMESPACE);
                footnotePr.AppendChild(footnote);
                System.Xml.XmlNode typeval = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                typeval.Value = "separator";
                footnote.Attributes.SetNamedItem(typeval);

                System.Xml.XmlNode p1 = myDocument.CreateNode(XmlNodeType.Element, "w", "p", WORDML_NAMESPACE);
                footnote.AppendChild(p1);
                System.Xml.XmlNode pr1 = myDocument.CreateNode(XmlNodeType.Element, "w", "r", WORDML_NAMESPACE);
                p1.AppendChild(pr1);
                System.Xml.XmlNode pr1sep = myDocument.CreateNode(XmlNodeType.Element, "w", "separator", WORDML_NAMESPACE);
                pr1.AppendChild(pr1sep);

                footnote = myDocument.CreateNode(XmlNodeType.Element, "w", "footnote", WORDML_NAMESPACE);
                footnotePr.AppendChild(footnote);
                typeval = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                typeval.Value = "continuation-separator";
                footnote.Attributes.SetNamedItem(typeval);

                p1 = myDocument.CreateNode(XmlNodeType.Element, "w", "p", WORDML_NAMESPACE);
                footnote.AppendChild(p1);
                pr1 = myDocument.CreateNode(XmlNodeType.Element, "w", "r", WORDML_NAMESPACE);
                p1.AppendChild(pr1);
                System.Xml.XmlNode pr1Cont = myDocument.CreateNode(XmlNodeType.Element, "w", "continuationSeparator", WORDML_NAMESPACE);
                pr1.AppendChild(pr1Cont);

                // Endnotes get the same two separators, built the same way.
                System.Xml.XmlNode endnotePr = myDocument.CreateNode(XmlNodeType.Element, "w", "endnotePr", WORDML_NAMESPACE);
                docPrNode.AppendChild(endnotePr);
                System.Xml.XmlNode endnote = myDocument.CreateNode(XmlNodeType.Element, "w", "endnote", WORDML_NAMESPACE);
                endnotePr.AppendChild(endnote);
                System.Xml.XmlNode endnoteType = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                endnoteType.Value = "separator";
                endnote.Attributes.SetNamedItem(endnoteType);

                p1 = myDocument.CreateNode(XmlNodeType.Element, "w", "p", WORDML_NAMESPACE);
                endnote.AppendChild(p1);
                pr1 = myDocument.CreateNode(XmlNodeType.Element, "w", "r", WORDML_NAMESPACE);
                p1.AppendChild(pr1);
                pr1sep = myDocument.CreateNode(XmlNodeType.Element, "w", "separator", WORDML_NAMESPACE);
                pr1.AppendChild(pr1sep);

                endnote = myDocument.CreateNode(XmlNodeType.Element, "w", "endnote", WORDML_NAMESPACE);
                endnotePr.AppendChild(endnote);
                endnoteType = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                endnoteType.Value = "continuation-separator";
                endnote.Attributes.SetNamedItem(endnoteType);

                p1 = myDocument.CreateNode(XmlNodeType.Element, "w", "p", WORDML_NAMESPACE);
                endnote.AppendChild(p1);
                pr1 = myDocument.CreateNode(XmlNodeType.Element, "w", "r", WORDML_NAMESPACE);
                p1.AppendChild(pr1);
                pr1Cont = myDocument.CreateNode(XmlNodeType.Element, "w", "continuationSeparator", WORDML_NAMESPACE);
                pr1.AppendChild(pr1Cont);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);

            }
        }

        private void fn_DefaultBodyNodes()
        {
            // Every body element is later placed inside this single wx:sect, before the w:sectPr
            // added here, which stays its last child.
            bodyNode = myDocument.CreateNode(XmlNodeType.Element, "w", "body", WORDML_NAMESPACE);
            // The body goes last under the root, after docPr.
            docRoot.AppendChild(bodyNode);
            
            sectNode = myDocument.CreateNode(XmlNodeType.Element, "wx", "sect", WORDML_NAMESPACE_wx);
            bodyNode.AppendChild(sectNode);

            sectPrNode = myDocument.CreateNode(XmlNodeType.Element, "w", "sectPr", WORDML_NAMESPACE);
            sectNode.AppendChild(sectPrNode);
        }

        private void fn_DefaultHeaderFooterAndPageProperty(double PgHeight, double PgWidth,
                                                            double PgMarginTop, double PgMarginBottom, double PgMarginRight, double PgMarginLeft,
                                                            double PgMarginHeader, double PgMarginFooter, double PgMarginGutter)
        {
            try
            {
                // Headers and footers are appended to the section properties before the page
                // setup, so w:hdr and w:ftr come first inside w:sectPr, followed by pgSz, pgMar,
                // cols and docGrid.
                fn_DefaultHeader();
                fn_DefaultFooter();

                // Every page value arrives in inches and is multiplied by 1440 to give twips, then
                // rounded to two decimals.
                System.Xml.XmlNode PgSz = myDocument.CreateNode(XmlNodeType.Element, "w", "pgSz", WORDML_NAMESPACE);
                sectPrNode.AppendChild(PgSz);
                System.Xml.XmlNode PgWidthAttriabute = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);
                // With the Letter call, width 8.5 gives 12240 and height 11 gives 15840.
                PgWidthAttriabute.Value = DoubleToStringValue((PgWidth*1440),2,System.Globalization.CultureInfo.InvariantCulture);
                PgSz.Attributes.SetNamedItem(PgWidthAttriabute);
                System.Xml.XmlNode PgHeightAttriabute = myDocument.CreateNode(XmlNodeType.Attribute, "w", "h", WORDML_NAMESPACE);
                PgHeightAttriabute.Value = DoubleToStringValue((PgHeight*1440),2,System.Globalization.CultureInfo.InvariantCulture);
                PgSz.Attributes.SetNamedItem(PgHeightAttriabute);

                // Margins are converted the same way: 1 gives 1440, 0.5 gives 720, 0.25 gives 360,
                // 0.2 gives 288 and 0 gives 0.
                System.Xml.XmlNode PgMar = myDocument.CreateNode(XmlNodeType.Element, "w", "pgMar", WORDML_NAMESPACE);
                sectPrNode.AppendChild(PgMar);
                System.Xml.XmlNode top = myDocument.CreateNode(XmlNodeType.Attribute, "w", "top", WORDML_NAMESPACE);
                top.Value = DoubleToStringValue((PgMarginTop * 1440), 2,System.Globalization.CultureInfo.InvariantCulture);
                PgMar.Attributes.SetNamedItem(top);
                System.Xml.XmlNode right = myDocument.CreateNode(XmlNodeType.Attribute, "w", "right", WORDML_NAMESPACE);
                right.Value = DoubleToStringValue((PgMarginRight * 1440), 2,System.Globalization.CultureInfo.InvariantCulture);
                PgMar.Attributes.SetNamedItem(right);
                System.Xml.XmlNode bottom = myDocument.CreateNode(XmlNodeType.Attribute, "w", "bottom", WORDML_NAMESPACE);
                bottom.Value = DoubleToStringValue((PgMarginBottom * 1440),2, System.Globalization.CultureInfo.InvariantCulture);
                PgMar.Attributes.SetNamedItem(bottom);
                System.Xml.XmlNode left = myDocument.CreateNode(XmlNodeType.Attribute, "w", "left", WORDML_NAMESPACE);
                left.Value = DoubleToStringValue((PgMarginLeft * 1440), 2, System.Globalization.CultureInfo.InvariantCulture);
                PgMar.Attributes.SetNamedItem(left);
                System.Xml.XmlNode header = myDocument.CreateNode(XmlNodeType.Attribute, "w", "header", WORDML_NAMESPACE);
                header.Value = DoubleToStringValue((PgMarginHeader * 1440), 2,System.Globalization.CultureInfo.InvariantCulture);
                PgMar.Attributes.SetNamedItem(header);
                System.Xml.XmlNode footer = myDocument.CreateNode(XmlNodeType.Attribute, "w", "footer", WORDML_NAMESPACE);
                footer.Value = DoubleToStringValue((PgMarginFooter * 1440), 2, System.Globalization.CultureInfo.InvariantCulture);
                PgMar.Attributes.SetNamedItem(footer);
                System.Xml.XmlNode gutter = myDocument.CreateNode(XmlNodeType.Attribute, "w", "gutter", WORDML_NAMESPACE);
                gutter.Value = DoubleToStringValue((PgMarginGutter * 1440),2,System.Globalization.CultureInfo.InvariantCulture);
                PgMar.Attributes.SetNamedItem(gutter);

                // One column with a 720-twip column gap, and a document grid line pitch of 360
                // twips.
                System.Xml.XmlNode cols = myDocument.CreateNode(XmlNodeType.Element, "w", "cols", WORDML_NAMESPACE);
                sectPrNode.AppendChild(cols);

                System.Xml.XmlNode space = myDocument.CreateNode(XmlNodeType.Attribute, "w", "space", WORDML_NAMESPACE);
                space.Value = "720";
                cols.Attributes.SetNamedItem(space);

                System.Xml.XmlNode docGrid = myDocument.CreateNode(XmlNodeType.Element, "w", "docGrid", WORDML_NAMESPACE);
                sectPrNode.AppendChild(docGrid);

                System.Xml.XmlNode linePitch = myDocument.CreateNode(XmlNodeType.Attribute, "w", "line-pitch", WORDML_NAMESPACE);
                linePitch.Value = "360";
                docGrid.Attributes.SetNamedItem(linePitch);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);

            }
        }

        private void fn_DefaultHeader()
        {
            try
            {
                // Creates two headers in the section, even first and then odd, each holding one
                // empty paragraph in the Header style. hdrNode is reassigned to the second one, so
                // every Header location elsewhere reads and adds to the odd-page header only.
                hdrNode = myDocument.CreateNode(XmlNodeType.Element, "w", "hdr", WORDML_NAMESPACE);
                sectPrNode.AppendChild(hdrNode);
                System.Xml.XmlNode ty = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                ty.Value = "even";
                hdrNode.Attributes.SetNamedItem(ty);

                System.Xml.XmlElement pNode = fn_CreateParagraph_p();
                hdrNode.AppendChild(pNode);
                System.Xml.XmlElement pprNode = fn_ParagraphProperty_pPr(pNode, "Header", string.Empty, string.Empty);
                // pprNode is already the last child of pNode, so this append leaves the paragraph
                // as it was.
                pNode.AppendChild(pprNode);


                // The odd header replaces the even one in hdrNode; the even header stays in the
                // section untouched.
                hdrNode = myDocument.CreateNode(XmlNodeType.Element, "w", "hdr", WORDML_NAMESPACE);
                sectPrNode.AppendChild(hdrNode);
                ty = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                ty.Value = "odd";
                hdrNode.Attributes.SetNamedItem(ty);

                pNode = fn_CreateParagraph_p();
                hdrNode.AppendChild(pNode);
                pprNode = fn_ParagraphProperty_pPr(pNode, "Header", string.Empty, string.Empty);
                pNode.AppendChild(pprNode);

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);

            }
        }
        
        private void fn_DefaultFooter()
        {
            try
            {
                // Creates an even and then an odd footer, each holding one empty Footer-style
                // paragraph. ftrNode ends on the odd one, which every Footer location uses.
                ftrNode = myDocument.CreateNode(XmlNodeType.Element, "w", "ftr", WORDML_NAMESPACE);
                sectPrNode.AppendChild(ftrNode);
                System.Xml.XmlNode ty = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                ty.Value = "even";
                ftrNode.Attributes.SetNamedItem(ty);

                System.Xml.XmlElement pNode = fn_CreateParagraph_p();
                ftrNode.AppendChild(pNode);
                System.Xml.XmlElement pprNode = fn_ParagraphProperty_pPr(pNode, "Footer", string.Empty, string.Empty);
                pNode.AppendChild(pprNode);


                // Second footer, type odd, now held in ftrNode.
                ftrNode = myDocument.CreateNode(XmlNodeType.Element, "w", "ftr", WORDML_NAMESPACE);
                sectPrNode.AppendChild(ftrNode);
                ty = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                ty.Value = "odd";
                ftrNode.Attributes.SetNamedItem(ty);

                pNode = fn_CreateParagraph_p();
                ftrNode.AppendChild(pNode);
                pprNode = fn_ParagraphProperty_pPr(pNode, "Footer", string.Empty, string.Empty);
                pNode.AppendChild(pprNode);

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);

            }
        }
        #endregion
        
        #region Operations
        /// <summary>
        /// Where a table is searched for or inserted: the odd-page header, the odd-page footer or
        /// the body. main is a second name with Body's value, so every switch handles it under
        /// Body. Because the two names share a value, Enum.ToString may return either of them, and
        /// some methods write that name as a paragraph style id.
        /// </summary>
        public enum LayoutLocation{ Header, Footer, Body, main = Body }
        
        /// <summary>
        /// Merges a rectangle of cells in the first table of the chosen location by adding WordML
        /// merge markers to each cell's w:tcPr; no cell is removed. Row and column ids are 1-based
        /// here, so row 1 is the first w:tr. The insert methods use 0-based ids instead. The kind
        /// of merge is chosen from the corners and passed to fn_Merge as a string.
        /// </summary>
        public void MergeTableCells(GenericWML.LayoutLocation Location, int StartRowId, int StartColumnId, int EndRowId, int EndColumnId)
        {

            try
            {
                string type ;
                System.Xml.XmlNode DisplayNode = null;

                // Header and Footer use the cached odd-page nodes.
                switch (Location)
                {
                    case GenericWML.LayoutLocation.Header:
                        DisplayNode = hdrNode;
                        break;
                    case GenericWML.LayoutLocation.Footer:
                        DisplayNode = ftrNode;
                        break;
                    case GenericWML.LayoutLocation.Body:
                        System.Xml.XmlNodeList BodyNodeList2 = bodyNode.ChildNodes;
                        foreach (System.Xml.XmlNode node in BodyNodeList2)
                        {
                            if (node.Name == "wx:sect")
                            {
                                DisplayNode = node;
                                break;
                            }
                        }
                        // Body resolves to the w:body node itself. GetTableNode then picks the
                        // first table directly inside its wx:sect.
                        DisplayNode = bodyNode;
                        break;
                }

                // This is the first table of the location. A location holding no table gives null,
                // which leads to the translated message below.
                System.Xml.XmlNode tblNode = GetTableNode(DisplayNode);

                if (tblNode == null)
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.CellsCannotBeMergedAsTheTableIsNotFound", Properties.Settings.Default.WorkingLanguage, "Cells cannot be merged as the table is not found"), "WordML - Merge table's cells",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The counts come back as strings, rows first and then the widest row's cell
                // count, and are parsed again here. Any corner above those counts stops the merge
                // with a message; only the upper bounds are checked.
                string[] rcNode = FindRowColumnCount(DisplayNode);
                if (rcNode.Length > 0)
                {
                    if (StartRowId > Convert.ToInt16(rcNode[0]) || StartColumnId > Convert.ToInt16(rcNode[1])
                        || EndRowId > Convert.ToInt16(rcNode[0]) || EndColumnId > Convert.ToInt16(rcNode[1]))
                    {
                        MessageBox.Show("Invalid Row or column Id; \n Cells cannot be merged");
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Invalid Row or column Id; \n Cells cannot be merged");
                    return;
                }
                // For example, (2,1)-(2,4) stays in one row, so it merges horizontally.
                // (1,3)-(5,3) stays in one column, so it merges vertically. (1,1)-(3,2) is a block
                // and gets both. A single cell, where start equals end, also falls to the block
                // case.
                if (StartRowId == EndRowId && StartColumnId != EndColumnId)
                {
                    type = "Same_StartEnd_Row";
                }
                else if (StartRowId != EndRowId && StartColumnId == EndColumnId)
                {
                    type = "Same_StartEnd_Column";
                }
                else
                {
                    type = "Different_StartEnd_RowColumn";
                }
                
                // The table's own child list is passed. fn_Merge skips w:tblPr and w:tblGrid and
                // counts only the w:tr nodes.
                fn_Merge(type, tblNode.ChildNodes, StartRowId, StartColumnId, EndRowId, EndColumnId);

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);

            }
        }


        /// <summary>
        /// The same merge for a table the caller holds, with the same 1-based ids and upper-bound
        /// checks. TableNode has to be the w:tbl itself, because fn_Merge treats its direct
        /// children as the rows.
        /// </summary>
        public void MergeTableCells(XmlNode TableNode, int StartRowId, int StartColumnId, int EndRowId, int EndColumnId)
        {

            try
            {
                if (TableNode == null)
                {
                    MessageBox.Show("Cells cannot be merged as the table is not found", "WordML - Merge table's cells",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                string type;
                
                // FindRowColumnCount measures TableNode, or its first w:tbl child if it has one.
                string[] rcNode = FindRowColumnCount(TableNode);
                if (rcNode.Length > 0)
                {
                    if (StartRowId > Convert.ToInt16(rcNode[0]) || StartColumnId > Convert.ToInt16(rcNode[1])
                         || EndRowId > Convert.ToInt16(rcNode[0]) || EndColumnId > Convert.ToInt16(rcNode[1]))
                    {
                        MessageBox.Show("Invalid Row or column Id; \n Cells cannot be merged");
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Invalid Row or column Id; \n Cells cannot be merged");
                    return;
                }
                if (StartRowId == EndRowId && StartColumnId != EndColumnId)
                {
                    type = "Same_StartEnd_Row";
                }
                else if (StartRowId != EndRowId && StartColumnId == EndColumnId)
                {
                    type = "Same_StartEnd_Column";
                }
                else
                {
                    type = "Different_StartEnd_RowColumn";
                }

                // The corner test that picks the merge type is identical to the Location
                // overload's.
                fn_Merge(type, TableNode.ChildNodes, StartRowId, StartColumnId, EndRowId, EndColumnId);

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);

            }
        }


        /// <summary>
        /// Returns {rows, columns} as strings. If ParentNode has a direct w:tbl child, the first
        /// one is measured; otherwise ParentNode itself is. Rows are every w:tr below it, and
        /// columns are the largest count of w:tc below any one of those rows. GetElementsByTagName
        /// searches all descendants, so nested tables count too: a 3-row table with a 2-row table
        /// inside a cell reports 5 rows.
        /// </summary>
        public string[] FindRowColumnCount(XmlNode ParentNode)
        {
            foreach (XmlNode tbl2 in ParentNode.ChildNodes)
            {
                if (tbl2.Name == "w:tbl")
                {
                    ParentNode = tbl2;
                    break;
                }
            }
            // ParentNode must be an element here, because the cast fails for any other node type.
            XmlNodeList tr = ((XmlElement)ParentNode).GetElementsByTagName("w:tr");
            int RowIndex = tr.Count;
            int ColIndex = 0;
            XmlNodeList tc = null;
            // Each row's cell count includes cells of tables nested in that row, and the largest
            // count wins.
            foreach (XmlNode tr1 in tr)
            {
                tc = ((XmlElement)tr1).GetElementsByTagName("w:tc");
                if (tc.Count > ColIndex)
                {
                    ColIndex = tc.Count;
                }
            }
            return new string[] { RowIndex.ToString(), ColIndex.ToString() };
        }

        /// <summary>
        /// Marks cells by prepending w:hmerge or w:vmerge to each target cell's w:tcPr through
        /// fn_MergeElement. In each merged run the first cell gets val=restart and the others get a
        /// bare marker, which continues the merge. Rows are counted from 1 among the w:tr nodes in
        /// the list, and cells from 1 among the w:tc children of each row. Cells without a w:tcPr
        /// get no marker.
        /// </summary>
        public void fn_Merge(string InputType, XmlNodeList tblNodeList, int startRowId, int startColumnId, int endRowId, int endColumnId)
        {
            try
            {
                int RowIndex = 0;
                int ColumnIndex = 0;
                bool first = true;

                // InputType is one of the three strings MergeTableCells produces. Any other value
                // takes the block path in default.
                switch (InputType)
                {
                    case "Same_StartEnd_Row":

                        // Horizontal case. Only row startRowId is visited. Its cells from
                        // startColumnId to endColumnId get hmerge, and the loop stops at the first
                        // cell past endColumnId. For example, row 2 with columns 1 to 3 gives
                        // restart, continue, continue on cells 1, 2 and 3. A reversed range, with
                        // start after end, marks nothing.
                        for (int i = 0; i < tblNodeList.Count; i++)
                        {
                            if (tblNodeList[i].Name == "w:tr")
                            {
                                RowIndex++;
                                if (RowIndex == startRowId)
                                {
                                    System.Xml.XmlNodeList TrNode = tblNodeList[i].ChildNodes;

                                    for (int j = 0; j < TrNode.Count; j++)
                                    {
                                        if (TrNode[j].Name == "w:tc")
                                        {

                                            ColumnIndex++;
                                            if (ColumnIndex >= startColumnId && ColumnIndex <= endColumnId)
                                            {
                                                System.Xml.XmlNodeList tcNode = TrNode[j].ChildNodes;

                                                for (int k = 0; k < tcNode.Count; k++)
                                                {
                                                    // <w:tcPr> <w:hMerge w:val="restart"/> <w:gridSpan w:val="7"/> </w:tcPr>
                                                    if (tcNode[k].Name == "w:tcPr")
                                                    {
                                                        System.Xml.XmlElement tcPrEleNode = (System.Xml.XmlElement)tcNode[k];
                                                        // first is true only for the first marked cell of
                                                        // the call, so exactly one restart is written.
                                                        if (first)
                                                        {
                                                            fn_MergeElement(tcPrEleNode, "hmerge", "restart");
                                                            first = false;
                                                        }
                                                        else
                                                        {
                                                            fn_MergeElement(tcPrEleNode, "hmerge", string.Empty);
                                                        }
                                                    }
                                                }
                                            }
                                            else if (ColumnIndex > endColumnId)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Vertical case. In each row from startRowId to endRowId, the cell at
                    // startColumnId gets vmerge: restart in the first of those rows and a bare
                    // marker in the rest. The walk stops at the first row past endRowId.
                    case "Same_StartEnd_Column":

                        for (int i = 0; i < tblNodeList.Count; i++)
                        {
                            if (tblNodeList[i].Name == "w:tr")
                            {
                                RowIndex++;
                                if (RowIndex >= startRowId && RowIndex <= endRowId)
                                {
                                    System.Xml.XmlNodeList TrNode = tblNodeList[i].ChildNodes;

                                    for (int j = 0; j < TrNode.Count; j++)
                                    {
                                        if (TrNode[j].Name == "w:tc")
                                        {

                                            ColumnIndex++;
                                            if (ColumnIndex == startColumnId)
                                            {
                                                System.Xml.XmlNodeList tcNode = TrNode[j].ChildNodes;

                                                for (int k = 0; k < tcNode.Count; k++)
                                                {
                                                    // <w:tcPr> <w:vMerge w:val="restart"/> </w:tcPr>
                                                    if (tcNode[k].Name == "w:tcPr")
                                                    {
                                                        System.Xml.XmlElement tcPrEleNode = (System.Xml.XmlElement)tcNode[k];
                                                        if (first)
                                                        {
                                                            fn_MergeElement(tcPrEleNode, "vmerge", "restart");
                                                            first = false;
                                                        }
                                                        else
                                                        {
                                                            fn_MergeElement(tcPrEleNode, "vmerge", string.Empty);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // The column counter restarts for each visited row, so
                                    // startColumnId refers to the same position in every row.
                                    ColumnIndex = 0;
                                }
                                else if (RowIndex > endRowId)
                                    break;
                            }
                        }

                        break;
                    // Block case, first pass. Columns startColumnId to endColumnId are merged
                    // horizontally in each row of the range. first is set back to true after every
                    // row, so each row begins with its own restart.
                    default:
                        for (int i = 0; i < tblNodeList.Count; i++)
                        {
                            if (tblNodeList[i].Name == "w:tr")
                            {
                                RowIndex++;
                                if (RowIndex >= startRowId && RowIndex <= endRowId)
                                {
                                    System.Xml.XmlNodeList TrNode = tblNodeList[i].ChildNodes;

                                    for (int j = 0; j < TrNode.Count; j++)
                                    {
                                        if (TrNode[j].Name == "w:tc")
                                        {

                                            ColumnIndex++;
                                            if (ColumnIndex >= startColumnId && ColumnIndex <= endColumnId)
                                            {
                                                System.Xml.XmlNodeList tcNode = TrNode[j].ChildNodes;

                                                for (int k = 0; k < tcNode.Count; k++)
                                                {
                                                    // <w:tcPr> <w:hMerge w:val="restart"/> <w:gridSpan w:val="7"/> </w:tcPr>
                                                    if (tcNode[k].Name == "w:tcPr")
                                                    {
                                                        System.Xml.XmlElement tcPrEleNode = (System.Xml.XmlElement)tcNode[k];
                                                        if (first)
                                                        {
                                                            fn_MergeElement(tcPrEleNode, "hmerge", "restart");
                                                            first = false;
                                                        }
                                                        else
                                                        {
                                                            fn_MergeElement(tcPrEleNode, "hmerge", string.Empty);
                                                        }
                                                    }
                                                }
                                            }
                                            else if (ColumnIndex > endColumnId)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    // Resetting first per row keeps each row's horizontal merge
                                    // separate. This also leaves first true for the vertical pass.
                                    ColumnIndex = 0;
                                    first = true;
                                }
                            }
                        }

                        // Second pass. The start column is merged vertically across the same rows.
                        // Markers are prepended, so the leftmost cell of each block row ends with
                        // vmerge before hmerge. For rows 1-2 and columns 1-2: both rows get hmerge
                        // restart on cell 1 and bare hmerge on cell 2, then row 1 cell 1 gets
                        // vmerge restart and row 2 cell 1 gets bare vmerge.
                        RowIndex = 0;
                        ColumnIndex = 0;
                        for (int i = 0; i < tblNodeList.Count; i++)
                        {
                            if (tblNodeList[i].Name == "w:tr")
                            {
                                RowIndex++;
                                if (RowIndex >= startRowId && RowIndex <= endRowId)
                                {
                                    System.Xml.XmlNodeList TrNode = tblNodeList[i].ChildNodes;

                                    for (int j = 0; j < TrNode.Count; j++)
                                    {
                                        if (TrNode[j].Name == "w:tc")
                                        {

                                            ColumnIndex++;
                                            if (ColumnIndex == startColumnId)
                                            {
                                                System.Xml.XmlNodeList tcNode = TrNode[j].ChildNodes;

                                                for (int k = 0; k < tcNode.Count; k++)
                                                {
                                                    // <w:tcPr> <w:vMerge w:val="restart"/> </w:tcPr>
                                                    if (tcNode[k].Name == "w:tcPr")
                                                    {
                                                        System.Xml.XmlElement tcPrEleNode = (System.Xml.XmlElement)tcNode[k];
                                                        if (first)
                                                        {
                                                            fn_MergeElement(tcPrEleNode, "vmerge", "restart");
                                                            first = false;
                                                        }
                                                        else
                                                        {
                                                            fn_MergeElement(tcPrEleNode, "vmerge", string.Empty);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    ColumnIndex = 0;
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);

            }
        }

        /// <summary>
        /// Puts the marker element first in ParentNode, the cell's w:tcPr, rather than last. An
        /// existing marker is left in place, so merging a cell again adds another one.
        /// AddRowToExistingTable is the only code here that removes hmerge markers.
        /// </summary>
        public void fn_MergeElement(System.Xml.XmlElement ParentNode, string MergeType, string MergeVal)
        {
            try
            {
                System.Xml.XmlNode tcMergeNode = myDocument.CreateNode(XmlNodeType.Element, "w", MergeType, WORDML_NAMESPACE);
                // MergeType becomes the element's local name, so it has to be spelled the way
                // callers search for it; RemoveXmlElement looks for w:hmerge.
                ParentNode.PrependChild(tcMergeNode);

                // An empty value writes the bare element, the continuation form of a merge.
                if (MergeVal != string.Empty)
                {
                    System.Xml.XmlNode tcMergeVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                    tcMergeVal.Value = MergeVal;
                    tcMergeNode.Attributes.SetNamedItem(tcMergeVal);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : \n" + ex.Message);
            }
        }

        
        #region New Added
        
        /// <summary>
        /// Adds one paragraph of body text at the end of the body section. Only left, center or
        /// right alignment takes effect, and window control is off. The paragraph mark is always
        /// Arial 10 pt EN-US, whatever the text formatting. The text is a single run in sFont at
        /// Size points; an empty colour writes no w:color, and a Size of 0 leaves the size to the
        /// style.
        /// </summary>
        public void AddBodyText(string sText, string sFont, double Size, string sAlignment, string sColor = "", bool bBold = false, bool bItalic = false, bool bUnderLine = false)
        {
            // Inserting before sectPrNode keeps body content in call order while the section
            // properties stay last.
            System.Xml.XmlElement BodyPNode = fn_CreateParagraph_p();
            sectNode.InsertBefore(BodyPNode, sectPrNode);

            // fn_ParagraphProperty_pPr attaches the w:pPr to the paragraph itself.
            System.Xml.XmlElement PPrNode = fn_ParagraphProperty_pPr(BodyPNode, string.Empty, "off", sAlignment);
            // This w:rPr goes inside the w:pPr and formats the paragraph mark only.
            fn_RunProperty_rPr(PPrNode, "Arial", false, string.Empty, false, false, false, 10, "EN-US");

            System.Xml.XmlElement RunNode = fn_CreateRun_r();
            BodyPNode.AppendChild(RunNode);
            // This w:rPr formats the visible text and is the run's first child, ahead of the w:t
            // added next.
            fn_RunProperty_rPr(RunNode, sFont, false, sColor, bBold, bItalic, bUnderLine, Size, "EN-US");
            fn_text(RunNode, sText);
        }
        
        /// <summary>
        /// Writes the strings as consecutive runs of one body paragraph, all with the same
        /// formatting. NoOfTabs tab characters go in front of the run at index TabPosition, and the
        /// other runs get none. A TabPosition outside the array adds no tabs at all. For example,
        /// {"Total:", "42"} with TabPosition 1 and NoOfTabs 2 gives Total:, two tabs, then 42.
        /// </summary>
        public void AddBodyTextWithTab(string[] sFluidInfo, int TabPosition, int NoOfTabs,
                                        string sFont, double Size, string sAlignment, string sColor = "", 
                                        bool bBold = false, bool bItalic = false, bool bUnderLine = false)
        {
            System.Xml.XmlElement BodyPNode = fn_CreateParagraph_p();
            sectNode.InsertBefore(BodyPNode, sectPrNode);

            System.Xml.XmlElement PPrNode = fn_CreateParagraphProperty_pPr();
            BodyPNode.AppendChild(PPrNode);
            
            // Sets a left tab stop at 2880 twips (2 in) for the paragraph.
            fn_tabNode_w( PPrNode,"left", "2880");
            // The paragraph mark gets only the font, because size 0 and an empty language skip
            // those properties.
            fn_RunProperty_rPr(PPrNode, sFont, false, string.Empty, false, false, false, 0, string.Empty);
            
            for (int iText = 0; iText < sFluidInfo.Length; iText++)
            {
                // Every run, tabbed or not, gets the same run properties, and each string becomes
                // its own run.
                if (iText != TabPosition)
                {
                    System.Xml.XmlElement RunNode = fn_CreateRun_r();
                    BodyPNode.AppendChild(RunNode);
                    fn_RunProperty_rPr(RunNode, sFont, false, sColor, bBold, bItalic, bUnderLine, Size, "EN-US");
                    fn_text(RunNode, sFluidInfo[iText]);
                }
                else
                {
                    System.Xml.XmlElement RunNode = fn_CreateRun_r();
                    BodyPNode.AppendChild(RunNode);
                    fn_RunProperty_rPr(RunNode, sFont, false, sColor, bBold, bItalic, bUnderLine, Size, "EN-US");
                    for (int iTab = 0; iTab < NoOfTabs; iTab++)
                    {
                        // Each call adds one tab character, placed after the run's properties and
                        // before its text.
                        fn_tabNode_wx(RunNode, "1635", "none", "26");
                    }
                    fn_text(RunNode, sFluidInfo[iText]);
                }
            }
            

        }

        /// <summary>
        /// Variant where each string after the first carries its own tab count: sText[i] is
        /// preceded by NoOfTabs[i] tab characters. NoOfTabs[0] is never read, because the first
        /// string is written without tabs. For example, {"A", "B", "C"} with {0, 1, 2} gives A, one
        /// tab, B, two tabs, C. This method has no try/catch, so its exceptions reach the caller.
        /// </summary>
        public void AddBodyTextWithTab(string[] sText, int[] NoOfTabs,
                                        string sFont, double Size, string sAlignment, string sColor = "",
                                        bool bBold = false, bool bItalic = false, bool bUnderLine = false)
        {
            // The lengths are compared before anything is built, so a mismatch leaves the document
            // unchanged. The message text comes from FormTranslator in the working language.
            if (sText.Length != NoOfTabs.Length)
                throw new Exception(FormTranslator.Translate("SELDALIX.SSP.Message.LenghtOfTheTextArrayMustBeEqualToLenghtOfNoOfTabs", Properties.Settings.Default.WorkingLanguage, "Lenght of the Text array must be equal to lenght of No. of tabs"));

            System.Xml.XmlElement BodyPNode = fn_CreateParagraph_p();
            sectNode.InsertBefore(BodyPNode, sectPrNode);

            System.Xml.XmlElement PPrNode = fn_CreateParagraphProperty_pPr();
            BodyPNode.AppendChild(PPrNode);



            fn_tabNode_w(PPrNode, "left", "2880");
            fn_RunProperty_rPr(PPrNode, sFont, false, string.Empty, false, false, false, 0, string.Empty);

            for (int iText = 0; iText < sText.Length; iText++)
            {
                // The first string is written as a plain run with no tabs.
                if (iText == 0)
                {
                    System.Xml.XmlElement RunNode = fn_CreateRun_r();
                    BodyPNode.AppendChild(RunNode);
                    fn_RunProperty_rPr(RunNode, sFont, false, sColor, bBold, bItalic, bUnderLine, Size, "EN-US");
                    fn_text(RunNode, sText[iText]);
                }
                else
                {
                    System.Xml.XmlElement RunNode = fn_CreateRun_r();
                    BodyPNode.AppendChild(RunNode);
                    fn_RunProperty_rPr(RunNode, sFont, false, sColor, bBold, bItalic, bUnderLine, Size, "EN-US");
                    // A zero or negative count adds no tabs.
                    for (int iTab = 0; iTab < NoOfTabs[iText]; iTab++)
                    {
                        fn_tabNode_wx(RunNode, "1635", "none", "26");
                    }
                    fn_text(RunNode, sText[iText]);
                }
            }
        }
        #endregion

        #region Invalid
        
        /// <summary>
        /// What InsertTableIntoDocument made: the table node and its column widths in twips.
        /// </summary>
        public class TableLayoutProperties
        {
            /// <summary>
            /// The inserted w:tbl, already placed in the document.
            /// </summary>
            public System.Xml.XmlNode Table;
            /// <summary>
            /// The same array object the caller passed as ColumnWidth, now holding the twip widths.
            /// </summary>
            public string[] ColumnWidths;
        }

        /// <summary>
        /// Same as InsertTableIntoDoc, but returns the new table with its column widths. Both do
        /// nothing and return null when the location has no node yet.
        /// </summary>
        public GenericWML.TableLayoutProperties InsertTableIntoDocument(GenericWML.LayoutLocation Location, int NoOfRows, int NoOfColumns, string[] ColumnWidth, bool BorderVisible, bool RowCantSplit = true, double Indentation = 0)
        {
            try
            {
                // Header and Footer use the cached odd-page nodes. Body takes the first wx:sect
                // child of the body, which fn_DefaultBodyNodes created.
                System.Xml.XmlNode InsertNode = null;

                switch (Location)
                {
                    case GenericWML.LayoutLocation.Header:
                        InsertNode = hdrNode;
                        break;
                    case GenericWML.LayoutLocation.Footer:
                        InsertNode = ftrNode;
                        break;
                    case GenericWML.LayoutLocation.Body:
                        System.Xml.XmlNodeList BodyNodeList2 = bodyNode.ChildNodes;
                        foreach (System.Xml.XmlNode node in BodyNodeList2)
                        {
                            if (node.Name == "wx:sect")
                            {
                                InsertNode = node;
                                break;
                            }
                        }
                        break;
                }

                // Null here means a Header or Footer location before any layout exists, or a body
                // with no wx:sect. Nothing is built and no message is shown.
                if (InsertNode == null) return null;

                //Create Table Node - <w:tbl>
                System.Xml.XmlNode tblNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tbl", WORDML_NAMESPACE);
                // The indexer returns the first direct w:sectPr child in the WordML namespace. In
                // the body section that child is the section properties, so the table lands just
                // before them and after earlier content. Headers and footers have no such child,
                // so the reference is null, and InsertBefore with a null reference appends the
                // table at the end.
                InsertNode.InsertBefore(tblNode, InsertNode["sectPr", WORDML_NAMESPACE]);


                //Table Style Properties Node - <w:tblPr>
                System.Xml.XmlNode tblStyleNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblPr", WORDML_NAMESPACE);
                tblNode.AppendChild(tblStyleNode);

                //Normal Grid
                System.Xml.XmlNode tblStyle = myDocument.CreateNode(XmlNodeType.Element, "w", "tblStyle", WORDML_NAMESPACE);
                System.Xml.XmlNode tblStyleVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                // Every table refers to the style id TableGrid.
                tblStyleVal.Value = "TableGrid";
                tblStyle.Attributes.SetNamedItem(tblStyleVal);
                tblStyleNode.AppendChild(tblStyle);

                //Table width
                System.Xml.XmlNode tblW = myDocument.CreateNode(XmlNodeType.Element, "w", "tblW", WORDML_NAMESPACE);
                System.Xml.XmlNode tblwVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);
                // The table width is 9300 twips with type auto. The same 9300 is the total that
                // the column percentages are scaled to below.
                tblwVal.Value = "9300";
                tblW.Attributes.SetNamedItem(tblwVal);

                System.Xml.XmlNode tlbtype = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                tlbtype.Value = "auto";
                tblW.Attributes.SetNamedItem(tlbtype);
                tblStyleNode.AppendChild(tblW);

                //table Indentation  <w:tblInd>
                double indnt = 566.929133858 * Indentation;
                // Indentation is in centimetres: 566.929133858 is 1440 twips per inch divided by
                // 2.54. The result is written with ten decimals in the invariant culture, so 1.5
                // becomes 850.3937007870 and 0 becomes 0.0000000000.
                System.Xml.XmlNode tblInd = myDocument.CreateNode(XmlNodeType.Element, "w", "tblInd", WORDML_NAMESPACE);
                tblwVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);
                tblwVal.Value = indnt.ToString("0.0000000000", System.Globalization.CultureInfo.InvariantCulture);
                tblInd.Attributes.SetNamedItem(tblwVal);

                tlbtype = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                tlbtype.Value = "dxa";
                tblInd.Attributes.SetNamedItem(tlbtype);
                tblStyleNode.AppendChild(tblInd);



                // With BorderVisible, all four edges and both inside lines are drawn as single
                // lines with w:sz 4, half a point, in colour C0C0C0. With BorderVisible false, no
                // w:tblBorders element is written.
                if (BorderVisible)
                {
                    // Table Borders Node - <w:tblBorders>
                    System.Xml.XmlNode tblBordersNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblBorders", WORDML_NAMESPACE);
                    tblStyleNode.AppendChild(tblBordersNode);
                    fn_TableBorderProperty(tblBordersNode, "top", "single", "4", "10", "C0C0C0");
                    fn_TableBorderProperty(tblBordersNode, "left", "single", "4", "10", "C0C0C0");
                    fn_TableBorderProperty(tblBordersNode, "bottom", "single", "4", "10", "C0C0C0");
                    fn_TableBorderProperty(tblBordersNode, "right", "single", "4", "10", "C0C0C0");
                    fn_TableBorderProperty(tblBordersNode, "insideH", "single", "4", "10", "C0C0C0");
                    fn_TableBorderProperty(tblBordersNode, "insideV", "single", "4", "10", "C0C0C0");
                }


                System.Xml.XmlNode tblLayoutNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblLayout", WORDML_NAMESPACE);
                tblStyleNode.AppendChild(tblLayoutNode);
                System.Xml.XmlNode layoutVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                // Fixed layout keeps the given column widths instead of letting Word size columns
                // to their content.
                layoutVal.Value = "Fixed";
                tblLayoutNode.Attributes.SetNamedItem(layoutVal);


                // Cell Margin
                System.Xml.XmlNode tblCellMarNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblCellMar", WORDML_NAMESPACE);
                tblStyleNode.AppendChild(tblCellMarNode);

                // All four cell margins are 0, which overrides the 108-twip side margins of the
                // default table style.
                fn_tblCellMarElements((System.Xml.XmlElement)tblCellMarNode, "top", "0", "dxa");
                fn_tblCellMarElements((System.Xml.XmlElement)tblCellMarNode, "left", "0", "dxa");
                fn_tblCellMarElements((System.Xml.XmlElement)tblCellMarNode, "bottom", "0", "dxa");
                fn_tblCellMarElements((System.Xml.XmlElement)tblCellMarNode, "right", "0", "dxa");

                //Whether first row of the table should be formatted separately.
                System.Xml.XmlNode tblLookNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblLook", WORDML_NAMESPACE);
                System.Xml.XmlNode tblLookVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                tblLookVal.Value = "01E0";
                tblLookNode.Attributes.SetNamedItem(tblLookVal);
                tblStyleNode.AppendChild(tblLookNode);

                // Grid of the table
                System.Xml.XmlNode tblGridNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblGrid", WORDML_NAMESPACE);
                // The grid is appended after w:tblPr, and the rows follow it, the order in which
                // the image methods later read them.
                tblNode.AppendChild(tblGridNode);

                #region New CellWidth

                // values and ColumnWidth are the same array. The steps below overwrite the
                // caller's percentages in place, and TableLayoutProperties returns that same
                // array. Each entry must be a whole number; anything else throws here after the
                // table is already in the document, and the catch returns null while the partly
                // built table stays.
                string[] values = ColumnWidth;
                int totalWidth = 9300;

                double sumWidth = 0;
                for (int i = 0; i < ColumnWidth.Length; i++)
                {
                    sumWidth = sumWidth + Convert.ToInt32(ColumnWidth[i].ToString());
                }

                // The widths are percentages meant to total 100. If the total is short, the last
                // column takes the remainder in place of its own value. For example, {30, 30, 20}
                // totals 80; the first two make 60, so the last becomes 40.
                if (sumWidth != 100 && sumWidth < 100)
                {
                    int sum = 0;
                    for (int i = 0; i < ColumnWidth.Length; i++)
                    {
                        if (i < ColumnWidth.Length - 1)
                            sum += Convert.ToInt16(ColumnWidth[i]);

                        if (i == ColumnWidth.Length - 1)
                        {
                            int val = 100 - sum;
                            ColumnWidth[i] = val.ToString();
                        }
                    }

                }
                else if (sumWidth != 100 && sumWidth > 100)
                {
                    // If the total is over, the first column that pushes the running total past
                    // 100 is cut to whatever remains, and every later column becomes 0. The
                    // running total uses the original values: {60, 60, 20} runs 60, 120, 140, so
                    // the second column becomes 100 - 60 = 40 and the third 0, giving {60, 40, 0}.
                    int sum = 0;
                    for (int i = 0; i < ColumnWidth.Length; i++)
                    {
                        sum += Convert.ToInt16(ColumnWidth[i]);
                        if (sum > 100)
                            ColumnWidth[i] = (100 - (sum - Convert.ToInt16(ColumnWidth[i])) < 0) ? "0" : Convert.ToString(100 - (sum - Convert.ToInt16(ColumnWidth[i])));
                    }
                }

                // Percentages become twips of the 9300 total by integer division, which drops
                // remainders. {30, 30, 40} gives 2790, 2790, 3720, and {33, 33, 34} gives 3069,
                // 3069, 3162, both totalling 9300.
                for (int i = 0; i < values.Length; i++)
                {
                    int val = Convert.ToInt16(ColumnWidth[i].ToString());
                    values[i] = Convert.ToString((totalWidth * val) / 100);
                }

                #endregion

                // One w:gridCol is written per width. The grid may hold more or fewer columns than
                // NoOfColumns, because the two are never compared.
                for (int iCW = 0; iCW < values.Length; iCW++)
                {
                    System.Xml.XmlNode gridColNode = myDocument.CreateNode(XmlNodeType.Element, "w", "gridCol", WORDML_NAMESPACE);
                    System.Xml.XmlNode gridColW = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);
                    gridColW.Value = values[iCW];
                    gridColNode.Attributes.SetNamedItem(gridColW);
                    tblGridNode.AppendChild(gridColNode);
                }

                // NoOfRows rows, each appended to the table after the grid by fn_CreateRow_tr.
                for (int iRow = 0; iRow < NoOfRows; iRow++)
                {
                    System.Xml.XmlElement row = fn_CreateRow_tr((System.Xml.XmlElement)tblNode);

                    // With RowCantSplit, each row gets w:trPr/w:cantSplit, which keeps a row whole
                    // on one page instead of breaking it across two.
                    if (RowCantSplit)
                    {
                        // <w:tr>
                        // <w:trPr>
                        // <w:cantSplit/>
                        // </w:trPr>
                        // </w:tr>
                        System.Xml.XmlNode trPrNode = myDocument.CreateNode(XmlNodeType.Element, "w", "trPr", WORDML_NAMESPACE);
                        row.AppendChild(trPrNode);
                        System.Xml.XmlNode cantSplitNode = myDocument.CreateNode(XmlNodeType.Element, "w", "cantSplit", WORDML_NAMESPACE);
                        trPrNode.AppendChild(cantSplitNode);
                    }

                    // Every cell gets a width and a single paragraph. That paragraph has window
                    // control off and an Arial 10 pt EN-US paragraph mark, and the text,
                    // hyperlink, page-number and image methods later find it and write into it.
                    for (int iCol = 0; iCol < NoOfColumns; iCol++)
                    {
                        System.Xml.XmlElement column = fn_CreateColumn_tc(row);

                        System.Xml.XmlNode tcPrNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tcPr", WORDML_NAMESPACE);
                        column.AppendChild(tcPrNode);

                        // tcPr -- <w:tcPr><w:tcW w:w="4645" w:type="dxa"/></w:tcPr> 
                        System.Xml.XmlNode tcWNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tcW", WORDML_NAMESPACE);
                        tcPrNode.AppendChild(tcWNode);

                        System.Xml.XmlNode tcW = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);

                        // A cell beyond the last width entry gets width 0.
                        if (iCol < values.Length)
                            tcW.Value = values[iCol];
                        else
                            tcW.Value = "0";
                        tcWNode.Attributes.SetNamedItem(tcW);

                        System.Xml.XmlNode typeTcPr = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                        typeTcPr.Value = "dxa";
                        tcWNode.Attributes.SetNamedItem(typeTcPr);

                        // The cell's paragraph comes after its w:tcPr.
                        System.Xml.XmlElement P = fn_CreateParagraph_p();
                        column.AppendChild(P);

                        System.Xml.XmlElement pPr = fn_CreateParagraphProperty_pPr();
                        P.AppendChild(pPr);

                        System.Xml.XmlNode pPrs1 = myDocument.CreateNode(XmlNodeType.Element, "w", "windowControl", WORDML_NAMESPACE);
                        pPr.AppendChild(pPrs1);

                        System.Xml.XmlNode val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                        val.Value = "off";
                        pPrs1.Attributes.SetNamedItem(val);

                        // This w:rPr sits in the paragraph's w:pPr, so it sets the mark's
                        // formatting, not the text's.
                        fn_RunProperty_rPr(pPr, "Arial", false, string.Empty, false, false, false, 10, "EN-US");
                    }
                }
                // ColumnWidths now holds twip strings such as 2790, not the percentages that were
                // passed in.
                return new TableLayoutProperties { Table = tblNode, ColumnWidths = values };
            }
            catch (Exception ex)
            {
                // The message shows the error, and null tells the caller that no complete table
                // was returned.
                MessageBox.Show("Error : InsertTableIntoDocument \n" + ex.Message);
                return null;
            }
        }
        
        /// <summary>
        /// Builds the same table as InsertTableIntoDocument, step for step, and returns only the
        /// w:tbl. The caller's ColumnWidth array is overwritten with twip widths in the same way.
        /// Errors are reported under the InsertTableIntoDocument name.
        /// </summary>
        public System.Xml.XmlNode InsertTableIntoDoc(GenericWML.LayoutLocation Location, int NoOfRows, int NoOfColumns, string[] ColumnWidth, bool BorderVisible, bool RowCantSplit = true, double Indentation = 0)
        {
            try
            {
                System.Xml.XmlNode InsertNode = null;

                switch (Location)
                {
                    case GenericWML.LayoutLocation.Header:
                        InsertNode = hdrNode;
                        break;
                    case GenericWML.LayoutLocation.Footer:
                        InsertNode = ftrNode;
                        break;
                    case GenericWML.LayoutLocation.Body:
                        System.Xml.XmlNodeList BodyNodeList2 = bodyNode.ChildNodes;
                        foreach (System.Xml.XmlNode node in BodyNodeList2)
                        {
                            if (node.Name == "wx:sect")
                            {
                                InsertNode = node;
                                break;
                            }
                        }
                        break;
                }

                // Header and Footer before the layout, or a body without a section, return null
                // with no message.
                if (InsertNode == null) return null;

                //Create Table Node - <w:tbl>
                System.Xml.XmlNode tblNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tbl", WORDML_NAMESPACE);
                // The table goes before the section's w:sectPr, or is appended at the end of a
                // header or footer, exactly as in InsertTableIntoDocument.
                InsertNode.InsertBefore(tblNode, InsertNode["sectPr", WORDML_NAMESPACE]);


                //Table Style Properties Node - <w:tblPr>
                System.Xml.XmlNode tblStyleNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblPr", WORDML_NAMESPACE);
                tblNode.AppendChild(tblStyleNode);

                //Normal Grid
                System.Xml.XmlNode tblStyle = myDocument.CreateNode(XmlNodeType.Element, "w", "tblStyle", WORDML_NAMESPACE);
                System.Xml.XmlNode tblStyleVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                tblStyleVal.Value = "TableGrid";
                tblStyle.Attributes.SetNamedItem(tblStyleVal);
                tblStyleNode.AppendChild(tblStyle);

                //Table width
                System.Xml.XmlNode tblW = myDocument.CreateNode(XmlNodeType.Element, "w", "tblW", WORDML_NAMESPACE);
                System.Xml.XmlNode tblwVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);
                tblwVal.Value = "9300";
                tblW.Attributes.SetNamedItem(tblwVal);

                System.Xml.XmlNode tlbtype = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                tlbtype.Value = "auto";
                tblW.Attributes.SetNamedItem(tlbtype);
                tblStyleNode.AppendChild(tblW);

                //table Indentation  <w:tblInd>
                double indnt = 566.929133858 * Indentation;
                // Indentation is in centimetres and is converted to twips with ten decimals, as in
                // InsertTableIntoDocument.
                System.Xml.XmlNode tblInd = myDocument.CreateNode(XmlNodeType.Element, "w", "tblInd", WORDML_NAMESPACE);
                tblwVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);
                tblwVal.Value = indnt.ToString("0.0000000000", System.Globalization.CultureInfo.InvariantCulture);
                tblInd.Attributes.SetNamedItem(tblwVal);

                tlbtype = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                tlbtype.Value = "dxa";
                tblInd.Attributes.SetNamedItem(tlbtype);
                tblStyleNode.AppendChild(tblInd);



                if (BorderVisible)
                {
                    // Table Borders Node - <w:tblBorders>
                    System.Xml.XmlNode tblBordersNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblBorders", WORDML_NAMESPACE);
                    tblStyleNode.AppendChild(tblBordersNode);
                    fn_TableBorderProperty(tblBordersNode, "top", "single", "4", "10", "C0C0C0");
                    fn_TableBorderProperty(tblBordersNode, "left", "single", "4", "10", "C0C0C0");
                    fn_TableBorderProperty(tblBordersNode, "bottom", "single", "4", "10", "C0C0C0");
                    fn_TableBorderProperty(tblBordersNode, "right", "single", "4", "10", "C0C0C0");
                    fn_TableBorderProperty(tblBordersNode, "insideH", "single", "4", "10", "C0C0C0");
                    fn_TableBorderProperty(tblBordersNode, "insideV", "single", "4", "10", "C0C0C0");
                }


                System.Xml.XmlNode tblLayoutNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblLayout", WORDML_NAMESPACE);
                tblStyleNode.AppendChild(tblLayoutNode);
                System.Xml.XmlNode layoutVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                layoutVal.Value = "Fixed";
                tblLayoutNode.Attributes.SetNamedItem(layoutVal);


                // Cell Margin
                System.Xml.XmlNode tblCellMarNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblCellMar", WORDML_NAMESPACE);
                tblStyleNode.AppendChild(tblCellMarNode);

                fn_tblCellMarElements((System.Xml.XmlElement)tblCellMarNode, "top", "0", "dxa");
                fn_tblCellMarElements((System.Xml.XmlElement)tblCellMarNode, "left", "0", "dxa");
                fn_tblCellMarElements((System.Xml.XmlElement)tblCellMarNode, "bottom", "0", "dxa");
                fn_tblCellMarElements((System.Xml.XmlElement)tblCellMarNode, "right", "0", "dxa");

                //Whether first row of the table should be formatted separately.
                System.Xml.XmlNode tblLookNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblLook", WORDML_NAMESPACE);
                System.Xml.XmlNode tblLookVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                tblLookVal.Value = "01E0";
                tblLookNode.Attributes.SetNamedItem(tblLookVal);
                tblStyleNode.AppendChild(tblLookNode);

                // Grid of the table
                System.Xml.XmlNode tblGridNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblGrid", WORDML_NAMESPACE);
                tblNode.AppendChild(tblGridNode);

                #region New CellWidth

                // The same aliasing applies: the caller's array is rewritten from percentages to
                // twips, and a non-integer entry throws after the table has already been inserted.
                string[] values = ColumnWidth;
                int totalWidth = 9300;

                double sumWidth = 0;
                for (int i = 0; i < ColumnWidth.Length; i++)
                {
                    sumWidth = sumWidth + Convert.ToInt32(ColumnWidth[i].ToString());
                }

                // A short total gives the remainder to the last column, and an excess total trims
                // from the first overflowing column on, with the same rules and examples as
                // InsertTableIntoDocument.
                if (sumWidth != 100 && sumWidth < 100)
                {
                    int sum = 0;
                    for (int i = 0; i < ColumnWidth.Length; i++)
                    {
                        if (i < ColumnWidth.Length - 1)
                            sum += Convert.ToInt16(ColumnWidth[i]);

                        if (i == ColumnWidth.Length - 1)
                        {
                            int val = 100 - sum;
                            ColumnWidth[i] = val.ToString();
                        }
                    }

                }
                else if (sumWidth != 100 && sumWidth > 100)
                {
                    int sum = 0;
                    for (int i = 0; i < ColumnWidth.Length; i++)
                    {
                        sum += Convert.ToInt16(ColumnWidth[i]);
                        if (sum > 100)
                            ColumnWidth[i] = (100 - (sum - Convert.ToInt16(ColumnWidth[i])) < 0) ? "0" : Convert.ToString(100 - (sum - Convert.ToInt16(ColumnWidth[i])));
                    }
                }

                // Integer twips of the 9300 total, so {50, 50} becomes 4650 and 4650.
                for (int i = 0; i < values.Length; i++)
                {
                    int val = Convert.ToInt16(ColumnWidth[i].ToString());
                    values[i] = Convert.ToString((totalWidth * val) / 100);
                }

                #endregion

                for (int iCW = 0; iCW < values.Length; iCW++)
                {
                    System.Xml.XmlNode gridColNode = myDocument.CreateNode(XmlNodeType.Element, "w", "gridCol", WORDML_NAMESPACE);
                    System.Xml.XmlNode gridColW = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);
                    gridColW.Value = values[iCW];
                    gridColNode.Attributes.SetNamedItem(gridColW);
                    tblGridNode.AppendChild(gridColNode);
                }

                // Each row gets an optional cantSplit, then NoOfColumns cells with widths and one
                // empty paragraph apiece.
                for (int iRow = 0; iRow < NoOfRows; iRow++)
                {
                    System.Xml.XmlElement row = fn_CreateRow_tr((System.Xml.XmlElement)tblNode);

                    if (RowCantSplit)
                    {
                        // <w:tr>
                        // <w:trPr>
                        // <w:cantSplit/>
                        // </w:trPr>
                        // </w:tr>
                        System.Xml.XmlNode trPrNode = myDocument.CreateNode(XmlNodeType.Element, "w", "trPr", WORDML_NAMESPACE);
                        row.AppendChild(trPrNode);
                        System.Xml.XmlNode cantSplitNode = myDocument.CreateNode(XmlNodeType.Element, "w", "cantSplit", WORDML_NAMESPACE);
                        trPrNode.AppendChild(cantSplitNode);
                    }

                    // The cells are built exactly as in InsertTableIntoDocument, including width 0
                    // past the last width entry.
                    for (int iCol = 0; iCol < NoOfColumns; iCol++)
                    {
                        System.Xml.XmlElement column = fn_CreateColumn_tc(row);

                        System.Xml.XmlNode tcPrNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tcPr", WORDML_NAMESPACE);
                        column.AppendChild(tcPrNode);

                        // tcPr -- <w:tcPr><w:tcW w:w="4645" w:type="dxa"/></w:tcPr> 
                        System.Xml.XmlNode tcWNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tcW", WORDML_NAMESPACE);
                        tcPrNode.AppendChild(tcWNode);

                        System.Xml.XmlNode tcW = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);

                        if (iCol < values.Length)
                            tcW.Value = values[iCol];
                        else
                            tcW.Value = "0";
                        tcWNode.Attributes.SetNamedItem(tcW);

                        System.Xml.XmlNode typeTcPr = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                        typeTcPr.Value = "dxa";
                        tcWNode.Attributes.SetNamedItem(typeTcPr);

                        System.Xml.XmlElement P = fn_CreateParagraph_p();
                        column.AppendChild(P);

                        System.Xml.XmlElement pPr = fn_CreateParagraphProperty_pPr();
                        P.AppendChild(pPr);

                        System.Xml.XmlNode pPrs1 = myDocument.CreateNode(XmlNodeType.Element, "w", "windowControl", WORDML_NAMESPACE);
                        pPr.AppendChild(pPrs1);

                        System.Xml.XmlNode val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                        val.Value = "off";
                        pPrs1.Attributes.SetNamedItem(val);

                        fn_RunProperty_rPr(pPr, "Arial", false, string.Empty, false, false, false, 10, "EN-US");
                    }
                }

                // Only the table node comes back; the twip widths are left in the caller's array.
                return tblNode;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : InsertTableIntoDocument \n" + ex.Message);
                return null;
            }
        }
        
        /// <summary>
        /// Nests an existing table in one cell of the first table at the location. RowId and
        /// ColumnId are 0-based and are checked against NoOfRows and NoOfColumns, not against the
        /// table found. Table must come from this document, for example from
        /// CreateTableForPrintoutBlock, since AppendChild rejects a node created by another
        /// document. The same Table node is returned whether or not a matching cell was found.
        /// </summary>
        public System.Xml.XmlNode InsertTableIntoTable(GenericWML.LayoutLocation Location, int RowId, int ColumnId, System.Xml.XmlNode Table)
        {
            try
            {
                // Any id below 0 or above its limit stops the call with a message and a null
                // result.
                if (RowId > m_tblNoOfRows || ColumnId > m_tblNoOfColumns || RowId < 0 || ColumnId < 0)
                {
                    MessageBox.Show("Invalid Row or column Id; \n Table cannot be modified");
                    return null;
                }

                System.Xml.XmlNode SelNode = null;
                System.Xml.XmlNode myCell = null;

                switch (Location)
                {
                    case GenericWML.LayoutLocation.Header:
                        SelNode = hdrNode;
                        break;
                    case GenericWML.LayoutLocation.Footer:
                        SelNode = ftrNode;
                        break;
                    case GenericWML.LayoutLocation.Body:
                        // Body passes the w:body node. GetTableNode then returns the first table
                        // directly inside its wx:sect, skipping tables nested in cells.
                        SelNode = bodyNode;
                        break;
                }

                // Header and Footer give the first table anywhere inside the odd-page header or
                // footer.
                System.Xml.XmlNode tblNode = GetTableNode(SelNode);

                if (tblNode == null)
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.TableCannotBeModified", Properties.Settings.Default.WorkingLanguage, "Table cannot be modified:\n Table not found"));
                    return null;
                }

                int rowIndex = 0;
                int ColumnIndex = 0;

                // The loops below count from 1, so adding one lines up the 0-based id: RowId 0
                // matches the first w:tr.
                RowId = RowId + 1;

                System.Xml.XmlNodeList tblChildNodes = tblNode.ChildNodes;
                if (tblChildNodes == null)
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.TableCannotBeModified", Properties.Settings.Default.WorkingLanguage, "Table cannot be modified:\n Table not found"));
                    return null;
                }

                bool Switch = false;
                for (int i = 0; i < tblChildNodes.Count; i++)
                {

                    if (tblChildNodes[i].Name == "w:tr")
                    {
                        rowIndex = rowIndex + 1;
                        if (rowIndex == RowId)
                        {
                            System.Xml.XmlNodeList TrNode = tblChildNodes[i].ChildNodes;

                            for (int j = 0; j < TrNode.Count; j++)
                            {
                                if (TrNode[j].Name == "w:tc")
                                {
                                    ColumnIndex = ColumnIndex + 1;
                                    // ColumnId is shifted the same way, so ColumnId 0 matches the
                                    // row's first w:tc.
                                    if (ColumnIndex == ColumnId + 1)
                                    {
                                        myCell = TrNode[j];

                                        System.Xml.XmlNodeList NodeList = myCell.ChildNodes;
                                        // Appending moves Table here if it already sits elsewhere
                                        // in the tree, and places it after the cell's existing
                                        // content.
                                        myCell.AppendChild(Table);

                                        // NodeList is the cell's live child list, so it already
                                        // contains the new table. The first w:p found, the cell's
                                        // original paragraph, is moved behind the table. The cell
                                        // then reads w:tcPr, w:tbl, w:p and still ends with a
                                        // paragraph.
                                        for (int k = 0; k < myCell.ChildNodes.Count; k++)
                                        {
                                            if (NodeList[k].Name == "w:p")
                                            {
                                                System.Xml.XmlNode node = myCell.RemoveChild(NodeList[k]);
                                                myCell.AppendChild(node);
                                                Switch = true;
                                                break;
                                            }
                                        }
                                        // Setting Switch makes the cell, row and table loops all
                                        // stop after the first match.
                                        Switch = true;
                                        break;
                                    }
                                }
                                if (Switch)
                                    break;
                            }
                        }
                    }
                    if (Switch)
                        break;
                }
                // If no cell matched, Table is returned without having been placed anywhere.
                return Table;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : InsertTextIntoTable \n" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Same nesting, but the base table is chosen by BaseTableIndex, its 0-based position among
        /// the tables directly inside the body's wx:sect. Headers and footers ignore the index and
        /// give their first table. An index past the last table leads to the not-found message and
        /// a null result.
        /// </summary>
        public System.Xml.XmlNode InsertTableIntoTable(GenericWML.LayoutLocation Location, int BaseTableIndex, int RowId, int ColumnId, System.Xml.XmlNode SubTableNode)
        {
            try
            {
                if (RowId > m_tblNoOfRows || ColumnId > m_tblNoOfColumns || RowId < 0 || ColumnId < 0)
                {
                    MessageBox.Show("Invalid Row or column Id; \n Table cannot be modified");
                    return null;
                }

                System.Xml.XmlNode SelNode = null;
                System.Xml.XmlNode myCell = null;

                switch (Location)
                {
                    case GenericWML.LayoutLocation.Header:
                        SelNode = hdrNode;
                        break;
                    case GenericWML.LayoutLocation.Footer:
                        SelNode = ftrNode;
                        break;
                    case GenericWML.LayoutLocation.Body:
                        SelNode = bodyNode;
                        break;
                }

                // GetTableNode with an index queries by XPath through NameSpaceMgr, so it needs
                // the document built by DefaultWmlLayout.
                System.Xml.XmlNode tblNode = GetTableNode(SelNode, BaseTableIndex);
                if (tblNode == null)
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.TableCannotBeModified", Properties.Settings.Default.WorkingLanguage, "Table cannot be modified:\n Table not found"));
                    return null;
                }
                
                int rowIndex = 0;
                int ColumnIndex = 0;

                RowId = RowId + 1;

                System.Xml.XmlNodeList tblChildNodes = tblNode.ChildNodes;
                if (tblChildNodes == null)
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.TableCannotBeModified", Properties.Settings.Default.WorkingLanguage, "Table cannot be modified:\n Table not found"));
                    return null;
                }

                bool Switch = false;
                for (int i = 0; i < tblChildNodes.Count; i++)
                {

                    if (tblChildNodes[i].Name == "w:tr")
                    {
                        rowIndex = rowIndex + 1;
                        if (rowIndex == RowId)
                        {
                            System.Xml.XmlNodeList TrNode = tblChildNodes[i].ChildNodes;

                            for (int j = 0; j < TrNode.Count; j++)
                            {
                                if (TrNode[j].Name == "w:tc")
                                {
                                    ColumnIndex = ColumnIndex + 1;
                                    if (ColumnIndex == ColumnId + 1)
                                    {
                                        myCell = TrNode[j];

                                        System.Xml.XmlNodeList NodeList = myCell.ChildNodes;
                                        // SubTableNode goes into the cell first, and then the
                                        // cell's first paragraph is moved after it.
                                        myCell.AppendChild(SubTableNode);

                                        for (int k = 0; k < myCell.ChildNodes.Count; k++)
                                        {
                                            if (NodeList[k].Name == "w:p")
                                            {
                                                System.Xml.XmlNode node = myCell.RemoveChild(NodeList[k]);
                                                myCell.AppendChild(node);
                                                Switch = true;
                                                break;
                                            }
                                        }
                                        Switch = true;
                                        break;
                                    }
                                }
                                if (Switch)
                                    break;
                            }
                        }
                    }
                    if (Switch)
                        break;
                }
                // The sub-table comes back whether or not it was placed.
                return SubTableNode;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : InsertTextIntoTable \n" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Same nesting into a table the caller holds directly. RowId and ColumnId are still
        /// checked against NoOfRows and NoOfColumns, so those must suit this parent table.
        /// </summary>
        public System.Xml.XmlNode InsertTableIntoTable(System.Xml.XmlNode ParentTableNode, int RowId, int ColumnId, System.Xml.XmlNode Table)
        {
            try
            {
                // These limits come from the properties, not from ParentTableNode's real size.
                if (RowId > m_tblNoOfRows || ColumnId > m_tblNoOfColumns || RowId < 0 || ColumnId < 0)
                {
                    MessageBox.Show("Invalid Row or column Id; \n Table cannot be modified");
                    return null;
                }

                System.Xml.XmlNode myCell = null;

                // The parent table is used as given, with no location lookup.
                System.Xml.XmlNode tblNode = ParentTableNode;

                if (tblNode == null)
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.TableCannotBeModified", Properties.Settings.Default.WorkingLanguage, "Table cannot be modified:\n Table not found"));
                    return null;
                }

                int rowIndex = 0;
                int ColumnIndex = 0;

                RowId = RowId + 1;

                System.Xml.XmlNodeList tblChildNodes = tblNode.ChildNodes;
                if (tblChildNodes == null)
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.TableCannotBeModified", Properties.Settings.Default.WorkingLanguage, "Table cannot be modified:\n Table not found"));
                    return null;
                }

                bool Switch = false;
                for (int i = 0; i < tblChildNodes.Count; i++)
                {

                    if (tblChildNodes[i].Name == "w:tr")
                    {
                        rowIndex = rowIndex + 1;
                        if (rowIndex == RowId)
                        {
                            System.Xml.XmlNodeList TrNode = tblChildNodes[i].ChildNodes;

                            for (int j = 0; j < TrNode.Count; j++)
                            {
                                if (TrNode[j].Name == "w:tc")
                                {
                                    ColumnIndex = ColumnIndex + 1;
                                    if (ColumnIndex == ColumnId + 1)
                                    {
                                        myCell = TrNode[j];

                                        System.Xml.XmlNodeList NodeList = myCell.ChildNodes;
                                        // As in the other overloads, the cell's original paragraph
                                        // is moved after the nested table right after this append.
                                        myCell.AppendChild(Table);

                                        for (int k = 0; k < myCell.ChildNodes.Count; k++)
                                        {
                                            if (NodeList[k].Name == "w:p")
                                            {
                                                System.Xml.XmlNode node = myCell.RemoveChild(NodeList[k]);
                                                myCell.AppendChild(node);
                                                Switch = true;
                                                break;
                                            }
                                        }
                                        Switch = true;
                                        break;
                                    }
                                }
                                if (Switch)
                                    break;
                            }
                        }
                    }
                    if (Switch)
                        break;
                }
                return Table;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : InsertTextIntoTable \n" + ex.Message);
                return null;
            }
        }
        
        /// <summary>
        /// Builds a table like InsertTableIntoDocument's but leaves it detached, for the caller to
        /// place, for example with InsertTableIntoTable. It writes no cell margins, always uses
        /// zero indentation, and does not force the widths to total 100. Nothing here is caught, so
        /// a bad width or null argument throws straight to the caller.
        /// </summary>
        public System.Xml.XmlNode CreateTableForPrintoutBlock(int NoOfRows, int NoOfColumns, string[] ColumnWidth, bool BorderVisible)
        {
            // The table is created by myDocument, which is what lets it be appended into this
            // document later.
            System.Xml.XmlNode tblNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tbl", WORDML_NAMESPACE);

            //Table Style Properties Node - <w:tblPr>
            System.Xml.XmlNode tblStyleNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblPr", WORDML_NAMESPACE);
            tblNode.AppendChild(tblStyleNode);

            //Normal Grid
            System.Xml.XmlNode tblStyle = myDocument.CreateNode(XmlNodeType.Element, "w", "tblStyle", WORDML_NAMESPACE);
            System.Xml.XmlNode tblStyleVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
            tblStyleVal.Value = "TableGrid";
            tblStyle.Attributes.SetNamedItem(tblStyleVal);
            tblStyleNode.AppendChild(tblStyle);

            //Table width
            System.Xml.XmlNode tblW = myDocument.CreateNode(XmlNodeType.Element, "w", "tblW", WORDML_NAMESPACE);
            System.Xml.XmlNode tblwVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);
            tblwVal.Value = "9300";
            tblW.Attributes.SetNamedItem(tblwVal);
            System.Xml.XmlNode tlbtype = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
            tlbtype.Value = "auto";
            tblW.Attributes.SetNamedItem(tlbtype);
            tblStyleNode.AppendChild(tblW);


            //table Indentation  <w:tblInd>
            double indnt = 0;
            // The indent is fixed at 0 and written with ten decimals, 0.0000000000.
            System.Xml.XmlNode tblInd = myDocument.CreateNode(XmlNodeType.Element, "w", "tblInd", WORDML_NAMESPACE);
            tblwVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);
            tblwVal.Value = indnt.ToString("0.0000000000", System.Globalization.CultureInfo.InvariantCulture);
            tblInd.Attributes.SetNamedItem(tblwVal);

            tlbtype = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
            tlbtype.Value = "dxa";
            tblInd.Attributes.SetNamedItem(tlbtype);
            tblStyleNode.AppendChild(tblInd);



            // Borders follow the same rule as in the inserted tables: six single, half-point lines
            // in C0C0C0 when BorderVisible is true.
            if (BorderVisible)
            {
                // Table Borders Node - <w:tblBorders>
                System.Xml.XmlNode tblBordersNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblBorders", WORDML_NAMESPACE);
                tblStyleNode.AppendChild(tblBordersNode);
                fn_TableBorderProperty(tblBordersNode, "top", "single", "4", "10", "C0C0C0");
                fn_TableBorderProperty(tblBordersNode, "left", "single", "4", "10", "C0C0C0");
                fn_TableBorderProperty(tblBordersNode, "bottom", "single", "4", "10", "C0C0C0");
                fn_TableBorderProperty(tblBordersNode, "right", "single", "4", "10", "C0C0C0");
                fn_TableBorderProperty(tblBordersNode, "insideH", "single", "4", "10", "C0C0C0");
                fn_TableBorderProperty(tblBordersNode, "insideV", "single", "4", "10", "C0C0C0");
            }


            // Fixed layout holds the column widths computed below.
            System.Xml.XmlNode tblLayoutNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblLayout", WORDML_NAMESPACE);
            tblStyleNode.AppendChild(tblLayoutNode);
            System.Xml.XmlNode layoutVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
            layoutVal.Value = "Fixed";
            tblLayoutNode.Attributes.SetNamedItem(layoutVal);


            //Whether first row of the table should be formatted separately.
            System.Xml.XmlNode tblLookNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblLook", WORDML_NAMESPACE);
            System.Xml.XmlNode tblLookVal = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
            tblLookVal.Value = "01E0";
            tblLookNode.Attributes.SetNamedItem(tblLookVal);
            tblStyleNode.AppendChild(tblLookNode);

            // Grid of the table
            System.Xml.XmlNode tblGridNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tblGrid", WORDML_NAMESPACE);
            tblNode.AppendChild(tblGridNode);


            // Widths are percentages of 9302.4 twips, not the 9300 used by the inserted tables,
            // and are not normalised. Each is parsed in the invariant culture, so the decimal
            // point is a dot, and rounded to two decimals: {25, 75} becomes 2325.6 and 6976.8. The
            // results are written back into the caller's array.
            double totalRowWidth = 9302.4;

            for (int iCW = 0; iCW < ColumnWidth.Length; iCW++)
            {
                // A value that is not a number throws a FormatException here, and the table built
                // so far is never returned.
                double w = System.Convert.ToDouble(ColumnWidth[iCW],System.Globalization.CultureInfo.InvariantCulture);
                ColumnWidth[iCW] = DoubleToStringValue((totalRowWidth * w /100), 2, System.Globalization.CultureInfo.InvariantCulture);
            }

            // One w:gridCol per entry, now in twips.
            for (int iCW = 0; iCW < ColumnWidth.Length; iCW++)
            {
                System.Xml.XmlNode gridColNode = myDocument.CreateNode(XmlNodeType.Element, "w", "gridCol", WORDML_NAMESPACE);
                System.Xml.XmlNode gridColW = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);
                gridColW.Value = ColumnWidth[iCW];
                gridColNode.Attributes.SetNamedItem(gridColW);
                tblGridNode.AppendChild(gridColNode);
            }

            // Rows have no w:trPr, so they may split across pages.
            for (int iRow = 0; iRow < NoOfRows; iRow++)
            {
                System.Xml.XmlElement row = fn_CreateRow_tr((System.Xml.XmlElement)tblNode);


                for (int iCol = 0; iCol < NoOfColumns; iCol++)
                {
                    System.Xml.XmlElement column = fn_CreateColumn_tc(row);

                    System.Xml.XmlNode tcPrNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tcPr", WORDML_NAMESPACE);
                    column.AppendChild(tcPrNode);

                    // tcPr -- <w:tcPr><w:tcW w:w="4645" w:type="dxa"/></w:tcPr> 
                    System.Xml.XmlNode tcWNode = myDocument.CreateNode(XmlNodeType.Element, "w", "tcW", WORDML_NAMESPACE);
                    tcPrNode.AppendChild(tcWNode);

                    System.Xml.XmlNode tcW = myDocument.CreateNode(XmlNodeType.Attribute, "w", "w", WORDML_NAMESPACE);
                    // Cells beyond the number of widths get width 0.
                    if (iCol < ColumnWidth.Length)
                        tcW.Value = ColumnWidth[iCol];
                    else
                        tcW.Value = "0";
                    tcWNode.Attributes.SetNamedItem(tcW);

                    System.Xml.XmlNode typeTcPr = myDocument.CreateNode(XmlNodeType.Attribute, "w", "type", WORDML_NAMESPACE);
                    typeTcPr.Value = "dxa";
                    tcWNode.Attributes.SetNamedItem(typeTcPr);


                    System.Xml.XmlElement P = fn_CreateParagraph_p();
                    column.AppendChild(P);

                    System.Xml.XmlElement pPr = fn_CreateParagraphProperty_pPr();
                    P.AppendChild(pPr);

                    System.Xml.XmlNode pPrs1 = myDocument.CreateNode(XmlNodeType.Element, "w", "windowControl", WORDML_NAMESPACE);
                    pPr.AppendChild(pPrs1);

                    System.Xml.XmlNode val = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                    val.Value = "off";
                    pPrs1.Attributes.SetNamedItem(val);

                    fn_RunProperty_rPr(pPr, "Arial", false, string.Empty, false, false, false, 10, "EN-US");
                }
            }
            // The returned table is not attached anywhere yet.
            return tblNode;
        }
        #endregion

        #region old fn_AddRowToExistingTable
        /// <summary>
        /// Appends a deep copy of the last w:tr found anywhere under TableNode to that row's own
        /// parent. It then empties the first paragraph of each copied cell, removing its properties
        /// and runs together. Any other paragraphs in a cell keep their content. A table without
        /// rows is left unchanged. Unlike AddRowToExistingTable, it keeps any merge markers in the
        /// copy.
        /// </summary>
        public void AddRowToExistingTableOld(System.Xml.XmlNode TableNode)
        {
            if (TableNode == null)
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.UnableToAddTheRowToTheTable", Properties.Settings.Default.WorkingLanguage, "Unable to add the row to the table"), "Invalid Action", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // GetElementsByTagName looks at all descendants, so rows of nested tables are included
            // in this list.
            XmlNodeList trNodeList = ((XmlElement)TableNode).GetElementsByTagName("w:tr");

            if (trNodeList.Count > 0)
            {
                // Clone is a deep copy, so the new row brings its w:trPr and each cell's w:tcPr,
                // widths included.
                XmlElement trNode = (XmlElement)trNodeList[trNodeList.Count - 1].Clone();
                XmlNodeList tcNodeList = trNode.GetElementsByTagName("w:tc");

                foreach (XmlElement tcNode in tcNodeList)
                {
                    // The first w:p in document order within each copied cell is the one that gets
                    // emptied.
                    XmlNodeList tcpNodeList = tcNode.GetElementsByTagName("w:p");

                    foreach (XmlElement ele in tcpNodeList)
                    {
                        XmlNodeList runNodeList = ele.GetElementsByTagName("w:r");
                        if (runNodeList == null)
                            break;
                        // RemoveAll clears both children and attributes, so the paragraph loses
                        // its w:pPr as well as its runs.
                        ele.RemoveAll();
                        break;
                    }
                }

                // The copied row goes to the end of the parent of the row it was copied from,
                // normally the table.
                XmlNode parentNode = trNodeList[trNodeList.Count - 1].ParentNode;
                parentNode.AppendChild(trNode);
            }
        }
        #endregion

        /// <summary>
        /// Adds a blank row shaped like the last one. The last w:tr under TableNode is deep-copied,
        /// and every w:hmerge is stripped from each copied cell so the new row is not merged
        /// across. The first paragraph of each cell is emptied of properties and runs. The copy
        /// keeps widths, cantSplit and any w:vmerge markers, and is appended after the row it was
        /// copied from.
        /// </summary>
        public void AddRowToExistingTable(System.Xml.XmlNode TableNode)
        {
            if (TableNode == null)
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.UnableToAddTheRowToTheTable", Properties.Settings.Default.WorkingLanguage, "Unable to add the row to the table"), "Invalid Action", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Rows of nested tables are included, since the search covers all descendants.
            XmlNodeList trNodeList = ((XmlElement)TableNode).GetElementsByTagName("w:tr");

            if (trNodeList.Count > 0)
            {
                // A deep copy: cell widths and row properties carry over to the new row.
                XmlElement trNode = (XmlElement)trNodeList[trNodeList.Count - 1].Clone();
                XmlNodeList tcNodeList = trNode.GetElementsByTagName("w:tc");

                foreach (XmlElement tcNode in tcNodeList)
                {
                    // Names are matched with the w prefix, as fn_MergeElement writes them.
                    RemoveXmlElement(tcNode, "w:hmerge");
                    XmlNodeList tcpNodeList = tcNode.GetElementsByTagName("w:p");

                    foreach (XmlElement ele in tcpNodeList)
                    {
                        XmlNodeList tcpNodeList1 = ele.GetElementsByTagName("w:r");
                        if (tcpNodeList1 == null) // Delete the contents only if <r> is not null so that we don't end up with errors in WordML in future attempts to change the contents.
                            break;
                        // The emptied paragraph has no w:pPr left, so text written into it later
                        // in place gets no paragraph style or alignment.
                        ele.RemoveAll();
                        break;
                    }
                }


                // The copy lands after the last row, at the end of its parent.
                XmlNode parentNode = trNodeList[trNodeList.Count - 1].ParentNode;
                parentNode.AppendChild(trNode);
            }
        }

        /// <summary>
        /// Removes elements named TagName, prefix included, from the subtree of MainNode.
        /// </summary>
        private void RemoveXmlElement(XmlElement MainNode, string TagName)
        {
            // The descendant search first confirms that at least one match exists somewhere below
            // MainNode.
            XmlNodeList tagNodes =  MainNode.GetElementsByTagName(TagName);
            if (tagNodes.Count > 0)
            {
                for (int i = 0; i < MainNode.ChildNodes.Count; i++)
                {
                    // Direct children with the name are removed, and other children that have
                    // children of their own are searched the same way. Each child that has
                    // children is treated as an element.
                    if (MainNode.ChildNodes[i].Name.Equals(TagName))
                    {
                        MainNode.RemoveChild(MainNode.ChildNodes[i]);
                    }
                    else if (MainNode.ChildNodes[i].HasChildNodes)
                    {
                        // Recursion reaches markers nested deeper, such as w:hmerge inside a
                        // cell's w:tcPr.
                        RemoveXmlElement((XmlElement)MainNode.ChildNodes[i], TagName);
                    }
                }
            }
        }
       
        /// <summary>
        /// Writes a run of formatted text into one cell of the first table at the location. RowId
        /// and ColumnId are 0-based and checked against NoOfRows and NoOfColumns. The target
        /// paragraph is the last w:p directly in the cell. With NextLine, the text goes into a new
        /// paragraph at the end of the cell; otherwise it is appended to that last paragraph.
        /// </summary>
        public void InsertTextIntoTable(GenericWML.LayoutLocation Location, int RowId, int ColumnId, bool NextLine, string Data,
                                        string Font, double Size, System.Drawing.Color color, string Alignment,
                                        bool Bold, bool Italic, bool UnderLine)
        {
            try
            {
                // Ids run from 0 up to NoOfRows and NoOfColumns inclusive. Anything outside shows
                // a message and returns.
                if (RowId > m_tblNoOfRows || ColumnId > m_tblNoOfColumns || RowId < 0 || ColumnId < 0)
                {
                    MessageBox.Show("Invalid Row or column Id; \n Table cannot be modified");
                    return;
                }

                System.Xml.XmlNode SelNode = null;
                System.Xml.XmlNode myCell = null;
                System.Xml.XmlNode myParaNode = null;


                // Header and Footer use the odd-page nodes, and Body uses the w:body node.
                switch (Location)
                {
                    case GenericWML.LayoutLocation.Header:
                        SelNode = hdrNode;
                        break;
                    case GenericWML.LayoutLocation.Footer:
                        SelNode = ftrNode;
                        break;
                    case GenericWML.LayoutLocation.Body:
                        SelNode = bodyNode;
                        break;
                }

                // Takes the first table of the location, skipping nested tables in the body.
                System.Xml.XmlNode tblNode = GetTableNode(SelNode);

                if (tblNode == null)
                {
                    // A location without a table returns silently, with no message.
                    return;
                }

                int rowIndex = 0;
                int ColumnIndex = 0;

                // The row and cell counters below start at 1, so the 0-based ids are shifted by
                // one.
                RowId = RowId + 1;

                System.Xml.XmlNodeList tblChildNodes = tblNode.ChildNodes;
                if (tblChildNodes == null)
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.TableCannotBeModified", Properties.Settings.Default.WorkingLanguage, "Table cannot be modified:\n Table not found"));
                    return;
                }
                
                for (int i = 0; i < tblChildNodes.Count; i++)
                {

                    if (tblChildNodes[i].Name == "w:tr")
                    {
                        rowIndex = rowIndex + 1;
                        if (rowIndex == RowId)
                        {
                            System.Xml.XmlNodeList TrNode = tblChildNodes[i].ChildNodes;

                            for (int j = 0; j < TrNode.Count; j++)
                            {
                                if (TrNode[j].Name == "w:tc")
                                {
                                    ColumnIndex = ColumnIndex + 1;
                                    // Every row and cell is walked with no early exit, and only
                                    // the matching cell is recorded.
                                    if (ColumnIndex == ColumnId + 1)
                                    {
                                        myCell = TrNode[j];

                                        System.Xml.XmlNodeList PNode = myCell.ChildNodes;
                                        for (int k = 0; k < PNode.Count; k++)
                                        {
                                            if (PNode[k].Name == "w:p")
                                            {
                                                // No break follows, so myParaNode ends on the last
                                                // paragraph directly in the cell.
                                                myParaNode = PNode[k];
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // If no cell matched, myCell and myParaNode are still null, and the append in
                // either branch throws. The catch turns that into a message.
                if (NextLine)
                {
                    System.Xml.XmlElement P = fn_CreateParagraph_p();
                    // The new paragraph goes at the end of the cell, after its existing paragraphs
                    // and any nested table.
                    myCell.AppendChild(P);

                    System.Xml.XmlElement pPr = fn_CreateParagraphProperty_pPr();
                    P.AppendChild(pPr);


                    System.Xml.XmlNode pStyleNode = myDocument.CreateNode(XmlNodeType.Element, "w", "pStyle", WORDML_NAMESPACE);
                    pPr.AppendChild(pStyleNode);
                    System.Xml.XmlNode pStyleAtt = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                    // The style id is the enum's name from ToString.
                    pStyleAtt.Value = Location.ToString();
                    pStyleNode.Attributes.SetNamedItem(pStyleAtt);

                    System.Xml.XmlNode pAlgt = myDocument.CreateNode(XmlNodeType.Element, "w", "jc", WORDML_NAMESPACE);
                    pPr.AppendChild(pAlgt);
                    System.Xml.XmlNode pAlgtAtt = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                    // Alignment is written as given here, without the check and the fixed
                    // lowercase set used in the in-place branch.
                    pAlgtAtt.Value = Alignment;
                    pAlgt.Attributes.SetNamedItem(pAlgtAtt);

                    System.Xml.XmlElement run = fn_CreateRun_r();
                    P.AppendChild(run);

                    // The colour drops its alpha byte and becomes six hex digits. Color.Red, ARGB
                    // FFFF0000, gives FF0000, which fn_RunProperty_rPr lowercases to ff0000.
                    fn_RunProperty_rPr(run, Font, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), Bold, Italic, UnderLine, Size, "EN-US");
                    fn_text(run, Data);
                }
                else
                {
                    System.Xml.XmlNodeList runNodeList = myParaNode.ChildNodes;
                    int index = 0;
                    // The count check lets an empty paragraph (as AddRowToExistingTable leaves the
                    // first one of each copied cell) be filled without looking for w:pPr.
                    if ((runNodeList.Count > 0) && (runNodeList[index].Name == "w:pPr"))
                    {
                        // <w:pPr> <w:jc w:val="left"/> </w:pPr>
                        if (Alignment != string.Empty)
                        {
                            // Alignment is case-sensitive here: only lowercase left, center or
                            // right changes the paragraph.
                            if ((Alignment == "left") || (Alignment == "center") || (Alignment == "right"))
                            {
                                System.Xml.XmlNode jcNode = myDocument.CreateNode(XmlNodeType.Element, "w", "jc", WORDML_NAMESPACE);
                                System.Xml.XmlElement runNode = (System.Xml.XmlElement)runNodeList[0];
                                // In place mode the paragraph keeps one w:jc: an earlier one gives
                                // way to this call's.
                                if (runNode["jc", WORDML_NAMESPACE] != null)
                                    runNode.RemoveChild(runNode["jc", WORDML_NAMESPACE]);
                                // InsertAfter with a null reference inserts at the front, so
                                // without a w:pStyle the new w:jc becomes the first child of
                                // w:pPr.
                                runNode.InsertAfter(jcNode, runNode["pStyle", WORDML_NAMESPACE]);
                                System.Xml.XmlNode value = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                                value.Value = Alignment;
                                jcNode.Attributes.SetNamedItem(value);
                            }
                        }
                    }

                    // The run goes after anything already in the paragraph, so repeated calls on
                    // one cell put their text side by side in call order.
                    System.Xml.XmlElement run = fn_CreateRun_r();
                    myParaNode.AppendChild(run);

                    fn_RunProperty_rPr(run, Font, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), Bold, Italic, UnderLine, Size, "EN-US");
                    fn_text(run, Data);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : InsertTextIntoTable \n" + ex.Message);

            }
        }
        
        /// <summary>
        /// The same text insertion for a table the caller holds, with three differences. It writes
        /// into the first paragraph of the cell rather than the last. A NextLine paragraph is
        /// styled Body Table. The ids are not checked against NoOfRows and NoOfColumns. It returns
        /// TableNode on success and null after a failure.
        /// </summary>
        public System.Xml.XmlNode InsertTextIntoTable(System.Xml.XmlNode TableNode, int RowId, int ColumnId, bool NextLine, string Data,
                                       string Font, double Size, System.Drawing.Color color, string Alignment,
                                       bool Bold, bool Italic, bool UnderLine)
        {
            try
            {
                System.Xml.XmlNode myCell = null;
                System.Xml.XmlNode myParaNode = null;

                // A null table shows the translated not-found message and returns null.
                if (TableNode == null)
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.TableCannotBeModified", Properties.Settings.Default.WorkingLanguage, "Table cannot be modified:\n Table not found"));
                    return null;
                }

                int rowIndex = 0;
                int ColumnIndex = 0;

                // The 0-based ids are shifted to match the counters, which start at 1.
                RowId = RowId + 1;

                System.Xml.XmlNodeList tblChildNodes = TableNode.ChildNodes;
                if (tblChildNodes == null)
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.TableCannotBeModified", Properties.Settings.Default.WorkingLanguage, "Table cannot be modified:\n Table not found"));
                    return null;
                }

                for (int i = 0; i < tblChildNodes.Count; i++)
                {

                    if (tblChildNodes[i].Name == "w:tr")
                    {
                        rowIndex = rowIndex + 1;
                        if (rowIndex == RowId)
                        {
                            System.Xml.XmlNodeList TrNode = tblChildNodes[i].ChildNodes;

                            for (int j = 0; j < TrNode.Count; j++)
                            {
                                if (TrNode[j].Name == "w:tc")
                                {
                                    ColumnIndex = ColumnIndex + 1;
                                    if (ColumnIndex == ColumnId + 1)
                                    {
                                        myCell = TrNode[j];

                                        System.Xml.XmlNodeList PNode = myCell.ChildNodes;
                                        for (int k = 0; k < PNode.Count; k++)
                                        {
                                            if (PNode[k].Name == "w:p")
                                            {
                                                // break keeps the first paragraph of the cell; the
                                                // Location overload keeps the last.
                                                myParaNode = PNode[k];
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (NextLine)
                {
                    System.Xml.XmlElement P = fn_CreateParagraph_p();
                    myCell.AppendChild(P);

                    System.Xml.XmlElement pPr = fn_CreateParagraphProperty_pPr();
                    P.AppendChild(pPr);
                    System.Xml.XmlNode pStyleNode = myDocument.CreateNode(XmlNodeType.Element, "w", "pStyle", WORDML_NAMESPACE);
                    pPr.AppendChild(pStyleNode);
                    System.Xml.XmlNode pStyleAtt = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                    // The style id is written literally as Body Table.
                    pStyleAtt.Value = "Body Table";
                    pStyleNode.Attributes.SetNamedItem(pStyleAtt);
                    System.Xml.XmlNode pAlgt = myDocument.CreateNode(XmlNodeType.Element, "w", "jc", WORDML_NAMESPACE);
                    pPr.AppendChild(pAlgt);
                    System.Xml.XmlNode pAlgtAtt = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                    pAlgtAtt.Value = Alignment;
                    pAlgt.Attributes.SetNamedItem(pAlgtAtt);

                    System.Xml.XmlElement run = fn_CreateRun_r();
                    P.AppendChild(run);
                    fn_RunProperty_rPr(run, Font, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), Bold, Italic, UnderLine, Size, "EN-US");
                    fn_text(run, Data);
                    // The same table node comes back, now holding the new paragraph.
                    return TableNode;
                }
                else
                {
                    System.Xml.XmlNodeList runNodeList = myParaNode.ChildNodes;
                    int index = 0;
                    if ((runNodeList.Count > 0) && (runNodeList[index].Name == "w:pPr"))
                    {
                        // <w:pPr> <w:jc w:val="left"/> </w:pPr>
                        if (Alignment != string.Empty)
                        {
                            if ((Alignment == "left") || (Alignment == "center") || (Alignment == "right"))
                            {
                                System.Xml.XmlNode jcNode = myDocument.CreateNode(XmlNodeType.Element, "w", "jc", WORDML_NAMESPACE);
                                System.Xml.XmlElement runNode = (System.Xml.XmlElement)runNodeList[0];
                                if (runNode["jc", WORDML_NAMESPACE] != null)
                                    runNode.RemoveChild(runNode["jc", WORDML_NAMESPACE]);
                                runNode.InsertAfter(jcNode, runNode["pStyle", WORDML_NAMESPACE]);
                                System.Xml.XmlNode value = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                                value.Value = Alignment;
                                jcNode.Attributes.SetNamedItem(value);
                            }
                        }
                    }

                    System.Xml.XmlElement run = fn_CreateRun_r();
                    myParaNode.AppendChild(run);
                    fn_RunProperty_rPr(run, Font, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), Bold, Italic, UnderLine, Size, "EN-US");
                    fn_text(run, Data);

                    // Returned after the run is appended to the cell's first paragraph.
                    return TableNode;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : InsertTextIntoTable \n" + ex.Message);
                // Any exception, including an id that matched no cell, ends in a message and null.
                return null;
            }
        }

        /// <summary>
        /// Finds the table a Location-based method works on. For w:body it takes the first wx:sect
        /// and returns the first w:tbl whose parent is that section, skipping tables nested in
        /// cells. For a header or footer it returns the first w:tbl anywhere inside, nested or not.
        /// Any other node, or no table, gives null, and a null ParentNode throws.
        /// </summary>
        private System.Xml.XmlNode GetTableNode(System.Xml.XmlNode ParentNode)
        {
            System.Xml.XmlNodeList lstSect = null;
            System.Xml.XmlElement elmntSectd = null;
            System.Xml.XmlNodeList lstTblChild = null;
            System.Xml.XmlNode tblNode = null;

            switch (ParentNode.Name)
            {
                // A body without a wx:sect leaves elmntSectd null, and the next call on it throws.
                case "w:body":
                    lstSect = ((XmlElement)ParentNode).GetElementsByTagName("wx:sect");
                    elmntSectd = (XmlElement)lstSect[0];
                    lstTblChild = elmntSectd.GetElementsByTagName("w:tbl");

                    for (int jj = 0; jj < lstTblChild.Count; jj++)
                    {
                        // The parent test keeps only top-level tables of the section. The name
                        // test repeats what the search already guarantees.
                        if ((lstTblChild[jj].Name == "w:tbl") && (lstTblChild[jj].ParentNode.Name == "wx:sect"))
                        {
                            tblNode = lstTblChild[jj];
                            break;
                        }
                    }
                    break;

                // Tables are appended directly to the header, but the search also sees tables
                // nested inside them.
                case "w:hdr":
                    lstTblChild = ((XmlElement)ParentNode).GetElementsByTagName("w:tbl");
                    // Indexing past the end of an XmlNodeList gives null, so a header without a
                    // table yields null rather than an exception.
                    tblNode = lstTblChild[0];
                    break;

                case "w:ftr":
                    lstTblChild = ((XmlElement)ParentNode).GetElementsByTagName("w:tbl");
                    tblNode = lstTblChild[0];
                    break;
            } 

            return tblNode;
        }

        /// <summary>
        /// Indexed form. For the body, it returns the TableIndex-th table (0-based) directly inside
        /// wx:sect, found by XPath through NameSpaceMgr. An index past the last table gives null.
        /// Headers and footers ignore the index and return their first table. Exceptions are passed
        /// on to the caller unchanged.
        /// </summary>
        internal System.Xml.XmlNode GetTableNode(System.Xml.XmlNode ParentNode, int TableIndex)
        {
            System.Xml.XmlNodeList lstSect = null;
            System.Xml.XmlNode tblNode = null;
            

            try
            {
                switch (ParentNode.Name)
                {
                    case "w:body":

                        tblNode = ((XmlElement)ParentNode).SelectSingleNode("wx:sect/w:tbl['" + TableIndex + "']", this.NameSpaceMgr);

                        // The prefixed path needs NameSpaceMgr, so it works only after
                        // DefaultWmlLayout has created the document.
                        lstSect = ((XmlElement)ParentNode).SelectNodes("wx:sect/w:tbl", this.NameSpaceMgr);
                        // The index is 0-based and counts only tables that are direct children of
                        // the section, in document order.
                        tblNode = lstSect[TableIndex];

                        break;

                    // For headers and footers the index plays no part.
                    case "w:hdr":
                        lstSect = ((XmlElement)ParentNode).GetElementsByTagName("w:tbl");
                        tblNode = lstSect[0];
                        break;

                    case "w:ftr":
                        lstSect = ((XmlElement)ParentNode).GetElementsByTagName("w:tbl");
                        tblNode = lstSect[0];
                        break;
                }

                return tblNode;
            }
            catch (System.Exception)
            {
                // Rethrowing keeps the original stack trace for the caller.
                throw;
            }
        }
        
        #region Image Functions
        /// <summary>
        /// Encodes the image into memory in the given format and returns the bytes as Base64 text.
        /// w:binData needs the data in that text form inside the XML.
        /// </summary>
        public string ImageToBase64(System.Drawing.Image image, System.Drawing.Imaging.ImageFormat format)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                // Convert Image to byte[]
                image.Save(ms, format);
                // The stream is disposed when the using block ends, after its bytes have been
                // copied out.
                byte[] imageBytes = ms.ToArray();

                // Convert byte[] to Base64 String
                string base64String = Convert.ToBase64String(imageBytes);
                return base64String;
            }
        }
        #endregion
        
        /// <summary>
        /// Adds a w:hlink to a cell of the location's first table; its w:dest is DestinationURL and
        /// its single run shows DisplayText. The cell lookup, the 0-based ids, the NextLine choice
        /// and the in-place alignment update follow InsertTextIntoTable. The last paragraph of the
        /// cell is used, and a new paragraph is styled Hyperlink. Size is a whole number of points
        /// here.
        /// </summary>
        public void InsertHyperLinkIntoTable(GenericWML.LayoutLocation Location, int RowId, int ColumnId, bool NextLine,
                                string DisplayText, string DestinationURL, string Font, int Size, System.Drawing.Color color, string Alignment,
                                bool Bold, bool Italic, bool UnderLine)
        {
            try
            {
                // The ids are limited by NoOfRows and NoOfColumns, as in InsertTextIntoTable.
                if (RowId > m_tblNoOfRows || ColumnId > m_tblNoOfColumns || RowId < 0 || ColumnId < 0)
                {
                    MessageBox.Show("Invalid Row or column Id; \n Table cannot be modified");
                    return;
                }
                System.Xml.XmlNode SelNode = null;
                System.Xml.XmlNode myCell = null;
                System.Xml.XmlNode myParaNode = null;


                switch (Location)
                {
                    case GenericWML.LayoutLocation.Header:
                        SelNode = hdrNode;
                        break;
                    case GenericWML.LayoutLocation.Footer:
                        SelNode = ftrNode;
                        break;
                    case GenericWML.LayoutLocation.Body:
                        SelNode = bodyNode;
                        break;
                }

                System.Xml.XmlNode tblNode = GetTableNode(SelNode);

                if (tblNode == null)
                {
                    return;
                }

                int rowIndex = 0;
                int ColumnIndex = 0;

                // The 0-based ids are shifted to match the counters, which start at 1.
                RowId = RowId + 1;

                System.Xml.XmlNodeList tblChildNodes = tblNode.ChildNodes;
                if (tblChildNodes == null)
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.TableCannotBeModified", Properties.Settings.Default.WorkingLanguage, "Table cannot be modified:\n Table not found"));
                    return;
                }

                for (int i = 0; i < tblChildNodes.Count; i++)
                {

                    if (tblChildNodes[i].Name == "w:tr")
                    {
                        rowIndex = rowIndex + 1;
                        if (rowIndex == RowId)
                        {
                            System.Xml.XmlNodeList TrNode = tblChildNodes[i].ChildNodes;

                            for (int j = 0; j < TrNode.Count; j++)
                            {
                                if (TrNode[j].Name == "w:tc")
                                {
                                    ColumnIndex = ColumnIndex + 1;
                                    if (ColumnIndex == ColumnId + 1)
                                    {
                                        myCell = TrNode[j];

                                        System.Xml.XmlNodeList PNode = myCell.ChildNodes;
                                        for (int k = 0; k < PNode.Count; k++)
                                        {
                                            if (PNode[k].Name == "w:p")
                                            {
                                                // The last paragraph directly in the cell is kept.
                                                myParaNode = PNode[k];
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // If no cell matched, the null cell or paragraph throws in either branch, and the
                // catch shows the message.
                if (NextLine)
                {
                    // <w:p>
                    //  <w:pPr> <w:pStyle w:val="Hyperlink"/> </w:pPr>
                    // <w:hlink w:dest="DestinationURL">
                    // <w:r>
                    // <w:t>DisplayText</w:t>
                    // </w:r>
                    // </w:hlink>
                    // </w:p>

                    System.Xml.XmlElement P = fn_CreateParagraph_p();
                    // The new paragraph is appended after everything already in the cell.
                    myCell.AppendChild(P);

                    System.Xml.XmlElement PPrNode = fn_CreateParagraphProperty_pPr();
                    P.AppendChild(PPrNode);


                    // Paragraph Style Property
                    System.Xml.XmlNode pStyleNode = myDocument.CreateNode(XmlNodeType.Element, "w", "pStyle", WORDML_NAMESPACE);
                    PPrNode.AppendChild(pStyleNode);
                    System.Xml.XmlNode pStyleAtt = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                    // The paragraph style id is fixed as Hyperlink.
                    pStyleAtt.Value = "Hyperlink";
                    pStyleNode.Attributes.SetNamedItem(pStyleAtt);

                    // Paragraph Alignment section
                    System.Xml.XmlNode pAlgt = myDocument.CreateNode(XmlNodeType.Element, "w", "jc", WORDML_NAMESPACE);
                    PPrNode.AppendChild(pAlgt);
                    System.Xml.XmlNode pAlgtAtt = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                    pAlgtAtt.Value = Alignment;
                    pAlgt.Attributes.SetNamedItem(pAlgtAtt);

                    // The link sits inside the paragraph next to its w:pPr, and its run goes
                    // inside the link.
                    System.Xml.XmlNode hLinkNode = myDocument.CreateNode(XmlNodeType.Element, "w", "hlink", WORDML_NAMESPACE);
                    P.AppendChild(hLinkNode);

                    // hLink Attribute
                    System.Xml.XmlNode hRefAtt = myDocument.CreateNode(XmlNodeType.Attribute, "w", "dest", WORDML_NAMESPACE);
                    // The destination is written as given, without checks.
                    hRefAtt.Value = DestinationURL;
                    hLinkNode.Attributes.SetNamedItem(hRefAtt);

                    System.Xml.XmlElement run = fn_CreateRun_r();
                    hLinkNode.AppendChild(run);
                    // The run's look comes only from these arguments. The colour is the six-digit
                    // form of color, and underline appears only if UnderLine is true.
                    fn_RunProperty_rPr(run, Font, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), Bold, Italic, UnderLine, Size, "EN-US");
                    fn_text(run, DisplayText);
                }
                else
                {
                    System.Xml.XmlNodeList paraNode = myParaNode.ChildNodes;
                    int index = 0;
                    // The in-place branch uses the same alignment rule as InsertTextIntoTable:
                    // lowercase left, center or right replaces any existing w:jc.
                    if ((paraNode.Count > 0) && (paraNode[index].Name == "w:pPr"))
                    {
                        // <w:pPr> <w:jc w:val="left"/> </w:pPr>
                        if (Alignment != string.Empty)
                        {
                            if ((Alignment == "left") || (Alignment == "center") || (Alignment == "right"))
                            {
                                System.Xml.XmlNode jcNode = myDocument.CreateNode(XmlNodeType.Element, "w", "jc", WORDML_NAMESPACE);
                                System.Xml.XmlElement PPrNode = (System.Xml.XmlElement)paraNode[0];
                                if (PPrNode["jc", WORDML_NAMESPACE] != null)
                                    PPrNode.RemoveChild(PPrNode["jc", WORDML_NAMESPACE]);
                                PPrNode.InsertAfter(jcNode, PPrNode["pStyle", WORDML_NAMESPACE]);
                                System.Xml.XmlNode value = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                                value.Value = Alignment;
                                jcNode.Attributes.SetNamedItem(value);
                            }
                        }
                    }

                    // <w:hlink w:dest="DestinationURL">
                    // <w:r>
                    // <w:t>DisplayText</w:t>
                    // </w:r>
                    // </w:hlink>

                    System.Xml.XmlNode hLinkNode = myDocument.CreateNode(XmlNodeType.Element, "w", "hlink", WORDML_NAMESPACE);
                    // The link goes after the paragraph's existing runs, so it follows any text
                    // already there.
                    myParaNode.AppendChild(hLinkNode);

                    // hLink Attribute
                    System.Xml.XmlNode hRefAtt = myDocument.CreateNode(XmlNodeType.Attribute, "w", "dest", WORDML_NAMESPACE);
                    hRefAtt.Value = DestinationURL;
                    hLinkNode.Attributes.SetNamedItem(hRefAtt);

                    System.Xml.XmlElement run = fn_CreateRun_r();
                    hLinkNode.AppendChild(run);
                    // The same formatting rules apply as in the new-paragraph branch.
                    fn_RunProperty_rPr(run, Font, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), Bold, Italic, UnderLine, Size, "EN-US");
                    fn_text(run, DisplayText);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : InsertTextIntoTable \n" + ex.Message);

            }
        }
         /// <summary>
        /// <xmp>
        /// <w:p>
        /// <w:r>
	    /// <w:fldChar w:fldCharType="begin" />
        /// </w:r>
        /// <w:r>
	    /// <w:instrText xml:space="preserve"> PAGE   \* MERGEFORMAT </w:instrText>
        /// </w:r>
        /// <w:r>
	    /// <w:fldChar w:fldCharType="separate" />
        /// </w:r>
        /// <w:r>
	    /// <w:rPr>
		/// <w:noProof />
        /// </w:rPr>
	    /// <w:t>1</w:t>
	    /// </w:r>
        /// <w:r>
	    /// <w:fldChar w:fldCharType="end" />
	    /// </w:r>
        /// </w:p>
        /// </xmp>
        /// </summary>
        public void InsertPageNumberIntoTable(GenericWML.LayoutLocation Location, int RowId, int ColumnId, bool NextLine,
                                              string Font, double Size, System.Drawing.Color color, string Alignment,
                                              bool Bold, bool Italic, bool UnderLine)
        {
            // Writes the page number followed by the total page count in brackets, as two Word
            // fields, into a cell of the location's first table. The cell lookup and the NextLine
            // choice work as in InsertTextIntoTable. Every run uses Size, the six-digit colour, no
            // font of its own, and EN-GB. Each field's result run holds 1 as a placeholder, which
            // Word shows until it updates the fields.
            try
            {
                // The ids are checked against NoOfRows and NoOfColumns, as in the text method.
                if (RowId > m_tblNoOfRows || ColumnId > m_tblNoOfColumns || RowId < 0 || ColumnId < 0)
                {
                    MessageBox.Show("Invalid Row or column Id; \n Table cannot be modified");
                    return;
                }
                System.Xml.XmlNode SelNode = null;
                System.Xml.XmlNode myCell = null;
                System.Xml.XmlNode myParaNode = null;


                switch (Location)
                {
                    case GenericWML.LayoutLocation.Header:
                        SelNode = hdrNode;
                        break;
                    case GenericWML.LayoutLocation.Footer:
                        SelNode = ftrNode;
                        break;
                    case GenericWML.LayoutLocation.Body:
                        SelNode = bodyNode;
                        break;
                }

                // The first table of the location; with none, the call returns silently.
                System.Xml.XmlNode tblNode = GetTableNode(SelNode);

                if (tblNode == null)
                {
                    return;
                }

                int rowIndex = 0;
                int ColumnIndex = 0;

                RowId = RowId + 1;

                System.Xml.XmlNodeList tblChildNodes = tblNode.ChildNodes;
                if (tblChildNodes == null)
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.TableCannotBeModified", Properties.Settings.Default.WorkingLanguage, "Table cannot be modified:\n Table not found"));
                    return;
                }

                for (int i = 0; i < tblChildNodes.Count; i++)
                {

                    if (tblChildNodes[i].Name == "w:tr")
                    {
                        rowIndex = rowIndex + 1;
                        if (rowIndex == RowId)
                        {
                            System.Xml.XmlNodeList TrNode = tblChildNodes[i].ChildNodes;

                            for (int j = 0; j < TrNode.Count; j++)
                            {
                                if (TrNode[j].Name == "w:tc")
                                {
                                    ColumnIndex = ColumnIndex + 1;
                                    if (ColumnIndex == ColumnId + 1)
                                    {
                                        myCell = TrNode[j];

                                        System.Xml.XmlNodeList PNode = myCell.ChildNodes;
                                        for (int k = 0; k < PNode.Count; k++)
                                        {
                                            if (PNode[k].Name == "w:p")
                                            {
                                                // The last paragraph directly in the cell is kept
                                                // for the in-place branch.
                                                myParaNode = PNode[k];
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The new paragraph goes at the end of the cell, styled with the location's name,
                // with Alignment written as given.
                if (NextLine)
                {
                    System.Xml.XmlElement P = fn_CreateParagraph_p();
                    myCell.AppendChild(P);

                    System.Xml.XmlElement pPr = fn_CreateParagraphProperty_pPr();
                    P.AppendChild(pPr);


                    System.Xml.XmlNode pStyleNode = myDocument.CreateNode(XmlNodeType.Element, "w", "pStyle", WORDML_NAMESPACE);
                    pPr.AppendChild(pStyleNode);
                    System.Xml.XmlNode pStyleAtt = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                    // The style id is the enum name from ToString.
                    pStyleAtt.Value = Location.ToString();
                    pStyleNode.Attributes.SetNamedItem(pStyleAtt);

                    System.Xml.XmlNode pAlgt = myDocument.CreateNode(XmlNodeType.Element, "w", "jc", WORDML_NAMESPACE);
                    pPr.AppendChild(pAlgt);
                    System.Xml.XmlNode pAlgtAtt = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                    pAlgtAtt.Value = Alignment;
                    pAlgt.Attributes.SetNamedItem(pAlgtAtt);

                    // Field 1 runs in order: begin marker, PAGE instruction, separate marker,
                    // placeholder result, end marker.
                    System.Xml.XmlElement run = fn_CreateRun_r();
                    P.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_fldChar(run, "begin");

                    run = fn_CreateRun_r();
                    P.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    // The padding spaces around PAGE survive because the root preserves
                    // whitespace.
                    fn_instrText(run, " PAGE ");

                    run = fn_CreateRun_r();
                    P.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_fldChar(run, "separate");

                    run = fn_CreateRun_r();
                    P.AppendChild(run);
                    // Only this placeholder run is bold in this branch.
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), true, false, false, Size, "EN-GB");
                    fn_text(run, "1");

                    run = fn_CreateRun_r();
                    P.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_fldChar(run, "end");

                    // A literal opening bracket sits between the two fields.
                    run = fn_CreateRun_r();
                    P.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_text(run, "(");

                    // Field 2 uses the same five-run pattern for the total page count.
                    run = fn_CreateRun_r();
                    P.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_fldChar(run, "begin");

                    run = fn_CreateRun_r();
                    P.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    // NUMPAGES carries three switches: \# 0 for a whole-number picture, \* Arabic
                    // for Arabic numerals, and \* MERGEFORMAT to keep the result's formatting when
                    // the field updates.
                    fn_instrText(run, " NUMPAGES " + " \\# "  + "0" + " \\* Arabic "+ " \\* MERGEFORMAT ");

                    run = fn_CreateRun_r();
                    P.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_fldChar(run, "separate");

                    // The NUMPAGES placeholder is not bold here, while the in-place branch makes
                    // both placeholders bold.
                    run = fn_CreateRun_r();
                    P.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_text(run, "1");

                    run = fn_CreateRun_r();
                    P.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_fldChar(run, "end");

                    // A closing bracket ends the twelve runs of this branch.
                    run = fn_CreateRun_r();
                    P.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_text(run, ")");

                }
                else
                {
                    // In-place branch. It applies the same alignment update as
                    // InsertTextIntoTable, then appends the same twelve runs after the existing
                    // content of the cell's last paragraph.
                    System.Xml.XmlNodeList runNodeList = myParaNode.ChildNodes;
                    int index = 0;
                    if ((runNodeList.Count > 0) && (runNodeList[index].Name == "w:pPr"))
                    {
                        // <w:pPr> <w:jc w:val="left"/> </w:pPr>
                        if (Alignment != string.Empty)
                        {
                            if ((Alignment == "left") || (Alignment == "center") || (Alignment == "right"))
                            {
                                System.Xml.XmlNode jcNode = myDocument.CreateNode(XmlNodeType.Element, "w", "jc", WORDML_NAMESPACE);
                                System.Xml.XmlElement PPrNode = (System.Xml.XmlElement)runNodeList[0];
                                if (PPrNode["jc", WORDML_NAMESPACE] != null)
                                    PPrNode.RemoveChild(PPrNode["jc", WORDML_NAMESPACE]);
                                PPrNode.InsertAfter(jcNode, PPrNode["pStyle", WORDML_NAMESPACE]);
                                System.Xml.XmlNode value = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", WORDML_NAMESPACE);
                                value.Value = Alignment;
                                jcNode.Attributes.SetNamedItem(value);
                            }
                        }
                    }

                    // Field 1 again: begin, PAGE, separate, placeholder, end.
                    System.Xml.XmlElement run = fn_CreateRun_r();
                    myParaNode.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_fldChar(run, "begin");

                    run = fn_CreateRun_r();
                    myParaNode.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_instrText(run, " PAGE ");

                    run = fn_CreateRun_r();
                    myParaNode.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_fldChar(run, "separate");

                    // Bold placeholder for the current page.
                    run = fn_CreateRun_r();
                    myParaNode.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), true, false, false, Size, "EN-GB");
                    fn_text(run, "1");

                    run = fn_CreateRun_r();
                    myParaNode.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_fldChar(run, "end");

                    run = fn_CreateRun_r();
                    myParaNode.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_text(run, "(");

                    run = fn_CreateRun_r();
                    myParaNode.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_fldChar(run, "begin");

                    run = fn_CreateRun_r();
                    myParaNode.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_instrText(run, " NUMPAGES " + " \\# " + "0" + " \\* Arabic " + " \\* MERGEFORMAT ");

                    run = fn_CreateRun_r();
                    myParaNode.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_fldChar(run, "separate");

                    // This placeholder for the page count is bold as well.
                    run = fn_CreateRun_r();
                    myParaNode.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), true, false, false, Size, "EN-GB");
                    fn_text(run, "1");

                    run = fn_CreateRun_r();
                    myParaNode.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_fldChar(run, "end");

                    run = fn_CreateRun_r();
                    myParaNode.AppendChild(run);
                    fn_RunProperty_rPr(run, string.Empty, false, (color.ToArgb() & 0xFFFFFF).ToString("X6"), false, false, false, Size, "EN-GB");
                    fn_text(run, ")");

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : InsertTextIntoTable \n" + ex.Message);

            }
        }
        
        /// <summary>
        /// Embeds the image as PNG in a cell of the location's first table. The table's children
        /// are walked in order, so w:tblGrid, which comes before the rows, is handled first. When
        /// Width and Height are both 0 and the alignment is left or right, the image is shrunk to
        /// fit two grid columns before the target cell is reached. In the cell, each paragraph with
        /// a w:pPr gets that w:pPr rebuilt and an image run added. The ids here are not checked
        /// against NoOfRows and NoOfColumns.
        /// </summary>
        public void InsertImageIntoTable(System.Drawing.Image WmlImage, string ImageName, GenericWML.LayoutLocation Location,
                            int RowId, int ColumnId, string sAlignment, double MarginLeft, double MarginTop, double Width, double Height)
        {
            try
            {
                // The initial PNG encoding, replaced if the grid branch resizes the image.
                string imgStr = ImageToBase64(WmlImage, System.Drawing.Imaging.ImageFormat.Png);
                string imgName = "wordml://" + ImageName + ".png";

                System.Xml.XmlNode SelNode = null;
                switch (Location)
                {
                    case GenericWML.LayoutLocation.Header:
                        SelNode = hdrNode;
                        break;
                    case GenericWML.LayoutLocation.Footer:
                        SelNode = ftrNode;
                        break;
                    case GenericWML.LayoutLocation.Body:
                        SelNode = bodyNode;
                        break;
                }

                System.Xml.XmlNode tblNode = GetTableNode(SelNode);
                // No table, including an empty header or footer, returns with no message.
                if (tblNode == null) return;

                int rowIndex = 0;
                int ColumnIndex = 0;

                // The 0-based ids are shifted to match the counters, which start at 1.
                RowId = RowId + 1;

                System.Xml.XmlNodeList tblChildNodes = tblNode.ChildNodes;
                for (int i = 0; i < tblChildNodes.Count; i++)
                {
                    if (tblChildNodes[i].Name == "w:tr")
                    {
                        rowIndex = rowIndex + 1;
                        if (rowIndex == RowId)
                        {
                            System.Xml.XmlNodeList TrNode = tblChildNodes[i].ChildNodes;

                            for (int j = 0; j < TrNode.Count; j++)
                            {
                                if (TrNode[j].Name == "w:tc")
                                {
                                    ColumnIndex = ColumnIndex + 1;
                                    if (ColumnIndex == ColumnId + 1)
                                    {
                                        System.Xml.XmlNodeList PNode = TrNode[j].ChildNodes;
                                        for (int k = 0; k < PNode.Count; k++)
                                        {
                                            if (PNode[k].Name == "w:p")
                                            {
                                                System.Xml.XmlNodeList pPrNode = PNode[k].ChildNodes;
                                                // Every w:pPr child of the paragraph is handled, and
                                                // the live list means the run added below is seen
                                                // but skipped, since it is not a w:pPr.
                                                for (int l = 0; l < pPrNode.Count; l++)
                                                {
                                                    if (pPrNode[l].Name == "w:pPr")
                                                    {
                                                        // Remove the <w:pPr> section and re-write as we need the specific format.
                                                        pPrNode[l].RemoveAll();

                                                        // The same w:pPr element is reused after being
                                                        // emptied, so it stays the paragraph's first child.
                                                        System.Xml.XmlNode ndpPr = pPrNode[l];
                                                        System.Xml.XmlNode ndpStyle = myDocument.CreateNode(XmlNodeType.Element, "w", "pStyle",
                                                                                                                        WORDML_NAMESPACE);
                                                        ndpPr.AppendChild(ndpStyle);
                                                        System.Xml.XmlNode ndpValue = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val", 
                                                                                                                WORDML_NAMESPACE);
                                                        ndpValue.Value = Location.ToString();
                                                        ndpStyle.Attributes.SetNamedItem(ndpValue);

                                                        // The style id is the location's enum name. The
                                                        // alignment is lowercased, and an empty alignment
                                                        // writes no w:jc.
                                                        if (sAlignment != string.Empty)
                                                        {
                                                            System.Xml.XmlNode ndAlign = myDocument.CreateNode(XmlNodeType.Element, "w", "jc",
                                                                                                                            WORDML_NAMESPACE);
                                                            ndpPr.AppendChild(ndAlign);
                                                            System.Xml.XmlNode ndpValue1 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val",
                                                                                                                            WORDML_NAMESPACE);
                                                            ndpValue1.Value = sAlignment.ToLowerInvariant();

                                                            ndAlign.Attributes.SetNamedItem(ndpValue1);
                                                        }


                                                        // The image run is appended after the paragraph's
                                                        // existing runs and holds one w:pict with three
                                                        // parts in order: the v:shapetype, the w:binData
                                                        // with the Base64 PNG, and the v:shape that draws
                                                        // the picture.
                                                        System.Xml.XmlNode r = myDocument.CreateNode(XmlNodeType.Element, "w", "r", WORDML_NAMESPACE);
                                                        PNode[k].AppendChild(r);

                                                        System.Xml.XmlNode pictNode = myDocument.CreateNode(XmlNodeType.Element, "w", "pict", WORDML_NAMESPACE);
                                                        r.AppendChild(pictNode);

                                                        // The shapetype attributes are fixed values written
                                                        // the same for every image.
                                                        System.Xml.XmlNode shaptypeNode = myDocument.CreateNode(XmlNodeType.Element, "v", "shapetype", WORDML_NAMESPACE_v);
                                                        pictNode.AppendChild(shaptypeNode);
                                                        ((System.Xml.XmlElement)shaptypeNode).SetAttribute("id", "#_x0000_t75");
                                                        ((System.Xml.XmlElement)shaptypeNode).SetAttribute("coordsize", "21600,21600");

                                                        System.Xml.XmlNode spttypeNode = myDocument.CreateNode(XmlNodeType.Attribute, "o", "spt", WORDML_NAMESPACE_o);
                                                        spttypeNode.Value = "75";
                                                        shaptypeNode.Attributes.SetNamedItem(spttypeNode);

                                                        System.Xml.XmlNode preferreltypeNode = myDocument.CreateNode(XmlNodeType.Attribute, "o", "preferrelative", WORDML_NAMESPACE_o);
                                                        preferreltypeNode.Value = "t";
                                                        shaptypeNode.Attributes.SetNamedItem(preferreltypeNode);
                                                        ((System.Xml.XmlElement)shaptypeNode).SetAttribute("filled", "f");
                                                        ((System.Xml.XmlElement)shaptypeNode).SetAttribute("stroked", "f");

                                                        System.Xml.XmlNode strokeNode = myDocument.CreateNode(XmlNodeType.Element, "v", "stroke", WORDML_NAMESPACE_v);
                                                        shaptypeNode.AppendChild(strokeNode);
                                                        ((System.Xml.XmlElement)strokeNode).SetAttribute("joinstyle", "miter");

                                                        // Path Node
                                                        System.Xml.XmlNode pathNode = myDocument.CreateNode(XmlNodeType.Element, "v", "path", WORDML_NAMESPACE_v);
                                                        shaptypeNode.AppendChild(pathNode);
                                                        System.Xml.XmlNode extrusionOk = myDocument.CreateNode(XmlNodeType.Attribute, "o", "extrusionok", WORDML_NAMESPACE_o);
                                                        extrusionOk.Value = "f";
                                                        pathNode.Attributes.SetNamedItem(extrusionOk);

                                                        ((System.Xml.XmlElement)pathNode).SetAttribute("gradientshapeok", "t");
                                                        System.Xml.XmlNode connType = myDocument.CreateNode(XmlNodeType.Attribute, "o", "connecttype", WORDML_NAMESPACE_o);
                                                        connType.Value = "rect";
                                                        pathNode.Attributes.SetNamedItem(connType);

                                                        System.Xml.XmlNode lockNode = myDocument.CreateNode(XmlNodeType.Element, "o", "lock", WORDML_NAMESPACE_o);
                                                        shaptypeNode.AppendChild(lockNode);
                                                        System.Xml.XmlNode extval = myDocument.CreateNode(XmlNodeType.Attribute, "v", "ext", WORDML_NAMESPACE_v);
                                                        extval.Value = "edit";
                                                        lockNode.Attributes.SetNamedItem(extval);
                                                        ((System.Xml.XmlElement)lockNode).SetAttribute("aspectratio", "t");

                                                        // Bin Data
                                                        System.Xml.XmlNode bindatNode = myDocument.CreateNode(XmlNodeType.Element, "w", "binData", WORDML_NAMESPACE);
                                                        pictNode.AppendChild(bindatNode);

                                                        System.Xml.XmlNode attname = myDocument.CreateNode(XmlNodeType.Attribute, "w", "name", WORDML_NAMESPACE);
                                                        attname.Value = imgName;
                                                        bindatNode.Attributes.SetNamedItem(attname);

                                                        System.Xml.XmlNode textNode = myDocument.CreateNode(XmlNodeType.Text, "binTxt", WORDML_NAMESPACE);
                                                        // imgStr is the PNG from the start of the call, or
                                                        // the resized one if the grid branch ran earlier in
                                                        // this loop.
                                                        textNode.Value = imgStr;
                                                        bindatNode.AppendChild(textNode);

                                                        // CreateElement with a prefix and namespace writes
                                                        // the shape as v:shape, like the CreateNode calls.
                                                        System.Xml.XmlElement shapeNode = myDocument.CreateElement("v", "shape", WORDML_NAMESPACE_v);
                                                        pictNode.AppendChild(shapeNode);
                                                        shapeNode.SetAttribute("type", "#_x0000_t75");
                                                        // Margin left is written without a unit, while
                                                        // margin top, width and height are in points. Values
                                                        // are rounded to two decimals in invariant culture.
                                                        // With Width and Height both 0, the image (sized to
                                                        // the grid above) keeps its own size, at 0.75 pt per px.
                                                        string styleVal = string.Format("left:0;textalign:left;margin-left:{0};margin-top:{1}pt;width:{2}pt;height:{3}pt;z-index:3", DoubleToStringValue(MarginLeft,2,System.Globalization.CultureInfo.InvariantCulture), DoubleToStringValue(MarginTop, 2,System.Globalization.CultureInfo.InvariantCulture),
                                                            DoubleToStringValue(Width == 0 && Height == 0 ? WmlImage.Width * .75 : Width, 2, System.Globalization.CultureInfo.InvariantCulture), DoubleToStringValue(Width == 0 && Height == 0 ? WmlImage.Height * .75 : Height, 2 ,System.Globalization.CultureInfo.InvariantCulture));

                                                        // The style string is built in the invariant
                                                        // culture, so decimals use a dot.
                                                        shapeNode.SetAttribute("style", styleVal);
                                                        // imagedata carries the src that links to w:binData
                                                        // and an o:title set to ImageName.
                                                        System.Xml.XmlElement imageDataNode = myDocument.CreateElement("v", "imagedata", WORDML_NAMESPACE_v);
                                                        shapeNode.AppendChild(imageDataNode);
                                                        imageDataNode.SetAttribute("src", imgName);
                                                        System.Xml.XmlNode imgTitle = myDocument.CreateNode(XmlNodeType.Attribute, "o", "title", WORDML_NAMESPACE_o);
                                                        imgTitle.Value = ImageName;
                                                        imageDataNode.Attributes.SetNamedItem(imgTitle);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    
                    }
                    else if (tblChildNodes[i].Name == "w:tblGrid" && Width == 0 && Height == 0)
                    {
                        // Grid branch, run only when Width and Height are both 0. It collects each
                        // w:gridCol width in twips, in grid order.
                        System.Xml.XmlNode tblGrid = tblChildNodes[i];

                        System.Xml.XmlNodeList gridColNodeList = ((System.Xml.XmlElement)tblGrid).GetElementsByTagName("w:gridCol");
                        // arrInd has one slot per grid column and holds each w:w string, read by
                        // its qualified name.
                        string[] arrInd = new string[gridColNodeList.Count];
                        int aliIndex = 0;

                        foreach (System.Xml.XmlElement colElement in gridColNodeList)
                        {
                            arrInd[aliIndex] = colElement.GetAttribute("w:w");

                            if (aliIndex < gridColNodeList.Count)
                                aliIndex++;
                        }

                        // Left alignment sizes the image to the first two grid columns and right
                        // to the fourth and fifth, so right needs at least five columns. Any other
                        // alignment keeps the image's size.
                        double newWidth = 0;

                        if (sAlignment.ToLowerInvariant().Equals("left"))
                        {
                            double ndx1 = 0, ndx2 = 0;
                            // A comma is swapped for a dot before parsing, and TryParse leaves 0
                            // for a value it cannot read.
                            double.TryParse(arrInd[0].Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out ndx1);
                            double.TryParse(arrInd[1].Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out ndx2);
                            newWidth = ndx1 + ndx2;
                            newWidth = newWidth * 0.066666667;
                            // Twips become pixels at 96 DPI by multiplying by about 1/15. Columns
                            // of 2790 and 2790 twips give 5580 / 15 = 372 px, and ResizeImage then
                            // uses 10 px less.
                            WmlImage = ResizeImage(WmlImage, Convert.ToInt32(newWidth));
                        }
                        else if (sAlignment.ToLowerInvariant().Equals("right"))
                        {
                            double ndx4 = 0, ndx5 = 0;
                            // Indexes 3 and 4 are the fourth and fifth columns; a grid with fewer
                            // columns throws here, and the catch shows the image error.
                            double.TryParse(arrInd[3].Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out ndx4);
                            double.TryParse(arrInd[4].Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out ndx5);
                            newWidth = ndx4 + ndx5;
                            newWidth = newWidth * 0.066666667;
                            WmlImage = ResizeImage(WmlImage, Convert.ToInt32(newWidth));
                        }
                        // The image is encoded again even when no resize ran, which gives the same
                        // PNG data.
                        imgStr = ImageToBase64(WmlImage, System.Drawing.Imaging.ImageFormat.Png);
                        
                    }
                }
            }
            catch(Exception ex)
            {
                // The error title and text come from FormTranslator in the working language.
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ImageCannotBeAdded", Properties.Settings.Default.WorkingLanguage, "Error :Image cannot be added") + "\n" + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Text.AddImage", Properties.Settings.Default.WorkingLanguage, "Add Image"),
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);             
            }
        }


        /// <summary>
        /// Embeds the image in a cell of a table the caller holds. The grid branch and resizing
        /// work as in the Location overload. Only the first paragraph of the cell is used: it is
        /// emptied, given a new w:pPr with style ImageLocation and the alignment, and then receives
        /// the image run. Width and Height only decide whether the grid resize runs, because the
        /// written size always comes from the image's pixels.
        /// </summary>
        public void InsertImageIntoTable(System.Drawing.Image WmlImage, string ImageName, System.Xml.XmlNode TableNode,
                            int RowId, int ColumnId, string sAlignment, double MarginLeft, double MarginTop, double Width, double Height)
        {
            try
            {
                string imgStr = ImageToBase64(WmlImage, System.Drawing.Imaging.ImageFormat.Png);
                string imgName = "wordml://" + ImageName + ".png";

                // A null table returns silently, with no message.
                if (TableNode == null) return;

                int rowIndex = 0;
                int ColumnIndex = 0;

                RowId = RowId + 1;

                System.Xml.XmlNodeList tblChildNodes = TableNode.ChildNodes;
                for (int i = 0; i < tblChildNodes.Count; i++)
                {
                    if (tblChildNodes[i].Name == "w:tr")
                    {
                        rowIndex = rowIndex + 1;
                        if (rowIndex == RowId)
                        {
                            System.Xml.XmlNodeList TrNode = tblChildNodes[i].ChildNodes;

                            for (int j = 0; j < TrNode.Count; j++)
                            {
                                if (TrNode[j].Name == "w:tc")
                                {
                                    ColumnIndex = ColumnIndex + 1;
                                    if (ColumnIndex == ColumnId + 1)
                                    {
                                        System.Xml.XmlNodeList PNode = TrNode[j].ChildNodes;
                                        for (int k = 0; k < PNode.Count; k++)
                                        {
                                            // Only the cell's first paragraph is used, as the
                                            // break below shows.
                                            if (PNode[k].Name == "w:p")
                                            {
                                                System.Xml.XmlNodeList pPrNode = PNode[k].ChildNodes;
                                                if (pPrNode.Count > 0)
                                                {
                                                    // RemoveAll drops the paragraph's runs and
                                                    // properties, so any text already in that paragraph
                                                    // is lost.
                                                    PNode[k].RemoveAll();
                                                }
                                                System.Xml.XmlNode ndpPr = PNode[k];
                                                // A new w:pPr is created as the emptied paragraph's
                                                // first child.
                                                System.Xml.XmlNode ndpStyle = myDocument.CreateNode(XmlNodeType.Element, "w", "pPr",WORDML_NAMESPACE);
                                                ndpPr.AppendChild(ndpStyle);

                                                System.Xml.XmlNode ndpPrStyle = myDocument.CreateNode(XmlNodeType.Element, "w", "pStyle", WORDML_NAMESPACE);
                                                ndpStyle.AppendChild(ndpPrStyle);
                                                System.Xml.XmlNode ndpValue = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val",WORDML_NAMESPACE);
                                                // The paragraph style id is fixed as ImageLocation.
                                                ndpValue.Value = "ImageLocation";
                                                ndpPrStyle.Attributes.SetNamedItem(ndpValue);

                                                if (sAlignment != string.Empty)
                                                {
                                                    System.Xml.XmlNode ndAlign = myDocument.CreateNode(XmlNodeType.Element, "w", "jc", WORDML_NAMESPACE);
                                                    ndpStyle.AppendChild(ndAlign);
                                                    System.Xml.XmlNode ndpValue1 = myDocument.CreateNode(XmlNodeType.Attribute, "w", "val",WORDML_NAMESPACE);
                                                    ndpValue1.Value = sAlignment.ToLowerInvariant();
                                                    ndAlign.Attributes.SetNamedItem(ndpValue1);
                                                }


                                                System.Xml.XmlNode r = myDocument.CreateNode(XmlNodeType.Element, "w", "r", WORDML_NAMESPACE);
                                                PNode[k].AppendChild(r);

                                                System.Xml.XmlNode pictNode = myDocument.CreateNode(XmlNodeType.Element, "w", "pict", WORDML_NAMESPACE);
                                                r.AppendChild(pictNode);

                                                System.Xml.XmlNode shaptypeNode = myDocument.CreateNode(XmlNodeType.Element, "v", "shapetype", WORDML_NAMESPACE_v);
                                                pictNode.AppendChild(shaptypeNode);
                                                ((System.Xml.XmlElement)shaptypeNode).SetAttribute("id", "#_x0000_t75");
                                                ((System.Xml.XmlElement)shaptypeNode).SetAttribute("coordsize", "21600,21600");

                                                System.Xml.XmlNode spttypeNode = myDocument.CreateNode(XmlNodeType.Attribute, "o", "spt", WORDML_NAMESPACE_o);
                                                spttypeNode.Value = "75";
                                                shaptypeNode.Attributes.SetNamedItem(spttypeNode);

                                                System.Xml.XmlNode preferreltypeNode = myDocument.CreateNode(XmlNodeType.Attribute, "o", "preferrelative", WORDML_NAMESPACE_o);
                                                preferreltypeNode.Value = "t";
                                                shaptypeNode.Attributes.SetNamedItem(preferreltypeNode);
                                                ((System.Xml.XmlElement)shaptypeNode).SetAttribute("filled", "f");
                                                ((System.Xml.XmlElement)shaptypeNode).SetAttribute("stroked", "f");

                                                System.Xml.XmlNode strokeNode = myDocument.CreateNode(XmlNodeType.Element, "v", "stroke", WORDML_NAMESPACE_v);
                                                shaptypeNode.AppendChild(strokeNode);
                                                ((System.Xml.XmlElement)strokeNode).SetAttribute("joinstyle", "miter");

                                                // Path Node
                                                System.Xml.XmlNode pathNode = myDocument.CreateNode(XmlNodeType.Element, "v", "path", WORDML_NAMESPACE_v);
                                                shaptypeNode.AppendChild(pathNode);
                                                System.Xml.XmlNode extrusionOk = myDocument.CreateNode(XmlNodeType.Attribute, "o", "extrusionok", WORDML_NAMESPACE_o);
                                                extrusionOk.Value = "f";
                                                pathNode.Attributes.SetNamedItem(extrusionOk);

                                                ((System.Xml.XmlElement)pathNode).SetAttribute("gradientshapeok", "t");
                                                System.Xml.XmlNode connType = myDocument.CreateNode(XmlNodeType.Attribute, "o", "connecttype", WORDML_NAMESPACE_o);
                                                connType.Value = "rect";
                                                pathNode.Attributes.SetNamedItem(connType);

                                                System.Xml.XmlNode lockNode = myDocument.CreateNode(XmlNodeType.Element, "o", "lock", WORDML_NAMESPACE_o);
                                                shaptypeNode.AppendChild(lockNode);
                                                System.Xml.XmlNode extval = myDocument.CreateNode(XmlNodeType.Attribute, "v", "ext", WORDML_NAMESPACE_v);
                                                extval.Value = "edit";
                                                lockNode.Attributes.SetNamedItem(extval);
                                                ((System.Xml.XmlElement)lockNode).SetAttribute("aspectratio", "t");

                                                // Bin Data
                                                System.Xml.XmlNode bindatNode = myDocument.CreateNode(XmlNodeType.Element, "w", "binData", WORDML_NAMESPACE);
                                                pictNode.AppendChild(bindatNode);

                                                System.Xml.XmlNode attname = myDocument.CreateNode(XmlNodeType.Attribute, "w", "name", WORDML_NAMESPACE);
                                                attname.Value = imgName;
                                                bindatNode.Attributes.SetNamedItem(attname);

                                                System.Xml.XmlNode textNode = myDocument.CreateNode(XmlNodeType.Text, "binTxt", WORDML_NAMESPACE);
                                                textNode.Value = imgStr;
                                                bindatNode.AppendChild(textNode);

                                                System.Xml.XmlElement shapeNode = myDocument.CreateElement("v", "shape", WORDML_NAMESPACE_v);
                                                pictNode.AppendChild(shapeNode);
                                                shapeNode.SetAttribute("type", "#_x0000_t75");
                                                // The image's pixel size is turned into points at 96
                                                // DPI (0.75 pt per px). For example, a 290x193 px
                                                // image becomes 217.5pt x 144.75pt, written in
                                                // invariant culture.
                                                string styleVal = string.Format(System.Globalization.CultureInfo.InvariantCulture, "left:0;textalign:left;margin-left:{0};margin-top:{1}pt;width:{2}pt;height:{3}pt;z-index:3", MarginLeft, MarginTop,
                                                    WmlImage.Width * .75, WmlImage.Height * 0.75);
                                                
                                                // The size written here is the image's own size,
                                                // after any resize done by the grid branch.
                                                shapeNode.SetAttribute("style", styleVal);
                                                System.Xml.XmlElement imageDataNode = myDocument.CreateElement("v", "imagedata", WORDML_NAMESPACE_v);
                                                shapeNode.AppendChild(imageDataNode);
                                                imageDataNode.SetAttribute("src", imgName);
                                                System.Xml.XmlNode imgTitle = myDocument.CreateNode(XmlNodeType.Attribute, "o", "title", WORDML_NAMESPACE_o);
                                                imgTitle.Value = ImageName;
                                                imageDataNode.Attributes.SetNamedItem(imgTitle);
                                                // The break stops after the first paragraph, so the
                                                // cell gets one image.
                                                break;
                                            }
                                        }
                                        
                                    }
                                }
                            }
                        }

                    }
                    else if (tblChildNodes[i].Name == "w:tblGrid" && Width == 0 && Height == 0)
                    {
                        // The grid branch is the same as in the Location overload and runs before
                        // the rows because the grid precedes them.
                        System.Xml.XmlNode tblGrid = tblChildNodes[i];

                        System.Xml.XmlNodeList gridColNodeList = ((System.Xml.XmlElement)tblGrid).GetElementsByTagName("w:gridCol");
                        string[] arrInd = new string[gridColNodeList.Count];
                        int aliIndex = 0;

                        foreach (System.Xml.XmlElement colElement in gridColNodeList)
                        {
                            arrInd[aliIndex] = colElement.GetAttribute("w:w");

                            if (aliIndex < gridColNodeList.Count)
                                aliIndex++;
                        }

                        double newWidth = 0;

                        if (sAlignment.ToLowerInvariant().Equals("left"))
                        {
                            double ndx1 = 0, ndx2 = 0;
                            double.TryParse(arrInd[0].Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out ndx1);
                            double.TryParse(arrInd[1].Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out ndx2);
                            newWidth = ndx1 + ndx2;
                            newWidth = newWidth * 0.066666667;
                            // The grid width, less 10 pixels, becomes the image width.
                            WmlImage = ResizeImage(WmlImage, Convert.ToInt32(newWidth));
                        }
                        else if (sAlignment.ToLowerInvariant().Equals("right"))
                        {
                            double ndx4 = 0, ndx5 = 0;
                            double.TryParse(arrInd[3].Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out ndx4);
                            double.TryParse(arrInd[4].Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out ndx5);
                            newWidth = ndx4 + ndx5;
                            newWidth = newWidth * 0.066666667;
                            WmlImage = ResizeImage(WmlImage, Convert.ToInt32(newWidth));
                        }
                        // The resized image replaces the Base64 text used when the rows are
                        // reached.
                        imgStr = ImageToBase64(WmlImage, System.Drawing.Imaging.ImageFormat.Png);

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error :Image cannot be added \n" + ex.Message, "Add Image",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Scales the image to Width minus 10 pixels wide, keeping its width-to-height ratio, into
        /// a new bitmap. For example, an 800 by 400 image with Width 372 gives ratio 2, width 362
        /// and height 181. A Width of 10 or less, a height that rounds to 0, or an image of height
        /// 0 throws. The catch then shows a message and returns the original image.
        /// </summary>
        private System.Drawing.Image ResizeImage(System.Drawing.Image WmlImage, int Width)
        {
            try
            {
                decimal aspectRatio = new decimal(0);
                int newImageWidth = 0;
                int newImageHeight = 0;

                // The ratio is computed in decimal, so 800 / 400 is exactly 2.
                aspectRatio = (decimal)WmlImage.Width / (decimal)WmlImage.Height;
                // Ten pixels are always taken off the requested width.
                newImageWidth = Width - 10;
                // Math.Round on a decimal rounds an exact half to the even neighbour, so 362 /
                // 2.25 = 160.89 gives 161.
                newImageHeight = Convert.ToInt32(Math.Round((decimal)newImageWidth / aspectRatio));
                // A new bitmap of the target size; the original image is not changed.
                System.Drawing.Image NewImage = new System.Drawing.Bitmap(newImageWidth, newImageHeight);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(NewImage);
                // The high-quality settings make a smoother downscale at the cost of speed.
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.DrawImage(WmlImage, 0, 0, newImageWidth, newImageHeight);

                return NewImage;
            }
            catch (Exception ex)
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ErrorUnableToResizeTheImage", Properties.Settings.Default.WorkingLanguage, "Error: Unable to resize the image \n") + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Text.ResizeImage", Properties.Settings.Default.WorkingLanguage, "Resize Image"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On failure the caller gets the unchanged original image.
                return WmlImage;
            }
        }
        
        #endregion
    }
}
