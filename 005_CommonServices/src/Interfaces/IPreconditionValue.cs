using System;

namespace Common.Services.Interfaces
{
    /// <summary>Precondition of a named sequence.</summary>
    public interface IPreconditionValue : IValueType
    {
    }
}
