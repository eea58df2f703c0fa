/*
 * Wraps the dictionary entries found under the JSON key dict_list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VelraTro.Security.Upstream.ShenZhen.Response
{
    public class DictList
    {
        [JsonProperty(PropertyName = "dict_list")]
        public List<DataDictionaryResult> Data { get; set; }
    }
}
