/*
 * Trade outcome codes 0 to 3: failed, succeeded, needs query, unknown.
 */
namespace RenmeRen.InnerData
{
    public enum TradeStatus
    {
        TS_FAILED = 0,
        TS_SUCCESS,
        TS_NEEDQUERY,
        TS_UNKNOWN
    }
}
