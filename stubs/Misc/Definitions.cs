// Stand-in for Volo.Abp.Settings and Volo.Abp.Authorization.Permissions (not served here): the
// definition providers and the contexts they define settings and permissions in.
using Volo.Abp.Localization;

namespace Volo.Abp.Settings
{
    /// <summary>
    /// This context has no members in the stub, while ABP's ISettingDefinitionContext lets a
    /// provider add, list and look up setting definitions.
    /// </summary>
    public interface ISettingDefinitionContext
    {
    }

    public abstract class SettingDefinitionProvider
    {
        public abstract void Define(ISettingDefinitionContext context);
    }
}

namespace Volo.Abp.Authorization.Permissions
{
    public interface IPermissionDefinitionContext
    {
        PermissionGroupDefinition AddGroup(string name);
    }

    public abstract class PermissionDefinitionProvider
    {
        public abstract void Define(IPermissionDefinitionContext context);
    }

    public class PermissionGroupDefinition
    {
        public string Name { get; }
        public List<PermissionDefinition> Permissions { get; } = new();

        public PermissionGroupDefinition(string name)
        {
            Name = name;
        }

        public PermissionDefinition AddPermission(string name, LocalizableString? displayName = null)
        {
            var permission = new PermissionDefinition(name, displayName);
            Permissions.Add(permission);
            return permission;
        }
    }

    public class PermissionDefinition
    {
        public string Name { get; }
        public LocalizableString? DisplayName { get; }
        public List<PermissionDefinition> Children { get; } = new();

        public PermissionDefinition(string name, LocalizableString? displayName = null)
        {
            Name = name;
            DisplayName = displayName;
        }

        public PermissionDefinition AddChild(string name, LocalizableString? displayName = null)
        {
            var child = new PermissionDefinition(name, displayName);
            Children.Add(child);
            return child;
        }
    }
}
