/*
 * Base classes for the gateway messages: requests carry common envelope fields and responses carry
 * a signature string. interfaceId and appSecret are marked JsonIgnore, so they are left out of the
 * serialized body; the other public fields are written under their own names.
 */
using Newtonsoft.Json;
using System;


namespace RenmeRen.Data
{
    /// <summary>
    /// 请求类的基类
    /// </summary>
    public class BaseRequest
    {
        [JsonIgnore]
        public String interfaceId;
        public String version;
        public String signType;
        public String charset;
        public String sign;
        [JsonIgnore]
        public String appSecret;
        public String txndir;
    }

    /// <summary>
    /// 响应类的基类
    /// </summary>
    public class BaseResponse
    {
        /// <summary>
        /// 签名数据
        /// </summary>
        public String sign;
    }
}
