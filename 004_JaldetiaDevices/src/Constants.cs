/*
 * Holds fixed identifier values shared across the devices namespace: two hex id strings and one
 * class GUID.
 */
using System;

namespace Jaldetia.Devices
{
    public static class Constants
    {
        public const string JaldetiaCanBoardProductId = @"2423";
        public const string JaldetiaCanBoardVendorId = @"03EB";
        public static readonly Guid JaldetiaCanBoardClassId = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");
    }
}
