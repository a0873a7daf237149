// Stands in for Mindscape.Raygun4Net.Messages: the report classes that RaygunClient builds.
namespace Mindscape.Raygun4Net.Messages
{
    /// <summary>
    /// One crash report.
    /// </summary>
    public class RaygunMessage
    {
        public RaygunMessageDetails Details { get; set; }
    }

    /// <summary>
    /// The body of a report.
    /// </summary>
    public class RaygunMessageDetails
    {
        public RaygunErrorMessage Error { get; set; }
    }

    /// <summary>
    /// The reported error.
    /// </summary>
    public class RaygunErrorMessage
    {
        public RaygunErrorStackTraceLineMessage[] StackTrace { get; set; }
    }

    /// <summary>
    /// One stack frame of the reported error.
    /// </summary>
    public class RaygunErrorStackTraceLineMessage
    {
        public int LineNumber { get; set; }
        public string ClassName { get; set; }
        public string FileName { get; set; }
        public string MethodName { get; set; }
    }
}
