/*
 * Identifies a test step by its group, test and step numbers. Equality compares those three
 * numbers, so any IGlobalTestId implementation with the same numbers compares equal.
 */
using Common.Services.Interfaces;
using System;
using System.Collections.Generic;

namespace Common.Business.Models
{
  public class GlobalTestId : IGlobalTestId, IEquatable<IGlobalTestId>
  {
    public GlobalTestId(int groupId, int testId, int stepId)
    {
      this.GroupId = groupId;
      this.TestId = testId;
      this.StepId = stepId;
    }

    public int GroupId { get; set; }
    public int TestId { get; set; }
    public int StepId { get; set; }
    
    public override bool Equals(object obj) => Equals(obj as IGlobalTestId);
    public bool Equals(IGlobalTestId other) => other != null &&
                                                this.GroupId == other.GroupId &&
                                                this.TestId == other.TestId &&
                                                this.StepId == other.StepId;

    /// <summary>
    /// Hashes the same three numbers that Equals compares, which keeps equal ids in the same
    /// bucket. The setters are public, so changing a number also changes the hash of an id already
    /// stored as a key.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(this.GroupId, this.TestId, this.StepId);

    /// <summary>
    /// The default comparer handles nulls: both null gives true and one null gives false. Otherwise
    /// it defers to the left operand's Equals.
    /// </summary>
    public static bool operator ==(GlobalTestId left, IGlobalTestId right)
    {
      return EqualityComparer<IGlobalTestId>.Default.Equals(left, right);
    }

    public static bool operator !=(GlobalTestId left, IGlobalTestId right)
    {
      return !(left == right);
    }
    /// <summary>
    /// Group 1, test 2, step 3 prints as [1,2,3].
    /// </summary>
    public override string ToString()
    {
      return $"[{GroupId},{TestId},{StepId}]";
    }
  }
}
