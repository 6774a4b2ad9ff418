// Stands in for the host's CommonService: the HTTP call to the gateway.
using System;
using System.Net.Http;
using System.Text;

namespace CommonService.Utils.Websvc
{
    public class NetUtils
    {
        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// Posts json to url; true with the reply body in retmsg, false with the error text.
        /// </summary>
        public static bool PostTrans_Json(String url, String json, ref String retmsg)
        {
            try
            {
                HttpResponseMessage resp = client.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
                resp.EnsureSuccessStatusCode();
                retmsg = resp.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                return true;
            }
            catch (Exception ex)
            {
                retmsg = ex.Message;
                return false;
            }
        }
    }
}
