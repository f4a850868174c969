/*
 * Job-level record with no fields beyond those inherited from JobData.
 */
namespace Works.Dispatcher.Works.Jobs
{
    public class JobAsset : JobData
    {
        public static JobAsset FromData(JobAsset data) => new();
    }
}
