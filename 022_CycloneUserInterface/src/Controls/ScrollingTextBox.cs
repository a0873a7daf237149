/*
 * Text box that shows scroll bars only when content overflows and moves to the end of its text on
 * every change.
 */
using System;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// TextBox that autoscrolls to the end when text is modified.
    /// </summary>
    internal class ScrollingTextBox : TextBox
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // Every change, including an edit made in the middle, puts the caret after the last
            // character and then scrolls there.
            CaretIndex = Text.Length;
            ScrollToEnd();
        }
    }
}
