/*
 * Dictionary request for employee categories that declares no fields beyond BaseRequest.
 */
namespace VelraTro.Security.Upstream.ShenZhen.Request
{
    [PostRequest("/CWRService/DictListEmpCategory", ContentType = "text/json")]
    public class EmpDataDictionaryRequest : BaseRequest
    {
    }
}
