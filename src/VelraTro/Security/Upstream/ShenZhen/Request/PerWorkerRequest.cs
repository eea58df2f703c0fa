using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace VelraTro.Security.Upstream.ShenZhen.Request
{
    /// <summary>
    /// Registers a worker on a project. The photo fields hold Base64 text, so a body can be large;
    /// match_flag defaults to "Y".
    /// </summary>
    [PostRequest("/CWRService/RegisterEmployee", ContentType = "text/json")]
    public class PerWorkerRequest : BaseRequest
    {
        /// <summary>
        /// Project_ID
        /// 在本平台备案的项目编号(由住房城乡建设主管部门的备案系统项目ID)
        /// </summary>
        [JsonProperty(PropertyName = "Project_ID")]
        [Required]
        public string Project_ID { get; set; }

        /// <summary>
        /// 统一社会信用代码/身份证号码(18位)
        /// id_code
        /// </summary>
        [JsonProperty(PropertyName = "id_code")]
        [Required]
        public string id_code { get; set; }

        /// <summary>
        /// 身份证照片(Base64 编码)
        /// id_photo
        /// </summary>
        [JsonProperty(PropertyName = "id_photo")]
        [Required]
        public string id_photo { get; set; }

        /// <summary>
        /// 姓名
        /// emp_name
        /// </summary>
        [JsonProperty(PropertyName = "emp_name")]
        [Required]
        public string emp_name { get; set; }

        /// <summary>
        /// 手机
        /// emp_phone
        /// </summary>
        [JsonProperty(PropertyName = "emp_phone")]
        [Required]
        public string emp_phone { get; set; }

        /// <summary>
        /// 籍贯
        /// emp_nativeplace
        /// </summary>
        [JsonProperty(PropertyName = "emp_nativeplace")]
        [Required]
        public string emp_nativeplace { get; set; }

        /// <summary>
        /// 民族
        /// emp_nation
        /// </summary>
        [JsonProperty(PropertyName = "emp_nation")]
        [Required]
        public string emp_nation { get; set; }

        /// <summary>
        /// 身份证有效期
        /// pass_period
        /// </summary>
        [JsonProperty(PropertyName = "pass_period")]
        [Required]
        public string pass_period { get; set; }

        /// <summary>
        /// 人脸识别照片(Base64 编码)
        /// facephoto
        /// </summary>
        [JsonProperty(PropertyName = "facephoto")]
        [Required]
        public string facephoto { get; set; }

        /// <summary>
        /// 用户单位
        /// emp_company
        /// </summary>
        [JsonProperty(PropertyName = "emp_company")]
        [Required]
        public string emp_company { get; set; }

        /// <summary>
        /// 人员类别
        /// emp_category
        /// </summary>
        [JsonProperty(PropertyName = "emp_category")]
        [Required]
        public string emp_category { get; set; }

        /// <summary>
        /// 部门
        /// emp_dept
        /// </summary>
        [JsonProperty(PropertyName = "emp_dept")]
        public string emp_dept { get; set; }

        /// <summary>
        /// 工种类型名称
        /// job_typename
        /// </summary>
        [JsonProperty(PropertyName = "job_typename")]
        [Required]
        public string job_typename { get; set; }

        /// <summary>
        /// 职务
        /// job_name
        /// </summary>
        [JsonProperty(PropertyName = "job_name")]
        [Required]
        public string job_name { get; set; }

        /// <summary>
        /// 签订合同方式
        /// contract_status
        /// </summary>
        [JsonProperty(PropertyName = "contract_status")]
        [Required]
        public string contract_status { get; set; }

        /// <summary>
        /// 身份证签发机关
        /// id_agency
        /// </summary>
        [JsonProperty(PropertyName = "id_agency")]
        [Required]
        public string id_agency { get; set; }

        /// <summary>
        /// 身份证有效期
        /// id_validdate
        /// </summary>
        [JsonProperty(PropertyName = "id_validdate")]
        [Required]
        public string id_validdate { get; set; }

        /// <summary>
        /// 银行卡名称
        /// emp_bankname
        /// </summary>
        [JsonProperty(PropertyName = "emp_bankname")]
        public string emp_bankname { get; set; }

        /// <summary>
        /// 银行卡号
        /// emp_cardnum
        /// </summary>
        [JsonProperty(PropertyName = "emp_cardnum")]
        public string emp_cardnum { get; set; }

        /// <summary>
        /// 作业班组
        /// job_dept
        /// </summary>
        [JsonProperty(PropertyName = "job_dept")]
        public string job_dept { get; set; }

        /// <summary>
        /// 人像面图片
        /// idphoto_scan
        /// </summary>
        [JsonProperty(PropertyName = "idphoto_scan")]
        [Required]
        public string idphoto_scan { get; set; }

        /// <summary>
        /// 国徽面图片
        /// idphoto_scan2
        /// </summary>
        [JsonProperty(PropertyName = "idphoto_scan2")]
        [Required]
        public string idphoto_scan2 { get; set; }

        /// <summary>
        /// 是否关键人
        /// cwr_iskeypsn
        /// </summary>
        [JsonProperty(PropertyName = "cwr_iskeypsn")]
        [Required]
        public string cwr_iskeypsn { get; set; }

        /// <summary>
        /// 面部是否一致
        /// match_flag
        /// </summary>
        [JsonProperty(PropertyName = "match_flag")]
        [Required]
        public string match_flag { get; set; } = "Y";
    }
}
