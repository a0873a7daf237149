/*
 * Declares an attribute with no members, so only its presence on a target carries meaning.
 */
using System;

namespace Cyclone.UserInterface.ViewModels
{
  public class MapAlwaysAttribute : Attribute
  {
  }
}
