using Common.Services.Interfaces;

namespace Common.Business.Models
{
    /// <summary>
    /// BitResult, TestName and Status of a test.
    /// </summary>
    public class BitResult : IBitResult
    {
        /// <summary>
        /// Test name and status string reported for one test.
        /// </summary>
        public BitResult(string testName, string status)
        {
            this.TestName = testName;
            this.Status = status;
        }

        public string TestName { get; }
        public string Status { get; }
    }
}
