/*
 * Decodes a 32-bit error code into its fields. The top four bits give the priority class, and bit
 * 27 separates software errors from firmware ones. Bits 20 to 26 give the subsystem, and bits 16
 * to 19 hold an id field that is read as an error id or split into channel and bay. Each check
 * masks the code and compares it with fixed patterns, so calls are independent of one another.
 */
using System.Collections.Generic;

namespace Common.Services.Errors
{
    public static class ErrorEvaluator
    {
        public const uint PriorityMask = 0xF0000000;       // b11110000_00000000_00000000_00000000
        public const uint SubsystemMask = 0x07F00000;      // b00000111_11110000_00000000_00000000
        public const uint SoftwareMask = 0x08000000;       // b00001000_00000000_00000000_00000000
        public const uint FirmwareMask = 0x00000000;       // b00000000_00000000_00000000_00000000
        public const uint ClientPreemptErrorId = 0x00000011;// b00000000_00000000_00000000_00010001 
        public const int ErrorIdShift = 16;

        public static bool IsCycloneError(uint code)
        {
            return (code & SoftwareMask) == SoftwareMask;
        }

        public static bool IsFirmwareError(uint code)
        {
            return (code & SoftwareMask) != SoftwareMask;
        }

        /// <summary>
        /// Priority nibbles used below: 0 fatal, 1 to 3 non-restartable high to low, 4 to 6
        /// restartable high to low, 7 action, 8 warning, 9 note, A installation.
        /// </summary>
        public static bool IsNote(uint code)
        {
            return (code & PriorityMask) == 0x90000000;
        }

        public static bool IsWarning(uint code)
        {
            return (code & PriorityMask) == 0x80000000;
        }

        public static bool IsAction(uint code)
        {
            return (code & PriorityMask) == 0x70000000;
        }

        public static bool IsInstallation(uint code)
        {
            return (code & PriorityMask) == 0xA0000000;
        }

        public static bool IsRestartable(uint code)
        {
            uint candidate = (code & PriorityMask);

            return (candidate == 0x40000000 ||
                    candidate == 0x50000000 ||
                    candidate == 0x60000000);
        }

        public static bool IsRestartableHigh(uint code)
        {
            uint candidate = (code & PriorityMask);

            return (candidate == 0x40000000);
        }

        public static bool IsRestartableMedium(uint code)
        {
            uint candidate = (code & PriorityMask);

            return (candidate == 0x50000000);
        }

        public static bool IsRestartableLow(uint code)
        {
            uint candidate = (code & PriorityMask);

            return (candidate == 0x60000000);
        }

        public static bool IsNotRestartable(uint code)
        {
            uint candidate = (code & PriorityMask);

            return (candidate == 0x10000000 ||
                    candidate == 0x20000000 ||
                    candidate == 0x30000000);
        }

        public static bool IsNotRestartableHigh(uint code)
        {
            uint candidate = (code & PriorityMask);

            return (candidate == 0x10000000);
        }

        public static bool IsNotRestartableMedium(uint code)
        {
            uint candidate = (code & PriorityMask);

            return (candidate == 0x20000000);
        }

        public static bool IsNotRestartableLow(uint code)
        {
            uint candidate = (code & PriorityMask);

            return (candidate == 0x30000000);
        }

        public static bool IsFatal(uint code)
        {
            // An all-zero code is not fatal here, whereas IsPrinterFatal accepts it.
            return (code != 0) && ((code & PriorityMask) == 0x00000000);
        }

        public static bool IsPrintError(uint code)
        {
            // Example: 0x81300000 masked with SubsystemMask gives 0x01300000, so it counts as a
            // print error.
            return (code & SubsystemMask) == 0x01300000;
        }

        public static bool IsPrinterFatal(uint code)
        {
            return (code & PriorityMask) == 0x00000000;
        }

        public static bool IsCancelSequence(uint code)
        {
            return code == CycloneErrorsAlerts.SequenceCancelledError.Code;
        }

        public static int ErrorId(uint code)
        {
            // The field gives 0 to 15, and firmware codes subtract one: a firmware code with field
            // 3 returns 2, field 0 returns -1, and a software code with field 3 returns 3.
            uint id = (code & 0x000F0000) >> ErrorIdShift;

            if (IsFirmwareError(code))
                return (int)id - 1;

            return (int)id;
        }

        public static int ChannelId(uint code)
        {
            uint id = (code & 0x000F0000) >> ErrorIdShift;

            // The upper three bits of the id field form the channel, so field 5 (binary 101) gives
            // channel 2.
            id >>= 1;

            return (int)id;
        }

        public static int BayId(uint code)
        {
            uint id = (code & 0x000F0000) >> ErrorIdShift;

            // The lowest bit of the id field is the bay, so field 5 gives bay 1 and field 4 gives
            // bay 0.
            id = id & 0x00000001;

            return (int)id;
        }
        public static ErrorSeverity GetErrorSeverity(uint code)
        {
            // Casts the masked top nibble as is, for example 0x80000000 for a warning. The result
            // is a named ErrorSeverity member only where the enum defines that exact value.
            return (ErrorSeverity)(code & PriorityMask);
        }

        public static bool IsHwMismatchError(uint code)
        {
            return code == CycloneErrorsAlerts.UnableRecognizeHW.Code;
        }

        public static List<int> FindDifferentBits(int num1, int num2)
        {
            var result = new List<int>();
            try
            {
                // Bits set in the XOR mark where the inputs differ: 5 (101) and 3 (011) give 6
                // (110), so the result is [1, 2], in ascending order.
                int xor = num1 ^ num2;

                for (int i = 0; i < 32; i++)
                {
                    if (((xor >> i) & 1) == 1)
                    {
                        result.Add(i);
                    }
                }

                return result;
            }
            catch
            {
                return result;
            }

        }
    }
}
