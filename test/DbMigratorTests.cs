/*
 * Checks that the database migrator seeds roles, users and sample works once, and that running it
 * again through DispatcherFixture.RunDbMigratorAsync changes no row count. CountsAsync takes a
 * snapshot of six totals in a fresh scope: job types, priorities, roles, users, works and applied
 * migrations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Works.Dispatcher.EntityFrameworkCore;
using Xunit;

namespace Works.Dispatcher.Tests;

[Collection(DispatcherCollection.Name)]
public class DbMigratorTests(DispatcherFixture fixture)
{
    private async Task<long[]> CountsAsync()
    {
        using var scope = fixture.App.ServiceProvider.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<DispatcherDbContext>();
        // The raw query reads the migrations history table. Aliasing COUNT(*) as Value lets
        // SqlQueryRaw<int> map the single scalar column.
        return
        [
            await db.Set<Works.Jobs.JobType>().LongCountAsync(), await db.Priorities.LongCountAsync(),
            await db.Roles.LongCountAsync(), await db.Users.LongCountAsync(), await db.Works.LongCountAsync(),
            await db.Database.SqlQueryRaw<int>("SELECT COUNT(*) AS Value FROM __EFMigrationsHistory").SingleAsync()
        ];
    }

    [Fact]
    public async Task Seeds_once_and_a_second_run_adds_nothing()
    {
        using var scope = fixture.App.ServiceProvider.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<DispatcherDbContext>();
        var roles = await db.Roles.Select(r => r.Name).ToListAsync();
        Assert.Contains("admin", roles);
        Assert.Contains("@CONTRACTOR", roles);
        Assert.Contains("PHW", roles);
        // Normalized names are upper case, so the admin user is listed as ADMIN.
        Assert.Equal(new[] { "ADMIN", "TESTCONTRACTOR1", "TESTCONTRACTOR2", "TESTCONTRACTOR3", "TESTCONTRACTOR4", "TESTCONTRACTOR5" },
            await db.Users.Select(u => u.NormalizedUserName).OrderBy(x => x).ToListAsync());
        Assert.All(await db.Users.Where(u => u.NormalizedUserName != "ADMIN").ToListAsync(),
            u => Assert.True(u.ShouldChangePasswordOnNextLogin));
        // The seed creates one work whose content starts with "Test " for each job type.
        Assert.Equal(await db.Set<Works.Jobs.JobType>().CountAsync(), await db.Works.CountAsync(x => x.WorkContent!.StartsWith("Test ")));

        var before = await CountsAsync();
        // before[5] is the migration count, and a value above zero shows that migrations ran
        // before the second run.
        Assert.True(before[5] > 0);
        await DispatcherFixture.RunDbMigratorAsync();
        Assert.Equal(before, await CountsAsync());
    }
}
