namespace Common.Business.StateMachines.SystemDirector
{
    /// <summary>Markers that the states write to the log on entry and exit.</summary>
    internal static class Routine
    {
        public const string Main = "///";
    }
}
