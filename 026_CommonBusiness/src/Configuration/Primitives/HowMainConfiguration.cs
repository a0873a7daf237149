/*
 * Configures the HOWMain primitive by recording a HOW stage. It also implements
 * IDataSharingPrimitive with write and read types, a source primitive name and a MustGetData flag.
 * Both constructors pass version 1.0 to the base. IsValid adds nothing to the base check.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.DataSharing;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class HowMainConfiguration : OperationConfiguration, IHowMainConfiguration, IDataSharingPrimitive
    {
        private static readonly Version Version = new Version(1, 0);

        public HowMainConfiguration()
            : base(Version, OperationPrimitive.HOWMain.ToString(), 1, -1)
        {
            // By default the primitive does not write, but both types name IHowSharedData and the
            // stage is Init.
            Write = false;
            SourceSequencePrimitive = "";
            WriteType = typeof(IHowSharedData);
            ReadType = typeof(IHowSharedData);
            Primitive = OperationPrimitive.HOWMain;
            HowStage = HowStage.Init;
            MustGetData = false;
        }
        /// <summary>
        /// The sharing arguments are optional. Leaving them out gives no writing, an empty source,
        /// null types and MustGetData true.
        /// </summary>
        public HowMainConfiguration(string alias, int index, int nextIndex, HowStage stage,
            bool write = false, string sourceSequencePrimitive = "", Type writeType = null, Type readType = null, bool mustGetData = true)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.HOWMain;
            HowStage = stage;
            Write = write;
            SourceSequencePrimitive = sourceSequencePrimitive;
            WriteType = writeType;
            ReadType = readType;
            MustGetData = mustGetData;
        }

        public bool Write { get; set; }

        public string SourceSequencePrimitive { get; set; }

        public Type ReadType { get; set; }

        public Type WriteType { get; set; }

        public bool MustGetData { get; set; }

        public HowStage HowStage { get; set; }

        public override bool IsValid => base.IsValid;

        /// <summary>
        /// Neither constructor sets this, so it stays at TimeSpan.Zero until assigned.
        /// </summary>
        public TimeSpan Timeout { get; set; }
    }
}
