/*
 * Dictionary request for job names that declares no fields beyond BaseRequest.
 */
namespace VelraTro.Security.Upstream.ShenZhen.Request
{
    [PostRequest("/CWRService/DictListJobName", ContentType = "text/json")]
    public class JobNameDataDictionaryRequest : BaseRequest
    {
    }
}
