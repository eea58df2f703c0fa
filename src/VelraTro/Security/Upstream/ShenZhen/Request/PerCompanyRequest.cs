using Newtonsoft.Json;
using System;

namespace VelraTro.Security.Upstream.ShenZhen.Request
{
    /// <summary>
    /// Registers a company under a project. JsonRequired makes serialization throw when Project_ID,
    /// Company_Name, Legal_Person or SUID is null, so the request fails before sending.
    /// </summary>
    [PostRequest("/CWRService/AddCompany", ContentType = "text/json")]
    public class PerCompanyRequest : BaseRequest
    {
        /// <summary>
        /// Project_ID
        /// 在本平台备案的项目编号(由住房城乡建设主管部门的备案系统项目ID)
        /// </summary>
        [JsonProperty(PropertyName = "Project_ID", NullValueHandling = NullValueHandling.Include)]
        [JsonRequired]
        public string Project_ID { get; set; }

        /// <summary>
        /// Company_Name
        /// 企业名称
        /// </summary>
        [JsonProperty(PropertyName = "Company_Name", NullValueHandling = NullValueHandling.Include)]
        [JsonRequired]
        public string Company_Name { get; set; }

        /// <summary>
        /// Sort_Name
        /// 企业简称
        /// </summary>
        [JsonProperty(PropertyName = "Sort_Name")]
        public string Sort_Name { get; set; }

        /// <summary>
        /// Capital
        /// 企业工商登记注册注册资本 ，单位：万
        /// </summary>
        [JsonProperty(PropertyName = "Capital")]
        public string Capital { get; set; }

        /// <summary>
        /// Legal_Person
        /// 法人姓名
        /// </summary>
        [JsonProperty(PropertyName = "Legal_Person", NullValueHandling = NullValueHandling.Include)]
        [JsonRequired]
        public string Legal_Person { get; set; }

        /// <summary>
        /// SUID
        /// 统一社会信用代码
        /// </summary>
        [JsonProperty(PropertyName = "SUID", NullValueHandling = NullValueHandling.Include)]
        [JsonRequired]
        public string SUID { get; set; }

        /// <summary>
        /// Bank_Open
        /// 开户银行
        /// </summary>
        [JsonProperty(PropertyName = "Bank_Open")]
        public string Bank_Open { get; set; }

        /// <summary>
        /// Bank_Num
        /// 银行账号
        /// </summary>
        [JsonProperty(PropertyName = "Bank_Num")]
        public string Bank_Num { get; set; }

        /// <summary>
        /// Address
        /// 企业地址
        /// </summary>
        [JsonProperty(PropertyName = "Address")]
        public string Address { get; set; }

        /// <summary>
        /// Contacts
        /// 联系人姓名
        /// </summary>
        [JsonProperty(PropertyName = "Contacts")]
        public string Contacts { get; set; }

        /// <summary>
        /// Mobile_Phone
        /// 联系人手机
        /// </summary>
        [JsonProperty(PropertyName = "Mobile_Phone")]
        public string Mobile_Phone { get; set; }

        /// <summary>
        /// Email
        /// E-mail地址
        /// </summary>
        [JsonProperty(PropertyName = "Email")]
        public string Email { get; set; }

        /// <summary>
        /// Postcode
        /// 企业邮政编码
        /// </summary>
        [JsonProperty(PropertyName = "Postcode")]
        public string Postcode { get; set; }

        /// <summary>
        /// Suid_Superior
        /// 企业上级单位统一信用代码
        /// </summary>
        [JsonProperty(PropertyName = "Suid_Superior")]
        public string Suid_Superior { get; set; }

        /// <summary>
        /// 机构性质
        /// </summary>
        [JsonProperty(PropertyName = "Type")]
        public string Type { get; set; }
    }
}
