/*
 * Runs global feature setup through a one-time runner, so repeated Configure calls act only once.
 */
using Volo.Abp.Threading;

namespace Works.Dispatcher;

public static class DispatcherGlobalFeatureConfigurator
{
    private static readonly OneTimeRunner OneTimeRunner = new OneTimeRunner();

    public static void Configure()
    {
        OneTimeRunner.Run(() =>
        {
        });
    }
}
