/*
 * Shortens station and line names by removing mode words such as LINE or STATION. It also reports
 * whether a name begins with one of a few names that callers leave untrimmed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NextTube.Common.Interfaces;

namespace NextTube.Common.Helpers
{
    public class TrimmingHelper : ITrimmingHelper
    {
        /// <summary>
        /// Tokens are removed in this order, one occurrence each, matched on upper case. RAILWAY
        /// comes before RAIL, so "Docklands Light Railway" loses the whole word rather than leaving
        /// "way".
        /// </summary>
        private readonly List<string> tokensToTrim = new List<string>()
        {
            "LINE",
            "STATION",
            "UNDERGROUND",
            "DLR",
            "RAILWAY",
            "RAIL",
            "TRAIN"
        };

        private readonly List<string> optionalExclusionList = new List<string>()
        {
            "BETHNAL GREEN",
            "CANARY WHARF",
            "SHADWELL",
            "WEST HAMPSTEAD"
        };

        public string Trim(string stationOrLine)
        {
            if (string.IsNullOrEmpty(stationOrLine))
            {
                return stationOrLine;
            }

            // Both builders are cut at the same index so the upper-case copy stays aligned with
            // the original; "Victoria Line" becomes "Victoria" after the final Trim.
            var trimmedString = new StringBuilder(stationOrLine);
            var toUpperCopy = new StringBuilder(stationOrLine.ToUpperInvariant());
            foreach (var token in tokensToTrim)
            {
                RemoveString(trimmedString, toUpperCopy, token);
            }
            return trimmedString.ToString().Trim();
        }

        private void RemoveString(StringBuilder original, StringBuilder upperCaseCopy, string stringToRemoveUpperCase)
        {
            // Only the first occurrence is removed, even when it sits inside a longer word.
            var index = upperCaseCopy.ToString().IndexOf(stringToRemoveUpperCase);
            if (index > -1)
            {
                upperCaseCopy.Remove(index, stringToRemoveUpperCase.Length);
                original.Remove(index, stringToRemoveUpperCase.Length);
            }
        }

        public bool IsInOptionalExclusionList(string stationName)
        {
            if (string.IsNullOrEmpty(stationName))
            {
                return false;
            }

            var upperCaseName = stationName.ToUpperInvariant();

            // This is a prefix match on the upper-cased name, so "Canary Wharf Underground
            // Station" counts as excluded.
            return optionalExclusionList.Where(o => upperCaseName.StartsWith(o)).Any();
        }
    }
}
