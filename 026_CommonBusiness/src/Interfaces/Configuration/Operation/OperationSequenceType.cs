namespace Common.Business.Interfaces.Configuration.Operation
{
    public enum OperationSequenceType
    {
        /// <summary>
        /// Names are stored by value; add new kinds at the end so existing values keep their
        /// meaning.
        /// </summary>
        Maintenance, Dispense, Sample, Homing, Quick, Challenge, BIT, Custom, ErrorRecovery, InJobMaintenance, Environment, HRW, HowMain
    }
}
