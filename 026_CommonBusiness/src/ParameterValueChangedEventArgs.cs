/*
 * Pairs a ParameterIDs value with its new value as an untyped object, which handlers cast
 * according to the identifier.
 */
using System;
using Common.Services;

namespace Common.Business
{
    public class ParameterValueChangedEventArgs : EventArgs
    {
        public ParameterValueChangedEventArgs(ParameterIDs parameterType, object parameterValue)
        {
            ParameterType = parameterType;
            ParameterValue = parameterValue;
        }

        public ParameterIDs ParameterType { get; private set; }
        public object ParameterValue { get; private set; }
    }
}
