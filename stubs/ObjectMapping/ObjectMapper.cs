// Stand-in for Volo.Abp.ObjectMapping (not served here): IObjectMapper, handing every map on to Mapster.
using Mapster;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.ObjectMapping;

public interface IObjectMapper
{
    TDestination Map<TSource, TDestination>(TSource source);

    TDestination Map<TSource, TDestination>(TSource source, TDestination destination);
}

/// <summary>
/// Members are mapped by name into every destination member with a setter, protected ones too
/// (an entity takes the DTO's Id); read-only and computed members are passed over, and a null
/// source value is written as null. A member whose type is the same on both sides is copied by
/// reference (entities and their children stay the instances EF Core tracks); other types are
/// mapped member by member.
/// </summary>
[ExposeServices(typeof(IObjectMapper))]
public class MapsterObjectMapper : IObjectMapper, ISingletonDependency
{
    private static readonly TypeAdapterConfig Config = CreateConfig();

    private static TypeAdapterConfig CreateConfig()
    {
        var config = new TypeAdapterConfig();
        config.Default.ShallowCopyForSameType(true);
        return config;
    }

    public TDestination Map<TSource, TDestination>(TSource source) =>
        source.Adapt<TSource, TDestination>(Config);

    public TDestination Map<TSource, TDestination>(TSource source, TDestination destination) =>
        source.Adapt(destination, Config);
}
