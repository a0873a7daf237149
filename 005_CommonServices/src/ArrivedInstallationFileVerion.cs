/*
 * Numbers each version comparison explicitly from 0 to 11, so a stored or transmitted value keeps
 * its meaning if members are reordered or inserted.
 */
namespace Common.Services
{
    public enum ArrivedInstallationFileVerion
    {
        IsOldCycloneVersion = 0,
        IsCurrentCycloneVersion = 1,
        IsNewCycloneVersion = 2,
        IsOldJobManagerVersion = 3,
        IsCurrentJobManagerVersion = 4,
        IsNewJobManagerVersion = 5,
        CurrentCyclone = 6,
        CurrentJobManager = 7,
        NewerCyclone = 8,
        NewerJobManager = 9,
        OlderCyclone = 10,
        OlderJobManager = 11
    }
}
