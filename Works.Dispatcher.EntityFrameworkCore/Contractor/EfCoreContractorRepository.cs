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
    /// The contractor role's id, looked up by name at the start of each finder.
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
        contractorRoleId = (await _roleStore.FindByNameAsync(ContractorStrs.ContractorStr)).Id;
        var dbSet = await GetDbSetAsync();
        // IsInCode returns true, so a non-empty code keeps every contractor. Both filters run in
        // memory, as EF cannot translate them.
        return dbSet.Include(y=>y.Roles).AsEnumerable().WhereIf(!string.IsNullOrEmpty(code), x => IsInCode(x, code))
            .Where(y=>y.IsInRole(contractorRoleId)).ToList();
    }

    private bool IsInCode(IdentityUser identityUser,string code)
    {
        return true;
    }
    public async Task<ICollection<IdentityUser>> FindByNameAsync(string name)
    {
        contractorRoleId = (await _roleStore.FindByNameAsync(ContractorStrs.ContractorStr)).Id;
        var dbSet = await GetDbSetAsync();
        // AsEnumerable loads all users with their roles and filters them in memory. Upper-casing
        // both sides makes the name match case-insensitive, so "ann" matches "JoANNa".
        return dbSet.Include(y=>y.Roles).AsEnumerable().Where(y=>y.IsInRole(contractorRoleId)).WhereIf(!string.IsNullOrEmpty(name), x => x.UserName.ToUpper().Contains(name.ToUpper())).ToList();
    }

    public async Task<ICollection<IdentityUser>> GetContractorsAsync(string code = "", string name = "")
    {
        // Looks up the role by name on every call, as the other finders do.
        var contractorRole =await _roleStore.FindByNameAsync(ContractorStrs.ContractorStr);
        contractorRoleId = contractorRole.Id;
        var dbSet = await GetDbSetAsync();
        // Users without roles are dropped before the role check.
        return dbSet.Include(y=>y.Roles).AsEnumerable().Where(y=>!y.Roles.IsNullOrEmpty()).Where(y=>y.IsInRole(contractorRoleId)).WhereIf(!string.IsNullOrEmpty(name), x => x.UserName.ToUpper().Contains(name.ToUpper()))
            .WhereIf(!string.IsNullOrEmpty(code), x => IsInCode(x, code)).ToList();
    }
}
