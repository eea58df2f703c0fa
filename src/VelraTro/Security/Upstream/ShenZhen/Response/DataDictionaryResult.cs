/*
 * One dictionary entry, as listed inside DictList.
 */
using Newtonsoft.Json;

namespace VelraTro.Security.Upstream.ShenZhen.Response
{
    public class DataDictionaryResult
    {
        /// <summary>
        /// Id binds to the key orders, and Name binds to the key value.
        /// </summary>
        [JsonProperty(PropertyName = "orders")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "value")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "flag")]
        public string Flag { get; set; }
    }
}
