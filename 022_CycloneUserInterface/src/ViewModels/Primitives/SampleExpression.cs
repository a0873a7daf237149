/*
 * Pairs a BitSampleItem with an optional arithmetic operation and a constant term, and infers the
 * term's value type. The constructor writes the alias into the given item. It then derives Type
 * from the item's current value when no term is given, or by parsing the term when one is. The
 * Term setter parses input according to the current Type, so Type has to be assigned before Term;
 * both evaluators keep that order. CanDoMath is set to true only in the int and float branches.
 */
using System;
using System.Collections.Generic;
using Common.Business;
using Common.Services;
using Jaldetia.Common.Utilities.MVVM;
using ValueType = Common.Services.ValueType;


namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class SampleExpression : ModelBase
    {

        /// <summary>
        /// Yields the operations offered to the user, with None first. Each enumeration produces a
        /// fresh sequence.
        /// </summary>
        public static IEnumerable<MathOperation> MathOperations { get{ yield return MathOperation.None; yield return MathOperation.Add;
            yield return MathOperation.Sub;
            yield return MathOperation.Mult;
            yield return MathOperation.Div;
        } }

        private object _term;
        private bool _canDoMath;

        private readonly BitSampleItem _bitSampleItem;

        public SampleExpression(BitSampleItem bitSampleItem, string alias = null, MathOperation mathOperation = MathOperation.None, object term = null)
        {
            _bitSampleItem = bitSampleItem;
            // The alias is written into the passed item itself, so a null alias clears any alias
            // the item already had.
            _bitSampleItem.Alias = alias;
            MathOperation = mathOperation;

            if(term == null)
                EvaluateType(bitSampleItem.SetValue.GetType());
            else
                EvaluateTerm(term);
        }

        public string Alias
        {
            get { return _bitSampleItem.Alias; }
            set
            {
                _bitSampleItem.Alias = value;
                NotifyPropertyChanged(string.Empty, "Alias");
            }
        }

        public string QualifiedName => _bitSampleItem.QualifiedName;

        public Units Units => _bitSampleItem.Units;

        public MathOperation MathOperation { get; set; }

        public ValueType Type { get; set; }


        public bool CanDoMath
        {
            get { return _canDoMath; }
            set
            {
                _canDoMath = value;
                NotifyPropertyChanged(string.Empty, "CanDoMath");
            }
        }

        public object Term
        {
            get { return _term; }
            set
            {
                var success = false;
                // Bool, Float and Int terms are converted with ToString and TryParse. A failed
                // parse silently keeps the previous term, so "abc" on an Int expression leaves the
                // old value. A null value throws at ToString in these branches. Any other Type
                // stores the value as given. No change notification is raised.
                if (Type == ValueType.Bool)
                {
                    success = bool.TryParse(value.ToString(), out var val);
                    if (success)
                        _term = val;
                }
                else if (Type == ValueType.Float)
                {
                    success = float.TryParse(value.ToString(), out var val);
                    if (success)
                        _term = val;
                }
                else if (Type == ValueType.Int)
                {
                    success = int.TryParse(value.ToString(), out var val);
                    if (success)
                        _term = val;
                }
                else
                {
                    _term = value;
                }
            }
        }

        /// <summary>
        /// Only int and float seed Term with zero and enable math. Bool and string leave Term null
        /// and CanDoMath false. Any other type leaves Type unchanged.
        /// </summary>
        private void EvaluateType(Type type)
        {
            if (type == typeof(int))
            {
                Type = ValueType.Int;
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
        /// int check matches. For example "5" ends as Int, while a float or double term skips the
        /// int check and stays Float. "true" ends as Bool. A string term ends as String after any
        /// parse match.
        /// </summary>
        private void EvaluateTerm(object term)
        {
            // Float and double are kept out of the int check because their text can look integral;
            // for example, 5.0f turns into "5".
            if (!(term is float || term is double) && int.TryParse(term.ToString(), out var intVal))
            {
                Type = ValueType.Int;
                Term = intVal;
                CanDoMath = true;
            }

            else if (float.TryParse(term.ToString(), out var floatVal))
            {
                Type = ValueType.Float;
                Term = floatVal;
                CanDoMath = true;
            }

            if (bool.TryParse(term.ToString(), out var boolVal))
            {
                Type = ValueType.Bool;
                Term = boolVal;
            }

            // Type switches only after Term has been stored. A string "5" therefore keeps the int
            // 5 in Term, and CanDoMath stays true.
            if (term is string)
            {
                Type = ValueType.String;
            }
        }
    }
}
