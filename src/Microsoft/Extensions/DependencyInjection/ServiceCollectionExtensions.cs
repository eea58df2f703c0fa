using VelraTro.CAP;
using VelraTro.Security.Abstractions;
using VelraTro.Security.Model;
using VelraTro.Security.Model.Enums;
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
    /// Registers the ShenZhen provider, and holds the retry settings for its HTTP client.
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

        /// <summary>
        /// Registers the ShenZhen provider as IRealNameService and as itself, with its named
        /// HttpClient retrying failed calls three times after one, two and three seconds.
        /// </summary>
        public static IServiceCollection AddShenZhenRealNameService(this IServiceCollection services)
        {
            services.AddHttpClient(RealNameService.ProviderName)
                .AddPolicyHandler(Policy.Handle<HttpRequestException>()
                    .OrResult<HttpResponseMessage>(r => System.Array.IndexOf(httpStatusCodesWorthRetrying, r.StatusCode) >= 0)
                    .WaitAndRetryAsync(3, retryAttempt => System.TimeSpan.FromSeconds(retryAttempt)));
            services.AddTransient<RealNameService>();
            services.AddTransient<IRealNameService, RealNameService>();
            new AutoMapperConfigure().Configure();
            return services;
        }
    }
}
