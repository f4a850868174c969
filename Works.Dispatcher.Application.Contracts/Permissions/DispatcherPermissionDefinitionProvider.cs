/*
 * Registers the Dispatcher permission group with a Works permission and its Create, Edit and
 * Delete children, each with a display name localized through DispatcherResource.
 */
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Localization;
using Works.Dispatcher.Localization;

namespace Works.Dispatcher.Permissions;

public class DispatcherPermissionDefinitionProvider : PermissionDefinitionProvider
{
    public override void Define(IPermissionDefinitionContext context)
    {
        var moduleGroup = context.AddGroup("Dispatcher");
        var worksPermission = moduleGroup.AddPermission("Dispatcher.Works", L("Permission:Works"));
        worksPermission.AddChild("Dispatcher.Works.Create", L("Permission:Works.Create"));
        worksPermission.AddChild("Dispatcher.Works.Edit", L("Permission:Works.Edit"));
        worksPermission.AddChild("Dispatcher.Works.Delete", L("Permission:Works.Delete"));
    }

    private static LocalizableString L(string name)
    {
        // Only pairs the key with DispatcherResource. The text itself is looked up when the string
        // is localized for display.
        return LocalizableString.Create<DispatcherResource>(name);
    }
}
