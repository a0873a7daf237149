using System.IO;

namespace JobManager.Service.WatchDog
{
    /// <summary>
    /// The job manager program (025's JobManager.Service.exe) is installed beside the watch dog.
    /// </summary>
    public class JobManagerExecutableInfoProvider : IJobManagerExecutableInfoProvider
    {
        private const string JobManagerAssemblyName = "JobManager.Service";

        public string GetAssemblyName()
        {
            return JobManagerAssemblyName;
        }

        public string GetAssemblyPath()
        {
            return Path.Combine(Path.GetDirectoryName(typeof(JobManagerExecutableInfoProvider).Assembly.Location), JobManagerAssemblyName + ".exe");
        }
    }
}
