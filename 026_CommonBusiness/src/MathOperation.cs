/*
 * Arithmetic operations whose Description texts hold their display symbols.
 */
using System.ComponentModel;

namespace Common.Business
{
    public enum MathOperation
    {
        [Description("None")]
        None,

        [Description("+")]
        Add,

        [Description("-")]
        Subtract,

        [Description("*")]
        Multiply,

        [Description("/")]
        Divide,
        /// <summary>
        /// Fixed at 5 and 6; Set and the short names below alias existing members.
        /// </summary>
        Assign = 5,
        Equal = 6,
        Set = Assign,
        Sub = Subtract,
        Mult = Multiply,
        Div = Divide
    }
}
