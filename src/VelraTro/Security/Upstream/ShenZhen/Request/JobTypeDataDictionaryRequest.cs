/*
 * Dictionary request for job type names that declares no fields beyond BaseRequest.
 */
namespace VelraTro.Security.Upstream.ShenZhen.Request
{
    [PostRequest("/CWRService/DictListJobTypeName", ContentType = "text/json")]
    public class JobTypeDataDictionaryRequest : BaseRequest
    {
    }
}
