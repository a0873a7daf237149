/*
 * A prompt variant that can read its display data from the database, build dynamic arguments and
 * choose a blocking type.
 */
namespace Common.Business.Interfaces.Operations;

public interface IPromptToContinue : IPromptUser
{
    #region //VariableReferences

    bool ReadDisplayDataFromDb { get; set; }
    bool GenerateDynamicArguments { get; set; }
    PromptToContinueBlockingType PromptToContinueBlockingType { get; set; }
    #endregion //VariableReferences
}
