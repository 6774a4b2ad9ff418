// Stands in for the host's CommonService: JSON, settings and money helpers.
using System;
using System.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CommonService.Utils.Common
{
    public class JsonHelper
    {
        public static String ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Serialises obj without the JSON properties named in leftOut; null leaves all in.
        /// </summary>
        public static String ToJson(object obj, bool indented, String[] leftOut)
        {
            JObject json = JObject.FromObject(obj);
            if (leftOut != null)
            {
                foreach (String name in leftOut)
                    json.Remove(name);
            }
            return json.ToString(indented ? Formatting.Indented : Formatting.None);
        }

        public static T FromJson<T>(String json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    public class ConfigUtils
    {
        /// <summary>
        /// The appSettings value of the running program's config; empty when the key is absent.
        /// </summary>
        public static String GetConfigValue(String key)
        {
            return ConfigurationManager.AppSettings[key] ?? String.Empty;
        }
    }

    public class CommonUtils
    {
        /// <summary>
        /// The gateway's zero-padded amount text in fen, e.g. "000000000150" is 150; null or empty is 0.
        /// </summary>
        public static int StringToMoney(String str)
        {
            return String.IsNullOrEmpty(str) ? 0 : int.Parse(str);
        }
    }
}
