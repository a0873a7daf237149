namespace Cyclone.UserInterface;

/// <summary>
/// Defines the possible return types from the Open File Dialog
/// </summary>
public enum DocumentType
{
    /// <summary>
    /// The numeric values match the order of the file dialog filter entries.
    /// </summary>
    Json = 0,
    Tcl = 1,
    Text = 2
}

/// <summary>
/// Defines hte visible Tool Panes
/// </summary>
public enum ViewType
{
    /// <summary>
    /// The identifiers of the tool panes that can be shown.
    /// </summary>
    Toolbar = 0,
    OutputLog = 1,
    JsonEditor = 2,
    TclEditor = 3,
    TextEditor = 4,
    History = 5
}

/// <summary>
/// Indicates the latest navigation page
/// </summary>
public enum NavigationPage
{
    None = 0,
    MainPage = 1,
    SecondPage = 2
}
