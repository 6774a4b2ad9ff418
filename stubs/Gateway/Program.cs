// Stands in for the payment gateway that PosBussiness posts to: a console server on 127.0.0.1 that
// checks the signature and answers PURC (sale), INQY (query) and REFD (refund) from orders kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Gateway
{
    /// <summary>
    /// A sale as the gateway keeps it: the fields it answers with, whether it is paid and how much is refunded.
    /// </summary>
    class Order
    {
        public JObject Fields;
        public bool Paid;
        public long Refunded;
    }

    public class Program
    {
        /// <summary>
        /// Above this amount the buyer is still confirming: the sale answers 09 and stays pending.
        /// </summary>
        const long CONFIRM_LIMIT = 100000;

        static readonly Dictionary<String, Order> orders = new Dictionary<String, Order>();

        /// <summary>
        /// Arguments: port (8650) and secret (demo-secret), as in the seeded POS_INTERFACE row.
        /// </summary>
        public static void Main(String[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8650") + "/");
            String secret = args.Length > 1 ? args[1] : "demo-secret";
            listener.Start();
            Console.WriteLine("Gateway listening on " + listener.Prefixes.First());
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                JObject reply;
                try
                {
                    reply = Answer(JObject.Parse(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd()), secret);
                }
                catch (Exception ex)
                {
                    reply = Fail(ex.Message);
                }
                byte[] body = Encoding.UTF8.GetBytes(reply.ToString());
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        static JObject Answer(JObject req, String secret)
        {
            String signstr = String.Join("&", req.Properties().Where(p => p.Name != "sign")
                .OrderBy(p => p.Name, StringComparer.Ordinal).Select(p => p.Name + "=" + (String)p.Value));
            if (Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(signstr + secret))) != (String)req["sign"])
                return Fail("签名错误");
            switch ((String)req["busicd"])
            {
                case "PURC": return Pay(req);
                case "INQY": return Query(req);
                case "REFD": return Refund(req);
                default: return Fail("不支持的交易:" + req["busicd"]);
            }
        }

        static JObject Pay(JObject req)
        {
            String orderNum = (String)req["orderNum"];
            String code = (String)req["scanCodeId"] ?? "";
            int prefix;
            int.TryParse(code.Length < 2 ? "" : code.Substring(0, 2), out prefix);
            String chcd = prefix >= 10 && prefix <= 15 ? "WXP" : prefix >= 25 && prefix <= 30 ? "ALP" : null;
            if (chcd == null)
                return Fail("付款码无效");
            if (orders.ContainsKey(orderNum))
                return Fail("订单号重复");

            String txamt = (String)req["txamt"];
            String now = Now();
            Order order = new Order { Paid = long.Parse(txamt) <= CONFIRM_LIMIT };
            order.Fields = new JObject
            {
                ["orderNum"] = orderNum, ["txamt"] = txamt, ["chcd"] = chcd,
                ["channelOrderNum"] = Guid.NewGuid().ToString("N"), ["transTime"] = now, ["payTime"] = order.Paid ? now : null
            };
            orders.Add(orderNum, order);
            if (!order.Paid)
                return new JObject { ["respcd"] = "09", ["orderNum"] = orderNum, ["errorDetail"] = "用户支付中" };
            return Success(order.Fields);
        }

        static JObject Query(JObject req)
        {
            String orig = (String)req["origOrderNum"];
            Order order;
            if (!orders.TryGetValue(orig, out order))
                return Fail("订单不存在");
            if (!order.Paid)
            {
                order.Paid = true;
                order.Fields["payTime"] = Now();
            }
            JObject reply = Success(order.Fields);
            reply["origOrderNum"] = orig;
            return reply;
        }

        static JObject Refund(JObject req)
        {
            String orig = (String)req["origOrderNum"];
            String txamt = (String)req["txamt"];
            Order order;
            if (!orders.TryGetValue(orig, out order) || !order.Paid)
                return Fail("原订单不存在或未支付");
            long amount = long.Parse(txamt);
            if (long.Parse((String)order.Fields["txamt"]) - order.Refunded < amount)
                return Fail("退款金额超过可退金额");
            order.Refunded += amount;
            return Success(new JObject
            {
                ["orderNum"] = req["orderNum"], ["origOrderNum"] = orig, ["txamt"] = txamt, ["chcd"] = order.Fields["chcd"],
                ["channelOrderNum"] = Guid.NewGuid().ToString("N"), ["transTime"] = Now()
            });
        }

        static String Now()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmss");
        }

        static JObject Success(JObject fields)
        {
            JObject reply = (JObject)fields.DeepClone();
            reply["respcd"] = "00";
            return reply;
        }

        static JObject Fail(String why)
        {
            return new JObject { ["respcd"] = "01", ["errorDetail"] = why };
        }
    }
}
