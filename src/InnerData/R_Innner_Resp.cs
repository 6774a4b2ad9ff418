/*
 * Internal result returned to the caller by each PosProc handler; it is also passed to
 * SavePaymentDetail when the gateway respcd is 00. All values are text. ReturnCode and ReturnMsg
 * always carry the gateway respcd and errorDetail, while the detail fields are filled only for
 * respcd 00.
 */
using System;

namespace RenmeRen.InnerData
{
    public class R_Innner_Resp
    {
        private String returnCode;
        private String returnMsg;
        private String status;
        private String outTradeNo;
        private String transactionId;
        private String orderTime;
        private String payTime;
        private String merchantId;
        private String merchantName;
        private String actTotalFee;
        private String couponFee;
        private String couponFee_Shop;
        private String channelTradeNo;
        private String channelType;

        //退款
        private String outRefundNo;

        /// <summary>
        /// ReturnCode holds the raw gateway respcd, for example 00 or 09.
        /// </summary>
        public String ReturnCode { get => returnCode; set => returnCode = value; }
        public String ReturnMsg { get => returnMsg; set => returnMsg = value; }
        /// <summary>
        /// 交易状态：1：成功，2：未知
        /// </summary>
        public String Status { get => status; set => status = value; }
        public String OutTradeNo { get => outTradeNo; set => outTradeNo = value; }
        public String TransactionId { get => transactionId; set => transactionId = value; }
        public String OrderTime { get => orderTime; set => orderTime = value; }
        public String PayTime { get => payTime; set => payTime = value; }
        public String MerchantId { get => merchantId; set => merchantId = value; }
        public String MerchantName { get => merchantName; set => merchantName = value; }
        /// <summary>
        /// SavePaymentDetail parses ActTotalFee, CouponFee and CouponFee_Shop with int.Parse, so
        /// they must hold integer text.
        /// </summary>
        public String ActTotalFee { get => actTotalFee; set => actTotalFee = value; }
        public String CouponFee { get => couponFee; set => couponFee = value; }
        public String CouponFee_Shop { get => couponFee_Shop; set => couponFee_Shop = value; }
        public String ChannelTradeNo { get => channelTradeNo; set => channelTradeNo = value; }
        public string ChannelType { get => channelType; set => channelType = value; }
        /// <summary>
        /// Filled only by refunds, from the reply's origOrderNum.
        /// </summary>
        public string OutRefundNo { get => outRefundNo; set => outRefundNo = value; }
    }
}
