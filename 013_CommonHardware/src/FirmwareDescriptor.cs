using System.Runtime.InteropServices;

namespace Common.Hardware;

/// <summary>
///     A simple struct which matches the firmware descriptor for device firmware updates
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack = 1)]
public class FirmwareDescriptor
{
    /// <summary>
    /// Fields are placed by explicit byte offsets, so moving or resizing one shifts every later
    /// field and the layout stops matching the descriptor bytes.
    /// </summary>
    [FieldOffset(0)]
    public byte ProductCode;
    [FieldOffset(1)]
    public BuildType BuildType;
    [FieldOffset(2)]
    public ushort Reserved;

    [FieldOffset(4)]
    public uint FirmwareVersion;

    /// <summary>
    /// CreationTime starts at offset 8, so the block is 8 + 8 + 4 = 20 bytes up to the end of
    /// FirmwareSize.
    /// </summary>
    [FieldOffset(8)]
    public ulong CreationTime;

    [FieldOffset(16)]
    public uint FirmwareSize;
}
