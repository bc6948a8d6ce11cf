using System;
using System.Collections.Generic;
using System.Deployment.Application;
using System.Web;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELDALIX.SSP.ErrorHandling;
using SELDALIX.SSP.Forms;
using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.UserControls;


namespace SELDALIX.SSP
{
    internal partial class MainForm : System.Windows.Forms.Form
    {
        #region Quickstarts

        private void UpdateQuickstarts()
        {
            //First make sure all the lists are clean before updating them
            QuickStartList.Clear();
            QuickStartAppList.Clear();
            SavedCalcList.Clear();
            FluidList.Clear();
            m_QuickStarts.Clear();

            //First step: Read all the xml documents in our QuickStart directory, so we can update all our lists.
            KeyValuePair<string, List<KeyValuePair<string, QuickStartHelper>>> packageEntry = new KeyValuePair<string, List<KeyValuePair<string, QuickStartHelper>>>();
            List<KeyValuePair<string, QuickStartHelper>> l = null;

            // Get list of componentquickstarts on the package
            var componentQuickStarts = License.Features;

            // Gather all the xml in the QuickstartDir
            string[] QuickStartDir = Directory.GetFiles(Application.LocalUserAppDataPath);
            // Every file in the per-user data folder is loaded as XML, whatever its extension.
            // Each file becomes one package, named from its file name.
            for (int i = QuickStartDir.GetLowerBound(0); i <= QuickStartDir.GetUpperBound(0); i++)
            {
                //PackageName is the name of the quickstart: Basics, Basics Plus etc.
                string PackageName = GetPackageName(QuickStartDir[i]);

                //Here is our list that contains all the quickstarts of the package which has the PackageName.
                l = new List<KeyValuePair<string, QuickStartHelper>>();

                //Read in the xml document, named PackageName.xml
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, DTDs and external entities referenced by the file are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;
                // FileShare.ReadWrite lets the file be read while another handle has it open for
                // writing.
                using (FileStream fileStream = new FileStream(QuickStartDir[i], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                using (StreamReader fileReader = new StreamReader(fileStream))
                    xmlDoc.Load(fileReader);

                //This is the root node, SSP-node.
                XmlNode SSPNode = xmlDoc.SelectSingleNode("SSP");

                // A file without an <SSP> root adds nothing to any list.
                if (SSPNode != null)
                {
                    // i iterate over all childNodes of <SSP> we need to update
                    // several lists with the data from each childNode.
                    // Depending on the type of child (<Quickstart> / <QuickstartApp> <Fluid>
                    // data is added to a list, or another in addition to other lists.
                    for (int j = 0; j < SSPNode.ChildNodes.Count; j++)
                    {
                        //Take all the Quickstarts
                        switch (SSPNode.ChildNodes[j].Name)
                        {
                            case "Quickstart":
                                // find calculation name
                                string quickStartClass = SSPNode.ChildNodes[j].Attributes["module"].Value;

                                // if this instance of the client is not licenced to perform this quickstart
                                // then skip the quickstart
                                if (!componentQuickStarts.Contains(quickStartClass.Substring(quickStartClass.LastIndexOf('.') + 1).ToUpperInvariant()))
                                    continue;

                                // Only the file named Quickstarts feeds the menus, the start-page
                                // lists and the permitted calculations. Entries from every other
                                // file are collected per package into SavedCalcList.
                                if (PackageName == "Quickstarts")
                                {
                                    //Skapa en en toolbaebutton för alla quickstarts
                                    ToolStripItem newItem = new ToolStripMenuItem(SSPNode.ChildNodes[j].Attributes["name"].Value);
                                    newItem.Tag = new QuickStartHelper(quickStartClass, SSPNode.ChildNodes[j].OuterXml, CALCULATIONINTERFACETYPE.ICALCULATION);
                                    newItem.Click += quickSelectButton2_Click;

                                    //Skapa en menyknapp för alla quickstarts
                                    ToolStripItem newMenuItem = new ToolStripMenuItem(SSPNode.ChildNodes[j].Attributes["name"].Value);
                                    newMenuItem.Tag = new QuickStartHelper(quickStartClass, SSPNode.ChildNodes[j].OuterXml, CALCULATIONINTERFACETYPE.ICALCULATION);
                                    newMenuItem.Click += quickSelectButton2_Click;

                                    //Lägg till alla quickstarts i vår QuickstartList. Denna lista används för att skapa alla quickstartflikar
                                    //i start-sidan. Vi lägger till alla quickstarts (t om appar).
                                    KeyValuePair<string, QuickStartHelper> kvp_new = new KeyValuePair<string, QuickStartHelper>(SSPNode.ChildNodes[j].Attributes["name"].Value, new QuickStartHelper(quickStartClass, SSPNode.ChildNodes[j].OuterXml, CALCULATIONINTERFACETYPE.ICALCULATION));
                                    // The lookup uses m_QuickStarts before that dictionary is
                                    // filled on the lines below. Moving the dictionary add above
                                    // this check would stop any quickstart from reaching
                                    // QuickStartList. A repeated name keeps only its first entry.
                                    if (!m_QuickStarts.ContainsKey(kvp_new.Key))
                                    {
                                        QuickStartList.Add(kvp_new);
                                    }


                                    // This is the same condition as above, so a name already in
                                    // the dictionary is skipped rather than throwing on Add.
                                    if (!m_QuickStarts.ContainsKey(kvp_new.Key))
                                    {
                                        m_QuickStarts.Add(kvp_new.Key, kvp_new.Value);
                                    }
                                    // This runs even for a repeated name, so AvailableCalculations
                                    // can hold the same name more than once.
                                    ColumnsSelection.AvailableCalculations.Add(kvp_new.Key);

                                    //This is for the contextsensitive settings in the EnergyFacilitator
                                    if (m_PermittedCalculation == null)
                                    {
                                        m_PermittedCalculation = new List<KeyValuePair<string, CalculationOutputInfo>>();
                                    }
                                    // The type is looked up by its full "module" name in
                                    // SSP.Engine. An unknown name makes GetType return null, and
                                    // CreateInstance then throws.
                                    ICalculation calc = Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(kvp_new.Value.Class)) as ICalculation;

                                    // calculation key
                                    string calcKey = kvp_new.Value.Class.ToString().Split('.')[2]; // name of the calculation in the "class" attribute
                                    // only one column definition exist for all quickstarts. There's only one "empty result" for the same type of calculation.
                                    // to make sure we don't create several empty results of our one and only calculation type (althoug used in several quickstarts), 
                                    // we check the list for an existing calculation, and needs only to add a new item iff this item is new in the list.
                                    KeyValuePair<string, CalculationOutputInfo> outputInfo = m_PermittedCalculation.Find(delegate(KeyValuePair<string, CalculationOutputInfo> kvp)
                                    {
                                        return kvp.Key == calcKey;
                                    });
                                    // Find returns a default pair, with a null Key, when nothing
                                    // matches, so a null key means this calculation type has no
                                    // entry yet. Only the first quickstart of each type supplies
                                    // the name and outputs.
                                    if (outputInfo.Key == null)
                                        m_PermittedCalculation.Add(new KeyValuePair<string, CalculationOutputInfo>(calcKey, // The key to specifiy what calcualtion is in
                                                                                                     new CalculationOutputInfo(kvp_new.Key, // name of the quickstart
                                                                                                                                kvp_new.Value.Class.ToString(), // Class
                                                                                                                               calc.EmptyResult, // Available outputs
                                                                                                                               ((ICalculationInput)calc).FluidInputs) // available fluid inputs
                                                                                                    ));
                                    if (calc != null)
                                    {
                                        calc = null;
                                    }
                                }
                                else
                                {
                                    //Lägg alla quickstarts i temporär lista l
                                    KeyValuePair<string, QuickStartHelper> kvp_new = new KeyValuePair<string, QuickStartHelper>(SSPNode.ChildNodes[j].Attributes["name"].Value, new QuickStartHelper(quickStartClass, SSPNode.ChildNodes[j].OuterXml, CALCULATIONINTERFACETYPE.ICALCULATION));
                                    l.Add(kvp_new);
                                }
                                break;

                            case "QuickstartApp":
                                // find calculation name
                                string quickStartAppClass = SSPNode.ChildNodes[j].Attributes["module"].Value;

                                // if this instance of the client is not licenced to perform this application
                                // then skip the quickstart
                                if (!componentQuickStarts.Contains(quickStartAppClass.Substring(quickStartAppClass.LastIndexOf('.') + 1).ToUpperInvariant()))
                                    continue;
                                if (PackageName == "Quickstarts")
                                {
                                    //Skapa en en toolbaebutton för alla quickstarts
                                    ToolStripItem newItem = new ToolStripMenuItem(SSPNode.ChildNodes[j].Attributes["name"].Value);
                                    newItem.Tag = new QuickStartHelper(quickStartAppClass, SSPNode.ChildNodes[j].OuterXml, CALCULATIONINTERFACETYPE.IAPPLICATION);
                                    newItem.Click += quickSelectButton2_Click;

                                    //Skapa en menyknapp för alla quickstartApps
                                    ToolStripItem newMenuItem = new ToolStripMenuItem(SSPNode.ChildNodes[j].Attributes["name"].Value);
                                    newMenuItem.Tag = new QuickStartHelper(quickStartAppClass, SSPNode.ChildNodes[j].OuterXml, CALCULATIONINTERFACETYPE.IAPPLICATION);
                                    newMenuItem.Click += quickSelectButton2_Click;


                                    //Lägg till alla quickstarts i vår QuickstartAppList. Denna ska vi använda när vi ska uppdatera startsidan. Sedan lägger vi dem också i
                                    //Quickstartlistan med alla quickstarts.
                                    KeyValuePair<string, QuickStartHelper> kvp_new = new KeyValuePair<string, QuickStartHelper>(SSPNode.ChildNodes[j].Attributes["name"].Value, new QuickStartHelper(quickStartAppClass, SSPNode.ChildNodes[j].OuterXml, CALCULATIONINTERFACETYPE.IAPPLICATION));
                                    QuickStartAppList.Add(kvp_new);
                                    // Unlike the Quickstart branch, this uses Dictionary.Add
                                    // without a check, so a repeated name throws
                                    // ArgumentException.
                                    m_QuickStarts.Add(kvp_new.Key, kvp_new.Value);

                                    ColumnsSelection.AvailableCalculations.Add(kvp_new.Key);

                                    //This is for the contextsensitive settings in the EnergyFacilitator
                                    if (m_PermittedCalculation == null)
                                    {
                                        m_PermittedCalculation = new List<KeyValuePair<string, CalculationOutputInfo>>();
                                    }
                                    IApplication calc = Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(kvp_new.Value.Class)) as IApplication;

                                    // calculation key
                                    string calcKey = kvp_new.Value.Class.ToString().Split('.')[2]; // name of the calculation in the "class" attribute
                                    
                                    // only one column definition exist for all quickstarts. There's only one "empty result" for the same type of calculation.
                                    // to make sure we don't create several empty results of our one and only calculation type (althoug used in several quickstarts), 
                                    // we check the list for an existing calculation, and needs only to add a new item iff this item is new in the list.
                                    KeyValuePair<string, CalculationOutputInfo> outputInfo = m_PermittedCalculation.Find(delegate(KeyValuePair<string, CalculationOutputInfo> kvp)
                                    {
                                        return kvp.Key == calcKey;
                                    });
                                    
                                    if (outputInfo.Key == null)
                                        m_PermittedCalculation.Add(new KeyValuePair<string, CalculationOutputInfo>(calcKey, // The key to specifiy what calcualtion is in
                                                                                                     new CalculationOutputInfo(kvp_new.Key, // name of the quickstart
                                                                                                                                kvp_new.Value.Class.ToString(), // Class
                                                                                                                               ApplicationMethods.GetSystemColumns(kvp_new.Key),

                                                                                                                               ((IApplicationInput)calc).FluidInputs) // available fluid inputs

                                                                       ));
                                    if (calc != null)
                                    {
                                        calc = null;
                                    }
                                }
                                else
                                {
                                    //Lägg alla quickstarts i temporär lista l
                                    KeyValuePair<string, QuickStartHelper> kvp_new = new KeyValuePair<string, QuickStartHelper>(SSPNode.ChildNodes[j].Attributes["name"].Value, new QuickStartHelper(quickStartAppClass, SSPNode.ChildNodes[j].OuterXml, CALCULATIONINTERFACETYPE.IAPPLICATION));
                                    l.Add(kvp_new);
                                }
                                break;
                            // Fluids are listed from every file, not only Quickstarts, and are not
                            // checked against the licence.
                            case "Fluid":
                                {
                                    string quickStartFluidClass = SSPNode.ChildNodes[j].Attributes["name"].Value;
                                    KeyValuePair<string, QuickStartHelper> kvp_new = new KeyValuePair<string, QuickStartHelper>(SSPNode.ChildNodes[j].Attributes["name"].Value, new QuickStartHelper(quickStartFluidClass, SSPNode.ChildNodes[j].OuterXml, CALCULATIONINTERFACETYPE.OTHER));
                                    FluidList.Add(kvp_new);
                                    break;
                                }
                            default:
                                break;
                        }
                    }

                    //Add the list we've just created to our third list, so we put the lists together.
                    if (l.Count != 0)
                    {
                        packageEntry = new KeyValuePair<string, List<KeyValuePair<string, QuickStartHelper>>>(PackageName, l);
                        SavedCalcList.Add(packageEntry);
                    }
                }
            }

            //Now update all our start pages
            foreach (Form f in this.MdiChildren)
            {
                ChildForm chf = (ChildForm)f;

                // Start pages are found by the form name "start". CreateCalculationForm clears
                // that name when it turns a start page into a calculation.
                if (chf.Name.Equals("start"))
                {
                    // The first control of a start form is assumed to be a StartPage. Any other
                    // control makes this cast throw.
                    StartPage tempSp = (StartPage)(chf.Controls[0]);
                    if (tempSp != null)
                    {
                        tempSp.SuspendLayout();
                        tempSp.QuickStartList = this.QuickStartList;
                        tempSp.QuickStartAppList = this.QuickStartAppList;
                        // The start page is rebuilt from the lists just filled. Suspending layout
                        // around the rebuild avoids repeated relayout while its controls are
                        // added.
                        tempSp.CreatePage();
                        tempSp.ResumeLayout();
                    }
                }
            }
        }

        private void WriteDefaultQuickstarts()
        {
            // Overwrites any existing Quickstarts.xml in the user folder with the default file
            // shipped next to the executable.
            File.Copy(string.Format("{0}\\Default Quickstarts.xml", Application.StartupPath),
                string.Format("{0}\\Quickstarts.xml", Application.LocalUserAppDataPath), true);
        }

        private string GetPackageName(string fileName)
        {
            // Cuts the last four characters (the extension) and keeps what follows the last
            // directory separator (a backslash on Windows). For example, "C:\Data\Basics Plus.xml"
            // gives "Basics Plus". It assumes a three-letter extension, so other file names come
            // out shortened wrongly.
            return fileName.Remove(fileName.Length - 4).Substring(fileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);

        }
        #endregion

        #region Overrided controls

        public bool CreateQuickStartCalculation(string quickStartClass, string valuesXml, CALCULATIONINTERFACETYPE type)
        {
            try
            {
                // Uses the same licence rule as UpdateQuickstarts: the module's last dot-separated
                // part, in upper case, must be a licensed feature.
                if (License.Features.Contains(quickStartClass.Substring(quickStartClass.LastIndexOf('.') + 1).ToUpperInvariant()))
                {
                    this.Cursor = Cursors.WaitCursor;
                    if (type == CALCULATIONINTERFACETYPE.ICALCULATION)
                    {
                        ICalculation calc = Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(quickStartClass)) as ICalculation;

                        // If a user quickstart file exists, its entry for this module replaces the
                        // valuesXml passed in. When several entries match, the last one wins.
                        if (File.Exists(string.Format("{0}\\User Quickstarts.xml", Application.LocalUserAppDataPath)))
                        {
                            string str = string.Format("{0}\\User Quickstarts.xml", Application.LocalUserAppDataPath);
                            string PackageName = calc.Name;

                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.XmlResolver = null;
                            xmlDoc.Load(str);

                            //This is the root node, SSP-node.
                            XmlNode SSPNode = xmlDoc.SelectSingleNode("SSP");

                            //Take all the Quickstarts
                            for (int j = 0; j < SSPNode.ChildNodes.Count; j++)
                            {
                                // Children of <SSP> without a "module" attribute are skipped.
                                if (SSPNode.ChildNodes[j].Attributes == null || SSPNode.ChildNodes[j].Attributes["module"] == null)
                                    continue;
                                if (SSPNode.ChildNodes[j].Attributes["module"].Value == quickStartClass)
                                {
                                    KeyValuePair<string, QuickStartHelper> kvp_calc = new KeyValuePair<string, QuickStartHelper>(PackageName, new QuickStartHelper(PackageName, SSPNode.ChildNodes[j].OuterXml, CALCULATIONINTERFACETYPE.ICALCULATION));
                                    valuesXml = kvp_calc.Value.XML;
                                }
                            }
                        }

                        SELDALIX.SSP.QuickStart.Load(valuesXml, calc);
                        CreateCalculationForm(calc);
                    }
                    else if (type == CALCULATIONINTERFACETYPE.IAPPLICATION)
                    {

                        IApplication calc = Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(quickStartClass)) as IApplication;

                        if (File.Exists(string.Format("{0}\\User Quickstarts.xml", Application.LocalUserAppDataPath)))
                        {
                            string str = string.Format("{0}\\User Quickstarts.xml", Application.LocalUserAppDataPath);
                            string PackageName = calc.Name;

                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.XmlResolver = null;
                            xmlDoc.Load(str);

                            //This is the root node, SSP-node.
                            XmlNode SSPNode = xmlDoc.SelectSingleNode("SSP");

                            //Take all the Quickstarts
                            for (int j = 0; j < SSPNode.ChildNodes.Count; j++)
                            {
                                if (SSPNode.ChildNodes[j].Attributes == null || SSPNode.ChildNodes[j].Attributes["module"] == null)
                                    continue;
                                // Both branches take the same OuterXml. They differ only in the
                                // interface type stored on the helper, which is not used
                                // afterwards.
                                if (SSPNode.ChildNodes[j].Attributes["module"].Value == quickStartClass && quickStartClass != "SELDALIX.SSP.DistrictEnergyApplication")
                                {
                                    KeyValuePair<string, QuickStartHelper> kvp_calc = new KeyValuePair<string, QuickStartHelper>(PackageName, new QuickStartHelper(PackageName, SSPNode.ChildNodes[j].OuterXml, CALCULATIONINTERFACETYPE.ICALCULATION));
                                    valuesXml = kvp_calc.Value.XML;
                                }
                                else if (SSPNode.ChildNodes[j].Attributes["module"].Value == quickStartClass && quickStartClass == "SELDALIX.SSP.DistrictEnergyApplication")
                                {
                                    KeyValuePair<string, QuickStartHelper> kvp_calc = new KeyValuePair<string, QuickStartHelper>(PackageName, new QuickStartHelper(PackageName, SSPNode.ChildNodes[j].OuterXml, CALCULATIONINTERFACETYPE.IAPPLICATION));
                                    valuesXml = kvp_calc.Value.XML;
                                }
                            }
                        }
                        SELDALIX.SSP.QuickStart.Load(valuesXml, calc);
                        CreateCalculationForm(calc);
                    }
                    // This relies on CreateCalculationForm having left the new or converted child
                    // as the active MDI child.
                    Form childfrm = ActiveMdiChild as Form;

                    CalculationBase thisCalc = childfrm.Controls[0] as CalculationBase;

                    //Eventhandlers for both menu buttons and toolstrip buttons in the calculation
                    thisCalc.ActivateButtons += new CalculationBase.ActivateButtonsHandler(thisCalc_ActivateButtons);
                    thisCalc.StartProductSelectorEvent += new CalculationBase.StartProductSelectorHandler(tsbProductSelector_Click);

                    // The handlers are attached to the calculation found through
                    // GetActiveCalculation, which is expected to be the one just created.
                    GetActiveCalculation().CreateQuoteEvent += new CalculationBase.CreateQuoteHandler(MainForm_CreateQuoteEvent);
                    GetActiveCalculation().AddToBasketEvent += new CalculationBase.AddToBasketHandler(MainForm_AddToBasketEvent);

                    this.Cursor = Cursors.Arrow;
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (QuickstartLoadException ex)
            {
                // Any failure here, including a corrupt user file, logs the error and then
                // overwrites User Quickstarts.xml with the shipped defaults. Saved user values are
                // lost.
                string msg = string.Format("{0}\n{1}", "An error has occured due to which the changes are not set", "An error report has been sent to SELDALIX.");
                ErrHandler.LogErrorWithCustomMsg(msg, ex);
                // This copy can itself throw, for example if the defaults file is missing, and
                // that exception leaves the method.
                File.Copy(string.Format("{0}\\Default Quickstarts.xml", Application.StartupPath), string.Format("{0}\\User Quickstarts.xml", Application.LocalUserAppDataPath), true);
                this.Cursor = Cursors.Arrow;
                return false;
            }
            catch (Exception ex)
            {
                string msg = string.Format("{0}\n{1}", "An error has occured due to which the changes are not set", "An error report has been sent to SELDALIX.");
                ErrHandler.LogErrorWithCustomMsg(msg, ex);
                File.Copy(string.Format("{0}\\Default Quickstarts.xml", Application.StartupPath), string.Format("{0}\\User Quickstarts.xml", Application.LocalUserAppDataPath), true);
                this.Cursor = Cursors.Arrow;
                return false;
            }
        }

        /// <summary>
        /// Same as CreateQuickStartCalculation, but the given valuesXml is always used and the user
        /// quickstart file is never read. Any exception is swallowed and reported only as false.
        /// </summary>
        public bool OpenQuickStartCalculation(string quickStartClass, string valuesXml, CALCULATIONINTERFACETYPE type)
        {
            try
            {
                if (License.Features.Contains(quickStartClass.Substring(quickStartClass.LastIndexOf('.') + 1).ToUpperInvariant()))
                {

                    if (type == CALCULATIONINTERFACETYPE.ICALCULATION)
                    {
                        ICalculation calc = Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(quickStartClass)) as ICalculation;
                        SELDALIX.SSP.QuickStart.Load(valuesXml, calc);
                        CreateCalculationForm(calc);
                    }
                    else if (type == CALCULATIONINTERFACETYPE.IAPPLICATION)
                    {
                        IApplication calc = Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(quickStartClass)) as IApplication;
                        SELDALIX.SSP.QuickStart.Load(valuesXml, calc);
                        CreateCalculationForm(calc);
                    }

                    Form childfrm = ActiveMdiChild as Form;

                    CalculationBase thisCalc = childfrm.Controls[0] as CalculationBase;

                    //Eventhandlers for both menu buttons and toolstrip buttons in the calculation
                    thisCalc.ActivateButtons += new CalculationBase.ActivateButtonsHandler(thisCalc_ActivateButtons);
                    thisCalc.StartProductSelectorEvent += new CalculationBase.StartProductSelectorHandler(tsbProductSelector_Click);

                    GetActiveCalculation().CreateQuoteEvent += new CalculationBase.CreateQuoteHandler(MainForm_CreateQuoteEvent);
                    GetActiveCalculation().AddToBasketEvent += new CalculationBase.AddToBasketHandler(MainForm_AddToBasketEvent);
                    return true;
                }
                return false;

            }
            catch (Exception)
            {
                // A failure here leaves no log and does not reset the cursor or any file.
                return false;
            }

        }

        #endregion
        #region event handlers
        // Changes which tools are enabled depending on if there's a calculation or not.
        internal void thisCalc_ActivateButtons(Object sender, EventArgs e, bool bActivate)
        {
            // We wrap the whole method in a try-catch, since we have too little time to test it before release, since it's really not that vital to break out this little feature.
            try
            {
                if (bActivate)
                {
                    // For an application view, the product selector and quote buttons follow the
                    // sender's interface type. Any other calculation enables both.
                    if (GetActiveCalculation() is ApplicationCalculation)
                    {
                        if (((CalculationBase)sender).CalculationInterfaceType.Equals(CALCULATIONINTERFACETYPE.IAPPLICATION))
                        {
                            tsbProductSelector.Enabled = true;
                            tsbTheQuote.Enabled = true;
                        }
                        else
                        {
                            tsbProductSelector.Enabled = false;
                            tsbTheQuote.Enabled = false;
                        }
                    }
                    else
                    {
                        tsbProductSelector.Enabled = true;
                        tsbTheQuote.Enabled = true;
                    }

                    // The connection impact button is enabled only for the calculation names
                    // listed in ActivateConnectionImpact.
                    if (ActivateConnectionImpact())
                    {
                        tsbConnectionImpact.Enabled = true;
                    }
                    else
                    {
                        tsbConnectionImpact.Enabled = false;
                    }
                }
                else
                {
                    tsbTheQuote.Enabled = false;
                    tsbProductSelector.Enabled = false;
                    tsbConnectionImpact.Enabled = false;
                }

                // With no active child this throws, and the empty catch leaves ActiveCalculation
                // unchanged.
                ActiveCalculation = ActiveMdiChild.Controls[0] as CalculationBase;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// This method checks which calculation module is currently selected an enables/disables the connection impact accordingly
        /// </summary>
        /// <returns> True/false to set the connection impact visibility</returns>
        internal bool ActivateConnectionImpact()
        {

            Calculation calculation = GetActiveCalculation() as Calculation;
            if (calculation != null)
            {
                string calcName = calculation.CalculationData.Name;

                // Names are compared exactly, so case and spacing must match the calculation data.
                // Application views are not Calculation and always return false.
                if (calcName.Equals("Single Phase") || calcName.Equals("Single Phase Dual") || calcName.Equals("Single Phase") || calcName.Equals("Condenser") || calcName.Equals("Condenser Dual") ||
                    calcName.Equals("Evaporator") || calcName.Equals("Evaporator Dual") || calcName.Equals("Cascade") || calcName.Equals("NHP Condenser") || calcName.Equals("NHP Evaporator") || calcName.Equals("AHRI"))
                {
                    return true;
                }
                else
                {

                    return false;
                }
            }

            else
            {

                return false;
            }

        }
        #endregion
        #region CalcTypeUserControl

        public CalculationBase GetCalculationBase(ICalculation calc)
        {
            // Builds the panel without attaching it to any form.
            CalculationBase calculationUserControl = new Calculation(calc, License, CALCULATIONINTERFACETYPE.ICALCULATION);
            return calculationUserControl;
        }

        public CalculationBase GetCalculationBase(IApplication calc)
        {
            CalculationBase calculationUserControl = new ApplicationCalculation(calc, License, CALCULATIONINTERFACETYPE.ICALCULATION);

            return calculationUserControl;
        }

        public CalculationBase CreateCalculationForm(ICalculation calc)
        {
            //Only used to get access to EmptyResult to feed to calcForm
            CalculationBase calculationPanel = null;
            // Filled only when a start page is reused, and then only used for the title.
            string val = null;

            //Check if active MDIChild is start page
            if (ActiveMdiChild != null && ActiveMdiChild.Name.Equals("start"))
            {
                //To stop flickering of the form when we change its content and size, we use "using" for controlling when the window should be updated.
                using (new FormFreezer(this, true))
                {
                    calculationPanel = new Calculation(calc, License, CALCULATIONINTERFACETYPE.ICALCULATION);
                    // The start page's own content is replaced, so the calculation opens in the
                    // same tab instead of a new window.
                    ActiveMdiChild.Controls.Clear();
                    ActiveMdiChild.Controls.Add(calculationPanel);

                    // Tag[0] holds the child count taken when the form was created, and the number
                    // shown is one more. For example, a tag of 1 gives the title suffix "2".
                    int tempint = (int)((object[])(ActiveMdiChild.Tag))[0] + 1;

                    val = tempint.ToString();

                    // Spaces are removed to build the translation key. For example, "Single Phase"
                    // gives "SELDALIX.SSP.UserControls.StartPage.SinglePhase".
                    var key = "SELDALIX.SSP.UserControls.StartPage." + calc.Name.Replace(" ", "");
                    ActiveMdiChild.Text = FormTranslator.Translate(key, Properties.Settings.Default.WorkingLanguage, calc.Name) + " - " + val;

                    if (TDI)
                    {
                        ActiveMdiChild.Size = new Size(mdiClient.ClientRectangle.Width,
                            mdiClient.ClientRectangle.Height);
                    }
                    else if (MdiChildren.Length > 0)
                    {
                        // Outside tabbed mode, a reused start page keeps its current size.
                        ActiveMdiChild.Size = new Size(ActiveMdiChild.Width, ActiveMdiChild.Height);
                    }
                    else
                    {
                        ActiveMdiChild.Size = new Size(mdiClient.ClientRectangle.Width / 2,
                            mdiClient.ClientRectangle.Height / 2);
                    }

                    ActiveMdiChild.MdiParent = this;
                    ActiveMdiChild.Move += childfrm_Move;

                    if (TDI)
                    {
                        foreach (Form frm in MdiChildren)
                        {
                            if (frm != ActiveMdiChild)
                            {
                                // In tabbed mode every other child stays open but its content is
                                // hidden, so only the active tab draws its panel.
                                frm.Controls[0].Visible = false;
                            }
                        }
                    }

                    siNumberOfChildren = MdiChildren.Length;

                    // Clearing the names stops this form and its tab being treated as a start page
                    // again.
                    ActiveMdiChild.Name = "";
                    mdiTabStrip1.SelectedTab.Name = "";

                    if (calculationPanel != null)
                    {
                        //Get the filter dropdown object to show in the split button
                        filterDropDown = calculationPanel.FilterDropDown;
                        toolStripSplitButtonCustomFilters.DropDown = filterDropDown.FilterDropDown;
                        toolStripSplitButtonCustomFilters.SizeDropDown = filterDropDown.Size;
                        filterDropDown.UpdateToolStripSplitButtonCustom(toolStripSplitButtonCustomFilters);
                    }
                }
            }
            else
            {
                using (new FormFreezer(this, true))
                {
                    calculationPanel = new Calculation(calc, License, CALCULATIONINTERFACETYPE.ICALCULATION);
                    ChildForm childfrm = new ChildForm(this);
                    childfrm.Controls.Add(calculationPanel);

                    if (TDI)
                    {
                        childfrm.Size = new Size(mdiClient.ClientRectangle.Width,
                            mdiClient.ClientRectangle.Height);
                    }
                    else if (MdiChildren.Length > 0)
                    {
                        childfrm.Size = new Size(ActiveMdiChild.Width, ActiveMdiChild.Height);
                    }
                    else
                    {
                        childfrm.Size = new Size(mdiClient.ClientRectangle.Width / 2,
                            mdiClient.ClientRectangle.Height / 2);
                    }

                    childfrm.MdiParent = this;
                    // MdiParent is set first, so MdiChildren.Length already counts this form. For
                    // example, with a start page and one calculation open, the tag is 3 and the
                    // title ends in " - 2".
                    childfrm.Tag = new object[] { MdiChildren.Length, null };

                    string calcName = calc.Name;
                    // The display name is used only when the currently active child's title
                    // contains "Pump".
                    if (ActiveMdiChild != null && ActiveMdiChild.Text.Contains("Pump"))
                    {
                        calcName = Utils.GetCalculationDisplayName(calc.Name);
                    }
                    childfrm.Text = calcName + " - " + (MdiChildren.Length - 1).ToString();
                    childfrm.Move += childfrm_Move;
                    childfrm.Activated += new System.EventHandler(childfrm_Activated);
                    childfrm.Show();

                    if (TDI)
                    {
                        foreach (Form frm in MdiChildren)
                        {
                            if (frm != ActiveMdiChild)
                            {
                                frm.Controls[0].Visible = false;
                            }
                        }
                    }

                    siNumberOfChildren = MdiChildren.Length;
                }
            }

            // A title containing "SingleMix" gets that text replaced with the calculation's
            // display name.
            if (ActiveMdiChild != null && ActiveMdiChild.Text.Contains("SingleMix"))
            {
                ActiveMdiChild.Text = ActiveMdiChild.Text.Replace("SingleMix", Utils.GetCalculationDisplayName(calc.Name));
            }

            if (calculationPanel != null)
            {
                filterDropDown = calculationPanel.FilterDropDown;
                toolStripSplitButtonCustomFilters.DropDown = filterDropDown.FilterDropDown;
                toolStripSplitButtonCustomFilters.SizeDropDown = filterDropDown.Size;
                filterDropDown.UpdateToolStripSplitButtonCustom(toolStripSplitButtonCustomFilters);
            }

            // This can throw if no child is active at this point.
            ActiveCalculation = ActiveMdiChild.Controls[0] as CalculationBase;

            ReloadMainToolBar();
            DrawMainToolStripBackground(ActiveMdiChild);

            return calculationPanel;
        }

        public CalculationBase CreateCalculationForm(IApplication calc)
        {
            //Only used to get access to EmptyResult to feed to calcForm
            CalculationBase calculationPanel = null;


            //Check if active MDIChild is start page
            if (ActiveMdiChild != null && ActiveMdiChild.Name.Equals("start"))
            {
                //To stop flickering of the form when we change its content and size, we use "using" for controlling when the window should be updated.
                using (new FormFreezer(this, true))
                {
                    //Create the new application
                    calculationPanel = new ApplicationCalculation(calc, License, CALCULATIONINTERFACETYPE.IAPPLICATION);
                    ActiveMdiChild.Controls.Clear();
                    ActiveMdiChild.Controls.Add(calculationPanel);

                    string val =
                        ((int)((object[])(ActiveMdiChild.Tag))[0] + 1).ToString();

                    var key = "SELDALIX.SSP.UserControls.StartPage." + calc.Name.Replace(" ", "");
                    ActiveMdiChild.Text = FormTranslator.Translate(key, Properties.Settings.Default.WorkingLanguage, calc.Name) + " - " + val;

                    if (TDI)
                    {
                        ActiveMdiChild.Size = new Size(mdiClient.ClientRectangle.Width,
                            mdiClient.ClientRectangle.Height);
                    }
                    else if (MdiChildren.Length > 0)
                    {
                        ActiveMdiChild.Size = new Size(ActiveMdiChild.Width, ActiveMdiChild.Height);
                    }
                    else
                    {
                        ActiveMdiChild.Size = new Size(mdiClient.ClientRectangle.Width / 2,
                            mdiClient.ClientRectangle.Height / 2);
                    }

                    ActiveMdiChild.MdiParent = this;
                    ActiveMdiChild.Move += childfrm_Move;

                    if (TDI)
                    {
                        foreach (Form frm in MdiChildren)
                        {
                            if (frm != ActiveMdiChild)
                            {
                                frm.Controls[0].Visible = false;
                            }
                        }
                    }

                    siNumberOfChildren = MdiChildren.Length;


                    ActiveMdiChild.Name = "";
                    mdiTabStrip1.SelectedTab.Name = "";

                    if (calculationPanel != null)
                    {
                        //Get the filter dropdown object to show in the split button
                        filterDropDown = calculationPanel.FilterDropDown;
                        toolStripSplitButtonCustomFilters.DropDown = filterDropDown.FilterDropDown;
                        toolStripSplitButtonCustomFilters.SizeDropDown = filterDropDown.Size;
                        filterDropDown.UpdateToolStripSplitButtonCustom(toolStripSplitButtonCustomFilters);
                        // District Energy Application additionally gets language choices on the
                        // print-out split button.
                        if (calculationPanel.CalculationName.Equals("District Energy Application"))
                        {
                            AddLanguagesToPrintOutSplitButtonForDE();
                        }
                    }
                }
            }
            else
            {
                using (new FormFreezer(this, true))
                {
                    calculationPanel = new ApplicationCalculation(calc, License, CALCULATIONINTERFACETYPE.IAPPLICATION);

                    ChildForm childfrm = new ChildForm(this);
                    childfrm.Controls.Add(calculationPanel);

                    if (TDI)
                    {
                        childfrm.Size = new Size(mdiClient.ClientRectangle.Width,
                            mdiClient.ClientRectangle.Height);
                    }
                    else if (MdiChildren.Length > 0)
                    {
                        childfrm.Size = new Size(ActiveMdiChild.Width, ActiveMdiChild.Height);
                    }
                    else
                    {
                        childfrm.Size = new Size(mdiClient.ClientRectangle.Width / 2,
                            mdiClient.ClientRectangle.Height / 2);
                    }

                    childfrm.MdiParent = this;
                    childfrm.Tag = new object[] { MdiChildren.Length, null };
                    childfrm.Text = calc.Name + " - " + (MdiChildren.Length - 1).ToString();
                    childfrm.Move += childfrm_Move;
                    childfrm.Activated += new System.EventHandler(childfrm_Activated);
                    childfrm.Show();

                    if (TDI)
                    {
                        foreach (Form frm in MdiChildren)
                        {
                            if (frm != ActiveMdiChild)
                            {
                                frm.Controls[0].Visible = false;
                            }
                        }
                    }

                    siNumberOfChildren = MdiChildren.Length;
                }
            }

            // This repeats the filter setup done inside the start-page branch, so for a reused
            // start page the setup runs twice.
            if (calculationPanel != null)
            {
                //Get the filter dropdown object to show in the split button
                filterDropDown = calculationPanel.FilterDropDown;
                toolStripSplitButtonCustomFilters.DropDown = filterDropDown.FilterDropDown;
                toolStripSplitButtonCustomFilters.SizeDropDown = filterDropDown.Size;
                filterDropDown.UpdateToolStripSplitButtonCustom(toolStripSplitButtonCustomFilters);
            }

            ReloadMainToolBar();
            DrawMainToolStripBackground(ActiveMdiChild);
            return calculationPanel;
        }
        #endregion
    }
}
