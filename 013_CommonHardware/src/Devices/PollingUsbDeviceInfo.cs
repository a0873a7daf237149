namespace Common.Hardware.Devices
{
    /// <summary>
    /// Identifies a USB device and the interface and bulk end points used to talk to it.
    /// </summary>
    public class PollingUsbDeviceInfo
    {
        public PollingUsbDeviceInfo(ushort vendorId, ushort productId, byte interfaceNumber, byte readEndPoint, byte writeEndPoint)
        {
            VendorId = vendorId;
            ProductId = productId;
            InterfaceNumber = interfaceNumber;
            ReadEndPoint = readEndPoint;
            WriteEndPoint = writeEndPoint;
        }

        public ushort VendorId { get; private set; }

        public ushort ProductId { get; private set; }

        public byte InterfaceNumber { get; private set; }

        public byte ReadEndPoint { get; private set; }

        public byte WriteEndPoint { get; private set; }
    }
}
