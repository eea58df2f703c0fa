using VelraTro.CAP;
using VelraTro.Security.Abstractions;
using VelraTro.Security.Model;
using VelraTro.Security.Model.Enums;
using VelraTro.Security.Upstream.Extensions;
using VelraTro.Security.Upstream.ShenZhen;
using VelraTro.Security.Upstream.ShenZhen.Request;
using VelraTro.Security.Upstream.ShenZhen.Response;
using Microsoft.AspNetCore.Builder;
using Polly;
using System.Net;
using System.Net.Http;

namespace Microsoft.Extensions.DependencyInjection
{
    /// <summary>
    /// Holds the retry settings for the HTTP clients.
    /// </summary>
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Responses with these statuses are retried. NotFound is included, so a wrong path is
        /// retried before it fails.
        /// </summary>
        private static readonly HttpStatusCode[] httpStatusCodesWorthRetrying = {
      HttpStatusCode.NotFound,
      HttpStatusCode.RequestTimeout,
      HttpStatusCode.InternalServerError,
      HttpStatusCode.BadGateway,
      HttpStatusCode.ServiceUnavailable,
      HttpStatusCode.GatewayTimeout
   };
    }
}
