// Stands in for the host's CommonService: records a payment in POS_O2OPAY (POS_O2OPAY.sql beside the project).
using System;
using CommonService.PubData;
using CommonService.Utils.Db;
using Dapper;
using Npgsql;

namespace CommonService.CommonProc
{
    public class CommonProc
    {
        /// <summary>
        /// Inserts one payment row; false with the error in msgInfo when the insert fails.
        /// </summary>
        public static bool SavePayment_o2o(P_PosO2OPay req, R_PosO2OPay res, ref MsgInfo msgInfo)
        {
            DynamicParameters para = new DynamicParameters(req);
            para.AddDynamicParams(res);
            try
            {
                using (NpgsqlConnection conn = DbHelper.Connect())
                {
                    conn.Execute("insert into POS_O2OPAY (ORDERNO,PAYCODE,POSID,RECEIPTNO,APPTYPE,BUYERCODE,GUID,ACTTOTALFEE,COUPONFEE,COUPONFEE_SHOP,TRANSACTIONID,OUTTRADENO) "
                        + "values (:Orderno,:PayCode,:PosId,:ReceiptNo,:AppType,:BuyerCode,:Guid,:actTotalFee,:couponFee,:couponFee_Shop,:transactionId,:outTradeNo)", para);
                }
                return true;
            }
            catch (Exception ex)
            {
                msgInfo = ErrorMsg.E2002("写支付明细失败:" + ex.Message);
                return false;
            }
        }
    }
}
