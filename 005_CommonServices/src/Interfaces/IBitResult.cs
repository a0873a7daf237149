/*
 * Read-only pairing of a test name with its status text.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IBitResult
    {
        String TestName { get; }
        String Status { get; }
    }
}
