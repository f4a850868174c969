// Stand-in for Volo.Abp.EntityFrameworkCore.Modeling (not served here): ConfigureByConvention for
// the entities that DispatcherDbContext maps.
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Volo.Abp.EntityFrameworkCore.Modeling;

public static class AbpEntityTypeBuilderExtensions
{
    /// <summary>
    /// The audit and id properties map by EF's own conventions, so nothing is left to configure.
    /// </summary>
    public static void ConfigureByConvention(this EntityTypeBuilder b)
    {
    }
}
