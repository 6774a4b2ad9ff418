/*
 * Entry point for barcode payment requests: General deserializes the caller's object into
 * P_Innner_Request and dispatches on TradeType to the sale, query or refund handler. Each handler
 * maps the internal request onto a gateway request, calls the matching PosBussiness method, and on
 * success builds an R_Innner_Resp from the reply code. Reply code 00 fills the payment details,
 * maps the channel code and writes a payment record through PosDBProc.SavePaymentDetail. Reply
 * code 09 marks the state as unknown so a query can follow, and a failed database write is only
 * logged.
 */
using System;
using RenmeRen.InnerData;
using RenmeRen.Data;
using RenmeRen.Bussiness;
using static RenmeRen.InnerData.CommonData;
using CommonService;
using CommonService.PubData;
using CommonService.Utils.Common;
using RenmeRen.DBProc;

namespace RenmeRen.Proc
{
    public class PosProc
    {
        /// <summary>
        /// 无磁卡交易
        /// </summary>
        /// <param name="reqObj"></param>
        /// <param name="resObj"></param>
        /// <returns></returns>
        public static bool General(object reqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;

            P_Innner_Request p_Innner_Request = null;
            try
            {
                // The object is serialized and read back as P_Innner_Request, so any value with
                // matching member names is accepted. A conversion exception becomes an E2001
                // error.
                p_Innner_Request = JsonHelper.FromJson<P_Innner_Request>(JsonHelper.ToJson(reqObj));
            }
            catch (Exception)
            {
                msgInfo = ErrorMsg.E2001("入参转化失败");
                return false;
            }

            string tradeType = p_Innner_Request.TradeType;
            if (string.IsNullOrEmpty(tradeType))
            {
                msgInfo = ErrorMsg.E2001("交易类型错误");
                return false;
            }

            // Equals is ordinal and case-sensitive, so "sale" or "Sale" falls through to the
            // unsupported branch.
            if (tradeType.Equals(TRADETYPE_SALE))
                return Func_BarcodePay(p_Innner_Request, out resObj, out msgInfo);
            else if (tradeType.Equals(TRADETYPE_QUERY))
                return Func_Query(p_Innner_Request, out resObj, out msgInfo);
            else if (tradeType.Equals(TRADETYPE_REFUND))
                return Func_Refund(p_Innner_Request, out resObj, out msgInfo);
            else
            {
                msgInfo = ErrorMsg.E2001("不支持此交易类型");
                return false;
            }
        }

        /// <summary>
        /// 主扫交易
        /// </summary>
        /// <param name="reqObj"></param>
        /// <param name="resObj"></param>
        /// <returns></returns>
        public static bool Func_BarcodePay(P_Innner_Request reqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;

            P_BarcodePay real_req = new P_BarcodePay();
            real_req.OperatorId = reqObj.Operator1;
            real_req.OrderNum = reqObj.OutTradeNo;
            real_req.ScanCodeId = reqObj.BuyerCode;
            real_req.Storeid = reqObj.StoreId;
            // The amount is sent as text padded to 12 characters; for example, TotalFee "100"
            // becomes "000000000100".
            real_req.Txamt = reqObj.TotalFee.PadLeft(12, '0');
            real_req.interfaceId = reqObj.InterfaceId;
            real_req.Terminalid = reqObj.Sktno;
            real_req.GoodsList = reqObj.Attach;

            bool result = false;
            R_BarcodePay res;

            // When BarcodePay returns false, its msgInfo is passed back as is and resObj stays
            // null.
            result = PosBussiness.BarcodePay(real_req, out res, out msgInfo);
            if (!result)
            {
                return false;
            }

            R_Innner_Resp resp = new R_Innner_Resp();

            //9未知，可发起查询
            if (res.RetCode.Equals("09"))
            {
                resp.Status = "2";
            }
            else if (res.RetCode.Equals("00"))
            {
                resp.Status = "1";
                resp.OrderTime = res.TransTime;
                resp.PayTime = res.PayTime;
                resp.ActTotalFee = res.Txamt;
                // The channel discount goes to CouponFee and the merchant discount to
                // CouponFee_Shop, both normalized through CommonUtils.StringToMoney.
                resp.CouponFee = CommonUtils.StringToMoney(res.ChcdDiscount).ToString();
                resp.CouponFee_Shop = CommonUtils.StringToMoney(res.MerDiscount).ToString();
                resp.TransactionId = res.Channel_trade_no;
                resp.OutTradeNo = res.Out_trade_no;

                // Chcd must be non-null here. WXP and ALP become WECHAT and ALIPAY; other codes
                // are stored as received.
                if (res.Chcd.Equals("WXP"))
                    resp.ChannelType = GetChannelType(ChannelType.CT_WX);
                else if (res.Chcd.Equals("ALP"))
                    resp.ChannelType = GetChannelType(ChannelType.CT_ZFB);
                else resp.ChannelType = res.Chcd;


                try
                {
                    // The save's return value is not checked, and its msgInfo output replaces the
                    // one from BarcodePay. Exceptions from SavePaymentDetail, such as int.Parse
                    // errors, are logged here, and the payment result is still returned.
                    PosDBProc.SavePaymentDetail(reqObj.TradeType, resp.ChannelType, reqObj.Skfs, reqObj.Sktno, reqObj.Jlbh, resp, out msgInfo);
                }
                catch (Exception ex)
                {
                    LogHelper.Info("写表失败:" + ex.Message);
                }
            }

            resp.ReturnCode = res.RetCode;
            resp.ReturnMsg = res.RetMsg;

            // result is always true at this point, because the false case returned earlier, so
            // resObj is always set.
            if (result)
            {
                resObj = resp;
            }
            return result;
        }

        /// <summary>
        /// 交易查询
        /// </summary>
        /// <param name="reqObj"></param>
        /// <param name="resObj"></param>
        /// <returns></returns>
        public static bool Func_Query(P_Innner_Request reqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;

            P_Query real_req = new P_Query();
            // Only terminal, order number, interface id and store id are set here, and StoreId is
            // not serialized.
            real_req.Terminalid = reqObj.Sktno;
            real_req.OrderNum = reqObj.OutTradeNo;
            real_req.interfaceId = reqObj.InterfaceId;
            real_req.StoreId = reqObj.StoreId;

            bool result = false;
            R_Query res;

            result = PosBussiness.Query(real_req, out res, out msgInfo);
            if (!result)
            {
                return false;
            }

            R_Innner_Resp resp = new R_Innner_Resp();

            //9未知，可发起查询
            if (res.RetCode.Equals("09"))
            {
                resp.Status = "2";
            }
            else if (res.RetCode.Equals("00"))
            {
                resp.Status = "1";
                resp.OrderTime = res.TransTime;
                resp.PayTime = res.PayTime;
                resp.ActTotalFee = res.Txamt;
                resp.TransactionId = res.Channel_trade_no;
                resp.OutTradeNo = res.Out_trade_no;
                resp.CouponFee = CommonUtils.StringToMoney(res.ChcdDiscount).ToString();
                resp.CouponFee_Shop = CommonUtils.StringToMoney(res.MerDiscount).ToString();

                if (res.Chcd.Equals("WXP"))
                    resp.ChannelType = GetChannelType(ChannelType.CT_WX);
                else if (res.Chcd.Equals("ALP"))
                    resp.ChannelType = GetChannelType(ChannelType.CT_ZFB);
                else resp.ChannelType = res.Chcd;


                try
                {
                    // The record is saved with the request's TradeType, which is SALEQUERY because
                    // General routes only that value here.
                    PosDBProc.SavePaymentDetail(reqObj.TradeType, resp.ChannelType, reqObj.Skfs, reqObj.Sktno, reqObj.Jlbh, resp, out msgInfo);
                }
                catch (Exception ex)
                {
                    LogHelper.Info("写表失败:" + ex.Message);
                }
            }

            resp.ReturnCode = res.RetCode;
            resp.ReturnMsg = res.RetMsg;
            // OutTradeNo is set again outside the 00 branch, so replies with 09 and other codes
            // also echo the order number.
            resp.OutTradeNo = res.Out_trade_no;

            if (result)
            {
                resObj = resp;
            }

            return result;
        }

        /// <summary>
        /// 退款交易
        /// </summary>
        /// <param name="reqObj"></param>
        /// <param name="resObj"></param>
        /// <returns></returns>
        public static bool Func_Refund(P_Innner_Request reqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;

            P_Refund real_req = new P_Refund();
            real_req.Terminalid = reqObj.Sktno;
            real_req.OperatorId = reqObj.Operator1;
            real_req.OrderNum = reqObj.OutTradeNo;
            // The gateway's origOrderNum, the order being refunded, comes from RefundNo; the
            // refund's own orderNum comes from OutTradeNo.
            real_req.OrigOrderNum = reqObj.RefundNo;
            real_req.Storeid = reqObj.StoreId;
            real_req.Txamt = reqObj.TotalFee.PadLeft(12, '0');
            real_req.interfaceId = reqObj.InterfaceId;
            real_req.GoodsList = reqObj.Attach;

            bool result = false;
            R_Refund res;

            result = PosBussiness.Refund(real_req, out res, out msgInfo);
            if (!result)
            {
                return false;
            }

            R_Innner_Resp resp = new R_Innner_Resp();

            //9未知，可发起查询
            if (res.RetCode.Equals("09"))
            {
                resp.Status = "2";
            }
            else if (res.RetCode.Equals("00"))
            {
                resp.Status = "1";
                resp.OrderTime = res.TransTime;
                resp.ActTotalFee = res.Txamt;
                resp.TransactionId = res.Channel_trade_no;
                resp.OutTradeNo = res.Out_trade_no;
                // OutRefundNo takes the reply's origOrderNum, the original order that was
                // refunded.
                resp.OutRefundNo = res.OrigOrderNum;
                resp.CouponFee = CommonUtils.StringToMoney(res.ChcdDiscount).ToString();
                resp.CouponFee_Shop = CommonUtils.StringToMoney(res.MerDiscount).ToString();

                if (res.Chcd.Equals("WXP"))
                    resp.ChannelType = GetChannelType(ChannelType.CT_WX);
                else if (res.Chcd.Equals("ALP"))
                    resp.ChannelType = GetChannelType(ChannelType.CT_ZFB);
                else resp.ChannelType = res.Chcd;


                try
                {
                    // The refund record reuses SavePaymentDetail with TradeType REFUND, saving the
                    // refund reply's txamt and discounts as its amounts.
                    PosDBProc.SavePaymentDetail(reqObj.TradeType, resp.ChannelType, reqObj.Skfs, reqObj.Sktno, reqObj.Jlbh, resp, out msgInfo);
                }
                catch (Exception ex)
                {
                    LogHelper.Info("写表失败:" + ex.Message);
                }
            }

            resp.ReturnCode = res.RetCode;
            resp.ReturnMsg = res.RetMsg;
            resp.OutTradeNo = res.Out_trade_no;

            if (result)
            {
                resObj = resp;
            }

            return result;
        }
    }

}
