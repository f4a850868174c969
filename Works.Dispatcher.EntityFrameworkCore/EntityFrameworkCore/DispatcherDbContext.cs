/*
 * Defines one EF Core context that holds the tables of the ABP modules (identity, tenants,
 * permissions, settings, jobs, audit logs, OpenIddict, features, blobs) and the dispatcher's own
 * work, priority, invoice and material tables. OnModelCreating first lets each ABP module add its
 * mappings, then maps the app entities, with Work as the principal of several one-to-one and
 * one-to-many child entities keyed by a work id. Because it replaces the identity and
 * tenant-management context interfaces, those modules read and write through this same context and
 * connection.
 */
using Microsoft.EntityFrameworkCore;
using Volo.Abp.AuditLogging.EntityFrameworkCore;
using Volo.Abp.BackgroundJobs.EntityFrameworkCore;
using Volo.Abp.BlobStoring.Database.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.Modeling;
using Volo.Abp.FeatureManagement.EntityFrameworkCore;
using Volo.Abp.Identity;
using Volo.Abp.Identity.EntityFrameworkCore;
using Volo.Abp.OpenIddict.EntityFrameworkCore;
using Volo.Abp.PermissionManagement.EntityFrameworkCore;
using Volo.Abp.SettingManagement.EntityFrameworkCore;
using Volo.Abp.TenantManagement;
using Volo.Abp.TenantManagement.EntityFrameworkCore;
using Works.Dispatcher.Contractors;
using Works.Dispatcher.Works;
using Works.Dispatcher.Works.Jobs;
using Works.Dispatcher.Works.Misc;
namespace Works.Dispatcher.EntityFrameworkCore
{
    /// <summary>
    /// ReplaceDbContext makes ABP resolve IIdentityDbContext and ITenantManagementDbContext to this
    /// class, which is why it implements both interfaces and declares their DbSets below.
    /// </summary>
    [ReplaceDbContext(typeof(IIdentityDbContext))]
    [ReplaceDbContext(typeof(ITenantManagementDbContext))]
    [ConnectionStringName("Default")]
    public class DispatcherDbContext :
        AbpDbContext<DispatcherDbContext>,
        IIdentityDbContext,
        ITenantManagementDbContext
    {
        #region Entities from the modules

        //Identity
        public DbSet<IdentityUser> Users { get; set; }
        public DbSet<IdentityRole> Roles { get; set; }
        public DbSet<IdentityClaimType> ClaimTypes { get; set; }
        public DbSet<OrganizationUnit> OrganizationUnits { get; set; }
        public DbSet<IdentitySecurityLog> SecurityLogs { get; set; }
        public DbSet<IdentityLinkUser> LinkUsers { get; set; }
        public DbSet<IdentityUserDelegation> UserDelegations { get; set; }
        public DbSet<Tenant> Tenants { get; set; }
        public DbSet<TenantConnectionString> TenantConnectionStrings { get; set; }

        //Dispatcher
        public DbSet<Work> Works { get; set; }
        public DbSet<Priority> Priorities { get; set; }

        /// <summary>
        /// WorkStatus gets no ToTable call in OnModelCreating, so by EF Core convention its table
        /// takes this property's name.
        /// </summary>
        public DbSet<WorkStatus> WorkStatus { get; set; }
        public DbSet<WorkInvoice> WorkInvoices { get; set; }
        /// <summary>
        /// ContractorMaterial's table name is set explicitly in OnModelCreating, so this property
        /// name does not become the table name.
        /// </summary>
        public DbSet<ContractorMaterial> WorkMaterials { get; set; }
        public DbSet<BatchInvoice> BatchInvoices { get; set; }

        #endregion

        public DispatcherDbContext(DbContextOptions<DispatcherDbContext> options)
            : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            // Runs first so ABP's base model setup is in place before the module and app mappings
            // below.
            base.OnModelCreating(builder);
            // Each Configure call adds one ABP module's tables to this model; removing one drops
            // those tables from the next migration.
            builder.ConfigurePermissionManagement();
            builder.ConfigureSettingManagement();
            builder.ConfigureBackgroundJobs();
            builder.ConfigureAuditLogging();
            builder.ConfigureIdentity();
            builder.ConfigureOpenIddict();
            builder.ConfigureFeatureManagement();
            builder.ConfigureTenantManagement();
            /* Configure your own tables/entities inside here */
            builder.Entity<Work>(b =>
            {
                b.ToTable("AppWorks");
                b.ConfigureByConvention();
                b.Property(x => x.OrderId).IsRequired();
                // Each one-to-one child holds the foreign key back to its Work, for example
                // WorkRequester.WorkRequesterWorkId; WithOne() with no argument means the child
                // has no navigation back to Work.
                b.HasOne(x => x.WorkRequester).WithOne().HasForeignKey<WorkRequester>(x => x.WorkRequesterWorkId);
                b.HasOne(x => x.WorkStatus).WithOne().HasForeignKey<WorkStatus>(x => x.WorkStatusWorkId);
                b.HasOne(x => x.WorkDueNext).WithOne().HasForeignKey<WorkDueNext>(x => x.WorkDueNextWorkId);
                b.HasOne(x => x.WorkLocation).WithOne().HasForeignKey<WorkLocation>(x => x.WorkLocationWorkId);
                b.HasOne(x => x.WorkContactor).WithOne().HasForeignKey<WorkContactor>(x => x.WorkContactorWorkId);
                b.HasOne(x => x.WorkHandler).WithOne().HasForeignKey<WorkHandler>(x => x.WorkHandlerWorkId);
                // JobItemList maps to a single JobDetail row, not a collection.
                b.HasOne(x => x.JobItemList).WithOne().HasForeignKey<JobDetail>(x => x.JobDetailWorkId);
                b.HasOne(x => x.WorkActualTime).WithOne().HasForeignKey<WorkActualTime>(x => x.WorkActualTimeWorkId);
                b.HasOne(x => x.WorkTargetTime).WithOne().HasForeignKey<WorkTargetTime>(x => x.WorkTargetTimeWorkId);

                // HasConstraintName gives each one-to-many foreign-key constraint a fixed name
                // equal to its column instead of the name EF Core would generate.
                b.HasMany(x => x.WorkInvoices).WithOne().HasForeignKey(x => x.WorkInvoiceWorkId).HasConstraintName("WorkInvoiceWorkId");
                b.HasMany(x => x.WorkComments).WithOne().HasForeignKey(x => x.WorkCommentWorkId).HasConstraintName("WorkCommentWorkId");
                b.HasMany(x => x.WorkOperations).WithOne().HasForeignKey(x => x.WorkOperationWorkId).HasConstraintName("WorkOperationWorkId");
                b.HasMany(x => x.WorkImages).WithOne().HasForeignKey(x => x.WorkImageWorkId).HasConstraintName("WorkImageWorkId");
                b.HasMany(x => x.WorkAttachments).WithOne().HasForeignKey(x => x.WorkAttachmentWorkId).HasConstraintName("WorkAttachmentWorkId");
            });

            builder.Entity<Priority>(b =>
            {
                b.ToTable("AppPriorities");

                b.ConfigureByConvention();

                b.Property(x => x.Description).IsRequired();
                b.Property(x => x.Code).IsRequired();
            });

            builder.Entity<WorkInvoice>(b =>
            {
                b.ToTable("WorkInvoice");
                b.ConfigureByConvention();
                // Marked as generated on insert, so EF Core expects the store to produce
                // InvoiceNumber when the row is added and the property still holds its default
                // value.
                b.Property(x => x.InvoiceNumber).IsRequired().ValueGeneratedOnAdd();

            });

            builder.Entity<ContractorMaterial>(b =>
            {
                b.ToTable("ContractorMaterial");
                b.ConfigureByConvention();

            });

            builder.Entity<BatchInvoice>(b =>
            {
                b.ToTable("BatchInvoice");
                b.ConfigureByConvention();
                b.Property(x => x.InvoiceNumber).IsRequired().ValueGeneratedOnAdd();
            });

            builder.ConfigureBlobStoring();
        }
    }
}
