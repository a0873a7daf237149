/*
 * Holds the name and description of one job.
 */
namespace Common.Utilities
{
    public class MTConnectJobInfo
    {
        public string JobName { get; set; }
        public string JobDescription { get; set; }

        public MTConnectJobInfo() { }
    }
}
