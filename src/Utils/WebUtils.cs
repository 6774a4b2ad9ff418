/*
 * Builds a key=value&key=value string from a sorted dictionary, in the dictionary's key order.
 */
using System.Collections.Generic;
using System.Text;

namespace RenmeRen.Utils
{
    public class WebUtils
    {
        /// <summary>
        /// For example, {b:"2", a:"1"} gives "a=1&amp;b=2", and an empty dictionary gives "". Keys
        /// and values are appended without escaping.
        /// </summary>
        public static string CreateLinkString(SortedDictionary<string, string> dicArray)
        {
            StringBuilder prestr = new StringBuilder();
            foreach (KeyValuePair<string, string> temp in dicArray)
            {
                prestr.Append(temp.Key + "=" + temp.Value + "&");
            }

            // Removes the single trailing & added after the last pair; this step is skipped when
            // nothing was appended.
            int pos = prestr.Length;
            if (pos > 0)
                prestr.Remove(pos - 1, 1);
            return prestr.ToString();
        }
    }
}
