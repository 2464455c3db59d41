/*
 * Registers the Android Version class as the app's IAppVersion service.
 */
using Autofac;

namespace Ixdatec.Viva.Droid
{
    public class DroidBootstrapper : IBootstrapper
    {
        public void Initialize(ContainerBuilder builder)
        {
            builder.RegisterType<Version>().As<IAppVersion>();
        }
    }
}
