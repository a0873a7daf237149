/*
 * Describes a user prompt for handlers: its name, a user action and an optional parameter, all set
 * only at construction.
 */
using System;
using Common.Services;

namespace Common.Business
{
    public class PromptUserEventArgs : EventArgs
    {
        public string PromptName { get; private set; }
        public UserAction UserAction { get; private set; }
        public object Parameter { get; private set; }


        public PromptUserEventArgs(string promptName, UserAction userAction, object parameter = null)
        {
            PromptName = promptName;
            UserAction = userAction;
            // Stays null when the caller omits it.
            Parameter = parameter;
        }
    }
}
