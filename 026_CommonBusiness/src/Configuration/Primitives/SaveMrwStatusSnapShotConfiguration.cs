/*
 * Holds the settings for a status snapshot step, with a single IsUpdateTypeBegin flag and no
 * validation beyond OperationConfiguration's.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class SaveMrwStatusSnapShotConfiguration : OperationConfiguration, ISaveMrwStatusSnapShotConfiguration,ISaveMrwStatusSnapShot
    {
        private static readonly Version Version = new (1, 0);
        /// <summary>
        /// Declared ahead of the constructors; the parameterless constructor sets it to true, and
        /// the other takes it from the caller.
        /// </summary>
        public bool IsUpdateTypeBegin { get; set; }

        /// <summary>
        /// Unlike the other boolean settings in these files, this flag defaults to true rather than
        /// false, so a no-argument instance has IsUpdateTypeBegin set.
        /// </summary>
        public SaveMrwStatusSnapShotConfiguration() : base(Version, OperationPrimitive.SaveMrwStatusSnapShot.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.SaveMrwStatusSnapShot;
            IsUpdateTypeBegin = true;
        }

        public SaveMrwStatusSnapShotConfiguration(string alias, int index, int nextOperationIndex, bool isUpdateTypeBegin) : base(Version, alias,
            index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.SaveMrwStatusSnapShot;
            IsUpdateTypeBegin = isUpdateTypeBegin;
        }
    }
}
