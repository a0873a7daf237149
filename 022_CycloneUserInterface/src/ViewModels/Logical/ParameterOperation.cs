/*
 * Holds one parameter operation as edited in the UI: a parameter, a math operation, two update
 * flags and a term value. The Term setter converts each entry to the type named by Type and
 * reports a mismatch through the injected service's message box, so Type must be set before Term
 * for the conversion to use the right type.
 */
using Cyclone.UserInterface.Interfaces;
using Common.Business;
using Common.Services;
using Cyclone.UserInterface.Controls;
using ValueType = Common.Services.ValueType;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Cyclone.UserInterface.ViewModels.Logical;

public class ParameterOperation
{
    /// <summary>
    /// Last accepted term; it keeps its previous value when a Bool, Float or Int entry fails to
    /// parse.
    /// </summary>
    private object _term;
    private readonly IOpenSaveFileService _openSaveFileService;

    public ParameterOperation(IOpenSaveFileService openSaveFileService)
    {
        _openSaveFileService = openSaveFileService;
    }

    public ParameterIDs ParameterIDs { get; set; }
    public MathOperation MathOperation { get; set; }
    public bool UpdateDb { get; set; }

    public bool UpdateFw { get; set; }

    public ValueType Type { get; set; }

    public object Term
    {
        get
        {
            return _term;
        }
        // Parsing goes through value.ToString(), so the string "2.5" and a boxed 2.5f both become
        // a float when Type is Float; any other Type stores value unchanged.
        set
        {
            bool isOk = false;

            if (Type == ValueType.Bool)
            {
                isOk = Boolean.TryParse(value.ToString(), out bool temp);
                if (isOk) 
                    _term = temp;
            }
            else if (Type == ValueType.Float)
            {
                isOk = Single.TryParse(value.ToString(), out float temp);
                if (isOk) 
                    _term = temp;
            }
            else if (Type == ValueType.Int)
            {
                isOk = Int32.TryParse(value.ToString(), out int temp);
                if (isOk) 
                    _term = temp;
            }
            else
            {
                _term = value;
            }

            // Reached after a failed parse, e.g. "abc" with Type Int; the warning names the
            // expected Type.
            if (!isOk)
            {
                var config = new MessageBoxConfiguration
                {
                    Owner = Application.Current.MainWindow,
                    Buttons = MessageBoxButton.OK,
                    DefaultResult = MessageBoxResult.OK,
                    Image = MessageBoxImage.Warning,
                    Message = $"Data entry must be of type {Type}",
                    Title = "Parameter type mismatch"
                };

                _openSaveFileService.ShowMessageBox(config);
            }
        }
    }


    /// <summary>
    /// Fixed list of five operations in the order Assign, Add, Subtract, Multiply, Divide; each
    /// enumeration yields them afresh.
    /// </summary>
    public static IEnumerable<MathOperation> MathOperations
    {
        get
        {
            yield return MathOperation.Assign;
            yield return MathOperation.Add;
            yield return MathOperation.Subtract;
            yield return MathOperation.Multiply;
            yield return MathOperation.Divide;
        }
    }
}
