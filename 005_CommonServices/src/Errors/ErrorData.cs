/*
 * Holds one reported error occurrence: its code, how many times it was thrown, optional source
 * location and extra text, and an optional firmware timestamp. It also records the local time the
 * object was created, and none of these values can be changed after construction.
 */
using System;

namespace Common.Services.Errors
{
    public class ErrorData : IComparable<ErrorData>
    {
        public ErrorData(uint code, int timesThrown = 1, bool isFwTimeStampSupported = false, string file = null, string function = null, uint line = 0, string extraInfo = null, uint fwTimeStamp = 0)
        {
            Code = code;
            TimesThrown = timesThrown;
            File = file;
            Function = function;
            Line = line;
            ExtraInfo = extraInfo;
            FwTimeStamp = fwTimeStamp;
            // Taken when this object is built, not when the device raised the error; FwTimeStamp
            // carries any device-side time.
            TimeStamp = DateTime.Now;
            IsFwTimeStampSupported = isFwTimeStampSupported;
        }

        public uint Code { get; }
        public int TimesThrown { get; }
        public string File { get; }
        public string Function { get; }
        public uint Line { get; }
        public string ExtraInfo { get; }
        public uint FwTimeStamp { get; }
        public DateTime TimeStamp { get; }
        public string TimeStampString => TimeStamp.ToString("dd-MMM-yyyy HH:mm:ss.fff");
        public bool IsFwTimeStampSupported { get; }

        /// <summary>
        /// Orders by Code alone, so two entries with the same code compare equal whatever their
        /// other fields hold.
        /// </summary>
        public int CompareTo(ErrorData other)
        {
            if (Code < other.Code)
                return -1;
            if (Code > other.Code)
                return 1;

            return 0;
        }
    }
}
