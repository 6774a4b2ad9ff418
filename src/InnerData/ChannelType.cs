namespace RenmeRen.InnerData
{
    /// <summary>
    /// 交易渠道
    /// </summary>
    public enum ChannelType
    {
        /// <summary>
        /// 微信
        /// </summary>
        [System.ComponentModel.Description("WECHAT")]
        CT_WX = 1,

        /// <summary>
        /// 支付宝
        /// </summary>
        [System.ComponentModel.Description("ALIPAY")]
        CT_ZFB = 2,

        /// <summary>
        /// 银联二维码
        /// </summary>
        [System.ComponentModel.Description("YLEWM")]
        CT_YLEWM = 3,

        /// <summary>
        /// 银联IC卡
        /// </summary>
        [System.ComponentModel.Description("BANK")]
        CT_BANK = 4,

        /// <summary>
        /// 其他
        /// </summary>
        [System.ComponentModel.Description("OTHER")]
        CT_OTHERS = 5
    }
}
