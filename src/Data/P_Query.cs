/*
 * JSON shapes for the order query call: P_Query names the original order to look up, and R_Query
 * carries its state and amounts back. PosProc.Func_Query fills P_Query and turns R_Query into
 * R_Innner_Resp, applying the same respcd rules as the sale and refund replies.
 */
using Newtonsoft.Json;
using System;

namespace RenmeRen.Data
{
    public class P_Query : BaseRequest
    {
        private String origOrderNum;
        private String busicd;
        private String inscd;
        private String mchntid;
        private String terminalid;
        private String storeid;

        /// <summary>
        /// The property is named OrderNum but serializes as origOrderNum; Func_Query fills it with
        /// the internal OutTradeNo.
        /// </summary>
        [JsonProperty(PropertyName = "origOrderNum")]
        public string OrderNum { get => origOrderNum; set => origOrderNum = value; }
        [JsonProperty(PropertyName = "busicd")]
        public string Busicd { get => busicd; set => busicd = value; }
        [JsonProperty(PropertyName = "inscd")]
        public string Inscd { get => inscd; set => inscd = value; }
        [JsonProperty(PropertyName = "mchntid")]
        public string Mchntid { get => mchntid; set => mchntid = value; }
        [JsonProperty(PropertyName = "terminalid")]
        public string Terminalid { get => terminalid; set => terminalid = value; }
        /// <summary>
        /// JsonIgnore keeps StoreId out of the request body, whereas the sale and refund requests
        /// do send storeid.
        /// </summary>
        [JsonIgnore]
        public String StoreId { get => storeid; set => storeid = value; }
    }

    /// <summary>
    /// Reply fields map as follows: respcd to RetCode, errorDetail to RetMsg and origOrderNum to
    /// Out_trade_no. Func_Query copies Out_trade_no into OutTradeNo for every respcd, not only 00.
    /// </summary>
    public class R_Query : BaseResponse
    {
        private String out_trade_no;
        private String chcd;
        private String channel_trade_no;
        private String retCode;
        private String retMsg;
        private String txamt;
        private String transTime;
        private String payTime;
        private String merDiscount;
        private String chcdDiscount;
        private String otherDiscount;
        private String userDiscount;

        [JsonProperty(PropertyName = "origOrderNum")]
        public string Out_trade_no { get => out_trade_no; set => out_trade_no = value; }
        [JsonProperty(PropertyName = "respcd")]
        public string RetCode { get => retCode; set => retCode = value; }
        [JsonProperty(PropertyName = "errorDetail")]
        public string RetMsg { get => retMsg; set => retMsg = value; }
        [JsonProperty(PropertyName = "transTime")]
        public string TransTime { get => transTime; set => transTime = value; }
        /// <summary>
        /// Txamt is copied unchanged into ActTotalFee, which SavePaymentDetail later parses as an
        /// integer.
        /// </summary>
        [JsonProperty(PropertyName = "txamt")]
        public string Txamt { get => txamt; set => txamt = value; }
        [JsonProperty(PropertyName = "payTime")]
        public string PayTime { get => payTime; set => payTime = value; }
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
