/*
 * Builds the body for uploading passage logs: one project ID and one device ID, plus a list of
 * PassedLog records, each with a time, direction, method and optional photo and location. Every
 * field is a string, so codes such as direction "1" or "2" and person_type "1" are sent as text.
 * JSON key names come from JsonProperty, so renaming a C# property leaves the wire format
 * unchanged.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace VelraTro.Security.Upstream.ShenZhen.Request
{
    /// <summary>
    /// Posted as text/json to the UploadPassedLog path; Project_ID and Device_ID appear once per
    /// request, alongside the list.
    /// </summary>
    [PostRequest("/CWRService/UploadPassedLog", ContentType = "text/json")]
    public class PerAttendInfoRequest : BaseRequest
    {
        /// <summary>
        /// Project_ID
        /// 在本平台备案的项目编号(由住房城乡建设主管部门的备案系统项目ID)
        /// </summary>
        [JsonProperty(PropertyName = "Project_ID")]
        [Required]
        public string Project_ID { get; set; }

        /// <summary>
        /// 出入口设备ID	Device_ID
        /// </summary>
        [JsonProperty(PropertyName = "Device_ID")]
        [Required]
        public string Device_ID { get; set; }

        /// <summary>
        /// The C# name matches the wire key passedlog_list; under Newtonsoft's default settings a
        /// null list is written as null.
        /// </summary>
        [JsonProperty(PropertyName = "passedlog_list")]
        [Required]
        public List<PassedLog> passedlog_list { get; set; }
    }

    /// <summary>
    /// person_type defaults to "1" when not set; site_photo, longitude, latitude and address carry
    /// no Required attribute.
    /// </summary>
    public class PassedLog
    {
        /// <summary>
        /// 人员SUID(人员身份证编号)
        /// data16data8 # data16data8
        /// </summary>
        [JsonProperty(PropertyName = "person_id")]
        [Required]
        public string person_id { get; set; }

        /// <summary>
        /// 人员名称(人员身份证上名称)
        /// data64data40 # data64data40
        /// </summary>
        [JsonProperty(PropertyName = "person_name")]
        [Required]
        public string person_name { get; set; }

        /// <summary>
        /// 人员通过出入口时间.Passed_Time
        /// </summary>
        [JsonProperty(PropertyName = "passed_time")]
        [Required]
        public string passed_time { get; set; }

        /// <summary>
        /// direction“1”代表“进”,“2”代表“出”
        /// </summary>
        [JsonProperty(PropertyName = "direction")]
        [Required]
        public string direction { get; set; }

        /// <summary>
        ///  way“1”代表“刷二代证方式”、“2”代表“刷IC卡方式”、“3”代表“人脸识别方式”
        /// </summary>
        [JsonProperty(PropertyName = "way")]
        [Required]
        public string Way { get; set; }

        /// <summary>
        /// 现场人脸照片 site_photo
        /// </summary>
        [JsonProperty(PropertyName = "site_photo")]
        public string site_photo { get; set; }

        /// <summary>
        /// 现场经度  longitude
        /// </summary>
        [JsonProperty(PropertyName = "longitude")]
        public string longitude { get; set; }

        /// <summary>
        /// 现场纬度  latitude
        /// </summary>
        [JsonProperty(PropertyName = "latitude")]
        public string latitude { get; set; }

        /// <summary>
        /// 现场地址 address
        /// </summary>
        [JsonProperty(PropertyName = "address")]
        public string address { get; set; }

        /// <summary>
        /// 类型（ 0 车辆 ，1 人员 ） person_type
        /// </summary>
        [JsonProperty(PropertyName = "person_type")]
        [Required]
        public string person_type { get; set; } = "1";
    }
}
