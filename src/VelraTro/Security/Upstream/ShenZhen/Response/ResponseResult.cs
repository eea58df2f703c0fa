/*
 * Generic ShenZhen response envelope that maps status, code, messages and a typed result_data
 * payload onto ResponseBase.
 */
using VelraTro.Security.Model;
using Newtonsoft.Json;

namespace VelraTro.Security.Upstream.ShenZhen.Response
{
    public class ResponseResult<TResultData> : ResponseBase
    {
        [JsonProperty(PropertyName = "result")]
        public string Result { get; set; }

        [JsonProperty(PropertyName = "status")]
        public int StatusCode { get; set; }

        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Error reads the detail_message key.
        /// </summary>
        [JsonProperty(PropertyName = "detail_message")]
        public string Error { get; set; }

        [JsonProperty(PropertyName = "result_data")]
        public TResultData ResultData { get; set; }

        /// <summary>
        /// Success rests on Code alone: only "00" passes, whatever StatusCode or Result hold, and a
        /// null Code fails.
        /// </summary>
        [JsonIgnore]
        public override bool IsSuccessful => Code == "00";
    }
}
