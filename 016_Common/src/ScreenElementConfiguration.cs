/*
 * Get-only implementation of IScreenElementConfiguration; the converter passes null for Text and
 * ImmediateOperationText when their keys are absent.
 */
namespace Common;

public sealed class ScreenElementConfiguration : IScreenElementConfiguration
{
    public ScreenElementConfiguration(string name, string text, string immediateOperationText, string type)
    {
        Name = name;
        Text = text;
        ImmediateOperationText = immediateOperationText;
        Type = type;
    }
    public string Name { get; }
    public string Text { get; }
    public string ImmediateOperationText { get; }
    public string Type { get; }
}
