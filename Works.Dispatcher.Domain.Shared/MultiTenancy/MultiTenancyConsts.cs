/*
 * Compile-time switch that turns multi-tenancy on; being const, it is inlined wherever it is read.
 */
namespace Works.Dispatcher.MultiTenancy;

public static class MultiTenancyConsts
{
    public const bool IsEnabled = true;
}
