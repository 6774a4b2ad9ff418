using CommonService.PubData;
using RenmeRen.Proc;
using Xunit;

namespace RenmeRen.Tests
{
    /// <summary>
    /// Each job run through PosProc.General as the host calls it.
    /// </summary>
    public class PosProcTests
    {
        static void AssertRefused(object req, string code, string text)
        {
            object resObj;
            MsgInfo msgInfo;
            Assert.False(PosProc.General(req, out resObj, out msgInfo));
            Assert.Null(resObj);
            Assert.Equal(code, msgInfo.Code);
            Assert.Equal(text, msgInfo.Msg);
        }

        [Fact]
        public void Gate_RefusesBeforeCallingTheGateway()
        {
            AssertRefused("not a request", "E2001", "入参转化失败");
            AssertRefused(new { TradeType = "", StoreId = "1", InterfaceId = "1" }, "E2001", "交易类型错误");
            AssertRefused(new { TradeType = "REFUNDQUERY", StoreId = "1", InterfaceId = "1" }, "E2001", "不支持此交易类型");
            AssertRefused(new { TradeType = "SALE", StoreId = "999", InterfaceId = "1", TotalFee = "1" }, "E2002", "此接口参数未定义");
        }
    }
}
