/*
 * JSON shapes for the refund call: P_Refund carries a new order number plus the original order
 * number being refunded, and R_Refund returns both. PosProc.Func_Refund builds the request, pads
 * the amount the same way as a sale, and maps the reply into R_Innner_Resp. The public properties
 * serialize under their JsonProperty names; the private fields do not.
 */
using System;
using Newtonsoft.Json;

namespace RenmeRen.Data
{
    public class P_Refund : BaseRequest
    {
        private String orderNum;
        private String origOrderNum;
        private String busicd;
        private String inscd;
        private String mchntid;
        private String storeid;
        private String terminalid;
        private String operatorid;
        private String txamt;
        private String goodsList;

        /// <summary>
        /// OrderNum is the refund's own number, taken from the internal OutTradeNo. OrigOrderNum
        /// holds the internal RefundNo.
        /// </summary>
        [JsonProperty(PropertyName = "orderNum")]
        public string OrderNum { get => orderNum; set => orderNum = value; }
        [JsonProperty(PropertyName = "busicd")]
        public string Busicd { get => busicd; set => busicd = value; }
        [JsonProperty(PropertyName = "inscd")]
        public string Inscd { get => inscd; set => inscd = value; }
        [JsonProperty(PropertyName = "mchntid")]
        public string Mchntid { get => mchntid; set => mchntid = value; }
        [JsonProperty(PropertyName = "storeid")]
        public string Storeid { get => storeid; set => storeid = value; }
        [JsonProperty(PropertyName = "terminalid")]
        public string Terminalid { get => terminalid; set => terminalid = value; }
        [JsonProperty(PropertyName = "operatorid")]
        public string OperatorId { get => operatorid; set => operatorid = value; }
        /// <summary>
        /// Txamt is the internal TotalFee left-padded with zeros to 12 characters, so "2500"
        /// becomes "000000002500". Text already 12 or more characters long is sent unchanged.
        /// </summary>
        [JsonProperty(PropertyName = "txamt")]
        public string Txamt { get => txamt; set => txamt = value; }
        [JsonProperty(PropertyName = "origOrderNum")]
        public string OrigOrderNum { get => origOrderNum; set => origOrderNum = value; }
        [JsonProperty(PropertyName = "goodsList")]
        public string GoodsList { get => goodsList; set => goodsList = value; }
    }

    /// <summary>
    /// Reply fields map orderNum to Out_trade_no and origOrderNum to OrigOrderNum; Func_Refund
    /// stores OrigOrderNum in OutRefundNo.
    /// </summary>
    public class R_Refund : BaseResponse
    {
        private String out_trade_no;
        private String chcd;
        private String channel_trade_no;
        private String retCode;
        private String retMsg;
        private String origOrderNum;
        private String transTime;
        private String txamt;
        private String merDiscount;
        private String chcdDiscount;
        private String otherDiscount;
        private String userDiscount;

        [JsonProperty(PropertyName = "orderNum")]
        public string Out_trade_no { get => out_trade_no; set => out_trade_no = value; }
        [JsonProperty(PropertyName = "respcd")]
        public string RetCode { get => retCode; set => retCode = value; }
        [JsonProperty(PropertyName = "errorDetail")]
        public string RetMsg { get => retMsg; set => retMsg = value; }
        [JsonProperty(PropertyName = "origOrderNum")]
        public string OrigOrderNum { get => origOrderNum; set => origOrderNum = value; }
        [JsonProperty(PropertyName = "transTime")]
        public string TransTime { get => transTime; set => transTime = value; }
        /// <summary>
        /// There is no payTime field here, so a refund response leaves PayTime unset in
        /// R_Innner_Resp.
        /// </summary>
        [JsonProperty(PropertyName = "txamt")]
        public string Txamt { get => txamt; set => txamt = value; }
        [JsonProperty(PropertyName = "channelOrderNum")]
        public string Channel_trade_no { get => channel_trade_no; set => channel_trade_no = value; }
        [JsonProperty(PropertyName = "chcd")]
        public string Chcd { get => chcd; set => chcd = value; }
        [JsonProperty(PropertyName = "merDiscount")]
        public string MerDiscount { get => merDiscount; set => merDiscount = value; }
        [JsonProperty(PropertyName = "chcdDiscount")]
        public string ChcdDiscount { get => chcdDiscount; set => chcdDiscount = value; }
        [JsonProperty(PropertyName = "otherDiscount")]
        public string OtherDiscount { get => otherDiscount; set => otherDiscount = value; }
        [JsonProperty(PropertyName = "userDiscount")]
        public string UserDiscount { get => userDiscount; set => userDiscount = value; }
    }
}
