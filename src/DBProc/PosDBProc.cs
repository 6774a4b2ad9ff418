/*
 * Reads and writes the database rows behind the POS payment flow. GetInterfaceParam loads one
 * POS_INTERFACE row, keyed by store number and interface id, into an InterfaceParam.
 * SavePaymentDetail turns an internal payment response into the shared o2o payment record and
 * passes it to CommonProc.SavePayment_o2o. Both methods report failure through a false return plus
 * a message out-parameter. The exception is a parse error on their inputs, which is thrown to the
 * caller.
 */
using CommonService;
using CommonService.PubData;
using CommonService.Utils.Db;
using RenmeRen.Data;
using RenmeRen.InnerData;
using System;
using System.Data;
using System.Linq;
using System.Text;


namespace RenmeRen.DBProc
{
    public class PosDBProc
    {


        #region -------------------PosInterface------------------------
        /// <summary>
        /// 获取接口参数
        /// </summary>
        /// <param name="fdbh"></param>
        /// <param name="id"></param>
        /// <param name="res"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool GetInterfaceParam(String fdbh, String id, out InterfaceParam res, out String msg)
        {
            msg = String.Empty;
            res = null;

            // Both ids are parsed before the try block, so a null or non-numeric fdbh or id throws
            // to the caller instead of giving a false return.
            int intId = Int32.Parse(id);

            int nFdbh = Int32.Parse(fdbh);

            StringBuilder sql = new StringBuilder();
            try
            {
                // The colon-prefixed placeholders are bound from the anonymous object's properties
                // of the same names. Only the first matching row is read, and each column goes
                // through DbUtils.GetString.
                sql.Append("select ID,NAME,APPKEY,APPSECRET,URL,VAL1,VAL2 from POS_INTERFACE WHERE FDBH=:FDBH AND ID= :ID ");
                Object para = new { FDBH = nFdbh, ID = intId };
                DataTable dt = DbHelper.SelectAll(sql.ToString(), para);
                // A null table and an empty table are both treated as an undefined interface. In
                // that case res stays null and msg carries the not-defined text.
                if (dt != null && dt.Rows.Count > 0)
                {
                    res = new InterfaceParam();
                    res.Id = intId;
                    res.Name = DbUtils.GetString(dt.Rows[0]["NAME"]);
                    res.Url = DbUtils.GetString(dt.Rows[0]["URL"]);
                    res.Appkey = DbUtils.GetString(dt.Rows[0]["APPKEY"]);
                    res.Appsecret = DbUtils.GetString(dt.Rows[0]["APPSECRET"]);
                    res.Val1 = DbUtils.GetString(dt.Rows[0]["VAL1"]);
                    res.Val2 = DbUtils.GetString(dt.Rows[0]["VAL2"]);
                }
                else
                {
                    msg = "此接口参数未定义";
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                msg = "查询接口参数异常:" + ex.Message;
                LogHelper.Info(msg + ":" + ex.Message);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 写支付明细
        /// </summary>
        /// <param name="res"></param>
        /// <returns></returns>
        public static bool SavePaymentDetail(string tradeType, string channelType, string payCode, string sktno, string jlbh, R_Innner_Resp res, out MsgInfo msgInfo)
        {
            // msgInfo stays null unless SavePayment_o2o fills it through the ref argument and the
            // call succeeds.
            msgInfo = null;

            // Order number is the register number, then the receipt number left-padded with zeros
            // to 7 characters, then the 24-hour time. For example, sktno "01" with jlbh "123" at
            // 14:05:09 gives "010000123140509".
            String orderno = sktno + jlbh.PadLeft(7, '0') + DateTime.Now.ToString("HHmmss");

            // Guid is a fresh 32-hex-digit value with no hyphens (format N) on each call. Two
            // saves of the same receipt in the same second share an orderno but still get
            // different Guid values.
            P_PosO2OPay req = new P_PosO2OPay()
            {
                Orderno = orderno,
                PayCode = payCode,
                PosId = sktno,
                ReceiptNo = jlbh,
                AppType = tradeType,
                BuyerCode = channelType,
                Guid = Guid.NewGuid().ToString("N")
            };
            // The three amounts are parsed with int.Parse, so they must hold plain integer text.
            // Null, or decimal text such as "1.50", throws out of this method; PosProc's callers
            // catch and log that exception.
            R_PosO2OPay resp = new R_PosO2OPay()
            {
                actTotalFee = int.Parse(res.ActTotalFee),
                couponFee = int.Parse(res.CouponFee),
                couponFee_Shop = int.Parse(res.CouponFee_Shop),
                transactionId = res.TransactionId,
                outTradeNo = res.OutTradeNo
            };

            bool result = CommonService.CommonProc.CommonProc.SavePayment_o2o(req, resp, ref msgInfo);

            // On failure the message is logged with the order number and then cleared, so the
            // caller sees false with a null msgInfo.
            if (!result)
            {
                LogHelper.Info("SavePayment_o2o失败：" + orderno + ":" + msgInfo);
                msgInfo = null;
            }

            return result;
        }
    }
}
