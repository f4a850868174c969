/*
 * Elapsed/total counter whose Progress is an integer percentage. For example, 3 of 8 gives 37, a
 * total of 0 divides by 1, and a null total gives null.
 */
namespace Works.Dispatcher.Works;

public class ProgressStatus
{
    public int Elapsed { get; set; }
    public int? Total { get; set; }
    public decimal? Progress => Elapsed * 100 / (Total == 0 ? 1 : Total);
    public string Status { get; set; } = string.Empty;
}
