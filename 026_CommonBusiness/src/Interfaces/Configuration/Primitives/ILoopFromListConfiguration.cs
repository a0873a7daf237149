using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;
using Common.Services.Interfaces.DataBase;
using System.Collections.Generic;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Define properties for Loop operation
    /// </summary>
    public interface ILoopFromListConfiguration : IPromptUserConfiguration
    {
        /// <summary>
        /// Labels to display in teh drop down box
        /// </summary>
        public List<KeyValuePair<string, int>> Labels { get; set; }

        /// <summary>
        /// Default label selected in teh drop down box
        /// </summary>
        public KeyValuePair<string, int> DefaultLabel { get; set; }

    }
}
