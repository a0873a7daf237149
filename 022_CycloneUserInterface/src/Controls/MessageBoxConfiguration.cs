using System.Windows;

namespace Cyclone.UserInterface.Controls
{
    /// <summary>
    /// Carries the settings for one message box. Each property keeps its default value unless it is
    /// set, so Buttons, Image and DefaultResult start at the first member of their enum and Owner
    /// starts as null.
    /// </summary>
    public class MessageBoxConfiguration
    {
        /// <summary>
        /// Gets or sets the message displayed in this message box.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the title display on the message box header.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the display buttons on this message box.
        /// </summary>
        public MessageBoxButton Buttons { get; set; }


        /// <summary>
        /// Gets or sets the image to be displayed on this message box.
        /// </summary>
        public MessageBoxImage Image { get; set; }

        /// <summary>
        /// Gets or sets the default result of this message box when the user closes without providing a response, i.e. via X button.
        /// </summary>
        public MessageBoxResult DefaultResult { get; set; }

        /// <summary>
        /// Gets or sets the window to own this message box.
        /// </summary>
        public Window Owner { get; set; }
    }
}
