using System.Runtime.Serialization;

namespace Common.Data.Helpers
{
    /// <summary>
    /// A crash report for the error-reporting service.
    /// </summary>
    [DataContract]
    public class RaygunError : ServerError
    {
        public RaygunError(string errorStr, string errorId)
        {
            ErrorStr = errorStr;
            ErrorId = errorId;
        }

        /// <summary>
        /// The crash of the previous run, set at start-up when the job manager was restarted after one.
        /// </summary>
        public static RaygunError PreviousCrash { get; set; }
    }
}
