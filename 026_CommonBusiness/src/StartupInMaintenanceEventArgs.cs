using System;

namespace Common.Business
{
    /// <summary>
    /// StartupInMaintenanceEventArgs
    /// </summary>
    public class StartupInMaintenanceEventArgs : EventArgs
    {
        /// <summary>
        /// Identifies a sequence to start in maintenance by both its name and its index; neither
        /// value is checked.
        /// </summary>
        public StartupInMaintenanceEventArgs(string name, int index)
        {
            Name = name;
            Index = index;
        }

        /// <summary>
        /// Name of the sequence.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Index of the sequence.
        /// </summary>
        public int Index { get; private set; }
    }
}
