/*
 * Models one extended rule expression. Its left side is a status item, and its optional right side
 * is found by qualified name in a status item tree. The chosen ExtendedOperation and the
 * right-hand item together decide the value Type and whether the operation is allowed.
 * EvaluateRightHandStatusItem, the ExtendedOperation setter and EvaluateType all write those same
 * two results, so whichever runs last wins. The constructor sets the operation first, then
 * evaluates the left item's value type, then resolves the right-hand name. Changes to Alias and
 * Type raise both property notifications and their own events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyclone.UserInterface.ViewModels.Configuration;
using Cyclone.UserInterface.WidgetCore.Item;
using Common.Business;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Conversation;
using Common.Services;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.MVVM;
using ValueType = Common.Services.ValueType;

namespace Cyclone.UserInterface.ViewModels.Logical;

public class ExtendedExpression : ModelBase
{
    private readonly IEnumerable<StatusItem> _statusItemTree;
    private readonly StatusItem _leftSideStatusItem;

    /// <summary>
    /// Order matters: the ExtendedOperation setter runs while RightHandStatusItem is still null, so
    /// it sets Type to Bool. EvaluateType on the left value then replaces that with Integer or
    /// Float for int or float values. The right-hand lookup runs last.
    /// </summary>
    public ExtendedExpression(IEnumerable<StatusItem> statusItemTree, StatusItem leftSideStatusItem, string alias, string rightHandStatusItemName = null, ExtendedOperation extendedOperation = ExtendedOperation.Increment)
    {
        _statusItemTree = statusItemTree;
        _leftSideStatusItem = leftSideStatusItem;
        // The alias is written straight to the status item, so unlike the Alias setter no
        // alias-change event is raised here.
        _leftSideStatusItem.Alias = alias;
        ExtendedOperation = extendedOperation;
        EvaluateType(_leftSideStatusItem.SetValue.GetType());

        EvaluateRightHandStatusItem(rightHandStatusItemName);
    }

    public static IEnumerable<ExtendedOperation> ExtendedOperations
    {
        get
        {
            yield return ExtendedOperation.Increment;
            yield return ExtendedOperation.Decrement;
            yield return ExtendedOperation.Negate;
            yield return ExtendedOperation.Toggle;
            yield return ExtendedOperation.Add;
            yield return ExtendedOperation.Subtract;
            yield return ExtendedOperation.Multiply;
            yield return ExtendedOperation.Divide;
        }
    } 

    public event EventHandler<RuleExtendedExpressionAliasEventArgs> ExtendedExpressionAliasChange;
    public event EventHandler<RuleExtendedExpressionTypeEventArgs> ExtendedExpressionTypeChange;

    private string _rightHandStatusItemName;
    public string Alias
    {
        get => _leftSideStatusItem.Alias;
        set
        {
            // The old alias is read before the write so the event can carry both the previous and
            // the new name.
            var oldName = _leftSideStatusItem.Alias;
            _leftSideStatusItem.Alias = value;
            NotifyPropertyChanged();
            ExtendedExpressionAliasChange.RaiseEvent(this, new RuleExtendedExpressionAliasEventArgs(oldName, value));
        }
    }

    public string QualifiedName => _leftSideStatusItem.QualifiedName;

    public Units Units => _leftSideStatusItem.Units;

    private ExtendedOperation _extendedOperation;

    public ExtendedOperation ExtendedOperation
    {
        get => _extendedOperation;
        set
        {
            _extendedOperation = value;

            // With no right-hand item, Type is always Bool. With one, arithmetic operations take
            // their type from the right-hand value. CanDoExtendedOperation is only changed here
            // through EvaluateType.
            if (RightHandStatusItem is not null)
            {
                var extendedOperation = value; 

                switch (extendedOperation)
                {
                    case ExtendedOperation.Increment or ExtendedOperation.Decrement or ExtendedOperation.Negate or ExtendedOperation.Toggle:
                        Type = ValueType.Bool;
                        break;
                    case ExtendedOperation.Add or ExtendedOperation.Subtract or ExtendedOperation.Multiply or ExtendedOperation.Divide:
                        EvaluateType(RightHandStatusItem.SetValue.GetType());
                        break;
                    default:
                        Type = ValueType.Bool;
                        break;
                }
            }
            else
            {
                Type = ValueType.Bool;
            }

            NotifyPropertyChanged();
        }
    }

    private ValueType _type;
    public ValueType Type
    {
        get => _type;
        set
        {
            _type = value;
            NotifyPropertyChanged();
            // Raised on every assignment, even when the value is unchanged, carrying the left
            // item's current alias.
            ExtendedExpressionTypeChange.RaiseEvent(this, new RuleExtendedExpressionTypeEventArgs(_leftSideStatusItem.Alias, value));
        }
    }

    private bool _canDoExtendedOperation;
    public bool CanDoExtendedOperation
    {
        get => _canDoExtendedOperation;
        set
        {
            _canDoExtendedOperation = value;
            NotifyPropertyChanged();
        }
    }

    public StatusItem RightHandStatusItem { get; set; }

    public string RightHandStatusItemName
    {
        get => _rightHandStatusItemName;
        // Assigning a name re-runs the lookup and re-derives Type and CanDoExtendedOperation for
        // the current operation.
        set => EvaluateRightHandStatusItem(value);
    }
   

    private void EvaluateRightHandStatusItem(string rightHandStatusItemName)
    {
        _rightHandStatusItemName = rightHandStatusItemName;
        // Clearing first means a name that is null or not found leaves no earlier right-hand item
        // behind.
        RightHandStatusItem = null;

        if (rightHandStatusItemName != null)
        {
            // Only the first root of the tree is searched, and First() throws if the tree is
            // empty.
            var firstNode = _statusItemTree.First();
            var firstNodeSatusItem = FindInTree(firstNode, _rightHandStatusItemName);

            if (firstNodeSatusItem != null)
                RightHandStatusItem = new StatusItem(firstNodeSatusItem, false, true);
        }

        // Toggle with no right-hand item gives Bool and is allowed. Decrement or Negate with one
        // gives Bool and is allowed. Arithmetic with one follows the right-hand value type.
        // Increment or Toggle with one leaves Type and CanDoExtendedOperation as they were. Any
        // other operation without one is disallowed.
        if (RightHandStatusItem == null && ExtendedOperation == ExtendedOperation.Toggle)
        {
            Type = ValueType.Bool;
            CanDoExtendedOperation = true;
        }
        else if (RightHandStatusItem is not null)
        {
            switch (ExtendedOperation)
            {
                case ExtendedOperation.Decrement or ExtendedOperation.Negate:
                    Type = ValueType.Bool;
                    CanDoExtendedOperation = true;
                    break;
                case ExtendedOperation.Add or ExtendedOperation.Subtract or ExtendedOperation.Multiply or ExtendedOperation.Divide:
                    EvaluateType(RightHandStatusItem.SetValue.GetType());
                    break;
            }
        }
        else
        {
            CanDoExtendedOperation = false;
        }
    }

    /// <summary>
    /// Only int and float values allow the operation. Any other type, such as bool or double,
    /// disables it and leaves Type unchanged.
    /// </summary>
    private void EvaluateType(System.Type type)
    {
        if (type == typeof(int))
        {
            Type = ValueType.Integer;
            CanDoExtendedOperation = true;
        }
        else if (type == typeof(float))
        {
            Type = ValueType.Float;
            CanDoExtendedOperation = true;
        }
        else
        {
            CanDoExtendedOperation = false;
        }
    }

    /// <summary>
    /// Depth-first, pre-order search that returns the first item whose qualified name matches
    /// exactly, or null if none does. Recursion depth equals tree depth.
    /// </summary>
    private StatusItem FindInTree(StatusItem statusItem, string qualifiedName)
    {
        if (statusItem.QualifiedName == qualifiedName)
        {
            return statusItem;
        }

        foreach (var child in statusItem.Children)
        {
            var returnStatusItem = FindInTree(child, qualifiedName);

            if (returnStatusItem != null)
                return returnStatusItem;
        }

        return null;
    }
}
