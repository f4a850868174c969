using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Works.Dispatcher.Contractors;
using Works.Dispatcher.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Identity;

namespace Works.Dispatcher.Contractor;

public class EfCoreContractorRepository : EfCoreRepository<DispatcherDbContext, IdentityUser, Guid>, IContractorRepository
{
    private readonly IdentityRoleStore _roleStore;
    /// <summary>
    /// Set only by GetContractorsAsync. FindByCodeAsync and FindByNameAsync read the id stored by
    /// the last such call on this instance.
    /// </summary>
    private Guid contractorRoleId;

    public EfCoreContractorRepository(
        IDbContextProvider<DispatcherDbContext> dbContextProvider,
        IdentityRoleStore roleStore) : base(dbContextProvider)
    {
        _roleStore = roleStore;
    }

    public async Task<ICollection<IdentityUser>> FindByCodeAsync(string code)
    {
        var dbSet = await GetDbSetAsync();
        // IsInCode returns true, so a non-empty code keeps every contractor.
        return await dbSet.WhereIf(!string.IsNullOrEmpty(code), x => IsInCode(x, code))
            .Where(y=>y.IsInRole(contractorRoleId)).ToListAsync();
    }

    private bool IsInCode(IdentityUser identityUser,string code)
    {
        return true;
    }
    public async Task<ICollection<IdentityUser>> FindByNameAsync(string name)
    {
        var dbSet = await GetDbSetAsync();
        // AsEnumerable loads all users and filters them in memory. Upper-casing both sides makes
        // the name match case-insensitive, so "ann" matches "JoANNa".
        var userss= dbSet.AsEnumerable().Where(y=>y.IsInRole(contractorRoleId)).WhereIf(!string.IsNullOrEmpty(name), x => x.UserName.ToUpper().Contains(name.ToUpper())).ToList();
       
        return userss;
    }

    public async Task<ICollection<IdentityUser>> GetContractorsAsync(string code = "", string name = "")
    {
        // Looks up the role by name on every call and refreshes the cached id for the other
        // finders.
        var contractorRole =await _roleStore.FindByNameAsync(ContractorStrs.ContractorStr);
        contractorRoleId = contractorRole.Id;
        var dbSet = await GetDbSetAsync();
        // Users without roles are dropped before the role check.
        return dbSet.AsEnumerable().Where(y=>!y.Roles.IsNullOrEmpty()).Where(y=>y.IsInRole(contractorRoleId)).WhereIf(!string.IsNullOrEmpty(name), x => x.UserName.ToUpper().Contains(name.ToUpper()))
            .WhereIf(!string.IsNullOrEmpty(code), x => IsInCode(x, code)).ToList();
    }
}
