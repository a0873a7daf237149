using System;

namespace Common.Services.Interfaces
{
    /// <summary>Service provider of the materials manager.</summary>
    public interface IServiceProvider
    {
    }
}
