/*
 * Holds settable wizard and screen names as plain strings.
 */
namespace Cyclone.UserInterface.Interfaces
{
    public interface ITranslationDataViewModel
    {
        string WizardName { get; set; }
        string ScreenName { get; set; }
    }
}
