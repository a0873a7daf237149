namespace Common.Business
{
    /// <summary>
    /// A sliced image with relevant data.
    /// </summary>
    public struct Slice
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Slice(byte[] data, int sliceNum, float sliceZ, int rowOffset, int colOffset, int numRows, int numCols, bool hasAirPixels)
        {
            // The data array is not copied; NumRows, NumCols and the offsets are stored as given,
            // without checking them against Data's length.
            Data = data;
            SliceNum = sliceNum;
            SliceZ = sliceZ;
            RowOffset = rowOffset;
            ColOffset = colOffset;
            NumRows = numRows;
            NumCols = numCols;
            HasAirPixels = hasAirPixels;
        }

        /// <summary>
        /// Raw slice data.
        /// </summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// The slice index/number.
        /// </summary>
        public int SliceNum { get; private set; }

        /// <summary>
        /// The Z depth of the slice.
        /// </summary>
        public float SliceZ { get; private set; }

        /// <summary>
        /// Row offset of this slice in relation to global field.
        /// </summary>
        public int RowOffset { get; private set; }

        /// <summary>
        /// Colmn offset of this slice in relation to global field.
        /// </summary>
        public int ColOffset { get; private set; }

        /// <summary>
        /// Number of rows in this slice.
        /// </summary>
        public int NumRows { get; private set; }

        /// <summary>
        /// Number of columns in this slice.
        /// </summary>
        public int NumCols { get; private set; }

        /// <summary>
        /// Whether or not the slice has air pixels.
        /// </summary>
        public bool HasAirPixels { get; private set; }

        /// <summary>
        /// Reports Data.Length instead of the content, which keeps the log line short.
        /// </summary>
        public override string ToString()
        {
            return $"Bytes: {Data.Length} SliceNum: {SliceNum} SliceZ: {SliceZ}  " +
                $"RowOffset: {RowOffset}  ColOffset: {ColOffset} NumRows: {NumRows} " +
                $"NumCols: {NumCols} HasAirPixels: {HasAirPixels}";
        }
    }
}
