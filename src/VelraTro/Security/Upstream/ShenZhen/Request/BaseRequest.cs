/*
 * Base for ShenZhen requests: the key, serial, timestamp, signature and version go out as named
 * query parameters and are kept out of the JSON body, with api_version defaulting to "1.1".
 */
using VelraTro.Security.Model;
using Newtonsoft.Json;
using System;

namespace VelraTro.Security.Upstream.ShenZhen.Request
{
    public class BaseRequest : RequestBase
    {
        /// <summary>
        /// Marked NotParameter as well as JsonIgnore, so the base address never appears in the JSON
        /// body.
        /// </summary>
        [JsonIgnore]
        [NotParameter]
        public override Uri EndPointBaseUri { get; set; }

        /// <summary>
        /// api_key
        /// AppKey 渠道授权码
        /// </summary>
        [Query("api_key")]
        [JsonIgnore]
        public virtual string ApiKey { get; set; }

        /// <summary>
        /// client_serial
        /// 防止  逐条传输数据
        /// </summary>
        [Query("client_serial")]
        [JsonIgnore]
        public virtual string ClientSerial { get; set; }

        /// <summary>
        /// timestamp
        /// 时间戳，
        /// 例：2016-01-09 11:19:55
        /// </summary>
        [Query("timestamp")]
        [JsonIgnore]
        public virtual string Timestamp { get; set; }

        /// <summary>
        /// signature
        /// 签名
        /// </summary>
        [Query("signature")]
        [JsonIgnore]
        public virtual string Signature { get; set; }

        /// <summary>
        /// 版本号
        /// api_version
        /// </summary>
        [Query("api_version")]
        [JsonIgnore]
        public virtual string Version { get; set; } = "1.1";

        /// <summary>
        /// Defaults to true and, like EndPointBaseUri, is hidden from JSON and marked NotParameter.
        /// </summary>
        [JsonIgnore]
        [NotParameter]
        public virtual bool HasBody { get; set; } = true;
    }
}
