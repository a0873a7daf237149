/*
 * Carries a single text string for a themed dialog to bind to. The text is set once at
 * construction and cannot change afterwards.
 */
namespace Cyclone.UserInterface.ViewModels
{
  public class ThemedDialogViewModel : ViewModelBase
  {
    //---------------------------------------
    public ThemedDialogViewModel(string text)
      : base("ThemedDialogViewModel")
    {
      Text = text;
    }
    //---------------------------------------
    public string Text { get; }
    //---------------------------------------
  }
}
