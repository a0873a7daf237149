namespace Common.Business
{
    /// <summary>
    /// A small value object for file path and metadata relating to the distance field properties in pixels.
    /// </summary>
    public struct SliceFileInfo
    {
        /// <summary>
        /// The offsets, width and height are pixel values describing the distance field; none of
        /// them is validated.
        /// </summary>
        public SliceFileInfo(string filePath, int offsetX, int offsetY, int width, int height)
        {
            FilePath = filePath;
            OffsetX = offsetX;
            OffsetY = offsetY;
            Width = width;
            Height = height;
        }

        public string FilePath { get; }

        public int OffsetX { get; }

        public int OffsetY { get; }

        public int Width { get; }

        public int Height { get; }
    }
}
