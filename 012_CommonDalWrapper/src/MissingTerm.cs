/*
 * Culture, key and value strings, shaped like Term but without a timestamp.
 */
namespace Common.DalWrapper
{
    public partial class MissingTerm
    {
        public string Culture { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
