/*
 * Builds a two-sided rule expression from a left BitSampleItem, an extended operation and an
 * optional right-hand item, which is looked up by qualified name in a BitSampleItem tree. Type and
 * CanDoExtendedOperation are recomputed whenever the operation or the right-hand name changes.
 * And, Or and Not yield Bool, while the arithmetic operations take int or float from the
 * right-hand value. Changes to Alias and Type are announced through two events that carry the left
 * item's alias. The constructor evaluates the left item's value type first and the right-hand name
 * second, so the right-hand result overrides the left one where both apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business;
using Common.Services;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.MVVM;

using ValueType = Common.Services.ValueType;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class SampleExtendedExpression : ModelBase
    {
        public static IEnumerable<ExtendedOperation> ExtendedOperations { get { yield return ExtendedOperation.None; yield return ExtendedOperation.And; yield return ExtendedOperation.Or;
            yield return ExtendedOperation.Not;
            yield return ExtendedOperation.Add;
            yield return ExtendedOperation.Sub;
            yield return ExtendedOperation.Mult;
            yield return ExtendedOperation.Div;
        } }

        private readonly IEnumerable<BitSampleItem> _bitSampleItemTree;
        private readonly BitSampleItem _leftSideBitSampleItem;

        private string _rightHandBitSampleItemName;

        private ExtendedOperation _extendedOperation;
        private ValueType _type;
        private bool _canDoExtendedOperation;

        public SampleExtendedExpression(IEnumerable<BitSampleItem> bitSampleItemTree, BitSampleItem leftSideBitSampleItem, string alias, string rightHandBitSampleItemName = null, ExtendedOperation extendedOperation = ExtendedOperation.None)
        {
            _bitSampleItemTree = bitSampleItemTree;

            _leftSideBitSampleItem = leftSideBitSampleItem;
            _leftSideBitSampleItem.Alias = alias;

            // The right-hand item is still null at this point, so this assignment always takes the
            // setter's Bool branch. The evaluations that follow replace that result.
            ExtendedOperation = extendedOperation;

            // The left value's type sets Type and CanDoExtendedOperation first. With a right-hand
            // match and None as the operation, these values survive the next call.
            EvaluateType(_leftSideBitSampleItem.SetValue.GetType());
            EvaluateRightHandBitSampleItem(rightHandBitSampleItemName);
        }

        public event EventHandler<RuleExtendedExpressionAliasEventArgs> ExtendedExpressionAliasChange;

        public event EventHandler<RuleExtendedExpressionTypeEventArgs> ExtendedExpressionTypeChange;

        public string Alias
        {
            get { return _leftSideBitSampleItem.Alias; }
            set
            {
                var previousAlias = _leftSideBitSampleItem.Alias;
                _leftSideBitSampleItem.Alias = value;
                NotifyPropertyChanged(string.Empty, "Alias");
                // The event carries both the old alias and the new one; the old alias is read
                // before the item is overwritten.
                ExtendedExpressionAliasChange.RaiseEvent(this, new RuleExtendedExpressionAliasEventArgs(previousAlias, value));
            }
        }

        public string QualifiedName => _leftSideBitSampleItem.QualifiedName;

        public Units Units => _leftSideBitSampleItem.Units;

        public ExtendedOperation ExtendedOperation
        {
            get { return _extendedOperation; }
            set
            {
                _extendedOperation = value;

                // With a right-hand item, Add, Sub, Mult and Div take int or float from its value.
                // Any other operation, or no right-hand item at all, forces Bool.
                // CanDoExtendedOperation is changed only on the arithmetic path.
                if (RightHandBitSampleItem != null)
                {
                    switch (value)
                    {
                        case ExtendedOperation.Add:
                        case ExtendedOperation.Sub:
                        case ExtendedOperation.Mult:
                        case ExtendedOperation.Div:
                            EvaluateType(RightHandBitSampleItem.SetValue.GetType());
                            break;
                        default:
                            Type = ValueType.Bool;
                            break;
                    }
                }
                else
                    Type = ValueType.Bool;
                
                NotifyPropertyChanged(string.Empty, "ExtendedOperation");
            }
        }

        public ValueType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                NotifyPropertyChanged(string.Empty, "Type");
                // The type event is raised on every assignment, even when the value has not
                // changed.
                ExtendedExpressionTypeChange.RaiseEvent(this, new RuleExtendedExpressionTypeEventArgs(_leftSideBitSampleItem.Alias, value));
            }
        }

        public bool CanDoExtendedOperation
        {
            get { return _canDoExtendedOperation; }
            set
            {
                _canDoExtendedOperation = value;
                NotifyPropertyChanged(string.Empty, "CanDoExtendedOperation");
            }
        }

        public BitSampleItem RightHandBitSampleItem { get; set; }

        public string RightHandBitSampleItemName
        {
            get { return _rightHandBitSampleItemName; }
            set
            {
                // The name is stored even when no item matches it. The getter then returns the
                // requested name while RightHandBitSampleItem stays null.
                EvaluateRightHandBitSampleItem(value);
            }
        }

        private void EvaluateRightHandBitSampleItem(string rightHandStatusItemName)
        {
           
            _rightHandBitSampleItemName = rightHandStatusItemName;
            RightHandBitSampleItem = null;

            if (rightHandStatusItemName != null)
            {
                // The search starts from the tree's first root only, and First throws on an empty
                // tree. A match is wrapped in a new BitSampleItem rather than used directly.
                var liveItem = FindInTree(_bitSampleItemTree.First(), _rightHandBitSampleItemName);
                if (liveItem != null)
                    RightHandBitSampleItem = new BitSampleItem(liveItem, false, true);
            }

            // Worked cases: no match with Not gives Bool and enables the operation. A match with
            // And or Or gives Bool and enables it. A match with Add, Sub, Mult or Div takes its
            // type from the match. A match with None or Not changes nothing. No match with any
            // other operation disables the operation but keeps Type.
            if (RightHandBitSampleItem == null && ExtendedOperation == ExtendedOperation.Not)
            {
                Type = ValueType.Bool;
                CanDoExtendedOperation = true;
            }
            else if (RightHandBitSampleItem != null)
            {
                if (ExtendedOperation == ExtendedOperation.And || ExtendedOperation == ExtendedOperation.Or)
                {
                    Type = ValueType.Bool;
                    CanDoExtendedOperation = true;
                }
                else if (ExtendedOperation == ExtendedOperation.Add || ExtendedOperation == ExtendedOperation.Sub
                                                                    || ExtendedOperation == ExtendedOperation.Mult || ExtendedOperation == ExtendedOperation.Div)
                {
                    EvaluateType(RightHandBitSampleItem.SetValue.GetType());
                }
            }
            else
            {
                CanDoExtendedOperation = false;
            }
        }

        /// <summary>
        /// Only int and float are accepted. Any other type, such as bool, disables the operation
        /// and leaves Type as it was.
        /// </summary>
        private void EvaluateType(Type type)
        {
            if (type == typeof(int))
            {
                Type = ValueType.Int;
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
        /// Searches depth-first in pre-order, comparing qualified names with ordinal string
        /// equality. The first match wins, so a duplicate name resolves to the one reached
        /// earliest.
        /// </summary>
        private BitSampleItem FindInTree(BitSampleItem statusItem, string qualifiedName)
        {
            if (statusItem.QualifiedName == qualifiedName)
            {
                return statusItem;
            }

            foreach (var child in statusItem.Children)
            {
                var item = FindInTree(child, qualifiedName);
                if (item != null)
                    return item;
            }

            return null;
        }
    }
}
