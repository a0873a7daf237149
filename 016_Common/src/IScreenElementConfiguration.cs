/*
 * Read-only contract for one pane element: name, text, immediate-operation text, type.
 */
namespace Common;

public interface IScreenElementConfiguration
{
    string Name { get; }
    string Text { get; }
    string ImmediateOperationText { get; }
    string Type { get; }
}
