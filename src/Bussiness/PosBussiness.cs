/*
 * Sends barcode payment, payment query and refund requests to an external payment gateway as
 * signed JSON posts. Each static method follows the same path: load the store's interface
 * parameters from the database, copy merchant number, institution number and secret onto the
 * request, fix the protocol fields, sign a key-sorted field set with the secret appended,
 * serialize and post to the configured URL. One configuration key governs the optional goodsList
 * field, and it must give the same answer for signing and for serialization. Results come back
 * through out parameters with a bool for success.
 */
using RenmeRen.DBProc;
using CommonService.Utils.Common;
using CommonService.Utils.Crypto;
using CommonService.Utils.Websvc;
using RenmeRen.Data;
using CommonService.PubData;
using RenmeRen.Utils;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace RenmeRen.Bussiness
{
  public  class PosBussiness
    {
        /// <summary>
        /// Configuration key whose value "Y" turns on signing and sending goodsList for payments
        /// and refunds; any other value leaves it out of both.
        /// </summary>
        const string KEY_GOODSLIST = "CFG_GALRIVEL_GOODSLIST";

        /// <summary>
        /// 条码支付接口
        /// </summary>
        public static bool BarcodePay(P_BarcodePay req, out R_BarcodePay res, out MsgInfo msg)
        {
            msg = null;
            string errmsg = string.Empty;
            res = null;



            //获取接口参数
            InterfaceParam para = null;

            // Store id and interface id select the gateway URL, credentials and secret; if the
            // lookup fails, its message is wrapped in an E2002 error and nothing is sent.
            if (!PosDBProc.GetInterfaceParam(req.Storeid, req.interfaceId, out para, out errmsg))
            {
                msg = ErrorMsg.E2002(errmsg);
                return false;
            }

            // Val1 and Val2 from the interface row overwrite whatever the caller put in the
            // merchant and institution number fields.
            req.Mchntid = para.Val1;//商户号
            req.appSecret = para.Appsecret;//秘钥
            req.Inscd = para.Val2;//机构号

            // Only the business code differs between the three methods; charset, sign type,
            // version and transaction direction are the same constants in each.
            req.Busicd = "PURC";
            req.charset = "utf-8";
            req.signType = "SHA256";
            req.version = "2.3.5";
            req.txndir = "Q";

            #region 生成签名

            // A sorted dictionary makes the signed field order depend only on key names, not on
            // the order of these Add calls; adding a key twice would throw.
            SortedDictionary<string, string> signDir = new SortedDictionary<string, string>();

            signDir.Add("busicd", req.Busicd);
            signDir.Add("charset", req.charset);
            signDir.Add("inscd", req.Inscd);
            signDir.Add("mchntid", req.Mchntid);
            signDir.Add("txndir", req.txndir);
            signDir.Add("operatorid", req.OperatorId);
            signDir.Add("orderNum", req.OrderNum);
            signDir.Add("scanCodeId", req.ScanCodeId);
            signDir.Add("signType", req.signType);
            signDir.Add("storeid", req.Storeid);
            signDir.Add("terminalid", req.Terminalid);
            signDir.Add("txamt", req.Txamt);
            signDir.Add("version", req.version);
            // This flag is read again before serialization, and both reads must agree, or
            // goodsList would be signed but not sent, or sent but not signed.
            if (ConfigUtils.GetConfigValue(KEY_GOODSLIST).Equals("Y"))
                signDir.Add("goodsList", req.GoodsList);


            string signstr = WebUtils.CreateLinkString(signDir);

            // The secret is appended after the joined fields rather than included as a field, and
            // the SHA-256 of the combined string becomes the request's sign value.
            signstr = signstr + req.appSecret;

            string sign = EncryptUtils.SHA256Sign(signstr);

            req.sign = sign;

            #endregion


            string[] arr = null;

            // With the flag off, goodsList is excluded from the JSON so the body carries no field
            // that was absent from the signature.
            if (!ConfigUtils.GetConfigValue(KEY_GOODSLIST).Equals("Y"))
                arr = new string[1] { "goodsList" };

            string json = JsonHelper.ToJson(req, false,arr);


            string retmsg = string.Empty;

            // True means only that the post succeeded; the gateway's result fields in res are not
            // examined here, so callers must check them.
            if (NetUtils.PostTrans_Json(para.Url, json, ref retmsg))
            {
                // JObject.Parse throws on a reply that is not a JSON object, so a malformed
                // response surfaces as an exception before deserialization.
                JObject.Parse(retmsg);

                res = JsonHelper.FromJson<R_BarcodePay>(retmsg);

                return true;
            }
            else
            {
                msg = ErrorMsg.E2002("调用失败:" + retmsg);
                return false;
            }

        }



        /// <summary>
        /// 查询接口
        /// </summary>
        public static bool Query(P_Query req, out R_Query res, out MsgInfo msg)
        {
            msg = null;
            string errmsg = string.Empty;
            res = null;



            //获取接口参数
            InterfaceParam para = null;

            if (!PosDBProc.GetInterfaceParam(req.StoreId, req.interfaceId, out para, out errmsg))
            {
                msg = ErrorMsg.E2002(errmsg);
                return false;
            }

            req.Mchntid = para.Val1;//商户号
            req.appSecret = para.Appsecret;//秘钥
            req.Inscd = para.Val2;//机构号

            req.Busicd = "INQY";
            req.charset = "utf-8";
            req.signType = "SHA256";
            req.version = "2.3.5";
            req.txndir = "Q";

            #region 生成签名

            SortedDictionary<string, string> signDir = new SortedDictionary<string, string>();

            signDir.Add("busicd", req.Busicd);
            signDir.Add("charset", req.charset);
            signDir.Add("inscd", req.Inscd);
            signDir.Add("mchntid", req.Mchntid);
            signDir.Add("txndir", req.txndir);
            // The queried order number is signed under the key origOrderNum; operator, store and
            // amount are not part of a query's signature.
            signDir.Add("origOrderNum", req.OrderNum);
            signDir.Add("signType", req.signType);
            signDir.Add("terminalid", req.Terminalid);
            signDir.Add("version", req.version);


            string signstr = WebUtils.CreateLinkString(signDir);

            signstr = signstr + req.appSecret;

            string sign = EncryptUtils.SHA256Sign(signstr);

            req.sign = sign;

            #endregion


            // Query always drops interfaceId and tradeType from the posted JSON, independent of
            // the goodsList flag.
            string[] arr = new string[] { "interfaceId", "tradeType" };

            string json = JsonHelper.ToJson(req, false,arr);


            string retmsg = string.Empty;

            if (NetUtils.PostTrans_Json(para.Url, json, ref retmsg))
            {
                JObject.Parse(retmsg);

                res = JsonHelper.FromJson<R_Query>(retmsg);

                return true;
            }
            else
            {
                msg = ErrorMsg.E2002("调用失败:" + retmsg);
                return false;
            }

        }


        /// <summary>
        /// 退款接口
        /// </summary>
        public static bool Refund(P_Refund req, out R_Refund res, out MsgInfo msg)
        {
            msg = null;
            string errmsg = string.Empty;
            res = null;



            //获取接口参数
            InterfaceParam para = null;

            if (!PosDBProc.GetInterfaceParam(req.Storeid, req.interfaceId, out para, out errmsg))
            {
                msg = ErrorMsg.E2002(errmsg);
                return false;
            }

            req.Mchntid = para.Val1;//商户号
            req.appSecret = para.Appsecret;//秘钥
            req.Inscd = para.Val2;//机构号

            req.Busicd = "REFD";
            req.charset = "utf-8";
            req.signType = "SHA256";
            req.version = "2.3.5";
            req.txndir = "Q";

            #region 生成签名

            SortedDictionary<string, string> signDir = new SortedDictionary<string, string>();

            signDir.Add("busicd", req.Busicd);
            signDir.Add("charset", req.charset);
            signDir.Add("inscd", req.Inscd);
            signDir.Add("mchntid", req.Mchntid);
            signDir.Add("txndir", req.txndir);
            signDir.Add("operatorid", req.OperatorId);
            signDir.Add("orderNum", req.OrderNum);
            // Refund signs both its own order number and origOrderNum, the order being refunded.
            signDir.Add("origOrderNum", req.OrigOrderNum);
            signDir.Add("signType", req.signType);
            signDir.Add("storeid", req.Storeid);
            signDir.Add("terminalid", req.Terminalid);
            signDir.Add("txamt", req.Txamt);
            signDir.Add("version", req.version);
            if (ConfigUtils.GetConfigValue(KEY_GOODSLIST).Equals("Y"))
                signDir.Add("goodsList", req.GoodsList);

            
            string signstr = WebUtils.CreateLinkString(signDir);

            signstr = signstr + req.appSecret;

            string sign = EncryptUtils.SHA256Sign(signstr);

            req.sign = sign;

            #endregion

            string[] arr = null;

            if (!ConfigUtils.GetConfigValue(KEY_GOODSLIST).Equals("Y"))
                arr = new string[1] { "goodsList" };


            string json = JsonHelper.ToJson(req, false,arr);


            string retmsg = string.Empty;

            if (NetUtils.PostTrans_Json(para.Url, json, ref retmsg))
            {
                JObject.Parse(retmsg);

                res = JsonHelper.FromJson<R_Refund>(retmsg);

                return true;
            }
            else
            {
                msg = ErrorMsg.E2002("调用失败:" + retmsg);
                return false;
            }

        }
    }
}
