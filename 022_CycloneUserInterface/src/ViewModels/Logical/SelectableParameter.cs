/*
 * Wraps one IParameter as a selectable row that can be given a transfer direction between user,
 * database, printer and a designer-entered value. The five direction flags and the designer value
 * feed SelectedAction, which turns them into a readable summary. ToolTip lists the parameter's
 * description, limits, default, current value and units according to its value type. DesignerValue
 * is converted to the parameter's value type before it is stored, and each setter raises change
 * notification through ModelBase.
 */
using System;
using Jaldetia.Common.Utilities.MVVM;
using ValueType = Common.Services.ValueType;
using Common.Services;
using Common.DataAccess.Interfaces;
using Common.Services.Interfaces;
using System.Text;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class SelectableParameter : ModelBase
    {
        /// <summary>
        /// The flags are independent: nothing in this class clears the others when one is set, so
        /// several can be true at once.
        /// </summary>
        private bool _directionUserToDb;
        private bool _directionDbToPrinter;
        private bool _directionDesignerToPrinter;
        private bool _directionPrinterToDb;
        private bool _directionDesignerToDb;
        private object _designerValue;

        public SelectableParameter(IParameter parameter)
        {
            // A null parameter fails here, so every later member can dereference Parameter without
            // checks.
            if (parameter == null) throw new InvalidOperationException(nameof(parameter));
            Parameter = parameter;
        }

        public IParameter Parameter { get; }

        public bool IsSelected { get; set; }

        public string SelectedAction
        {
            get
            {
                // The suffix is added only when the parameter has units, with a leading space so
                // it sits right after the value.
                var unitsSubstring = Parameter.Units != Units.None ? $" {Parameter.Units.ToString()}" : string.Empty;

                // Flags are tested in fixed priority, so the first true one wins. With both
                // user-to-database and designer-to-database set, the text is the user one. An
                // unselected row reads "None" whatever the flags hold.
                if (!IsSelected) return "None";
                if (_directionUserToDb) return "Set database parameter to user value at runtime";
                if (_directionDbToPrinter) return "Set printer to database parameter value at runtime";
                // A designer value of 5 on a parameter with units gives "Set printer to 5 <units>
                // at runtime"; without units there is no trailing unit text.
                if (_directionDesignerToPrinter) return $"Set printer to {_designerValue}{unitsSubstring} at runtime";
                if (_directionPrinterToDb) return "Set database to printer value at runtime";
                if (_directionDesignerToDb) return $"Set database to {_designerValue}{unitsSubstring} at runtime";

                // A selected row with no flag set also reads "None".
                return "None";
            }
        }

        /// <summary>
        /// Column caption for the value field, naming the units only when there are any.
        /// </summary>
        public string UnitsLabel => Parameter.Units != Units.None ? $"Value ({Parameter.Units})" : "Value";

        public bool DirectionUserToDb
        {
            get { return _directionUserToDb; }
            set
            {
                _directionUserToDb = value;
                NotifyPropertyChanged("", nameof(DirectionUserToDb));
            }
        }

        public bool DirectionDbToPrinter
        {
            get { return _directionDbToPrinter; }
            set
            {
                _directionDbToPrinter = value;
                NotifyPropertyChanged("", nameof(DirectionDbToPrinter));
            }
        }

        public bool DirectionDesignerToPrinter
        {
            get { return _directionDesignerToPrinter; }
            set
            {
                _directionDesignerToPrinter = value;
                NotifyPropertyChanged("", nameof(DirectionDesignerToPrinter));
            }
        }

        public bool DirectionPrinterToDb
        {
            get { return _directionPrinterToDb; }
            set
            {
                _directionPrinterToDb = value;
                NotifyPropertyChanged("", nameof(DirectionPrinterToDb));
            }
        }

        public bool DirectionDesignerToDb
        {
            get { return _directionDesignerToDb; }
            set
            {
                _directionDesignerToDb = value;
                NotifyPropertyChanged("", nameof(DirectionDesignerToDb));
            }
        }

        public object DesignerValue
        {
            get { return _designerValue; }
            set
            {
                // Conversion happens before assignment, so if Convert.ChangeType throws, the old
                // value stays and no notification is raised.
                _designerValue = SetValue(value);
                NotifyPropertyChanged("", nameof(DesignerValue));
            }
        }

        public string ToolTip
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendLine(Parameter.Description);

                // Each cast uses ?., so a parameter whose ValueType does not match its interface
                // prints an empty value instead of throwing. Value types not listed add only the
                // description and units lines.
                switch (Parameter.ValueType)
                {
                    case ValueType.Boolean:
                        sb.AppendLine($"Default: {(Parameter as IBooleanParameter)?.DefaultValue}");
                        sb.AppendLine($"Current: {((Parameter as IBooleanParameter) as IBooleanCoreValue)?.Value}");
                        break;
                    case ValueType.Float:
                        sb.AppendLine($"Min: {(Parameter as IFloatParameter)?.MinValue}");
                        sb.AppendLine($"Max: {(Parameter as IFloatParameter)?.MaxValue}");
                        sb.AppendLine($"Default: {(Parameter as IFloatParameter)?.DefaultValue}");
                        sb.AppendLine($"Current: {((Parameter as IFloatParameter) as IFloatCoreValue)?.Value}");
                        break;
                    case ValueType.Integer:
                        sb.AppendLine($"Min: {(Parameter as IIntegerParameter)?.MinValue}");
                        sb.AppendLine($"Max: {(Parameter as IIntegerParameter)?.MaxValue}");
                        sb.AppendLine($"Default: {(Parameter as IIntegerParameter)?.DefaultValue}");
                        sb.AppendLine($"Current: {((Parameter as IIntegerParameter) as IIntegerCoreValue)?.Value}");
                        break;
                    case ValueType.Text:
                        sb.AppendLine($"Default: {(Parameter as IStringParameter)?.DefaultValue}");
                        sb.AppendLine($"Current: {((Parameter as IStringParameter) as IStringCoreValue)?.Value}");
                        break;
                }

                sb.AppendLine($"Units: {Parameter.Units.ToString()}");
                
                return sb.ToString();
            }
        }

        private object SetValue(object value)
        {
            // Null passes through unconverted, which clears the designer value.
            if (value == null) return null;

            // The value is coerced to the parameter's own type. For example, the string "3" on an
            // Integer parameter becomes int 3, while "abc" throws FormatException.
            switch (Parameter.ValueType)
            {
                case ValueType.Boolean:
                    return (bool)Convert.ChangeType(value, typeof(bool));
                case ValueType.Float:
                    return (float)Convert.ChangeType(value, typeof(float));
                case ValueType.Integer:
                    return (int)Convert.ChangeType(value, typeof(int));
                case ValueType.Text:
                    return (string)Convert.ChangeType(value, typeof(string));
            }

            // A value type not handled above stores null.
            return null;
        }
    }
}
