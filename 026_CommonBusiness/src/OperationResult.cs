namespace Common.Business
{
    /// <summary>
    /// That is the result of a specific operation.
    /// </summary>
    public struct OperationResult
    {
        /// <summary>
        /// Flags if the operation succeeded.
        /// </summary>
        public readonly bool Succeeded;
        /// <summary>
        /// The node to continue with.
        /// </summary>
        public readonly int NextOperationId;


        /// <summary>
        /// NextOperationId gives the node to continue with.
        /// </summary>
        public OperationResult(bool succeeded, int nextOperationId)
        {
            Succeeded = succeeded;
            NextOperationId = nextOperationId;
        }
    }
}
