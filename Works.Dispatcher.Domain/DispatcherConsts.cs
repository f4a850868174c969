/*
 * Shared database naming constants: a table prefix "App" and a null schema.
 */
namespace Works.Dispatcher;

public static class DispatcherConsts
{
    public const string DbTablePrefix = "App";
    public const string DbSchema = null;
}
