/*
 * Names the two byte orders a value's bytes can be stored in.
 */
namespace Common.Utilities;

public enum Endianness
{
    BigEndian,
    LittleEndian
}
