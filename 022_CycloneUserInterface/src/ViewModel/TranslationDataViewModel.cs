/*
 * Holds a wizard name and a screen name behind ITranslationDataViewModel. The constructor sets
 * both, and both stay publicly settable afterwards.
 */
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModel;

public class TranslationDataViewModel : ITranslationDataViewModel
{
    public TranslationDataViewModel(string wizardName, string screenName)
    {
        this.WizardName = wizardName;
        this.ScreenName = screenName;
    }

    #region Interface ITranslationDataViewModel

    public string WizardName { get; set; }

    public string ScreenName { get; set; }

    #endregion
}
