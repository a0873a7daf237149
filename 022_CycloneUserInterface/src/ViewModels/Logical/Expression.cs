using System.Collections.Generic;
using Cyclone.UserInterface.ViewModels.Configuration;
using Common.Business;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Conversation;
using Common.Hardware;
using Common.Services;
using Jaldetia.Common.Utilities.MVVM;
using ValueType = Common.Services.ValueType;

namespace Cyclone.UserInterface.ViewModels.Logical;

/// <summary>
/// Editor row for one status item: an arithmetic step (set, add, subtract, multiply, divide)
/// applied with a typed term.
/// </summary>
public class Expression : ModelBase
{
    private readonly StatusItem _statusItem;

    /// <summary>
    /// The alias is written straight onto the shared status item, so it is visible to anything else
    /// holding that item.
    /// </summary>
    public Expression(StatusItem statusItem, string alias = null, MathOperation mathOperation = MathOperation.Set, object term = null)
    {
        _statusItem = statusItem;
        _statusItem.Alias = alias;
        MathOperation = mathOperation;

        // With no term, the type comes from the item's current value; with a term, it is inferred
        // from the term's text.
        if (term == null)
        {
            // Throws if SetValue is null, because GetType is called on it.
            EvaluateType(statusItem.SetValue.GetType());
        }
        else
        {
            EvaluateTerm(term);
        }
    }

    public static IEnumerable<MathOperation> MathOperations
    {
        get
        {
            yield return MathOperation.Set;
            yield return MathOperation.Add;
            yield return MathOperation.Subtract;
            yield return MathOperation.Multiply;
            yield return MathOperation.Divide;
        }
    }

    public string Alias
    {
        get => _statusItem.Alias;
        set
        {
            _statusItem.Alias = value;
            NotifyPropertyChanged();
        } 
    }

    public string QualifiedName => _statusItem.QualifiedName;

    public Units Units => _statusItem.Units;

    public MathOperation MathOperation { get; set; }

    public ValueType Type { get; set; }

    private bool _canDoMath;
    public bool CanDoMath
    {
        get => _canDoMath;
        set
        {
            _canDoMath = value;
            NotifyPropertyChanged();
        }
    }

    private object _term;
    public object Term
    {
        get => _term;
        set
        {
            // When parsing fails, the raw value is stored below; otherwise the typed value set
            // inside these branches is kept.
            var isParsed = false;

            if (Type == ValueType.Bool)
            {
                // value.ToString() throws on a null value for every type branch.
                isParsed = bool.TryParse(value.ToString(), out var boolValue);
                if (isParsed)
                    _term = boolValue;
            }
            else if (Type == ValueType.Float)
            {
                isParsed = float.TryParse(value.ToString(), out var floatValue);
                if (isParsed)
                    _term = floatValue;
            }
            else if (Type == ValueType.Integer)
            {
                isParsed = int.TryParse(value.ToString(), out var intValue);
                if (isParsed)
                    _term = intValue;
            }
            else
            {
                _term = value;
            }

            if (!isParsed)
                _term = value;
        }
    }

    /// <summary>
    /// Only int and float enable math. Bool and string leave CanDoMath false and Term unset.
    /// </summary>
    private void EvaluateType(System.Type type)
    {
        if (type == typeof(int))
        {
            Type = ValueType.Integer;
            Term = 0;
            CanDoMath = true;
        }
        if (type == typeof(float))
        {
            Type = ValueType.Float;
            Term = 0.0f;
            CanDoMath = true;
        }
        if (type == typeof(bool))
        {
            Type = ValueType.Bool;
        }
        if (type == typeof(string))
        {
            Type = ValueType.String;
        }
    }

    /// <summary>
    /// The checks run in order and the last match wins, but the float check is skipped once the
    /// int check matches. For "5", the int check matches, so the type ends as Integer. A float or
    /// double term skips the int check, so 5.0 stays Float. For "true", only the bool check matches.
    /// </summary>
    private void EvaluateTerm(object term)
    {
        if (!(term is float || term is double) && int.TryParse(term.ToString(), out var intValue))
        {
            Type = ValueType.Integer;
            Term = intValue;
            CanDoMath = true;
        }

        else if (float.TryParse(term.ToString(), out var floatValue))
        {
            Type = ValueType.Float;
            Term = floatValue;
            CanDoMath = true;
        }

        if (bool.TryParse(term.ToString(), out var boolValue))
        {
            Type = ValueType.Bool;
            Term = boolValue;
        }

        // A string term keeps whatever Term the earlier checks set, but it forces the type to
        // String. A string "5" therefore ends as String, with Term set to 5.
        if (term is string)
        {
            Type = ValueType.String;
        }
    }

}
