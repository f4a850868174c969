// Stand-in for Volo.Abp.Uow, Volo.Abp.MultiTenancy, Volo.Abp.VirtualFileSystem and
// Volo.Abp.Emailing (not served here): the options the modules configure and the e-mail sender
// they replace.
using System.Reflection;

namespace Volo.Abp.Uow
{
    public enum UnitOfWorkTransactionBehavior
    {
        Disabled
    }

    public class AbpUnitOfWorkDefaultOptions
    {
        public UnitOfWorkTransactionBehavior TransactionBehavior { get; set; }
    }
}

namespace Volo.Abp.MultiTenancy
{
    public class AbpMultiTenancyOptions
    {
        public bool IsEnabled { get; set; }
    }
}

namespace Volo.Abp.VirtualFileSystem
{
    public class AbpVirtualFileSystemOptions
    {
        public VirtualFileSetList FileSets { get; } = new();
    }

    /// <summary>The assemblies whose embedded files are served as virtual files.</summary>
    public class VirtualFileSetList : List<Assembly>
    {
        public void AddEmbedded<T>()
        {
            Add(typeof(T).Assembly);
        }
    }
}

namespace Volo.Abp.Emailing
{
    public interface IEmailSender
    {
        Task SendAsync(string to, string subject, string body, bool isBodyHtml = true);
    }

    /// <summary>Sends nothing.</summary>
    public class NullEmailSender : IEmailSender
    {
        public Task SendAsync(string to, string subject, string body, bool isBodyHtml = true) => Task.CompletedTask;
    }
}
