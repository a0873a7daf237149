/*
 * Carries the descriptive fields of one error as strings, including its numeric and hex codes,
 * with no behaviour of its own.
 */
namespace Cyclone.UserInterface.ViewModels
{
    public class ErrorDataInfo
    {
        public string Name { get; set; }

        public string States { get; set; }

        public string Description { get; set; }

        public string Code { get; set; }

        public string HexCode { get; set; }

        public string Priority { get; set; }

        public string Source { get; set; }

        public ErrorDataInfo() { }

    }
}
