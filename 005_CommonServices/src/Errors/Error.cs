/*
 * Represents an error or alert by its 32-bit code, with text, a timestamp and a popup flag. The
 * full constructor derives Source and Priority from the code's bits through ErrorEvaluator, and
 * only once, so later changes to Code do not update them. The == and != operators compare codes
 * only, while Equals and GetHashCode also use both strings.
 */
using System;
using Common.Services.Interfaces;
using Common.Services.Utilities;

namespace Common.Services.Errors
{
    public class Error : IAlert
    {
        /// <summary>
        /// Takes the None entry's code and description, the description serving as short name too;
        /// Source and Priority keep their defaults.
        /// </summary>
        public Error()
        {
            Code = CycloneErrorsAlerts.None.Code;
            Description = CycloneErrorsAlerts.None.Description;
            ShortName = CycloneErrorsAlerts.None.Description;
            ErrorPopupable = false;
            DateAndTime = DateTime.MinValue;
        }

        public Error(uint code, string description = null, string shortName = null)
        {
            Code = code;
            Description = description;
            ShortName = shortName;
            ErrorPopupable = false;
            DateAndTime = DateTime.MinValue;
            Source = ErrorEvaluator.IsCycloneError(Code) ? "Cyclone" : "Printer";
            Priority = GetPriority();
        }

        public uint Code { get; set; }
        public string Description { get; set; }
        public string ShortName { get; set; }
        public DateTime DateAndTime { get; set; }
        public bool ErrorPopupable { get; set; }
        public ErrorSeverity Priority { get; set; }

        // Source: Cyclone, Printer
        public string Source { get; set; }

        /// <summary>
        /// Checks from most to least severe. Code 0, which IsFatal excludes, and codes whose top
        /// nibble is 7 or 9 and above all fall through to Note; for example 0x20000005 returns
        /// NotRestartableMedium.
        /// </summary>
        private ErrorSeverity GetPriority()
        {
            if (ErrorEvaluator.IsFatal(Code))
                return ErrorSeverity.Fatal;

            if (ErrorEvaluator.IsNotRestartableHigh(Code))
                return ErrorSeverity.NotRestartableHigh;

            if (ErrorEvaluator.IsNotRestartableMedium(Code))
                return ErrorSeverity.NotRestartableMedium;

            if (ErrorEvaluator.IsNotRestartableLow(Code))
                return ErrorSeverity.NotRestartableLow;

            if (ErrorEvaluator.IsRestartableHigh(Code))
                return ErrorSeverity.RestartableHigh;

            if (ErrorEvaluator.IsRestartableMedium(Code))
                return ErrorSeverity.RestartableMedium;

            if (ErrorEvaluator.IsRestartableLow(Code))
                return ErrorSeverity.RestartableLow;

            if (ErrorEvaluator.IsWarning(Code))
                return ErrorSeverity.Warning;

            return ErrorSeverity.Note;
        }

        public static bool operator !=(Error e1, Error e2)
        {
            // Null-safe: two nulls are equal, a null and a non-null Error are not, and any two
            // Errors with the same Code are equal whatever their text.
            return e1?.Code != e2?.Code;
        }

        public static bool operator ==(Error e1, Error e2)
        {
            return e1?.Code == e2?.Code;
        }

        protected bool Equals(Error other)
        {
            return Code == other.Code && string.Equals(Description, other.Description) && string.Equals(ShortName, other.ShortName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so an instance of a derived type never equals an
            // Error through this method.
            if (obj.GetType() != GetType()) return false;
            return Equals((Error)obj);
        }

        public override int GetHashCode()
        {
            var hashCode = Code;
            // The arithmetic is on uint; in the default unchecked context the multiply by 397
            // wraps, and the final cast may give a negative hash.
            hashCode = (hashCode * 397) ^ (uint)(Description != null ? Description.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (uint)(ShortName != null ? ShortName.GetHashCode() : 0);
            return (int)hashCode;
        }

        public override string ToString()
        {
            // Formats as the hex code, the decimal code in parentheses, then the description.
            return $"{UintToHexStringConverter.ToHex(Code)} ({Code}) - {Description}";
        }
    }
}
