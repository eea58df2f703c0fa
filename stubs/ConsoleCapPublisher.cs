// Stand-in for the back end's message bus: instead of queueing each published message for the
// rest of the back end, it writes the message's name and JSON to the console.
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using VelraTro.CAP;

namespace Stubs
{
	/// <summary>
	/// Writes each published message to the console.
	/// </summary>
	public class ConsoleCapPublisher : ICapPublisher
	{
		public Task PublishAsync<T>(string name, T contentObj)
		{
			Console.WriteLine($"published {name}: {JsonConvert.SerializeObject(contentObj)}");
			return Task.CompletedTask;
		}
	}
}
