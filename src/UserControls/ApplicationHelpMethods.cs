/*
 * Maps a two-stage calculation's stage-split outputs back to the base output names of a comparison
 * result, then uses that map to fetch pre-stage and after-stage values. Create2SOutputValueMapping
 * fills the shared dictionary from a result collection and must run before GetValue or
 * Get2STotalPlates can find any two-stage pair. Clear empties the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELDALIX.SSP.UserControls {
    public class ApplicationHelpMethods {

        /// <summary>
        /// Key is the text before the first underscore. Values are full stage-suffixed output
        /// names, for example "Plates" holding "Plates_PreStage" and "Plates_AfterStage".
        /// </summary>
        private Dictionary<string, List<string>> m_2SOutputNamesDictionary;

        public ApplicationHelpMethods() {
            m_2SOutputNamesDictionary = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// Appends to the existing list, so repeated mapping runs store duplicate names under the
        /// same key.
        /// </summary>
        private void Add2SNamesToDictionary(string key, string name) {
            List<string> names = null;
            if (m_2SOutputNamesDictionary.TryGetValue(key, out names)) {
                names.Add(name);
            }
            else {
                names = new List<string>();
                names.Add(name);
                m_2SOutputNamesDictionary.Add(key, names);
            }
        }

        public void Create2SOutputValueMapping(CalculationResultCollection crc) {
            // Only runs when the second result is two-stage; its names are matched against the
            // first result's outputs.
            if (crc != null && crc[0] != null && IsTwoStage(crc[1])) {
                string[] splitter;
                foreach (SSPValue val in crc[1].OutputValues) {
                    if (val.Name.Contains("_AfterStage")) {
                        // "Plates_PreStage".Split('_') gives "Plates" as element 0, the base name
                        // that must exist in the first result.
                        splitter = val.Name.Split('_');
                        if (crc[0].OutputValues[splitter[0]] != null) {
                            Add2SNamesToDictionary(splitter[0], val.Name);
                        }
                    }
                    else if(val.Name.Contains("_PreStage")){
                        splitter = val.Name.Split('_');
                    if (crc[0].OutputValues[splitter[0]] != null) {
                        Add2SNamesToDictionary(splitter[0], val.Name);
                    }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when both stage values are found for a two-stage result. For a
        /// single-stage result, the plain value goes to preVal and the result is still false.
        /// </summary>
        public bool GetValue(string name, CalculationResult cr, out SSPValue preVal, out SSPValue afterVal) {
            bool retVal = false;
            preVal=null;
            afterVal=null;
            if (cr != null) {
                if (IsTwoStage(cr)) {
                    List<string> names = null;
                    if (m_2SOutputNamesDictionary.TryGetValue(name, out names)) {
                        foreach (string s in names) {
                            if (s.Contains("_PreStage")) {
                                if (cr.OutputValues[s] != null) {
                                    preVal = cr.OutputValues[s];
                                }
                            }
                            else if (s.Contains("_AfterStage")) {
                                if (cr.OutputValues[s] != null) {
                                    afterVal = cr.OutputValues[s];
                                }
                            }
                        }
                        // If only one stage value is present, it stays in its out parameter even
                        // though false is returned.
                        if ((preVal != null) && (afterVal != null)) {
                            retVal = true;
                        }
                    }
                }
                else {
                    if (cr.OutputValues[name] != null) {
                        preVal = cr.OutputValues[name];
                    }
                }
            }
            return retVal;
        }

        public double? Get2STotalPlates(CalculationResult cr) {
            double? retVal = null;
            if (cr != null) {
                if (IsTwoStage(cr)) {
                    SSPValue val1, val2;
                    if (GetValue("Plates", cr, out val1, out val2)) {
                        // For example, 40 pre-stage plates plus 60 after-stage plates gives 100.
                        // The result is null unless both values were found.
                        retVal = val1.Value + val2.Value;
                    }
                }
            }
            return retVal;
        }


        public static bool IsTwoStage(CalculationResult cr) {
            bool retVal=false;
            if (cr!=null && cr.HeatExchanger != null) {
                // A result is treated as two-stage when its heat exchanger alias contains "/2S".
                retVal = cr.HeatExchanger.Alias.Contains("/2S");
            }
            return retVal;
        }

        internal void Clear() {
            m_2SOutputNamesDictionary.Clear();
        }
    }
}
