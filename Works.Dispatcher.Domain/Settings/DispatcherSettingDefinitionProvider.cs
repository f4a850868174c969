/*
 * Registers no application settings, because the settings definition hook is empty.
 */
using Volo.Abp.Settings;

namespace Works.Dispatcher.Settings;

public class DispatcherSettingDefinitionProvider : SettingDefinitionProvider
{
    public override void Define(ISettingDefinitionContext context)
    {
        
    }
}
