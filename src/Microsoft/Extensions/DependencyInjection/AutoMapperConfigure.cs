/*
 * Subclasses AutoMapperConfiguration with a Configure override that does nothing.
 */
using VelraTro.AutoMapper;

namespace Microsoft.Extensions.DependencyInjection
{
    internal class AutoMapperConfigure : AutoMapperConfiguration
    {
        public override void Configure()
        {
        }
    }
}
