/*
 * Declares a repository of identity users keyed by Guid, with a query that returns admin e-mail
 * strings.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Identity;

namespace Works.Dispatcher.Admin;

public interface IAdminRepository : IRepository<IdentityUser, Guid>
{
    public IEnumerable<string> GetAdminEmails();
}
