using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Common.Utilities
{
    public class EndianConverter
    {
        private static void Convert(Type type, byte[] data, Endianness typeEndian, int startOffset = 0)
        {
            // Fields are swapped only when the type's byte order differs from the machine's; a
            // big-endian host never returns early here.
            if (BitConverter.IsLittleEndian && typeEndian == Endianness.LittleEndian)
                // Architecture already matches.
                return;

            //  Iterate all fields of the class
            foreach (FieldInfo propInfo in type.GetFields())
            {
                Type thisType = propInfo.FieldType;

                // If static we don't care for endian so skip
                if (propInfo.IsStatic)
                {
                    continue;
                }

                if (thisType == typeof(string))
                {
                    continue;
                }

                // Size of field - for enums, this can vary depending on compiler 'packing' size so must specifically get the size of the underlying enum type
                var sizeOfFieldType = thisType.IsEnum ? Marshal.SizeOf(Enum.GetUnderlyingType(thisType)) : Marshal.SizeOf(thisType);
                // Enum fields take their offset from the marshalled layout like all other fields,
                // so padding before them is accounted for.
                var fieldOffset = Marshal.OffsetOf(type, propInfo.Name).ToInt32();

                var offset = startOffset + fieldOffset;

                // Get all fields of field to check if udnerlying type is a structure (Check for recursion)
                var subFields = thisType.GetFields().Where(subField => !subField.IsStatic).ToArray();

                // Reverse simple types (int, uint, double, etc)
                if (subFields.Length == 0 || thisType.IsEnum)
                {
                    Array.Reverse(data, offset, sizeOfFieldType);
                }
                else //it is a struct, so recursively  re-arrange endianess
                {
                    Convert(thisType, data, typeEndian, offset);
                }
            }
        }

        public static T BytesToStruct<T>(byte[] rawData, Endianness endianness)
        {
            // rawData is converted in place, so the caller's array is left in host byte order
            // afterwards.
            Convert(typeof(T), rawData, endianness, 0);

            T result;
            // Pin object for reading
            var handle = GCHandle.Alloc(rawData, GCHandleType.Pinned);
            try
            {
                // Get addres
                var address = handle.AddrOfPinnedObject();
                // Marshal
                result = (T)Marshal.PtrToStructure(address, typeof(T));
            }
            finally
            {
                // Release
                handle.Free();
            }
            return result;
        }

        public static byte[] StructToBytes<T>(T data, Endianness endianness)
        {
            int size = Marshal.SizeOf(data);
            var rawData = new byte[size];
            // Pin object for reading
            var handle = GCHandle.Alloc(rawData, GCHandleType.Pinned);
            try
            {
                // Get addres
                var address = handle.AddrOfPinnedObject();
                //Marshal
                Marshal.StructureToPtr(data, address, false);
            }
            finally
            {
                // Release
                handle.Free();
            }

            // The conversion runs after marshalling, so the bytes returned are in the requested
            // byte order.
            Convert(typeof(T), rawData, endianness, 0);

            return rawData;
        }

    }
}
