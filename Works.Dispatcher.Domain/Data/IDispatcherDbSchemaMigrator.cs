/*
 * Contract for a component that applies database schema migrations asynchronously.
 */
using System.Threading.Tasks;

namespace Works.Dispatcher.Data;

public interface IDispatcherDbSchemaMigrator
{
    Task MigrateAsync();
}
