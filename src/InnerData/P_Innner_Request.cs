/*
 * Internal request shape that PosProc.General builds from the caller's object by a JSON round
 * trip, so the caller's member names must match these for values to arrive. TradeType picks the
 * handler. The remaining fields are copied into the gateway request, and Sktno, Jlbh and Skfs also
 * go to SavePaymentDetail for the database record.
 */
using System;

namespace RenmeRen.InnerData
{
    public class P_Innner_Request
    {
        private String interfaceId;
        private String tradeType;
        private String sktno;
        private String jlbh;

        private String operator1;
        private String outTradeNo;
        private String totalFee;
        private String buyerCode;
        private String attach;
        private String storeId;
        private String refundNo;
        private String skfs;

        public String InterfaceId { get => interfaceId; set => interfaceId = value; }
        public string TradeType { get => tradeType; set => tradeType = value; }
        public string Sktno { get => sktno; set => sktno = value; }
        public string Jlbh { get => jlbh; set => jlbh = value; }
        public string Operator1 { get => operator1; set => operator1 = value; }
        public string OutTradeNo { get => outTradeNo; set => outTradeNo = value; }
        /// <summary>
        /// TotalFee must be non-null text for sale and refund, because both handlers call PadLeft
        /// on it.
        /// </summary>
        public string TotalFee { get => totalFee; set => totalFee = value; }
        public string BuyerCode { get => buyerCode; set => buyerCode = value; }
        public string Attach { get => attach; set => attach = value; }
        public string StoreId { get => storeId; set => storeId = value; }
        /// <summary>
        /// In a refund, RefundNo is sent as the original order number (origOrderNum).
        /// </summary>
        public string RefundNo { get => refundNo; set => refundNo = value; }
        public string Skfs { get => skfs; set => skfs = value; }
    }
}
