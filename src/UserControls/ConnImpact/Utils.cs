/*
 * Maps PORT values to and from their short codes, classifies a calculation result by method name
 * and heat exchanger alias, and turns engine layout strings into PortConfiguration arrays.
 * GetConnectionInfo drives the main path: it derives a method name, an execution keyword, a
 * cross-connection flag and a port-switch flag, passes them to
 * SSP.Engine.ConnectionCalculations.ConnectionLayouts, then parses each returned string with
 * CreateConnectionLayouts into a dictionary keyed by that same string. GetExecution, IsBackToBack
 * and GetCalcMethodName share one rule: a dual method whose alias contains "/D" is back to back.
 * Every member is static and keeps no state between calls.
 */
using System;
using System.Collections.Generic;

namespace SELDALIX.SSP.UserControls.ConnImpact
{
    /// <summary>
    /// Defines methods to use when builting a ConnectionImpact user control.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// A value type with setters: reading an element out of a List&lt;PortConfiguration&gt; and
        /// setting Port, Portlet or Side changes only that copy, so the element has to be written
        /// back for the change to stick.
        /// </summary>
        public struct PortConfiguration
        {
            private PORT m_Port;
            private PORTLET m_Portlet;
            private SIDE m_Side;

            /// <summary>
            /// Fills all three fields so that a constructed configuration never carries a default
            /// side or portlet by accident.
            /// </summary>
            public PortConfiguration(PORT port, PORTLET portlet, SIDE side)
            {
                m_Port = port;
                m_Portlet = portlet;
                m_Side = side;
            }

            public PORT Port
            {
                get { return m_Port; }
                set { m_Port = value; }
            }

            public PORTLET Portlet
            {
                get { return m_Portlet; }
                set { m_Portlet = value; }
            }

            public SIDE Side
            {
                get { return m_Side; }
                set { m_Side = value; }
            }
        }

        /// <summary>
        /// Converts a PORT type into its corresponding string describtion.
        /// Ports are just abbreviated, i.e. "F1" for port F1; NONE gives "Port".
        /// </summary>
        public static string PortToString(PORT port)
        {
            string res = "";
            // NONE maps to "Port" and any unlisted value maps to "", so the two methods do not
            // round-trip for NONE: StringToPort("Port") falls to the default and also gives NONE,
            // while PortToString(PORT.F3) gives "F3" and StringToPort("F3") gives F3 back.
            switch (port) // forget casing, we want speed
            {
                case PORT.NONE:
                    res = "Port";
                    break;
                case PORT.F1:
                    res = "F1";
                    break;
                case PORT.F2:
                    res = "F2";
                    break;
                case PORT.F3:
                    res = "F3";
                    break;
                case PORT.F4:
                    res = "F4";
                    break;
                case PORT.F5:
                    res = "F5";
                    break;
                case PORT.F6:
                    res = "F6";
                    break;
                case PORT.P1:
                    res = "P1";
                    break;
                case PORT.P2:
                    res = "P2";
                    break;
                case PORT.P3:
                    res = "P3";
                    break;
                case PORT.P4:
                    res = "P4";
                    break;
                case PORT.P5:
                    res = "P5";
                    break;
                case PORT.P6:
                    res = "P6";
                    break;
                default:
                    res = "";
                    break;
            }
            return res;
        }
        /// <summary>
        /// Converts a string into its corresponding PORT type.
        /// </summary>
        public static PORT StringToPort(string port)
        {
            PORT res;
            // Matching is exact and case-sensitive, so "f1" or " F1" fall to the default and
            // become NONE; a null string also reaches the default. CreateConnectionLayouts trims
            // each token before calling this for that reason.
            switch (port)
            {
                case "": // forget casing, we want speed
                    res = PORT.NONE;
                    break;
                case "F1":
                    res = PORT.F1;
                    break;
                case "F2":
                    res = PORT.F2;
                    break;
                case "F3":
                    res = PORT.F3;
                    break;
                case "F4":
                    res = PORT.F4;
                    break;
                case "F5":
                    res = PORT.F5;
                    break;
                case "F6":
                    res = PORT.F6;
                    break;
                case "P1":
                    res = PORT.P1;
                    break;
                case "P2":
                    res = PORT.P2;
                    break;
                case "P3":
                    res = PORT.P3;
                    break;
                case "P4":
                    res = PORT.P4;
                    break;
                case "P5":
                    res = PORT.P5;
                    break;
                case "P6":
                    res = PORT.P6;
                    break;
                default:
                    res = PORT.NONE;
                    break;
            }
            return res;
        }
        /// <summary>
        /// Comparator function for comparing by portlet value.
        /// "INLET" before "OUTLET".
        /// </summary>
        public static int CompareByPortlet(SelectorData sd1, SelectorData sd2)
        {
            // Orders by the underlying integer values of PORTLET, so the order follows the enum's
            // numeric values; equal portlets return 0, and List.Sort with this comparison does not
            // keep the original order of equal items.
            int e1 = (int)(sd1.Portlet);
            int e2 = (int)(sd2.Portlet);
            return e1.CompareTo(e2);
        }
        /// <summary>
        /// Gets the value for which execution keyword to be used when doing
        /// a lookup in the layout string table.
        /// "1P", "2P", "4P" etc, or "D" for back to back duals.
        /// </summary>
        public static string GetExecution(CalculationResult result)
        {
            string execution = "";
            // Builds the keyword from the method. For example, SinglePhase with Passes holding 2
            // gives "2P", and with no value it stays at 1 and gives "1P". Evaporator and Condenser
            // always give "1P", and a method not listed returns "".
            switch (result.CalculationMethod) // forget casing, we want speed
            {
                case "SinglePhase":
                    int passes = 1;
                    if (result.OutputValues["Passes"].Value.HasValue)
                        passes = (int)result.OutputValues["Passes"].Value.Value;
                    execution = passes.ToString() + "P";
                    break;
                case "Evaporator":
                case "Condenser":
                    execution = "1P";
                    break;
                case "SinglePhaseDual":
                    // Contains is an ordinal, case-sensitive check, so only an alias with the
                    // exact text "/D" selects the back to back keyword "D".
                    if (result.HeatExchanger.Alias.Contains("/D"))
                         execution = "D";
                    else
                        execution = "1P";
                    break;
                case "EvaporatorDual":
                    if (result.HeatExchanger.Alias.Contains("/D"))
                        execution = "D";
                    else
                        execution = "1P";
                    break;
                case "CondenserDual":
                    if (result.HeatExchanger.Alias.Contains("/D"))
                        execution = "D";
                    else
                        execution = "1P";
                    break;
                case "Cascade":
                    // Unlike SinglePhase, Cascade reads the pass count directly with no default of
                    // 1.
                    int nPass = (int)result.OutputValues["Passes"].Value.Value;
                    execution = nPass.ToString() + "P";
                    break;
            }

            return execution;
        }
        /// <summary>
        /// Returns true if the result is from a dual calculation, false if not.
        /// </summary>
        public static bool IsDual(CalculationResult result)
        {
            // Depends only on the method name, not on the alias, so true duals and back to back
            // duals both return true here.
            bool dual = false;
            switch (result.CalculationMethod)
            {
                case "SinglePhaseDual":
                case "EvaporatorDual":
                case "CondenserDual":
                    dual = true;
                    break;
                default:
                    dual = false;
                    break;
            }
            return dual;
        }
        /// <summary>
        /// Returns true if we have a dual calc method and we have selected a back to back
        /// model.
        /// </summary>
        public static bool IsBackToBack(CalculationResult result)
        {
            // True only for the three dual methods with "/D" in the alias, matching the cases
            // where GetExecution returns "D".
            bool backToBack = false;
            switch (result.CalculationMethod)
            {
                case "SinglePhase":
                case "Evaporator":
                case "Condenser":
                case "Cascade":
                    backToBack = false;
                    break;
                case "SinglePhaseDual":
                case "EvaporatorDual":
                case "CondenserDual":
                    if (result.HeatExchanger.Alias.Contains("/D"))
                        backToBack = true;
                    else
                        backToBack = false;
                    break;
                default:
                    backToBack = false;
                    break;
            }
            return backToBack;
        }
        /// <summary>
        /// Converts a CalculationResult into its CalculationMethod.
        /// </summary>
        public static string GetCalcMethodName(CalculationResult result)
        {
            // Single-circuit methods and Cascade pass through unchanged. Each dual method is split
            // by alias, e.g. "EvaporatorDual" with "/D" gives "EvaporatorBacktoBack" and without
            // it "EvaporatorTrueDual". An unknown method returns "".
            string calcMethod = "";
            switch (result.CalculationMethod) // forget casing, we want speed
            {
                case "SinglePhase":
                    calcMethod = result.CalculationMethod;
                    break;
                case "Evaporator":
                    calcMethod = result.CalculationMethod;
                    break;
                case "Condenser":
                    calcMethod = result.CalculationMethod;
                    break;
                case "SinglePhaseDual":
                    if (result.HeatExchanger.Alias.Contains("/D")) // back2back
                        calcMethod = "SinglePhaseBacktoBack";
                    else
                        calcMethod = "SinglePhaseTrueDual";
                    break;
                case "EvaporatorDual":
                    if (result.HeatExchanger.Alias.Contains("/D")) // back2back
                        calcMethod = "EvaporatorBacktoBack";
                    else
                        calcMethod = "EvaporatorTrueDual";
                    break;
                case "CondenserDual":
                    if (result.HeatExchanger.Alias.Contains("/D")) // back2back
                        calcMethod = "CondenserBacktoBack";
                    else
                        calcMethod = "CondenserTrueDual";
                    break;
                case "Cascade":
                    calcMethod = result.CalculationMethod;
                    break;
            }
            return calcMethod;
        }
        public static bool IsCrossConnected(CalculationResult result)
        {
            // A result with no heat exchanger counts as cross-connected; the || short-circuits, so
            // Alias and ModelID are read only when HeatExchanger is not null.
            return result.HeatExchanger == null ||
                   SELDALIX.SSP.Utilities.HelpFunctions.CrossConnected.GetCrossFlowStatus(result.HeatExchanger.Alias, result.HeatExchanger.ModelID);
        }
        /// <summary>
        /// Gets connection information
        /// 
        /// </summary>
        /// <param name="cr">The cr.</param>
        /// <returns></returns>
        public static Dictionary<string, PortConfiguration[]> GetConnectionInfo(ApplicationResult cr)
        {
            // Returns an empty dictionary rather than null when there is no heat exchanger, unlike
            // the CalculationResult overload.
            var layouts = new Dictionary<string, PortConfiguration[]>();
            if (cr.HeatExchanger != null)
            {
                // Takes the method from Description and the execution, cross-flow and port-switch
                // values straight from the heat exchanger, and reads the counter-current flag from
                // the "Counter-Current" output value through Convert.ToBoolean.
                string[] result = global::SSP.Engine.ConnectionCalculations.ConnectionLayouts(cr.Description,
                                                                        cr.HeatExchanger.XpcExecution,
                                                                        Convert.ToBoolean(cr.OutputValues["Counter-Current"]),
                                                                        cr.HeatExchanger.IsCrossFlow,
                                                                        cr.HeatExchanger.PortSwitchAllowed);
                for (var i = 0; i < result.Length; i++)
                {
                    // Indexer assignment overwrites, so a layout string returned twice ends up as
                    // a single entry.
                    layouts[result[i]] = CreateConnectionLayouts(result[i]);
                }
            }
            return layouts;            
        }


        /// <summary>
        /// Gets connection information from a 'CalculationResult'.
        /// 
        /// </summary>
        /// The calculationresult from which the connection
        /// information is retrieved.
        /// 
        /// <returns>Connection layout information.
        /// 
        /// </returns>
        public static Dictionary<string, PortConfiguration[]> GetConnectionInfo(CalculationResult cr)
        {
            string[] result = null;

            // Returns null when the heat exchanger or its alias is missing, so callers of this
            // overload must check for null.
            if (cr.HeatExchanger != null && cr.HeatExchanger.Alias != null)
            {
                // Needs at least three channels. When channel 0 has a name that differs from
                // channel 2's, the engine is given cr.PortSwitched as it stands.
                if (cr.HeatExchanger.Channels[0].ChannelName != null && !cr.HeatExchanger.Channels[0].ChannelName.Equals(cr.HeatExchanger.Channels[2].ChannelName))
                {
                    result = global::SSP.Engine.ConnectionCalculations.ConnectionLayouts(
                                                                            GetCalcMethodName(cr),
                                                                            GetExecution(cr),
                                                                            cr.CounterCurrent,
                                                                            IsCrossConnected(cr),
                                                                            cr.PortSwitched
                                                                            );
                }
                else
                {

                    // Otherwise the port switch is passed as true only when the heat exchanger
                    // allows it and the result is switched.
                    result = global::SSP.Engine.ConnectionCalculations.ConnectionLayouts(
                                                           GetCalcMethodName(cr), // can be multiple calcMethods, depending on what calculation we've made
                                                           GetExecution(cr), // can be multiple executions i.e. "1P", "2P", "3P", "D"
                                                           cr.CounterCurrent,
                                                           IsCrossConnected(cr),
                                                           cr.HeatExchanger != null ? cr.HeatExchanger.PortSwitchAllowed && cr.PortSwitched : cr.PortSwitched);
                }

                var layouts = new Dictionary<string, PortConfiguration[]>();
                // Each layout string becomes a key and also the source of its own parsed
                // configuration, and a repeated string overwrites the earlier entry.
                for (var i = 0; i < result.Length; i++)
                {
                    layouts[result[i]] = CreateConnectionLayouts(result[i]);
                }
                return layouts;
            }

            return null;
        }
        /// <summary>
        /// Creates an array of 'PortConfiguration'-structs from a given connection configuration
        /// scheme. It does so by parsing the string and splitting it up into it's primary components,
        /// PORT, PORTLET and SIDE.
        /// 
        /// </summary>
        /// Connection configuration scheme.
        ///           
        ///
        /// <returns> Array of PortConfigurations.
        /// 
        /// </returns>
        private static PortConfiguration[] CreateConnectionLayouts(string config)
        {
            // A comma separates sides and a slash separates ports within a side.
            char[] connDelimiter = new char[] { '/' };
            char[] sideDelimiter = new char[] { ',' };
            
            List<PortConfiguration> confList = new List<PortConfiguration>();
            // RemoveEmptyEntries drops empty pieces such as those from ",," or a trailing comma,
            // so later sides move up one index. A piece of only spaces is kept and its port trims
            // to "", which maps to NONE.
            string[] sides = config.Split(sideDelimiter, StringSplitOptions.RemoveEmptyEntries);

            SIDE ss;
            for (int i = 0; i < sides.Length; i++)
            {
                // Side number follows position: the first piece is SIDE1, the second SIDE2, and
                // every piece from the third on is SIDE3.
                if (i == 0)
                {
                    ss = SIDE.SIDE1;
                } else if (i == 1) 
                {
                    ss = SIDE.SIDE2;
                }
                else
                {
                    ss = SIDE.SIDE3;
                }// Splitted value: 1, P2/F2, F3/P4 where cell[1] == "P2/F2" and cell[2] == "F3/P4" etc    
                
                // For example, "P1/F1, F3/P4" gives SIDE1 with P1 inlet and F1 outlet, then SIDE2
                // with F3 inlet and P4 outlet.
                string[] ports = sides[i].Split(connDelimiter, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < ports.Length; j++)
                {
                    PortConfiguration pc;
                    if (j == 0) // First port is always the inlet port
                        pc = new PortConfiguration(StringToPort(ports[j].Trim()), PORTLET.INLET, ss);
                    else // All after the first port are outlet ports
                        pc = new PortConfiguration(StringToPort(ports[j].Trim()), PORTLET.OUTLET, ss);
                    // Unknown port codes are still added as NONE, so the array holds one entry for
                    // each port token, and a side with three ports yields one inlet and two
                    // outlets.
                    confList.Add(pc);
                }
            }
            // The array keeps the order of the string, side by side and port by port within each
            // side.
            PortConfiguration[] pcArray = confList.ToArray();
            return pcArray;
        }
    }
}
