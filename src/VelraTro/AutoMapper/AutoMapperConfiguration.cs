namespace VelraTro.AutoMapper
{
	/// <summary>
	/// Base of a provider's object-mapping setup; Configure is run once when the provider is registered.
	/// </summary>
	public abstract class AutoMapperConfiguration
	{
		public abstract void Configure();
	}
}
