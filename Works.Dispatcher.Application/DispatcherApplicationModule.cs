using Volo.Abp.Modularity;

namespace Works.Dispatcher;

/// <summary>
/// The application services (WorkAppService, FileAppService) are registered by convention.
/// </summary>
[DependsOn(typeof(DispatcherDomainModule), typeof(DispatcherApplicationContractsModule))]
public class DispatcherApplicationModule : AbpModule
{
}
