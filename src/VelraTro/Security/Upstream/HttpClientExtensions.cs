using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using VelraTro.Security.Model;

namespace VelraTro.Security.Upstream
{
	/// <summary>
	/// Sends a request as its [PostRequest] and [Query] attributes describe.
	/// </summary>
	public static class HttpClientExtensions
	{
		/// <summary>
		/// POSTs the request, serialized with settings, to EndPointBaseUri plus the class's path,
		/// with every [Query] property that has a value in the query string, and reads the reply
		/// text into T (null for an empty reply). An error status throws only when
		/// ensureSuccessStatusCode is set.
		/// </summary>
		public static async Task<T> ExecuteAsync<T>(this HttpClient client, RequestBase request, JsonSerializerSettings settings, bool ensureSuccessStatusCode)
		{
			var post = request.GetType().GetCustomAttribute<PostRequestAttribute>();
			var query = string.Join("&", from p in request.GetType().GetProperties()
										 let name = p.GetCustomAttribute<QueryAttribute>()?.Name
										 let value = name == null ? null : p.GetValue(request)?.ToString()
										 where !string.IsNullOrEmpty(value)
										 select name + "=" + Uri.EscapeDataString(value));
			var uri = request.EndPointBaseUri.AbsoluteUri.TrimEnd('/') + post.Path + "?" + query;

			using (var content = new StringContent(JsonConvert.SerializeObject(request, settings), Encoding.UTF8, post.ContentType))
			using (var response = await client.PostAsync(uri, content))
			{
				if (ensureSuccessStatusCode) { response.EnsureSuccessStatusCode(); }

				var text = await response.Content.ReadAsStringAsync();
				request.Logger?.LogInformation($"{post.Path} {(int)response.StatusCode}->{text}");
				return JsonConvert.DeserializeObject<T>(text, settings);
			}
		}
	}
}
