using System.Threading.Tasks;

namespace VelraTro.CAP
{
	/// <summary>
	/// The back end's message bus. The program that loads the provider hands its implementation in.
	/// </summary>
	public interface ICapPublisher
	{
		/// <summary>
		/// Publishes contentObj under the topic name.
		/// </summary>
		Task PublishAsync<T>(string name, T contentObj);
	}
}
