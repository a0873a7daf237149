/*
 * User prompt that adds flags for reading display data from the database and for generating
 * dynamic arguments, plus a blocking type.
 */
using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IPromptToContinueConfiguration : IPromptUserConfiguration
    {
        bool ReadDisplayDataFromDb { get; set; }
        bool GenerateDynamicArguments { get; set; }
        PromptToContinueBlockingType PromptToContinueBlockingType { get; set; }
    }
}
