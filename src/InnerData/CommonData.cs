/*
 * Trade type constants compared against P_Innner_Request.TradeType, plus a mapping from
 * ChannelType to the channel text stored with payments. PosProc.General compares TradeType against
 * these strings with case-sensitive Equals.
 */
using System;

namespace RenmeRen.InnerData
{
    public class CommonData
    {
        /// <summary>
        /// 交易类型
        /// </summary>
        public const String TRADETYPE_SALE = "SALE";
        public const String TRADETYPE_QUERY = "SALEQUERY";
        public const String TRADETYPE_REFUND = "REFUND";
        /// <summary>
        /// REFUNDQUERY has no branch in PosProc.General, so a request carrying it gets the
        /// unsupported trade type error.
        /// </summary>
        public const String TRADETYPE_REFUNDQUERY = "REFUNDQUERY";

        #region -------------------转换函数------------------------

        /// <summary>
        /// 获取支付渠道类型
        /// </summary>
        /// <param name="channelType"></param>
        /// <returns></returns>
        public static String GetChannelType(ChannelType channelType)
        {
            switch (channelType)
            {
                case ChannelType.CT_BANK: return "BANK";
                case ChannelType.CT_WX: return "WECHAT";
                case ChannelType.CT_ZFB: return "ALIPAY";
                case ChannelType.CT_OTHERS: return "OTHER";
                // Any other enum value yields an empty string.
                default: return "";
            }
        }

        #endregion
    }
}
