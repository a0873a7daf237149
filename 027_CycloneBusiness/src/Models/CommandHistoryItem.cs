/*
 * Immutable command history entry whose equality and hash use only its format and command text,
 * not its timestamp, so the history treats repeats of a command as one entry.
 */
using System;
using Cyclone.Business.Interfaces.Models;
using Common.Hardware;

namespace Cyclone.Business.Models
{
    public class CommandHistoryItem : ICommandHistoryItem
    {

        public CommandHistoryItem(MessageFormat format, string command, DateTime timestamp)
        {
            // A null or empty command is rejected, so Command is never null after construction.
            if(string.IsNullOrEmpty(command))
                throw new ArgumentException("command cannot be null or empty");
            Format = format;
            Command = command;
            Timestamp = timestamp;
        }

        public MessageFormat Format { get; private set; }
        public string Command { get; private set; }
        public DateTime Timestamp { get; private set; }

        public override int GetHashCode()
        {
            // unchecked lets the multiply by 397 wrap on overflow instead of throwing in a checked
            // build.
            unchecked
            {
                int hashCode = (int)Format;
                hashCode = (hashCode * 397) ^ (Command != null ? Command.GetHashCode() : 0);
                return hashCode;
            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime type must match exactly, so a subclass instance never equals a
            // CommandHistoryItem.
            return obj.GetType() == GetType() && Equals((CommandHistoryItem) obj);
        }

        protected bool Equals(CommandHistoryItem other)
        {
            return Format == other.Format && string.Equals(Command, other.Command);
        }
    }
}
