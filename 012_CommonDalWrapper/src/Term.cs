/*
 * Culture, key and value strings with a non-nullable insertion timestamp.
 */
using System;

namespace Common.DalWrapper
{
    public partial class Term
    {
        public string Culture { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public DateTime InsertDatetime { get; set; }
    }
}
