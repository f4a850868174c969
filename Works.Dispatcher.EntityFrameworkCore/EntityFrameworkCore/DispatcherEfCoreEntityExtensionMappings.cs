/*
 * Applies global-feature and module-extension configuration before the EF Core model is built; the
 * design-time factory and the module's PreConfigureServices both call Configure.
 */
using Volo.Abp.Threading;

namespace Works.Dispatcher.EntityFrameworkCore
{
    public static class DispatcherEfCoreEntityExtensionMappings
    {
        private static readonly OneTimeRunner OneTimeRunner = new OneTimeRunner();
        public static void Configure()
        {
            DispatcherGlobalFeatureConfigurator.Configure();
            DispatcherModuleExtensionConfigurator.Configure();

            OneTimeRunner.Run(() =>
            {
            });
        }
    }
}
