using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Identity;

namespace Works.Dispatcher.Contractors;

/// <summary>
/// Contractors are identity users, so every lookup returns IdentityUser records.
/// </summary>
public interface IContractorRepository : IRepository<IdentityUser, Guid>
{
    /// <summary>
    /// ╨─╨╛╨╗╨│╨╕╨╣ ╨┐╨╛╨╗╤Г╤З╨╡╨╜╨╕╨╡ ╤И╤В╨░╤В╨╜╤Л╨╡ ╨┐╨╡╤А╤Б╨╛╨╜╤Л ╨┐╨╛ ╨║╨╛╨┤╤Г
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    Task<ICollection<IdentityUser>> FindByCodeAsync(string code);

    /// <summary>
    /// ╨У╨╕╨▒╨║╨╛╨╡ ╨┐╨╛╨╗╤Г╤З╨╡╨╜╨╕╨╡ ╤И╤В╨░╤В╨╜╤Л╨╡ ╨┐╨╡╤А╤Б╨╛╨╜╤Л ╨┐╨╛ ╨║╨╛╨┤╤Г
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    Task<ICollection<IdentityUser>> FindByNameAsync(string name);


    /// <summary>
    /// ╨б╨┐╨╕╤Б╨╛╨║ ╤И╤В╨░╤В╨╜╤Л╤Е ╨┐╨╡╤А╤Б╨╛╨╜
    /// </summary>
    /// <param name="code"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    Task<ICollection<IdentityUser>> GetContractorsAsync(string code = "", string name = "");
}
