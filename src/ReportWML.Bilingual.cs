using System;
using System.Windows;

namespace SELDALIX.SSP
{
    public partial class ReportWML
    {
        /// <summary>
        /// Returns localized string as: primaryLangString / secondaryLangString
        /// If secondary-language is empty or is the same as primary-language, returns primaryLangString
        /// </summary>
        /// <param name="primaryLangString">string in the primary language</param>
        /// <param name="secondaryLangString">string in the secondary language</param>
        /// <returns>A combined string</returns>
        public string GetCombinedString(string primaryLangString, string secondaryLangString)
        {
            // Only an exactly empty translation is dropped; a whitespace-only one is not, and is
            // still combined. The sameness test trims both sides, so "Load " and "Load" count as
            // equal. Null in either argument throws.
            if (secondaryLangString.Equals("") || primaryLangString.Trim().Equals(secondaryLangString.Trim()))
            {
                // Returned untrimmed, keeping any spaces the caller passed.
                return primaryLangString;
            }
            else
                return primaryLangString + " / " + secondaryLangString;
        }
    }
}
