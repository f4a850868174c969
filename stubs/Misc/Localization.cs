// Stand-in for Volo.Abp.Localization, its ExceptionHandling namespace and
// Volo.Abp.Validation.Localization (not served here): resource names, the localization options the
// modules fill and localizable strings.
namespace Volo.Abp.Localization
{
    [AttributeUsage(AttributeTargets.Class)]
    public class LocalizationResourceNameAttribute : Attribute
    {
        public string Name { get; }

        public LocalizationResourceNameAttribute(string name)
        {
            Name = name;
        }
    }

    public class AbpLocalizationOptions
    {
        public LocalizationResourceDictionary Resources { get; } = new();
        public Type? DefaultResourceType { get; set; }
        public List<LanguageInfo> Languages { get; } = new();
    }

    public class LocalizationResourceDictionary : Dictionary<Type, LocalizationResource>
    {
        public LocalizationResource Add<TResource>(string defaultCultureName)
        {
            var resource = new LocalizationResource(typeof(TResource), defaultCultureName);
            // Adding the same resource type twice throws ArgumentException from Dictionary here,
            // where ABP throws AbpException.
            Add(typeof(TResource), resource);
            return resource;
        }
    }

    public class LocalizationResource
    {
        public Type ResourceType { get; }
        public string DefaultCultureName { get; }
        public List<Type> BaseResourceTypes { get; } = new();
        public List<string> VirtualJsonPaths { get; } = new();

        public LocalizationResource(Type resourceType, string defaultCultureName)
        {
            ResourceType = resourceType;
            DefaultCultureName = defaultCultureName;
        }

        public LocalizationResource AddBaseTypes(params Type[] types)
        {
            BaseResourceTypes.AddRange(types);
            return this;
        }

        public LocalizationResource AddVirtualJson(string virtualPath)
        {
            VirtualJsonPaths.Add(virtualPath);
            return this;
        }
    }

    public class LanguageInfo
    {
        public string CultureName { get; }
        public string UiCultureName { get; }
        public string DisplayName { get; }
        public string? FlagIcon { get; }

        public LanguageInfo(string cultureName, string uiCultureName, string displayName, string? flagIcon = null)
        {
            CultureName = cultureName;
            UiCultureName = uiCultureName;
            DisplayName = displayName;
            FlagIcon = flagIcon;
        }
    }

    /// <summary>A text key in a resource, looked up in the current culture when shown.</summary>
    public class LocalizableString
    {
        public Type ResourceType { get; }
        public string Name { get; }

        public LocalizableString(Type resourceType, string name)
        {
            ResourceType = resourceType;
            Name = name;
        }

        /// <summary>
        /// The two properties and Create are all this stub offers; ABP's LocalizableString also has
        /// Localize, which resolves the text through an IStringLocalizerFactory.
        /// </summary>
        public static LocalizableString Create<TResource>(string name) => new(typeof(TResource), name);
    }
}

namespace Volo.Abp.Localization.ExceptionHandling
{
    public class AbpExceptionLocalizationOptions
    {
        /// <summary>Error code namespace to the resource that holds its messages.</summary>
        public Dictionary<string, Type> ErrorCodeNamespaceMappings { get; } = new();

        public void MapCodeNamespace(string errorCodeNamespace, Type type)
        {
            ErrorCodeNamespaceMappings[errorCodeNamespace] = type;
        }
    }
}

namespace Volo.Abp.Validation.Localization
{
    [Volo.Abp.Localization.LocalizationResourceName("AbpValidation")]
    public class AbpValidationResource
    {
    }
}
