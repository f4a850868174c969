/*
 * Groups object-extension setup into two steps, existing properties first and then extra
 * properties. Both run inside a one-time runner, so they happen once per process however often
 * Configure is called.
 */
using Volo.Abp.ObjectExtending;
using Volo.Abp.Threading;

namespace Works.Dispatcher;

public static class DispatcherModuleExtensionConfigurator
{
    private static readonly OneTimeRunner OneTimeRunner = new OneTimeRunner();

    public static void Configure()
    {
        OneTimeRunner.Run(() =>
        {
            ConfigureExistingProperties();
            ConfigureExtraProperties();
        });
    }

    private static void ConfigureExistingProperties()
    {
    }

    private static void ConfigureExtraProperties()
    {
    }
}
