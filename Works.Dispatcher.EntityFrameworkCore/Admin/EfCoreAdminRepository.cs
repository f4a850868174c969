/*
 * Repository over identity users for admin queries, built on the ABP EF Core base repository with
 * an injected role store; GetAdminEmails returns an empty sequence without touching the database.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Works.Dispatcher.Contractors;
using Works.Dispatcher.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Identity;

namespace Works.Dispatcher.Admin;

public class EfCoreAdminRepository : EfCoreRepository<DispatcherDbContext, IdentityUser, Guid>, IAdminRepository
{
    private readonly IdentityRoleStore _roleStore;
    private Guid contractorRoleId;

    public EfCoreAdminRepository(
        IDbContextProvider<DispatcherDbContext> dbContextProvider,
        IdentityRoleStore roleStore) : base(dbContextProvider)
    {
        _roleStore = roleStore;
    }

    public IEnumerable<string> GetAdminEmails()
    {
        // Callers get an empty array, never null, so they can enumerate the result without a null
        // check.
        return Array.Empty<string>();
    }
}
