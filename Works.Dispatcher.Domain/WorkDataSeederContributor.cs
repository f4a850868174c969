/*
 * Seeds the database on each data-seeding pass. It loads job types and priorities from CSV files
 * in the app's Data folder and creates one role for each distinct job-type root code. It also sets
 * up a contractor role with optional test contractors and makes one sample work per job type.
 * SeedAsync runs these steps in a fixed order. Job types come first because the roles and works
 * read them. Contractors and priorities follow, and works come last because they need both. Job
 * types, priorities and works are inserted only while their table is empty, so repeat passes leave
 * existing rows alone.
 */
using Works.Dispatcher.Contractor;
using Works.Dispatcher.Contractors;
using Works.Dispatcher.Job;
using Works.Dispatcher.Misc;
using Works.Dispatcher.Utils;
using Works.Dispatcher.Works;
using Works.Dispatcher.Works.Jobs;
using Works.Dispatcher.Works.Misc;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Identity;
using IdentityUser = Volo.Abp.Identity.IdentityUser;
using IdentityRole = Volo.Abp.Identity.IdentityRole;

namespace Works.Dispatcher;

/// <summary>
/// ABP registers this as a transient service, and its data seeder calls SeedAsync along with the
/// other IDataSeedContributor implementations.
/// </summary>
public class WorkDataSeederContributor : IDataSeedContributor, ITransientDependency
{
	private readonly IRepository<Work, Guid> _workRepository;
	private readonly IJobTypeRepository _jobTypeRepository;
	private readonly IRepository<Priority, Guid> _priorityRepository;
	private readonly IContractorRepository _contractorRepository;

	private readonly IdentityUserStore _userStore;
	private readonly IdentityRoleStore _roleStore;
	private readonly IPasswordHasher<IdentityUser> _passwordHasher;
	private readonly IConfiguration _configuration;

	/// <summary>
	/// Sample child data shared by every seeded work. Each work gets fresh lists built by mapping
	/// these samples through FromTemplate or FromData, rather than these lists themselves.
	/// </summary>
	private readonly List<Contact> _testJobContacts;
	private readonly List<JobItemTemplate> _testJobItems;
	private readonly List<JobAsset> _testJobAssets;
	private readonly List<WorkComment> _testWorkComments;
	private readonly List<WorkImage> _testWorkImages;

	public WorkDataSeederContributor(
		IRepository<Work, Guid> workRepository,
		IJobTypeRepository jobTypeRepository,
		IContractorRepository contractorRepository,
		IdentityUserStore userStore,
		IdentityRoleStore roleStore,
		IPasswordHasher<IdentityUser> passwordHasher,
		IRepository<Priority, Guid> priorityRepository,
		IConfiguration configuration
	)
	{
		_workRepository = workRepository;
		_jobTypeRepository = jobTypeRepository;
		_userStore = userStore;
		_contractorRepository = contractorRepository;
		_roleStore = roleStore;
		_passwordHasher = passwordHasher;
		_priorityRepository = priorityRepository;
		_configuration = configuration;

		_testJobContacts =
		[
			new Contact
			{
				Name = "WorkContactor 1",
				Tel = "12345",
				Type = "WorkContactor"
			},
			new Contact
			{
				Name = "WorkContactor 2",
				Tel = "12345",
				Type = "WorkHandler"
			}
		];
		// The item and asset samples are empty objects; their only role is to give each work two
		// entries of each kind.
		_testJobItems =
		[
			new JobItemTemplate
			{
			},
			new JobItemTemplate
			{
			}
		];
		_testJobAssets =
		[
			new JobAsset
			{
			},
			new JobAsset
			{
			}
		];
		_testWorkComments =
		[
			new WorkComment
			{
				Comment = "Comment 1"
			},
			new WorkComment
			{
				Comment = "Comment 2"
			}
		];
		_testWorkImages =
		[
			new WorkImage
			{
				FileName = "https://img.zcool.cn/community/0150995e544fa7a80120a895f12590.jpg"
			},
			new WorkImage
			{
				FileName = "https://img.zcool.cn/community/01cc655e544fc0a8012165182de3b8.jpg"
			}
		];
	}

	public async Task SeedAsync(DataSeedContext context)
	{
		// Local time is read once, so every date below is offset from the same instant and all
		// works share one CreationTime.
		var now = DateTime.Now;
		if (await _jobTypeRepository.GetCountAsync() <= 0)
		{
			var csvParser = CsvParserFactory.Create(new JobTypeCsvMapper());
			try
			{
				// Reads Data/code.csv beside the app binaries as ASCII. A read or parse failure is
				// written to the console and seeding goes on with no job types, so the next pass
				// still sees a count of zero and tries again.
				var result = csvParser.ReadFromFile(Path.Combine(AppContext.BaseDirectory, "Data", "code.csv"), System.Text.Encoding.ASCII)
					.Select(x => x.Result)
					.ToList();
				// Stamps each parsed job type with the current year before the batch insert.
				result.ForEach(r => r.Year = now.Year);
				await _jobTypeRepository.InsertManyAsync(result, autoSave: true);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
		}

		// Roles come from the job types' RootCode values. Runs on every seeding pass, so roles
		// that a failed pass left out are made by the next one.
		await InitJobRoles();

		// Materialized as a list so the work loop can index it with i % count.
		var contractors = (await InitContractors()).ToList();

		if (await _priorityRepository.GetCountAsync() <= 0)
		{
			var csvParser = CsvParserFactory.Create(new PriorityCsvMapper());
			try
			{
				// Same load-once pattern as the job types, using Data/priority.csv; a failure
				// leaves the table empty for a later pass to fill.
				var result = csvParser.ReadFromFile(Path.Combine(AppContext.BaseDirectory, "Data", "priority.csv"), System.Text.Encoding.ASCII)
					.Select(x => x.Result)
					.ToList();
				await _priorityRepository.InsertManyAsync(result, autoSave: true);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
		}

		var count = contractors.Count;
		// Actual times: one to fourteen days after now
		var raisedActual = now.AddDays(1);
		var issuedActual = now.AddDays(2);
		var schedStartActual = now.AddDays(3);
		var estStartActual = now.AddDays(4);
		var startAfterActual = now.AddDays(5);
		var onSiteActual = now.AddDays(6);
		var estOnSiteActual = now.AddDays(7);
		var schedEndActual = now.AddDays(8);
		var estEndActual = now.AddDays(9);
		var completionActual = now.AddDays(10);
		var claimedActual = now.AddDays(11);
		var finaliseActual = now.AddDays(12);
		var followUpActual = now.AddDays(13);
		var cancelledActual = now.AddDays(14);

		// Target times: fourteen days to one day before now
		var raisedTarget = now.AddDays(-14);
		var issuedTarget = now.AddDays(-13);
		var schedStartTarget = now.AddDays(-12);
		var estStartTarget = now.AddDays(-11);
		var startAfterTarget = now.AddDays(-10);
		var onSiteTarget = now.AddDays(-9);
		var estOnSiteTarget = now.AddDays(-8);
		var schedEndTarget = now.AddDays(-7);
		var estEndTarget = now.AddDays(-6);
		var completionTarget = now.AddDays(-5);
		var claimedTarget = now.AddDays(-4);
		var finaliseTarget = now.AddDays(-3);
		var followUpTarget = now.AddDays(-2);
		var cancelledTarget = now.AddDays(-1);

		// The loop needs contractors and priorities to be non-empty. While either is missing, the
		// sample works wait for a later seeding pass.
		if (await _workRepository.GetCountAsync() <= 0 && count > 0 && await _priorityRepository.GetCountAsync() > 0)
		{
			var jobTypes = await _jobTypeRepository.GetListAsync();
			var priorities = await _priorityRepository.GetListAsync();
			// Makes one work per job type and hands out contractors and priorities round-robin.
			// For example, with 7 job types, 3 contractors and 2 priorities, job type 4 gets
			// contractor 1 (4 % 3) and priority 0 (4 % 2).
			for (var i = 0; i < jobTypes.Count; i++)
			{
				var contractor = contractors[i % count];
				var type = jobTypes[i];
				var priority = priorities[i % priorities.Count];
				// OrderId takes the job type's Code. The two sample contacts fill the contactor
				// and handler, and AllContacts holds the first contact's text. The status starts
				// as Issued, created by the assigned contractor.
				var work = new Work()
				{
					OrderId = type.Code,
					WorkContent = $"Test {i}",
					JobItemList = new JobDetail
					{
						JobItems = _testJobItems.Select(JobItem.FromTemplate).ToList(),
						JobAssets = _testJobAssets.Select(JobAsset.FromData).ToList()
					},
					WorkLocation = new WorkLocation
					{
						Address = $"Test Address {i}",
						Link = $"Test Link {i}",
						Description = $"Test Description {i}",
					},
					WorkContactor = new WorkContactor(_testJobContacts[0]),
					WorkHandler = new WorkHandler(_testJobContacts[1]),
					AllContacts = _testJobContacts[0].ToString(),
					Creator = contractor,
					CreationTime = now,
					Priority = priority,
					WorkStatus = new WorkStatus
					{
						WorkType = WorkType.Issued,
						CreatorId = contractor.Id,
					},
					WorkComments = _testWorkComments.Select(WorkComment.FromData).ToList(),
					WorkImages = _testWorkImages.Select(WorkImage.FromData).ToList(),
					WorkDueNext = new WorkDueNext
					{
						AttendingDate = now.AddDays(2),
						CompletingDate = now.AddDays(4),
					},
					WorkActualTime = new WorkActualTime
					{
						Raised = raisedActual,
						Issued = issuedActual,
						SchedStart = schedStartActual,
						EstStart = estStartActual,
						StartAfter = startAfterActual,
						OnSite = onSiteActual,
						EstOnSite = estOnSiteActual,
						SchedEnd = schedEndActual,
						EstEnd = estEndActual,
						Completion = completionActual,
						Claimed = claimedActual,
						Finalise = finaliseActual,
						FollowUp = followUpActual,
						Cancelled = cancelledActual,
					},
					WorkTargetTime = new WorkTargetTime
					{
						Raised = raisedTarget,
						Issued = issuedTarget,
						SchedStart = schedStartTarget,
						EstStart = estStartTarget,
						StartAfter = startAfterTarget,
						OnSite = onSiteTarget,
						EstOnSite = estOnSiteTarget,
						SchedEnd = schedEndTarget,
						EstEnd = estEndTarget,
						Completion = completionTarget,
						Claimed = claimedTarget,
						Finalise = finaliseTarget,
						FollowUp = followUpTarget,
						Cancelled = cancelledTarget,
					},
					WorkRequester = new WorkRequester()
					{
						Name = WorkRequesterType.Other,
						Description = $"Description {i}"
					}
				};
				// autoSave flushes each insert to the database as it is made, rather than at the
				// end of the loop.
				await _workRepository.InsertAsync(work, autoSave: true);
			}
		}
	}

	private async Task InitJobRoles()
	{
		// Several job types can share a RootCode, and Distinct keeps one role per code; RootCode
		// values A, A, B give two roles.
		var jobRoleNames = (await _jobTypeRepository.GetListAsync()).Select(x => x.RootCode).Distinct();
		foreach (var jobRoleName in jobRoleNames)
		{
			// Each name is looked up first, so existing roles are left as they are; only missing
			// ones are created, with a new Guid.
			var role = await _roleStore.FindByNameAsync(jobRoleName);
			if (role == null)
				await _roleStore.CreateAsync(new IdentityRole(Guid.NewGuid(), jobRoleName));
		}
	}

	private async Task<ICollection<IdentityUser>> InitContractors()
	{
		// Setup runs once, on the pass that first creates the contractor role. That pass makes the
		// role, links the admin and adds the test users. Later passes find the role and go
		// straight to the final query.
		var role = await _roleStore.FindByNameAsync(ContractorStrs.ContractorStr);
		// init test contractors
		if (role == null)
		{
			await _roleStore.CreateAsync(new IdentityRole(Guid.NewGuid(), ContractorStrs.ContractorStr));
			var contractorRole = await _roleStore.FindByNameAsync(ContractorStrs.ContractorStr);
			// The user named ADMIN also gets the contractor role, and UpdateAsync stores the added
			// role.
			var admin = await _userStore.FindByNameAsync("ADMIN");
			admin.AddRole(contractorRole.Id);
			await _userStore.UpdateAsync(admin);
			// The test contractors are made only where setting TestContractorPassword gives their
			// password.
			var password = _configuration["TestContractorPassword"];
			for (var i = 0; !string.IsNullOrEmpty(password) && i < 5; i++)
			{
				// Names and emails are numbered from 1, so the loop makes TestContractor1 to
				// TestContractor5.
				var index = i + 1;
				var contractor = new IdentityUser(
					Guid.NewGuid(),
					$"TestContractor{index}",
					$"test_contractor{index}@test.com"
				);
				// Test contractors are flagged to change the seeded password at their first login.
				contractor.SetShouldChangePasswordOnNextLogin(true);
				contractor.AddRole(contractorRole.Id);
				// The hash is set on the user object before CreateAsync, so the user is created
				// with its password already in place.
				await _userStore.SetPasswordHashAsync(
					contractor,
					_passwordHasher.HashPassword(contractor, password)
				);
				await _userStore.CreateAsync(
					contractor
				);
			}
		}

		// Returns the contractor list whether or not this pass created any users. SeedAsync uses
		// its size to decide whether sample works can be made.
		return await _contractorRepository.GetContractorsAsync("", "");
	}
}
