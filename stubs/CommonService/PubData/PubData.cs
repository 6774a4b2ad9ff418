// Stands in for the host's CommonService: the error and payment records that the plug-in hands over.
using System;

namespace CommonService.PubData
{
    /// <summary>
    /// The error a call hands back: a code and its text.
    /// </summary>
    public class MsgInfo
    {
        public String Code { get; set; }
        public String Msg { get; set; }

        public override String ToString()
        {
            return Code + ":" + Msg;
        }
    }

    /// <summary>
    /// E2001: the request is wrong; E2002: the settings or the gateway call failed.
    /// </summary>
    public class ErrorMsg
    {
        public static MsgInfo E2001(String msg)
        {
            return new MsgInfo { Code = "E2001", Msg = msg };
        }

        public static MsgInfo E2002(String msg)
        {
            return new MsgInfo { Code = "E2002", Msg = msg };
        }
    }

    /// <summary>
    /// The register's side of a recorded payment.
    /// </summary>
    public class P_PosO2OPay
    {
        public String Orderno { get; set; }
        public String PayCode { get; set; }
        public String PosId { get; set; }
        public String ReceiptNo { get; set; }
        public String AppType { get; set; }
        public String BuyerCode { get; set; }
        public String Guid { get; set; }
    }

    /// <summary>
    /// The gateway's side of a recorded payment, amounts in fen.
    /// </summary>
    public class R_PosO2OPay
    {
        public int actTotalFee { get; set; }
        public int couponFee { get; set; }
        public int couponFee_Shop { get; set; }
        public String transactionId { get; set; }
        public String outTradeNo { get; set; }
    }
}
