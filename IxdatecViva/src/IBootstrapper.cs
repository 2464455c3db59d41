using Autofac;

namespace Ixdatec.Viva
{
    /// <summary>
    /// Adds the platform's own registrations to the container before Bootstrapper builds it.
    /// </summary>
    public interface IBootstrapper
    {
        void Initialize(ContainerBuilder builder);
    }
}
