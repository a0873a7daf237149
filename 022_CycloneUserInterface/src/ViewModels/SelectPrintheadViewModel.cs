/*
 * Pairs a fixed printhead label with a bindable selection flag. Every assignment to Selected
 * raises a change notification, even when the value is unchanged.
 */
namespace Cyclone.UserInterface.ViewModels
{
  public class SelectPrintheadViewModel : ViewModelBase
  {
    private bool _selected;
    
    //---------------------------------------
    public SelectPrintheadViewModel(string label, bool selected)
      : base("SelectPrintheadViewModel")
    {
      Label = label;
      _selected = selected;
    }

    //---------------------------------------
    public string Label { get; }
    //---------------------------------------
    public bool Selected
    {
      get
      {
        return (_selected);
      }
      set
      {
        _selected = value;
        NotifyPropertyChanged("", "Selected");
      }
    }
    //---------------------------------------
  }
}
