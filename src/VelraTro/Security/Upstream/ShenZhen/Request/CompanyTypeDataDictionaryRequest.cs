/*
 * Dictionary request for company types that declares no fields beyond BaseRequest.
 */
namespace VelraTro.Security.Upstream.ShenZhen.Request
{
    [PostRequest("/CWRService/GetCompanyType", ContentType = "text/json")]
    public class CompanyTypeDataDictionaryRequest : BaseRequest
    {
    }
}
