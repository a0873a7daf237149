using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using Common.Services.Errors;

namespace Common.Hardware.Printer
{
    /// <summary>
    /// Decodes the errors.h file included in the firmware repo.
    /// </summary>
    public class ErrorHeaderDecoder
    {
        /// <summary>
        /// Both resource names are the embedded-resource form, default namespace plus folder plus
        /// file name; renaming the folder or namespace makes the stream null.
        /// </summary>
        private const string HeaderFile = "Common.Hardware.FirmwareResources.errors.h";
        private const string HeaderTableFile = "Common.Hardware.FirmwareResources.error_table.h";

        /// <summary>
        /// Keyed by macro name in parse order so later defines can refer to earlier ones; it is set
        /// to null once the final table is built.
        /// </summary>
        private IDictionary<string, Error> _tmpErrorTable;

        /// <summary>
        /// With parseOnly the code values and ClientPreemptFatalErrorCode are filled but ErrorTable
        /// is left untouched. ParseErrors must run before AddDescriptions, which needs the names it
        /// collects.
        /// </summary>
        public ErrorHeaderDecoder(bool parseOnly = false)
        {
            _tmpErrorTable = new Dictionary<string, Error>();

            ParseErrors();
            if (parseOnly)
                return;

            AddDescriptions();
            CreateErrorTable();
        }

        public uint ClientPreemptFatalErrorCode { get; private set; }

        /// <summary>
        /// Static, so every full construction replaces the table shared by all instances.
        /// </summary>
        public static IDictionary<uint, Error> ErrorTable { get; private set; }

        #region Parsing

        /// <summary>
        /// Parses the errors from the error code header file.  These errors are only valid for the folio firmware version packaged with this driver.
        /// </summary>
        private void ParseErrors()
        {
            // The erros are defined in this format: #define ERROR_NAME_1 (ERROR VALUE) or #define ERROR_NAME_1 (ERROR_NAME_0)
            // or #define ERROR_NAME_1 0X01 or #define ERROR_NAME_1 (0x11 | ERROR_NAME_0) where (ERROR VALUE) 
            // and ERROR_NAME_1 are unsinged 32 bit integers.  The error file also includes greater than and less opertators.
            // We'll just assume that if anything is more complicated then an OR or AND operation with our custom 
            // previously defined error codes, that we don't have to worry about using this driver with that firmware version.
            // Each error line will be parsed to get only the error name and its value.  The error name and value will be added to a temporary
            // dictionary where after all errors have been parsed, the descriptions will be parsed.
            var lines = ErrorFile.Split(new[] { System.Environment.NewLine, "\n", "\r", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // A line that fails to parse is swallowed by the catch below, so any name it defines
            // is unknown and later references to it fail as well.
            foreach (var line in lines)
                if (!string.IsNullOrEmpty(line))
                {
                    // parse only lines that start with #define
                    try
                    {
                        var split = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        // At least "#define", a name and a value are needed; a bare "#define
                        // GUARD" is skipped here.
                        if (split.Length < 3)
                            continue;

                        var first = split[0];

                        if (first == "#define")
                        {
                            var name = split[1];
                            var value = ParseExpression(split);

                            if (_tmpErrorTable.ContainsKey(name))
                            {
                                // A duplicate name throws into the catch, so the first definition
                                // is kept and the second dropped.
                                throw new ArgumentOutOfRangeException(name);
                            }

                            _tmpErrorTable.Add(name, new Error(value, null, null));

                            if (name == "ERROR_FATAL_CLIENT_PREEMPT")
                                ClientPreemptFatalErrorCode = value;
                        }
                    }
                    catch
                    {
                        // ignore this line, it must be we don't where as to what it is
                    }
                }
        }

        /// <summary>
        /// Parses the expression and parses and calculates an error value from this expression.
        /// This method assumets that this expression only performs logical OR/AND and binary shift right/left operations.
        /// This expression must evaluate to an unsigned 32 bit integer.
        /// </summary>
        /// <param name="split">A string split representing an error's definition.  This includes the error name and it's
        /// evaluated expression.</param>
        /// <returns>The unsigned 32 bit error value as resolved through the expression.</returns>
        private uint ParseExpression(string[] split)
        {
            // first check to see if there are any comments in the line
            var commentIndex = Array.IndexOf(split, "//");

            // Tokens must be split by spaces for this to work; "//" glued to a value is not found
            // and the value fails to convert.
            if (commentIndex >= 0)
            {
                // get rid of the comment at the end of the expression
                split = split.Take(commentIndex).ToArray();
            }

            // the expression at the moment will look something like this:
            // (ERROR_VALUE) or (ERROR_STRING_DEF)
            if (split[2].StartsWith("("))
            {
                // The caller already requires at least three tokens, so this never returns here.
                if (split.Length < 3)
                    return 0x0;

                // initialize our variables
                string operand0 = string.Empty;
                string operator1 = string.Empty;
                string operand1 = string.Empty;
                string logicalOperator = string.Empty;
                string operand2 = string.Empty;

                // Form "(VALUE)", e.g. "(0x10)" gives 16, "(ERROR_X)" gives the earlier code of
                // ERROR_X. Only "0" is accepted as a plain decimal.
                if (split.Length == 3) // there are no operators
                {
                    operand1 = split[2].Substring(1);

                    // remove the ")"
                    if (operand1.Substring(operand1.Length - 1) != ")")
                    {
                        throw new ArgumentOutOfRangeException(operand1);
                    }

                    operand1 = operand1.Substring(0, operand1.Length - 1);

                    if (operand1.Contains("0x"))
                    {
                        return Convert.ToUInt32(operand1, 16);
                    }

                    if (_tmpErrorTable.ContainsKey(operand1))
                    {
                        return _tmpErrorTable[operand1].Code;
                    }

                    if (operand1 == "0")
                        return 0;

                    // Throws with operand0, which is still empty; the message does not name the
                    // bad token.
                    throw new ArgumentOutOfRangeException(operand0);
                }

                // there are some operators
                // 1. this means we must look at the next indices for each operators and operands
                if (split.Length == 5)
                {
                    operand0 = split[2].Substring(1);
                    operator1 = split[3];
                    operand1 = split[4];
                }
                else if (split.Length == 6)
                {
                    operand0 = split[3];
                    operator1 = split[4];
                    operand1 = split[5];
                }
                else if (split.Length == 7)
                {
                    // this means we have a logical operation
                    // store the logical operator
                    operand0 = split[2].Substring(1); // remove the opening "("
                    operator1 = split[3];
                    operand1 = split[4].Substring(1); // remove the opening "("
                    logicalOperator = split[5];
                    operand2 = split[6];

                    while (operand2.EndsWith(")"))
                        operand2 = operand2.Substring(0, operand2.Length - 1);
                }

                // 2. try to parse the operands as unsigned 32 bit integers or known constant defined earlier in the file
                // oepartors can only be ints or defined constants that we already have gathered
                uint op0 = 0;
                uint op1 = 0;

                // uint.TryParse takes decimal only, so a hex left operand with a 0x prefix is
                // converted separately; anything else must be an already defined name.
                var convertible = uint.TryParse(operand0, out op0);
                if (!convertible && operand0.IndexOf("0x", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    op0 = Convert.ToUInt32(operand0, 16);
                    convertible = true;
                }

                if (!convertible)
                {
                    if (_tmpErrorTable.ContainsKey(operand0))
                    {
                        op0 = _tmpErrorTable[operand0].Code;
                        convertible = true;
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException(operand0);
                    }
                }

                // 3. build out a string that will contain the next numeric value we need to parse
                var operatorIsConvertible = false;

                // No trailing ")" on operand1 means it is the inner left side of a nested
                // operation, which must be decimal here.
                if (operand1.Substring(operand1.Length - 1) != ")") // we're still part of a big expression with logical operators
                {
                    if (!string.IsNullOrEmpty(logicalOperator) && !string.IsNullOrEmpty(operand2))
                    {
                        op1 = Convert.ToUInt32(operand1);

                        uint logicalOp;
                        var logicalConvertible = uint.TryParse(operand2, out logicalOp);

                        if (!logicalConvertible)
                        {
                            if (_tmpErrorTable.ContainsKey(operand2))
                            {
                                logicalOp = _tmpErrorTable[operand2].Code;
                                logicalConvertible = true;
                            }
                        }

                        if (!logicalConvertible)
                            throw new ArgumentOutOfRangeException(operand2);

                        switch (logicalOperator)
                        {
                            case "|":
                                op1 |= logicalOp;
                                operatorIsConvertible = true;
                                break;
                            case "<<":
                                // A shift count is taken modulo 32 by C#, so counts above 31 wrap.
                                op1 <<= (int)logicalOp;
                                operatorIsConvertible = true;
                                break;
                            case ">>":
                                op1 >>= (int)logicalOp;
                                operatorIsConvertible = true;
                                break;
                            case "&":
                                op1 &= logicalOp;
                                operatorIsConvertible = true;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException(logicalOperator);
                        }
                    }
                    else
                        throw new ArgumentOutOfRangeException(operand1);
                }

                // little bit of cleanup
                if (!operatorIsConvertible)
                {
                    // Strips the closing ")"; here operand1 must be hex with "0x" or a known name,
                    // plain decimal is rejected.
                    operand1 = operand1.Substring(0, operand1.Length - 1);

                    if (operand1.Contains("0x"))
                    {
                        op1 = Convert.ToUInt32(operand1, 16);
                        operatorIsConvertible = true;
                    }
                    else
                    {
                        if (_tmpErrorTable.ContainsKey(operand1))
                        {
                            op1 = _tmpErrorTable[operand1].Code;
                            operatorIsConvertible = true;
                        }
                        else
                        {
                            throw new ArgumentOutOfRangeException(operand0);
                        }
                    }
                }

                // 4. now that we have a value for both operands, calc the bitwise checks
                // can be: or, right, left, or and
                if (convertible && operatorIsConvertible && (operator1 == "|" || operator1 == ">>" || operator1 == "<<" 
                    || operator1 == "&"))
                {
                    switch (operator1)
                    {
                        case "|":
                            return op0 | op1;
                        case "<<":
                            return op0 << (int)op1;
                        case ">>":
                            return op0 >> (int)op1;
                        case "&":
                            return op0 & op1;
                        default:
                            throw new ArgumentOutOfRangeException(operator1);
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException(operator1);
                }
            }
            else
            {
                // split[2] should hold the error code, can be in 0x hex form or non 0x form
                return split[2].IndexOf("0x", StringComparison.OrdinalIgnoreCase) >= 0 ? Convert.ToUInt32(split[2], 16) : Convert.ToUInt32(split[2], 10);
            }
        }

        /// <summary>
        /// Parses the error code descriptions from the error_table.h file.  This method must be called after
        /// ParseErrors() since uses the temporary error table to parse the descriptions and fill the final
        /// error table that this Decoder will use forever.
        /// </summary>
        private void AddDescriptions()
        {
            // Only "\n" and the platform newline split here, unlike ParseErrors; a lone "\r" stays
            // in the line.
            var lines = ErrorTableFile.Split(new[] { System.Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var line in lines)
                if (!string.IsNullOrEmpty(line))
                {
                    // parse only lines that start with {ERROR_CODE_
                    try
                    {
                        var split = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        // Entries look like "{ CODE(NAME), ... "text" }" with at least four
                        // space-separated tokens.
                        if (split.Length < 4)
                            continue;

                        var first = split[0];

                        if (first.Contains("{"))
                        {
                            var name = split[1];
                            var indexOfComma = split[1].IndexOf(',');

                            // E.g. "CODE(ERROR_X)," becomes "CODE(ERROR_X)" and then "ERROR_X".
                            name = name.Substring(0, indexOfComma == -1 ? name.Length - 1 : indexOfComma);  // gets the index of the comma, remove the comma...if we don't have a comma, take every character but the last one ('}' characters)
                            name = RemovePrefixCodeName(name);

                            // IndexOf returns -1 with no quote, so +1 makes it 0, never -1; the
                            // length check below then keeps the line out.
                            var indexBeginDesc = line.IndexOf('"') + 1;
                            var indexEndDesc = line.LastIndexOf('"');
                            if (indexBeginDesc != -1 && indexEndDesc != -1 && indexEndDesc > indexBeginDesc)
                            {
                                if (_tmpErrorTable.ContainsKey(name))
                                {
                                    var desc = line.Substring(indexBeginDesc, indexEndDesc - indexBeginDesc);

                                    // A blank description falls back to the name so the entry is
                                    // not dropped by CreateErrorTable.
                                    if (!string.IsNullOrEmpty(desc) && !string.IsNullOrWhiteSpace(desc))
                                        _tmpErrorTable[name].Description = desc;
                                    else
                                        _tmpErrorTable[name].Description = name;
                                }
                            }
                        }
                    }
                    catch
                    {
                        // ignore error
                    }
                }
        }

        /// <summary>
        /// Keeps only entries from ERROR_NONE onward in parse order, and only ones given a
        /// description; a repeated code throws and is not caught.
        /// </summary>
        private void CreateErrorTable()
        {
            ErrorTable = new Dictionary<uint, Error>();

            var hasStarted = false;

            // remove the beginning part of the header
            foreach (var error in _tmpErrorTable)
            {
                // If ERROR_NONE is never defined the table ends up empty.
                if (!hasStarted && error.Key == "ERROR_NONE")
                {
                    hasStarted = true;
                }

                if (!hasStarted)
                    continue;

                if (string.IsNullOrEmpty(error.Value.Description) && string.IsNullOrWhiteSpace(error.Value.Description))
                    continue;

                if (ErrorTable.ContainsKey(error.Value.Code))
                {
                    var msg = $"Duplicate error code {error.Value.Code} {error.Value.Description} and {ErrorTable[error.Value.Code].Description}";
                    throw new Exception(msg);
                }

                ErrorTable.Add(error.Value.Code, error.Value);
            }

            // Frees the name table; the decoder cannot parse again after this.
            _tmpErrorTable = null;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Reads the header testfile (errors.h) from the embedded resource.
        /// </summary>
        private string ErrorFile
        {
            get
            {
                var assembly = Assembly.GetExecutingAssembly();
                var resourceName = HeaderFile;

                using (var stream = assembly.GetManifestResourceStream(resourceName))
                {
                    if (stream != null)
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            return reader.ReadToEnd();
                        }
                    }
                }
                // A missing resource gives null, which makes Split in the callers throw outside
                // their catch.
                return null;
            }
        }

        /// <summary>
        /// Reads the header testfile (error_table.h) from the embedded resource.
        /// </summary>
        private string ErrorTableFile
        {
            get
            {
                var assembly = Assembly.GetExecutingAssembly();
                var resourceName = HeaderTableFile;

                using (var stream = assembly.GetManifestResourceStream(resourceName))
                {
                    if (stream != null)
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            return reader.ReadToEnd();
                        }
                    }
                }
                return null;
            }
        }

        private string RemovePrefixCodeName(string name)
        {
            var indexBeginCodeName = name.IndexOf('(') + 1;
            var indexEndCodeName = name.IndexOf(')');

            // A name without "(...)" makes Substring throw, caught by AddDescriptions, and the
            // line is skipped.
            return name.Substring(indexBeginCodeName, indexEndCodeName - indexBeginCodeName);
        }
        #endregion
    }
}
