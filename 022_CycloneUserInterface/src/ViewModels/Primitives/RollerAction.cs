namespace Cyclone.UserInterface.ViewModels.Primitives
{
    /// <summary>
    /// What a roller step does: turn the roller on, off, or run it at a variable speed.
    /// </summary>
    public enum RollerAction
    {
        Off,
        On,
        Variable
    }
}
