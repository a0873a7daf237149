using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.DataSharing;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using System;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for database migration. It also describes how the step takes part in shared
    /// data exchange.
    /// </summary>
    public class DatabaseMigrationConfiguration : Operation.OperationConfiguration, IDatabaseMigrationConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        ///     <summary>
        ///         Initializes a new instance of the <see cref="DatabaseMigrationConfiguration" /> class.
        ///     </summary>
        public DatabaseMigrationConfiguration()
            : base(Version, OperationPrimitive.DatabaseMigration.ToString(), 1, -1)
        {
            // These defaults differ from the other constructor's optional defaults. Here Write is
            // true and WriteType is IDatabaseMigrationSharedData, while there Write is false,
            // WriteType is null and MustGetData is true.
            this.Write = true;
            this.SourceSequencePrimitive = string.Empty;
            this.WriteType = typeof(IDatabaseMigrationSharedData);
            this.ReadType = null;
            this.Primitive = OperationPrimitive.DatabaseMigration;
            this.MustGetData = false;
        }

        ///     <summary>
        ///         Initializes a new instance of the <see cref="DatabaseMigrationConfiguration" /> class.
        ///     </summary>
        ///     <param name="alias">Passed on to the configuration.</param>
        ///     <param name="index">This operation's index in a sequence.</param>
        ///     <param name="nextIndex">The next operation to advance to in the given sequence.</param>
        ///     <param name="write">Boolean flag that will indicate whether or not this Primitive will write to a data bus.</param>
        ///     <param name="sourceSequencePrimitive">This is the the source task for which this data bus belongs to.</param>
        ///     <param name="writeType">The type of the shared data this primitive will write.</param>
        ///     <param name="readType">The type of the shared data this primitive requires.</param>
        ///     <param name="mustGetData">Boolean flag indicating if failed getting of data will fail the job.</param>
        public DatabaseMigrationConfiguration(string alias, int index, int nextIndex, bool write = false, string sourceSequencePrimitive = "", Type writeType = null, Type readType = null, bool mustGetData = true)
            : base(Version, alias, index, nextIndex)
        {
            this.Primitive = OperationPrimitive.DatabaseMigration;
            this.Write = write;
            this.SourceSequencePrimitive = sourceSequencePrimitive;
            this.WriteType = writeType;
            this.ReadType = readType;
            this.MustGetData = mustGetData;
        }

        public bool Write { get; set; }

        public string SourceSequencePrimitive { get; set; }

        public Type ReadType { get; set; }

        public Type WriteType { get; set; }

        public bool MustGetData { get; set; }
    }
}
