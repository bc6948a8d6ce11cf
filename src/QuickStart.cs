using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using SELDALIX.SSP.Properties;
using System.Globalization;

namespace SELDALIX.SSP
{
    class QuickStart
    {


        public static bool Save(ICalculation calculation, string filename, string quickstartName)
        {
            try
            {
                // Numbers are written with en-US formatting so the file reads the same on any
                // regional setting. For example, 1.5 is saved as "1.5" and never as "1,5". Load
                // parses with the same culture.
                CultureInfo ci = new CultureInfo("en-US");


                XmlDocument xd = new XmlDocument();
                // Every quick-start file has a single SSP root holding one Quickstart element.
                // Load relies on this shape when it searches by tag name.
                xd.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>\r\n<SSP>\r\n</SSP>");

                XmlElement root = xd["SSP"];

                XmlElement el = xd.CreateElement("Quickstart");
                el.Attributes.Append(xd.CreateAttribute("name")).Value = quickstartName;
                el.Attributes.Append(xd.CreateAttribute("origin")).Value = calculation.Name;
                // The full type name of the calculation is stored as "module". Load in this class
                // does not read it back.
                el.Attributes.Append(xd.CreateAttribute("module")).Value = calculation.GetType().ToString();
                el.AppendChild(CreateElement(xd, "CalculationType", calculation.CalculationType.Text));

                // A fluid slot with no fluid is skipped. The index attribute keeps the slot
                // position, so the remaining fluids still land in the right FluidInputs entries on
                // load.
                for(int i =0; i< calculation.FluidInputs.Count; i++)
                {
                    if(calculation.FluidInputs[i].Fluid !=null)
                    {
                        XmlElement fluidElement = xd.CreateElement("Fluid");
                        fluidElement.Attributes.Append(xd.CreateAttribute("index")).Value = i.ToString();
                        // For a fluid that has a data set, the data set's XML and schema become
                        // the first children of the Fluid element. Id, Name, Gas, Pressure and
                        // Concentration are appended after it. Load looks for a UserDefinedFluid
                        // child to tell such fluids apart from standard ones.
                        if (calculation.FluidInputs[i].FluidDataSet != null)
                        {
                            MemoryStream ms = new MemoryStream();
                            calculation.FluidInputs[i].FluidDataSet.WriteXml(ms, XmlWriteMode.WriteSchema);
                            // Rewind the stream before reading so that the whole serialized data
                            // set is copied into the buffer.
                            ms.Seek(0, SeekOrigin.Begin);
                            byte[] buffer = new byte[ms.Length];
                            ms.Read(buffer, 0, (int)ms.Length);
                            fluidElement.InnerXml = System.Text.Encoding.UTF8.GetString(buffer);
                        }
                        fluidElement.AppendChild(CreateElement(xd, "Id", calculation.FluidInputs[i].Fluid.FluidID.ToString()));
                        fluidElement.AppendChild(CreateElement(xd, "Name", calculation.FluidInputs[i].Fluid.HelpName));
                        fluidElement.AppendChild(CreateElement(xd, "Gas", calculation.FluidInputs[i].Fluid.IsGAS.ToString()));
                        // Pressure and Concentration use the fixed culture. Load falls back to 0.0
                        // when either of them cannot be parsed.
                        fluidElement.AppendChild(CreateElement(xd, "Pressure", calculation.FluidInputs[i].Fluid.Pressure.ToString(ci)));
                        fluidElement.AppendChild(CreateElement(xd, "Concentration", calculation.FluidInputs[i].Fluid.Concentration.ToString(ci)));
                        el.AppendChild(fluidElement);
                    }
                }

                XmlElement hedEl = xd.CreateElement("HeatExchangers");
                for (int i = 0; i < calculation.HeatExchangers.Count; i++)
                {
                    hedEl.AppendChild(CreateElement(xd, "HeatExchanger", calculation.HeatExchangers[i].ModelID.ToString()));
                }
                el.AppendChild(hedEl);

                // Every input value is written, including empty ones.
                for(int i = 0; i< calculation.InputValues.Count; i++)
                {
                    XmlElement ie;
                    if(calculation.InputValues[i].SIValue !=null)
                    {
                        ie = xd.CreateElement("InputValue");
                        ie.Attributes.Append(xd.CreateAttribute("name")).Value = calculation.InputValues[i].Name;
                        ie.InnerText = calculation.InputValues[i].SIValue.Value.ToString(ci);                  

                        el.AppendChild(ie);
                    }

                    else
                    {
                        // A nullable with no value formats as an empty string. The element is
                        // therefore empty, and Load turns that back into a null SIValue.
                        ie = xd.CreateElement("InputValue");
                        ie.Attributes.Append(xd.CreateAttribute("name")).Value = calculation.InputValues[i].Name;
                        ie.InnerText = calculation.InputValues[i].SIValue.ToString();

                        el.AppendChild(ie);
                    }

                    // The unit name is stored so the value can be shown in the same unit after
                    // loading. The number itself is always in SI.
                    if(calculation.InputValues[i].Unit != null)
                    {
                        ie.Attributes.Append(xd.CreateAttribute("UnitSet")).Value = calculation.InputValues[i].Unit.Name;
                        el.AppendChild(ie);
                    }
                }

                root.AppendChild(el);
                // Any failure while building or writing the file is reported only as a false
                // return value, and the exception is discarded.
                xd.Save(filename);
                return true;
            }



                
            catch (Exception)
            {
                return false;
            }

        }


        /// <summary>
        /// This is the application variant of Save. It writes a QuickstartApp element, writes
        /// top-level input values only when they have a value, and writes one BpheComponent per
        /// BPHE component with that component's heat exchangers and inputs.
        /// </summary>
        public static bool Save(IApplication calculation, string filename, string quickstartName)
        {
            try
            {
                CultureInfo ci = new CultureInfo("en-US");
                XmlDocument xd = new XmlDocument();
                xd.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>\r\n<SSP>\r\n</SSP>");
                XmlElement root = xd["SSP"];
                XmlElement el = xd.CreateElement("QuickstartApp");
                el.Attributes.Append(xd.CreateAttribute("name")).Value = quickstartName;
                el.Attributes.Append(xd.CreateAttribute("origin")).Value = calculation.Name;
                el.Attributes.Append(xd.CreateAttribute("module")).Value = calculation.GetType().ToString();
                el.AppendChild(CreateElement(xd, "CalculationType", calculation.CalculationType.Text));


                for (int i = 0; i < calculation.FluidInputs.Count; i++)
                {
                    if (calculation.FluidInputs[i].Fluid != null)
                    {
                        XmlElement fluidElement = xd.CreateElement("Fluid");
                        fluidElement.Attributes.Append(xd.CreateAttribute("index")).Value = i.ToString();
                        if (calculation.FluidInputs[i].FluidDataSet != null)
                        {
                            MemoryStream ms = new MemoryStream();
                            calculation.FluidInputs[i].FluidDataSet.WriteXml(ms, XmlWriteMode.WriteSchema);
                            ms.Seek(0, SeekOrigin.Begin);
                            byte[] buffer = new byte[ms.Length];
                            ms.Read(buffer, 0, (int)ms.Length);
                            fluidElement.InnerXml = System.Text.Encoding.UTF8.GetString(buffer);
                        }
                        fluidElement.AppendChild(CreateElement(xd, "Id", calculation.FluidInputs[i].Fluid.FluidID.ToString()));
                        fluidElement.AppendChild(CreateElement(xd, "Name", calculation.FluidInputs[i].Fluid.HelpName));
                        fluidElement.AppendChild(CreateElement(xd, "Gas", calculation.FluidInputs[i].Fluid.IsGAS.ToString()));
                        fluidElement.AppendChild(CreateElement(xd, "Pressure", calculation.FluidInputs[i].Fluid.Pressure.ToString(ci)));
                        fluidElement.AppendChild(CreateElement(xd, "Concentration", calculation.FluidInputs[i].Fluid.Concentration.ToString(ci)));
                        el.AppendChild(fluidElement);
                    }

                }


                // Unlike the calculation variant, empty top-level values are left out. This
                // matters because the application Load parses every InputValue with double.Parse,
                // and an empty value would make it fail.
                for (int i = 0; i < calculation.InputValues.Count; i++)
                {
                    if (calculation.InputValues[i].SIValue != null)
                    {
                        XmlElement ie = xd.CreateElement("InputValue");
                        ie.Attributes.Append(xd.CreateAttribute("name")).Value = calculation.InputValues[i].Name;
                        ie.InnerText = calculation.InputValues[i].SIValue.Value.ToString(ci);
                        el.AppendChild(ie);

                        if (calculation.InputValues[i].Unit != null)
                        {
                            ie.Attributes.Append(xd.CreateAttribute("UnitSet")).Value = calculation.InputValues[i].Unit.Name;
                            el.AppendChild(ie);
                        }
                    }
                }

                
                // Only components of type ApplicationBPHEComponent are saved. Other component
                // types are left out of the file.
                foreach(KeyValuePair<string, ApplicationComponent> cmp in calculation.ApplicationComponents)
                {                
                    if(cmp.Value is ApplicationBPHEComponent)
                    {
                        ApplicationBPHEComponent BPHE = cmp.Value as ApplicationBPHEComponent;

                        XmlElement bpheElement = xd.CreateElement("BpheComponent");
                        bpheElement.Attributes.Append(xd.CreateAttribute("name")).Value = BPHE.ComponentName;

                        XmlElement hedElm = xd.CreateElement("HeatExchangers");
                        for (int i = 0; i < BPHE.HeatExchangers.Count; i++)
                        {
                            hedElm.AppendChild(CreateElement(xd, "HeatExchanger", BPHE.HeatExchangers[i].ModelID.ToString()));
                        }
                        bpheElement.AppendChild(hedElm);



                        for (int i = 0; i < BPHE.Inputs.Count; i++)
                        {
                            // The input named "Heatexchanger" is skipped because the selected
                            // models are already saved in the HeatExchangers child.
                            if (BPHE.Inputs[i].Name != "Heatexchanger")
                            {
                                XmlElement inEle;
                                if (BPHE.Inputs[i].SIValue != null)
                                {

                                    inEle = xd.CreateElement("Inputs");
                                    inEle.Attributes.Append(xd.CreateAttribute("name")).Value = BPHE.Inputs[i].Name;
                                    inEle.InnerText = BPHE.Inputs[i].SIValue.Value.ToString(ci);

                                    bpheElement.AppendChild(inEle);

                                }

                                else
                                {

                                    // An empty element stands for a null value. The component part
                                    // of the application Load reads it back as null.
                                    inEle = xd.CreateElement("Inputs");
                                    inEle.Attributes.Append(xd.CreateAttribute("name")).Value = BPHE.Inputs[i].Name;
                                    inEle.InnerText = BPHE.Inputs[i].SIValue.ToString();

                                    bpheElement.AppendChild(inEle);


                                }

                                if (BPHE.Inputs[i].Unit != null)
                                {
                                    inEle.Attributes.Append(xd.CreateAttribute("UnitSet")).Value = BPHE.Inputs[i].Unit.Name;
                                    bpheElement.AppendChild(inEle);
                                }
                            }

                            
                        } 
                        el.AppendChild(bpheElement);
                    }
                }
              

                
                root.AppendChild(el);
                xd.Save(filename);
                return true;

            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Loads a quick-start XML string into a calculation. Any failure inside the try block is
        /// rethrown as QuickstartLoadException, and the original exception is kept as the inner
        /// exception.
        /// </summary>
        public static void Load(string valuesXml, ICalculation calculation)
        {
            try
            {
               
                CultureInfo ci = new CultureInfo("en-US");
                NumberStyles ns = NumberStyles.Number;

                XmlDocument xd = new XmlDocument();
                // Without a resolver, external DTDs and entities in the file are not fetched.
                xd.XmlResolver = null;
                xd.LoadXml(valuesXml);

                // Only the first CalculationType element is used. The name must be a key in
                // CalculationTypes.
                XmlNode calcType = xd.GetElementsByTagName("CalculationType")[0];
                
                if (calcType !=null)
                {
                    calculation.CalculationType = calculation.CalculationTypes[calcType.InnerText];
                }

                
                
                //FluidInputs;
                {
                    // The working language is set before any fluid is created from the file.
                    Fluids.ActiveLanguage = SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage;
            }
                // GetElementsByTagName matches Fluid elements at any depth, not only direct
                // children of Quickstart.
                XmlNodeList fluidDataNodes = xd.GetElementsByTagName("Fluid");
                for (int i = 0; i < fluidDataNodes.Count; i++)
                {
                    // The index must be within FluidInputs. An out-of-range value ends up as
                    // QuickstartLoadException.
                    int index = int.Parse(fluidDataNodes[i].Attributes["index"].Value);
                    int id = int.Parse(fluidDataNodes[i].SelectSingleNode("Id").InnerText);
                    string name = fluidDataNodes[i].SelectSingleNode("Name").InnerText;

                    bool isGas;
                    // A missing or unreadable Gas flag counts as a liquid.
                    if (!bool.TryParse(fluidDataNodes[i].SelectSingleNode("Gas").InnerText, out isGas)) isGas = false;

                    double pressure;
                    if (!double.TryParse(fluidDataNodes[i].SelectSingleNode("Pressure").InnerText, ns, ci, out pressure)) pressure = 0.0;

                    double concentration;
                    if (!double.TryParse(fluidDataNodes[i].SelectSingleNode("Concentration").InnerText, ns, ci, out concentration)) concentration = 0.0;

                    XmlNode udfNode = fluidDataNodes[i].SelectSingleNode("UserDefinedFluid");
                    if (udfNode == null)
                    {
                        // Standard fluid
                        calculation.FluidInputs[index].CreateFluid(id, isGas, pressure, concentration);
                    }
                    else
                    {
                        // User dedined fluid
                        DataSet ds = new DataSet();
                        // The whole UserDefinedFluid node, including its schema, is read back into
                        // a new DataSet for CreateFluid.
                        MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(udfNode.OuterXml));
                        ds.ReadXml(ms);
                        calculation.FluidInputs[index].CreateFluid(id, ds, isGas, pressure, concentration);

                        ComboFluid comboFluid = Fluids.AllComboFluids.FindFluid(id);
                        // The user is offered to store the fluid only when the id is unknown, or
                        // when it is known under a different name.
                        if (comboFluid == null || comboFluid.Name != name)
                        {
                            if (MessageBox.Show(string.Format("Do you want to add the fluid '{0}' to your fluids collection?", name), "Add fluid?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                QuickStart.SaveFluid(name, udfNode.OuterXml);
                        }

                    }
             
                }                

               
                //HeatExchengers
                XmlNodeList heatExchangers = xd.GetElementsByTagName("HeatExchanger");
                // If the file lists models, they replace the current selection. A model is kept
                // only if it is still valid for this calculation. Ids that are unknown or
                // unparsable are dropped without notice.
                if (heatExchangers.Count > 0)
                {
                    calculation.HeatExchangers.Clear();

                    for (int i = 0; i < heatExchangers.Count; i++)
                    {
                        int hexId;
                        if (int.TryParse(heatExchangers[i].InnerText, out hexId))
                        {
                            HeatExchanger hexNode = HeatExchangers.AllHeatExchangers.GetHeatExchangerById(hexId);
                            if (calculation.ValidHeatExchangers.Contains(hexNode))
                            {
                                calculation.HeatExchangers.Add(hexNode);
                            }
                        }
                    }
                }
                else
                {
                    (calculation as CalculationMethod).SelectHeatExchangersByFluid(calculation.FluidInputs[0].Fluid.FluidID);
                }

                //InputValues
                XmlNodeList inputValuesNodes = xd.GetElementsByTagName("InputValue");       
                for (int i = 0; i < inputValuesNodes.Count; i++)
                {
                    string val = inputValuesNodes[i].Attributes["name"].Value;

                    // Names that this calculation does not know are ignored, so files from other
                    // setups still load.
                    if (calculation.InputValues[val] != null)
                    {
                        // Empty text is the saved form of a null value.
                        if (inputValuesNodes[i].InnerText != string.Empty)
                        {
                            calculation.InputValues[val].SIValue = double.Parse(inputValuesNodes[i].InnerText, ci);
                        }

                        else 
                        {
                            calculation.InputValues[val].SIValue = null;
                        }

                        if(inputValuesNodes[i].Attributes["UnitSet"] != null)
                        {
                            // The unit is looked up within the input's current unit group. The
                            // saved UnitSet must therefore name a unit from that group.
                            UnitGroup grp = Units.AllUnitGroups[calculation.InputValues[val].Unit.UnitGroup.Name];
                            UnitCollection untColl = grp.GetSortedUnits();
                            Unit unt = untColl[inputValuesNodes[i].Attributes["UnitSet"].Value.ToString()];
                            calculation.InputValues[val].Unit = unt;
                        }


                    }

                }

                
            }
            catch (ArgumentOutOfRangeException ex)
            {
                throw new QuickstartLoadException("Error while reading Quickstart.xml", ex);
            }
            catch (Exception ex)
            {
                throw new QuickstartLoadException("Error while reading Quickstart.xml", ex);
            }
        }


        /// <summary>
        /// The application variant of Load. The XML is parsed before the try block, so malformed
        /// XML escapes as XmlException and is not wrapped in QuickstartLoadException.
        /// </summary>
        public static void Load(string valuesXml, IApplication calculation)
        {
            ApplicationBPHEComponent BPHE = null;
            CultureInfo ci = new CultureInfo("en-US");
            NumberStyles ns = NumberStyles.Number;

            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.LoadXml(valuesXml);
            try
            {
                XmlNode calcType = xd.GetElementsByTagName("CalculationType")[0];
                if (calcType != null)
                {
                    calculation.CalculationType = calculation.CalculationTypes[calcType.InnerText];
                }

                //Load fluid properties if any
                XmlNodeList fluidDataNodes = xd.GetElementsByTagName("Fluid");
                for (int i = 0; i < fluidDataNodes.Count; i++)
                {
                    int index = int.Parse(fluidDataNodes[i].Attributes["index"].Value);
                    int id = int.Parse(fluidDataNodes[i].SelectSingleNode("Id").InnerText);
                    string name = fluidDataNodes[i].SelectSingleNode("Name").InnerText;

                    bool isGas;
                    if (!bool.TryParse(fluidDataNodes[i].SelectSingleNode("Gas").InnerText, out isGas)) isGas = false;

                    double pressure;
                    if (!double.TryParse(fluidDataNodes[i].SelectSingleNode("Pressure").InnerText, ns, ci, out pressure)) pressure = 0.0;

                    double concentration;
                    if (!double.TryParse(fluidDataNodes[i].SelectSingleNode("Concentration").InnerText, ns, ci, out concentration)) concentration = 0.0;

                    XmlNode udfNode = fluidDataNodes[i].SelectSingleNode("UserDefinedFluid");
                    if (udfNode == null)
                    {
                        // Standard fluid
                        calculation.FluidInputs[index].CreateFluid(id, isGas, pressure, concentration);
                    }
                    else
                    {
                        // User dedined fluid
                        DataSet ds = new DataSet();
                        MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(udfNode.OuterXml));
                        ds.ReadXml(ms);
                        calculation.FluidInputs[index].CreateFluid(id, ds, isGas, pressure, concentration);

                        ComboFluid comboFluid = Fluids.AllComboFluids.FindFluid(id);
                        // The same rule applies here: the user is asked to add the fluid only when
                        // it is unknown or its name differs.
                        if (comboFluid == null || comboFluid.Name != name)
                        {
                            if (MessageBox.Show(string.Format(FormTranslator.Translate("SELDALIX.SSP.Message.DoYouWantToAddTheFluidInFluidCollection", Settings.Default.WorkingLanguage, "Do you want to add the fluid '{0}' to your fluids collection?"), name), "Add fluid?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                QuickStart.SaveFluid(name, udfNode.OuterXml);
                        }

                    }
                }
                // Load ITEM Air Dryer fluid properties if any.
                if (calculation.Name.Equals("Air Dryer Application"))
                {
                    calculation.FluidInputs[1].CreateFluid(335, false, 0.0, 0.0);
                    calculation.FluidInputs[2].CreateFluid(323, false, 0.0, 0.0);
                    calculation.FluidInputs[3].CreateFluid(335, false, 0.0, 0.0);
                }
                //Processes
                XmlNodeList valuesNodes = xd.GetElementsByTagName("InputValue");
                // For District Energy, every saved value is offered to each component, which means
                // every component is cast to ApplicationBPHEComponent. The unit group is still
                // taken from the top-level input of the same name.
                if (calculation.Name.Equals("District Energy Application"))
                {
                    foreach (KeyValuePair<string, ApplicationComponent> cmp in calculation.ApplicationComponents)
                    {
                        for (int i = 0; i < valuesNodes.Count; i++)
                        {

                            string val = valuesNodes[i].Attributes["name"].Value;
                            if (((ApplicationBPHEComponent)cmp.Value).Inputs[val] != null)
                            {
                                ((ApplicationBPHEComponent)cmp.Value).Inputs[val].SIValue = double.Parse(valuesNodes[i].InnerText, ci);
                                if (valuesNodes[i].Attributes["UnitSet"] != null)
                                {
                                    UnitGroup grp = Units.AllUnitGroups[calculation.InputValues[val].Unit.UnitGroup.Name];
                                    UnitCollection untColl = grp.GetSortedUnits();
                                    Unit unt = untColl[valuesNodes[i].Attributes["UnitSet"].Value.ToString()];
                                    ((ApplicationBPHEComponent)cmp.Value).Inputs[val].Unit = unt;
                                }
                            }
                        }
                    }

                }

                else
                {
                    // Every InputValue here must hold a number. An empty one fails in double.Parse
                    // and ends up as QuickstartLoadException.
                    for (int i = 0; i < valuesNodes.Count; i++)
                    {

                        string val = valuesNodes[i].Attributes["name"].Value;
                        if (calculation.InputValues[val] != null)
                        {
                            calculation.InputValues[val].SIValue = double.Parse(valuesNodes[i].InnerText, ci);
                            if (valuesNodes[i].Attributes["UnitSet"] != null)
                            {
                                UnitGroup grp = Units.AllUnitGroups[calculation.InputValues[val].Unit.UnitGroup.Name];
                                UnitCollection untColl = grp.GetSortedUnits();
                                Unit unt = untColl[valuesNodes[i].Attributes["UnitSet"].Value.ToString()];
                                calculation.InputValues[val].Unit = unt;
                            }
                        }
                    }
                }


                // component
                {

                    // BpheComponent elements are matched to components by their name attribute.
                    // Names the application does not have are skipped.
                    XmlNodeList components = xd.GetElementsByTagName("BpheComponent");
                    for (int i = 0; i < components.Count; i++)
                    {
                        string nodeName = components[i].Attributes["name"].Value;

                        if (calculation.ApplicationComponents.ContainsKey(nodeName))
                        {

                            if (calculation.ApplicationComponents[nodeName] is ApplicationBPHEComponent)
                            {
                                BPHE = calculation.ApplicationComponents[nodeName] as ApplicationBPHEComponent;
                            }

                            foreach (XmlNode n in components[i].ChildNodes)
                            { 
                                if(n.Name == "HeatExchangers")
                                { 
                                    BPHE.HeatExchangers.Clear();
                                    // An empty HeatExchangers list means that the models are
                                    // chosen from the first fluid instead.
                                    if(n.ChildNodes.Count <= 0)
                                    {
                                        BPHE.SelectHeatExchangersByFluid(calculation.FluidInputs[0].Fluid.FluidID);
                                    }
                                    foreach (XmlNode hed in n.ChildNodes)
                                    {
                                        int hexId;
                                        if (int.TryParse(hed.InnerText, out hexId))
                                        {
                                            HeatExchanger hexNode = HeatExchangers.AllHeatExchangers.GetHeatExchangerById(hexId);
                                            if (BPHE.ValidHeatExchangers.Contains(hexNode))
                                            {
                                                // Valid models go into the list emptied above, so
                                                // they replace the component's earlier selection.
                                                BPHE.HeatExchangers.Add(hexNode);
                                            }
                                        }
                                    }
                                }

                                if (n.Name == "Inputs")
                                {
                                    string val = n.Attributes["name"].Value;
                                    // A non-empty value is parsed. An empty value is stored as
                                    // null. Names the component does not have are skipped.
                                    if (BPHE.Inputs[val] != null &&  n.InnerText != string.Empty)
                                    {
                                        
                                        BPHE.Inputs[val].SIValue = double.Parse(n.InnerText, ci);
                                    }

                                    else if (BPHE.Inputs[val] != null)
                                    {
                                        BPHE.Inputs[val].SIValue = null;
                                    }



                                    if (n.Attributes["UnitSet"] != null && BPHE.Inputs[val] != null)
                                    {
                                        UnitGroup grp = Units.AllUnitGroups[BPHE.Inputs[val].Unit.UnitGroup.Name];
                                        UnitCollection untColl = grp.GetSortedUnits();
                                        Unit unt = untColl[n.Attributes["UnitSet"].Value.ToString()];
                                        BPHE.Inputs[val].Unit = unt;

                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                throw new QuickstartLoadException("Error while reading Quickstart.xml", ex);
            }
            catch (Exception ex)
            {
                throw new QuickstartLoadException("Error while reading Quickstart.xml", ex);
            }
            
        }


        /// <summary>
        /// Adds a user-defined fluid to Fluids.xml under Documents\SELDALIX\SSP\Fluids. Fluids are
        /// keyed by their name attribute. If the name already exists, it is replaced only if the
        /// user confirms.
        /// </summary>
        private static void SaveFluid(string fluidName, string data)
        {
            string path = string.Format("{0}\\Fluids.xml", Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Fluids");
            XmlDocument udfDoc = new XmlDocument();
            udfDoc.XmlResolver = null;
            if (File.Exists(path))
                udfDoc.Load(path);

            // A new or rootless file gets an SSP root so that fluids can be appended.
            if (udfDoc.SelectSingleNode("SSP") == null)
                udfDoc.AppendChild(udfDoc.CreateElement("SSP"));

            XmlNode existingNode = FindFluidNode(udfDoc, fluidName);
            if (existingNode != null)
            {
                
                
                if(MessageBox.Show(string.Format("There is already a fluid named {0}.\r\nDo you want to overwrite it?", fluidName), "Overwrite fluid", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    udfDoc.SelectSingleNode("SSP").RemoveChild(existingNode);
                else
                    return;
            }

            XmlNode fluidNode = udfDoc.SelectSingleNode("SSP").AppendChild(udfDoc.CreateElement("Fluid"));
            fluidNode.Attributes.Append(udfDoc.CreateAttribute("name")).Value = fluidName;
            // The data is the saved UserDefinedFluid XML, stored unchanged inside the Fluid
            // element.
            fluidNode.InnerXml = data;

            // The folder is created only right before saving, so declining a dialog leaves nothing
            // on disk.
            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Fluids"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Fluids");
            }
           
            udfDoc.Save(path);
            // Reloading the fluids makes the new fluid available right away, for example to later
            // FindFluid lookups.
            Fluids.LoadFluids();           
        }

        /// <summary>
        /// Returns the first SSP/Fluid element whose name matches exactly, including case, or null
        /// if none matches.
        /// </summary>
        private static XmlNode FindFluidNode(XmlDocument udfDoc, string fluidName)
        {
            foreach (XmlNode node in udfDoc.SelectNodes("SSP/Fluid"))
            {
                XmlAttribute nameAttribute = node.Attributes["name"];
                if (nameAttribute != null && nameAttribute.Value == fluidName)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// InnerText escapes markup characters, so names and values are stored as text.
        /// </summary>
        private static XmlElement CreateElement(XmlDocument xdoc, string name, string innerText)
        {
            XmlElement el = xdoc.CreateElement(name);
            el.InnerText = innerText;
            return el;
        }

       

    }
}
