/*
 * Evaluates a configured list of comparisons against an object stored in the shared operation
 * data, and branches Ok when the combined result is true. Initialize builds the lookup key from
 * the sequence name and the configured source alias, so it must run before Run. At run time
 * InitializeMap resolves each rule's dot-separated path against the stored object through
 * GetPropertyFromDotNotation and drops rules that do not apply. Each kept rule is then read and
 * compared by the Evaluate method for its declared type. The results are folded left to right with
 * AND and OR.
 */
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations.DataSharing;
using Common.DataAccess.Values;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Logical
{
	public class GenericTrueFalse : ConditionalOperation, IGenericTrueFalse
	{
        private readonly ISharedOperationData _sharedOperationData;
        private readonly string _sourceAlias;
        /// <summary>
        /// Each rule is (path, action, setpoint, value type, logic item joining it to the next
        /// rule).
        /// </summary>
        private readonly IList<Tuple<string, ActionItem, object, Type, LogicItem>> _rule;

		private string _sharedDataKey;

		public GenericTrueFalse(IGenericTrueFalseConfiguration configuration, IErrorHandler errorHandler,
			IParameterManager parameterManager, ISharedOperationData sharedOperationData)
			: base(OperationPrimitive.GenericTrueFalse, configuration, errorHandler, parameterManager)
		{
			_sharedOperationData = sharedOperationData ?? throw new ArgumentNullException(nameof(sharedOperationData));

			// Through the null-conditional, a null configuration also ends here as an
			// ArgumentOutOfRangeException.
			if (string.IsNullOrEmpty(configuration?.SourceSequencePrimitive))
			{
				throw new ArgumentOutOfRangeException(nameof(configuration.SourceSequencePrimitive));
			}

			_sourceAlias = configuration.SourceSequencePrimitive;
			_rule = configuration.Rule;
		}

		public override async Task<OperationResult> Run(CancellationToken cancellationToken)
		{
			Logger.Log(LogLevel.Trace, "Running operation " + DisplayName);
			await Task.Delay(0, cancellationToken);

			NextOperationIndex = IsLogicalRuleTrue() ? OkOperationIndex : NotOkOperationIndex;

			return new OperationResult(true, NextOperationIndex);
		}

		public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, 
            IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
		{
			_sharedDataKey = _sharedOperationData.GenerateKey(sequenceName, _sourceAlias);
		}

		private bool IsLogicalRuleTrue()
		{
			// No stored entry, or an entry with null Data, makes the rule false and so selects
			// NotOk.
			var data = _sharedOperationData.TryGet(_sharedDataKey);
			if (data?.Data == null)
				return false;

			// Each map entry is (path, accessor, owner or index, action, setpoint, type, logic
			// item); see InitializeMap.
			var initializedMap = InitializeMap(_rule, data.Data);
            if (initializedMap.Count == 0)
                return false;

			var results = new bool[initializedMap.Count];
			var i = 0;
			foreach (var dataForMapping in initializedMap)
			{
                object objStatus = null;

                string currentSP = null;

                // A string accessor means the path ended on a non-primitive list element. Its text
                // is kept for the enum comparison, and objStatus stays null.
                if (dataForMapping.Item2 is string)
                {
                    currentSP = dataForMapping.Item2 as string;
                }

                // get m from obj or property
                if (dataForMapping.Item2 is System.Reflection.PropertyInfo)
                    objStatus = (dataForMapping.Item2 as System.Reflection.PropertyInfo).GetValue(dataForMapping.Item3, null);
                else if (dataForMapping.Item2 is IList)
                    objStatus = (dataForMapping.Item2 as IList)[(int)dataForMapping.Item3];

                Logger.Log(LogLevel.Debug, $"{dataForMapping.Item1} {dataForMapping.Item4} (SP:{dataForMapping.Item5} M:{objStatus}) {dataForMapping.Item7}");
   
                // Item3 holds either the property's owner object or the list index, depending on
                // the accessor kind.
                object objSetpoint = dataForMapping.Item5;  //setpoint

                if (dataForMapping.Item6 == typeof(bool))
                {
                    results[i] = this.EvaluateBool(dataForMapping.Item4, objStatus);
                }
                else if (dataForMapping.Item6 == typeof(int))
                {
                    results[i] = this.EvaluateInt(dataForMapping.Item4, objStatus, objSetpoint);
                }
                else if (dataForMapping.Item6 == typeof(float))
                {
                    results[i] = this.EvaluateFloat(dataForMapping.Item4, objStatus, objSetpoint);
                }
                else if (dataForMapping.Item6 == typeof(string))
                {
                    results[i] = this.EvaluateString(dataForMapping.Item4, objStatus, objSetpoint);
                }
                else if (dataForMapping.Item6 == typeof(HOWChannelStatus))
                {
                    // For this type, element text from a string accessor takes precedence over a
                    // value read through a property or a list.
                    results[i] = this.EvaluateEnum(dataForMapping.Item4, currentSP ?? objStatus, objSetpoint);
                }else
				{
					// Any other declared type stops evaluation with an exception instead of
					// treating the rule as false.
					throw new ArgumentOutOfRangeException(nameof(dataForMapping.Item5));
				}

                ++i;
			}

			// Results are combined left to right with no precedence. Entry j's logic item joins
			// result j+1, so A AND B OR C means (A && B) || C. The last kept entry takes the
			// closing logic item of the last configured rule, which may have been dropped above.
			var finalResult = results[0];

			// Logic Operation Evaluation
			for (var j = 0; j < initializedMap.Count; j++)
			{
				var dataForMapping = initializedMap[j];
				switch (j == initializedMap.Count - 1 ? _rule.Last().Item5 : dataForMapping.Item7)
				{
					case LogicItem.AND:
						// The closing item must be a Select item or leave the switch unmatched,
						// or j + 1 runs past the results array.
						finalResult = finalResult && results[j + 1];
						break;
					case LogicItem.OR:
						finalResult = finalResult || results[j + 1];
						break;
					// A Select item ends the fold at once, so entries after it are not combined.
					// SelectFalseBranch inverts the result; for example, a single true entry with
					// SelectFalseBranch returns false.
					case LogicItem.SelectTrueBranch:
						return finalResult;
					case LogicItem.SelectFalseBranch:
						return !finalResult;
				}
			}

			// Reached when no Select item was met; the fold so far decides the branch.
			return finalResult;
		}

		/// <summary>
		/// Text that fails to parse as an int compares as 0, so a status of abc IsEqualTo 0 is
		/// true. Actions other than the four comparisons give false.
		/// </summary>
		private bool EvaluateInt(ActionItem action, object status, object setpoint)
		{
			bool bValue = false;
			int intStatus;
			int.TryParse(status.ToString(), out intStatus);
			int intSetpoint;
			int.TryParse(setpoint.ToString(), out intSetpoint);
			switch (action)
			{
				case ActionItem.IsEqualTo:
					if (intStatus == intSetpoint)
					{
						bValue = true;
					}
					break;
				case ActionItem.IsNotEqualTo:
					if (intStatus != intSetpoint)
					{
						bValue = true;
					}
					break;
				case ActionItem.IsGreaterThan:
					if (intStatus > intSetpoint)
					{
						bValue = true;
					}
					break;
				case ActionItem.IsLessThan:
					if (intStatus < intSetpoint)
					{
						bValue = true;
					}
					break;
			}
			return bValue;
		}
		/// <summary>
		/// Equality uses a 0.00001 tolerance, so 1.000001 IsEqualTo 1 is true. A difference of
		/// exactly the tolerance counts as neither equal nor not-equal. Unparseable text reads as
		/// 0.
		/// </summary>
		private bool EvaluateFloat(ActionItem action, object status, object setpoint)
		{
			bool bValue = false;
			float floatStatus;
			float.TryParse(status.ToString(), out floatStatus);
			float floatSetpoint;
			float.TryParse(setpoint.ToString(), out floatSetpoint);
			switch (action)
			{
				case ActionItem.IsEqualTo:
					if (Math.Abs(floatStatus - floatSetpoint) < 0.00001)
					{
						bValue = true;
					}
					break;
				case ActionItem.IsNotEqualTo:
					if (Math.Abs(floatStatus - floatSetpoint) > 0.00001)
					{
						bValue = true;
					}
					break;
				case ActionItem.IsGreaterThan:
					if (floatStatus > floatSetpoint)
					{
						bValue = true;
					}
					break;
				case ActionItem.IsLessThan:
					if (floatStatus < floatSetpoint)
					{
						bValue = true;
					}
					break;
			}
			return bValue;
		}
		/// <summary>
		/// Compares the two texts case-insensitively, and two null sides count as equal. Only
		/// IsEqualTo and IsNotEqualTo are supported; any other action gives false.
		/// </summary>
		private bool EvaluateEnum(ActionItem action, object status, object setpoint)
		{
            bool bValue = status?.ToString().ToLower() == setpoint?.ToString().ToLower();

            switch (action)
			{
				case ActionItem.IsEqualTo:
					return bValue;
				case ActionItem.IsNotEqualTo:
					return !bValue;
			}
			return false;
		}
		/// <summary>
		/// bool.TryParse accepts True or False in any letter case, and anything else reads as
		/// false. An action other than IsTrue or IsFalse returns the parsed status unchanged.
		/// </summary>
		private bool EvaluateBool(ActionItem action, object status)
		{
			bool actualStatus;
			bool.TryParse(status.ToString(), out actualStatus);
			switch (action)
			{ 
				case ActionItem.IsTrue:
					return actualStatus;
				case ActionItem.IsFalse:
					return !actualStatus;
			}
			return actualStatus;
		}
		private bool EvaluateString(ActionItem action, object status, object setpoint)
		{
			// Both sides are lowercased before the ordinal compare. IsLessThan is true when the
			// status sorts before the setpoint.
			var statusString = status?.ToString().ToLower();
			var setpointString = setpoint.ToString().ToLower();
			switch (action)
			{
				case ActionItem.IsEqualTo:
					// A null status is never equal to the setpoint, and CompareOrdinal sorts null
					// before any string.
					return string.Equals(statusString, setpointString);
				case ActionItem.IsNotEqualTo:
					return !string.Equals(statusString, setpointString);
				case ActionItem.IsLessThan:
					return string.CompareOrdinal(statusString, setpointString) < 0;
				case ActionItem.IsGreaterThan:
					return string.CompareOrdinal(statusString, setpointString) > 0;
				default:
					return false;
			}
		}

		/// <summary>
		/// A rule applies only when its path contains the type name of the stored object and the
		/// object is of that type. The first matching check wins. A rule whose path does not
		/// resolve is dropped, so the kept entries can be fewer than the rules.
		/// </summary>
		private IList<Tuple<string, object, object, ActionItem, object, Type, LogicItem>> InitializeMap(IList<Tuple<string, ActionItem, object, Type, LogicItem>> rule, object data)
		{
			var initializedMap = new List<Tuple<string, object, object, ActionItem, object, Type, LogicItem>>();
			foreach (var item in rule)
			{
				object propertyInfoObj = null;
				object property = null;
                // only initialize for the inputted data
				if (item.Item1.Contains("HowSharedData") && data is HowSharedData)
				{
					property = GetPropertyFromDotNotation((HowSharedData)data, item.Item1, out propertyInfoObj);
				}
            
				else if (item.Item1.Contains("GeoCalSharedData") && data is GeoCalSharedData)
				{
					property = GetPropertyFromDotNotation((GeoCalSharedData)data, item.Item1, out propertyInfoObj);
				}
				else if (item.Item1.Contains("DatabaseMigrationSharedData") && data is DatabaseMigrationSharedData)
				{
					property = GetPropertyFromDotNotation((DatabaseMigrationSharedData)data, item.Item1, out propertyInfoObj);
				}
				else if (item.Item1.Contains("BooleanCoreValue") && data is BooleanCoreValue)
				{
					property = GetPropertyFromDotNotation((BooleanCoreValue)data, item.Item1, out propertyInfoObj);
				}
				else if (item.Item1.Contains("IntegerCoreValue") && data is IntegerCoreValue)
				{
					property = GetPropertyFromDotNotation((IntegerCoreValue)data, item.Item1, out propertyInfoObj);
				}
				else if (item.Item1.Contains("FloatCoreValue") && data is FloatCoreValue)
				{
					property = GetPropertyFromDotNotation((FloatCoreValue)data, item.Item1, out propertyInfoObj);
				}
				else if (item.Item1.Contains("StringCoreValue") && data is StringCoreValue)
				{
					property = GetPropertyFromDotNotation((StringCoreValue)data, item.Item1, out propertyInfoObj);
				}

				if (property != null)
				{
					// Item2 and Item3 come from the resolver: a PropertyInfo with its owner, a
					// list with an index, or an element's text with an index.
					initializedMap.Add(new Tuple<string, object, object, ActionItem, object, Type, LogicItem>
					(item.Item1, propertyInfoObj, property, item.Item2, item.Item3, item.Item4, item.Item5));
				}
			}
			return initializedMap;
		}

		/// <summary>
		/// The first segment usually names the data type; no property has that name, so the loop
		/// skips it. An index works only in a segment reached while current already holds a
		/// non-empty list, such as a segment [2] after a list property. A segment like Items[2] on
		/// the owner object finds no property and is skipped.
		/// </summary>
		private object GetPropertyFromDotNotation(object source, string dotNotation, out object propertyInfoObj)
		{
			var current = source;
			var parts = dotNotation.Split('.');

			foreach (var part in parts)
			{
                if (part.Contains("[") && current is IList currCasting && currCasting.Count > 0)
                {
                    // we're indexing some property for dotnotation evaluation!
                    var leftBracketIndex = part.IndexOf("[", StringComparison.Ordinal);
                    var rightBracketIndex = part.IndexOf("]", StringComparison.Ordinal);

                    // check that both brackets were found
                    if (leftBracketIndex != -1 && rightBracketIndex != -1)
                    {
                        // get index
                        string val = part.Substring(leftBracketIndex + 1, rightBracketIndex - leftBracketIndex - 1);
                        bool success = int.TryParse(val, out int idx);

                        if (success)
                        {
                            // we are good to go with evaluating property by index

                            var currIdx = (current as IList)[idx];
                            // A primitive element stops the walk here. The list and index are
                            // returned, so the caller reads list[idx] at evaluation time.
                            if (currIdx is bool || currIdx is int || currIdx is float || currIdx is string)
                            {
                                // stop early
                                propertyInfoObj = current as IList;
                                return idx;
                            }
                            else
                            {
                                current = (current as IList)[idx];

                                // A non-primitive element in the last segment returns its text and
                                // the index, and the caller uses that text for the enum
                                // comparison.
                                if (part == parts.Last())
                                {
                                    propertyInfoObj = current.ToString();
                                    return idx;
                                }

                                continue;
                            }
                        }
                    }
                }

                // else we're dealing with a normal dotNotation.. drill in to deepest object
                var prop = current?.GetType().GetProperties().FirstOrDefault(i => i.Name == part);
                if (prop == null)
                    continue;

                System.Reflection.PropertyInfo propertyInfo = prop;
                // A list-typed property is always entered. A path that ends on one therefore falls
                // out of the loop and returns null, which drops the rule.
                if (propertyInfo.PropertyType.Name == "List`1" || propertyInfo.PropertyType.Name == "IList`1")
                {
                    current = propertyInfo.GetValue(current, null) as IList;
                }
                else
                {
                    // For the last segment the owner object, not the value, is returned together
                    // with the PropertyInfo, so the value is read fresh at each evaluation.
                    if (part == parts.Last())
                    {
                        propertyInfoObj = propertyInfo;
                        return current;
                    }
                    current = propertyInfo.GetValue(current, null);
				}
			}
            // Reached when no segment ended the walk; the null result makes InitializeMap drop the
            // rule.
            propertyInfoObj = null;
            return null;
		}
	}
}
