/*
 * Declares building the string arguments that go with a given user prompt.
 */
using Common.Services;

namespace Common.Business.Interfaces.Helpers;

public interface IPromptToContinueArgsHelper
{
    string[] GenerateArgs(UserPrompts prompt);
}
