/*
 * Holds the prefix for the application's setting names; no setting names are declared here.
 */
using Volo.Abp.Settings;

namespace Works.Dispatcher.Settings;

public static class DispatcherSettings
{
    private const string Prefix = "Dispatcher";
}
