namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Source of the printhead fire analysis data. The data is written into the array the caller
    /// passes in.
    /// </summary>
    public interface IPrintheadFireAnalysisData
    {
        /// <summary>
        /// Gets the printhead current fire analysis data.
        /// </summary>
        /// <param name="dropDistributionStatistics">The drop distribution statistics.</param>
        void GetPrintheadCurrentFireAnalysisData(double[] dropDistributionStatistics);
    }
}
