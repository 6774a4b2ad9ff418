using System;
using System.Configuration;
using System.Data;
using CommonService.PubData;
using CommonService.Utils.Db;
using RenmeRen.InnerData;
using RenmeRen.Proc;
using Xunit;

namespace RenmeRen.Tests
{
    /// <summary>
    /// Each job run through PosProc.General as the host calls it, against the database and the gateway stand-in.
    /// </summary>
    public class PosProcTests : IClassFixture<GatewayFixture>
    {
        const string WECHAT_CODE = "134512345678901234";
        const string ALIPAY_CODE = "281234567890123456";

        static bool General(object req, out R_Innner_Resp resp, out MsgInfo msgInfo)
        {
            object resObj;
            bool result = PosProc.General(req, out resObj, out msgInfo);
            // Casting a null resObj gives null, which AssertRefused relies on when it checks that
            // a refusal hands back no reply.
            resp = (R_Innner_Resp)resObj;
            return result;
        }

        static R_Innner_Resp Call(object req)
        {
            R_Innner_Resp resp;
            MsgInfo msgInfo;
            // The null-conditional call keeps a null msgInfo from throwing while the failure
            // message is built.
            Assert.True(General(req, out resp, out msgInfo), msgInfo?.ToString());
            return resp;
        }

        static void AssertRefused(object req, string code, string text)
        {
            R_Innner_Resp resp;
            MsgInfo msgInfo;
            Assert.False(General(req, out resp, out msgInfo));
            Assert.Null(resp);
            Assert.Equal(code, msgInfo.Code);
            // Only the prefix is compared, since some messages append detail such as the
            // underlying error text.
            Assert.StartsWith(text, msgInfo.Msg);
        }

        static R_Innner_Resp Sale(string orderNum, string buyerCode, string totalFee, string attach = null)
        {
            return Call(new { TradeType = "SALE", StoreId = "900", InterfaceId = "1", Sktno = "01", Jlbh = "123", Operator1 = "0001",
                OutTradeNo = orderNum, TotalFee = totalFee, BuyerCode = buyerCode, Skfs = "08", Attach = attach });
        }

        static R_Innner_Resp Query(string orderNum)
        {
            return Call(new { TradeType = "SALEQUERY", StoreId = "900", InterfaceId = "1", Sktno = "01", Jlbh = "123", OutTradeNo = orderNum, Skfs = "08" });
        }

        static DataRow[] Recorded(string outTradeNo)
        {
            // DataTable.Select() with no filter returns every loaded row, so an empty array means
            // nothing was recorded for that number.
            return DbHelper.SelectAll("select * from POS_O2OPAY where OUTTRADENO = :NO", new { NO = outTradeNo }).Select();
        }

        static string NewOrderNum()
        {
            return Guid.NewGuid().ToString("N");
        }

        #region jobs

        [Fact]
        public void Gate_RefusesBeforeCallingTheGateway()
        {
            AssertRefused("not a request", "E2001", "入参转化失败");
            AssertRefused(new { TradeType = "", StoreId = "1", InterfaceId = "1" }, "E2001", "交易类型错误");
            AssertRefused(new { TradeType = "REFUNDQUERY", StoreId = "1", InterfaceId = "1" }, "E2001", "不支持此交易类型");
            // The fixture seeds only store 900, and store 999 is expected to have no interface
            // settings, so the refusal is the settings error E2002 rather than a request error.
            AssertRefused(new { TradeType = "SALE", StoreId = "999", InterfaceId = "1", TotalFee = "1" }, "E2002", "此接口参数未定义");
        }

        [Fact]
        public void Sale_PaysAndRecordsThePayment()
        {
            string orderNum = NewOrderNum();
            DateTime before = DateTime.Now;
            R_Innner_Resp resp = Sale(orderNum, WECHAT_CODE, "150");
            DateTime after = DateTime.Now;

            Assert.Equal("1", resp.Status);
            Assert.Equal("00", resp.ReturnCode);
            Assert.Equal(orderNum, resp.OutTradeNo);
            Assert.Equal("WECHAT", resp.ChannelType);
            // ActTotalFee is the twelve-digit zero-padded fen amount, so 150 fen reads
            // 000000000150.
            Assert.Equal("000000000150", resp.ActTotalFee);
            Assert.Equal("0", resp.CouponFee);
            Assert.NotNull(resp.OrderTime);
            Assert.NotNull(resp.PayTime);

            DataRow row = Assert.Single(Recorded(orderNum));
            // The recorded ORDERNO ends in the HHmmss time of the call. Both the time before and
            // the time after are accepted, so crossing a second boundary during the sale does not
            // fail the test.
            Assert.Contains((string)row["orderno"], new[] { "010000123" + before.ToString("HHmmss"), "010000123" + after.ToString("HHmmss") });
            Assert.Equal("SALE", row["apptype"]);
            Assert.Equal("WECHAT", row["buyercode"]);
            Assert.Equal("08", row["paycode"]);
            Assert.Equal("123", row["receiptno"]);
            // The column value is compared with the int 150, not the padded text, because the row
            // holds the amount as a number.
            Assert.Equal(150, row["acttotalfee"]);
            Assert.Equal(resp.TransactionId, row["transactionid"]);
        }

        [Fact]
        public void Query_ReportsThePaidSaleAndRecordsIt()
        {
            string orderNum = NewOrderNum();
            R_Innner_Resp sale = Sale(orderNum, ALIPAY_CODE, "150");

            R_Innner_Resp resp = Query(orderNum);

            Assert.Equal("1", resp.Status);
            Assert.Equal(orderNum, resp.OutTradeNo);
            Assert.Equal("ALIPAY", resp.ChannelType);
            Assert.Equal(sale.TransactionId, resp.TransactionId);
            Assert.Equal("000000000150", resp.ActTotalFee);
            // Contains rather than Single, since the sale has already written its own row before
            // the query adds a SALEQUERY row.
            Assert.Contains(Recorded(orderNum), row => "SALEQUERY".Equals(row["apptype"]));
        }

        [Fact]
        public void Refund_ReversesThePaidSale()
        {
            string orderNum = NewOrderNum();
            string refundNum = NewOrderNum();
            Sale(orderNum, WECHAT_CODE, "150");

            R_Innner_Resp resp = Call(new { TradeType = "REFUND", StoreId = "900", InterfaceId = "1", Sktno = "01", Jlbh = "124", Operator1 = "0001",
                OutTradeNo = refundNum, RefundNo = orderNum, TotalFee = "150", Skfs = "08" });

            Assert.Equal("1", resp.Status);
            Assert.Equal(refundNum, resp.OutTradeNo);
            Assert.Equal(orderNum, resp.OutRefundNo);
            Assert.Equal("WECHAT", resp.ChannelType);
            DataRow row = Assert.Single(Recorded(refundNum));
            Assert.Equal("REFUND", row["apptype"]);
            Assert.Equal(150, row["acttotalfee"]);
        }

        #endregion

        #region rules

        [Fact]
        public void PendingSale_RecordsNothingUntilItsQuery()
        {
            string orderNum = NewOrderNum();

            R_Innner_Resp sale = Sale(orderNum, WECHAT_CODE, "200000");
            Assert.Equal("2", sale.Status);
            Assert.Equal("09", sale.ReturnCode);
            Assert.Empty(Recorded(orderNum));

            Assert.Equal("1", Query(orderNum).Status);
            // Single holds because the pending sale wrote nothing, so the query's row is the only
            // one.
            Assert.Single(Recorded(orderNum));
        }

        [Fact]
        public void FailedSale_GivesCodeAndMessageOnly()
        {
            string orderNum = NewOrderNum();

            R_Innner_Resp resp = Sale(orderNum, "991234567890123456", "150");

            // General still returns true here: the gateway's refusal comes back in ReturnCode and
            // ReturnMsg, with Status left null.
            Assert.Null(resp.Status);
            Assert.Equal("01", resp.ReturnCode);
            Assert.Equal("付款码无效", resp.ReturnMsg);
            Assert.Empty(Recorded(orderNum));
        }

        [Theory]
        [InlineData("Y")]
        [InlineData("N")]
        public void GoodsList_IsSignedExactlyWhenSent(string setting)
        {
            SetGoodsList(setting);
            try
            {
                Assert.Equal("1", Sale(NewOrderNum(), WECHAT_CODE, "150", "[{\"goodsId\":\"A01\",\"qty\":1}]").Status);
            }
            finally
            {
                // Resets to N even when the sale fails, because the setting is saved into the test
                // program's config file and would otherwise leak into later tests.
                SetGoodsList("N");
            }
        }

        static void SetGoodsList(string setting)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["CFG_GALRIVEL_GOODSLIST"].Value = setting;
            config.Save();
            // RefreshSection drops the cached section, so the next AppSettings read sees the value
            // just saved.
            ConfigurationManager.RefreshSection("appSettings");
        }

        [Fact]
        public void UnreachableGateway_GivesE2002()
        {
            // Interface 2 posts to port 9, where the fixture expects nothing to listen, so the
            // HTTP post fails and the refusal is E2002.
            AssertRefused(new { TradeType = "SALE", StoreId = "900", InterfaceId = "2", OutTradeNo = NewOrderNum(), TotalFee = "150", BuyerCode = WECHAT_CODE },
                "E2002", "调用失败:");
        }

        #endregion
    }
}
