/*
 * Builds the body that reports workers leaving a project: one Project_ID and a list of entries,
 * each carrying only an ID number.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace VelraTro.Security.Upstream.ShenZhen.Request
{
    /// <summary>
    /// Posted as text/json to the userLeaveProject path, alongside BaseRequest's query parameters.
    /// </summary>
    [PostRequest("/CWRService/userLeaveProject", ContentType = "text/json")]
    public class WorkerLeaveOfficeRequest : BaseRequest
    {
        /// <summary>
        /// Project_ID
        /// 在本平台备案的项目编号(由住房城乡建设主管部门的备案系统项目ID)
        /// </summary>
        [JsonProperty(PropertyName = "Project_ID")]
        [Required]
        public string Project_ID { get; set; }

        /// <summary>
        /// 工人离开工地的记录列表
        /// userLeaveProject_list
        /// </summary>
        [JsonProperty(PropertyName = "userLeaveProject_list")]
        [Required]
        public List<UserLeaveProject> userLeaveProject_list { get; set; }
    }

    /// <summary>
    /// A single list entry whose only JSON key is id_code.
    /// </summary>
    public class UserLeaveProject
    {
        /// <summary>
        /// 身份证id
        /// id_code
        /// </summary>
        [JsonProperty(PropertyName = "id_code")]
        [Required]
        public string id_code { get; set; }
    }
}
