using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Renraro.Connector.Solnevik
{
    // This class is used only for ERP Code.
    // It may have been more correct to move this class into ERP Code in this dll (Renraro.Connector.Solnevik),
    // but this would mean all dependency libraries have to be updated in connector packages.
    public static class StringUtil
    {
        public static string StringReplace(string s, string find, string replace)
        {
            // find is escaped, so it matches literally and case-insensitively. The evaluator
            // returns replace unchanged, so "$1" is not expanded. Example: ("A-b-a", "a", "x")
            // gives "x-b-x".
            var result = Regex.Replace(s, Regex.Escape(find), m => replace, RegexOptions.IgnoreCase);
            return result;
        }

        public static List<string> SplitOnComma(this string s)
        {
            // RemoveEmptyEntries runs before Trim, so whitespace-only entries survive as "".
            // Example: "a, ,b,,c " gives ["a", "", "b", "c"]. A null s throws.
            var result = s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
            return result;
        }

        /// <summary>
        /// Generate the output caption using a solnevik caption template
        /// </summary>
        /// <param name="solnevikCaptionTemplate">The Solnevik template - this can contain tags like %Caption%, %CaptionAlternative%, %Unit%. Tags are replaced placed within % signs are replaced with the corresponding values.</param>
        /// <param name="caption">This value is put instead of the %Caption% tag in the template</param>
        /// <param name="captionAlternative">This value is put instead of the %CaptionAlternative% tag in the template</param>
        /// <param name="unit">This value is put instead of the %Unit% tag in the template</param>
        /// <returns></returns>
        public static string GetOutputCaptionUsingTemplate(string solnevikCaptionTemplate, string caption, string captionAlternative, string unit)
        {
            // A null or empty template returns caption unchanged.
            if (string.IsNullOrEmpty(solnevikCaptionTemplate))
            {
                return caption;
            }

            string captionResult = "";

            // We need to loop the templates string. All strings between is put in a token, which must be replaced/checked.
            bool inTag = false;
            string token = "";

            // Text between paired '%' signs is a tag token. Example: "%CAPTION% (%UNIT%)" with
            // caption "Width" and unit "mm" gives "Width (mm)".
            foreach (char c in solnevikCaptionTemplate)
            {
                if (c == '%')
                {
                    if (inTag)
                    {
                        captionResult += resolveTagsInToken(token, caption, captionAlternative, unit);
                    }
                    else
                    {
                        captionResult += token;
                    }

                    token = "";
                    inTag = !inTag;
                }
                else
                {
                    token += c;
                }
            }

            // Text after an unpaired '%' is appended without the sign. Example: "a%b" gives "ab".
            captionResult += token;

            return captionResult;
        }

        /// <summary>
        /// Tags match the enum member names case-sensitively. If a found tag has a null or empty
        /// value, the whole token becomes "". A token without any tag is returned as-is, minus its
        /// '%' signs.
        /// </summary>
        private static string resolveTagsInToken(string token, string caption, string captionAlternative, string unit)
        {
            var tagDictionary = new Dictionary<string, string>()
            {
                {SolnevikCaptionTemplateTag.CAPTION.ToString(), caption},
                {SolnevikCaptionTemplateTag.CAPTIONALTERNATIVE.ToString(), captionAlternative},
                {SolnevikCaptionTemplateTag.UNIT.ToString(), unit}
            };
            string result = token;

            foreach (KeyValuePair<string, string> item in tagDictionary)
            {
                // Word boundaries stop CAPTION from matching inside CAPTIONALTERNATIVE.
                if (Regex.IsMatch(token, @"\b" + item.Key + @"\b"))
                {
                    if (!string.IsNullOrEmpty(item.Value))
                    {
                        result = result.Replace(item.Key, item.Value);
                    }
                    else
                    {
                        return "";
                    }
                }
            }

            return result;
        }
    }
}
