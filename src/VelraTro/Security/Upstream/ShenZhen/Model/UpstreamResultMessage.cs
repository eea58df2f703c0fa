/*
 * Extends UpstreamResult with an error text and a typed result payload.
 */
using VelraTro.Security.Model;

namespace VelraTro.Security.Upstream.ShenZhen.Model
{
    public class UpstreamResultMessage<TResultData> : UpstreamResult
    {
        public virtual string Error { get; set; }

        public TResultData ResultData { get; set; }
    }
}
