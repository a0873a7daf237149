/*
 * Three-level settable id made of group, test and step numbers.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IGlobalTestId
    {
        Int32 GroupId { get; set; }
        Int32 TestId { get; set; }
        Int32 StepId { get; set; }
    }
}
