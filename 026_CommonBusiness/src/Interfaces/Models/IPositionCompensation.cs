using Common.Services;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Contract for the per-axis position compensation tables, which are held as JSON strings and
    /// give back int masks.
    /// </summary>
    internal interface IPositionCompensation
    {
        /// <summary>
        /// Gets the position compensation json format.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <returns>
        /// position compensation table for the requested axis
        /// </returns>
        int GetPositionCompensationTable(Axis axis);

        /// <summary>
        /// Sets the position compensation json format.
        /// assign the jsons to the member variable depending on the axis
        /// </summary>
        /// <param name="axis">The axis - X, Y or Theta</param>
        /// <param name="jsonAxisData"> Data in json format.</param>
        /// <returns>PositionCompensation mask </returns>
        int SetPositionCompensationTables(Axis axis, string jsonAxisData);

        /// <summary>
        /// Check if empty tables exists.
        /// </summary>
        /// <param name="tablesJson">json format strings.</param>
        /// <returns> true - if empty tables exist.</returns>
        bool HasEmptyTables(string tablesJson);

        /// <summary>
        /// Convert the tables object to string for display.
        /// </summary>
        /// <param name="tables">The tables object.</param>
        /// <returns> the converted string.</returns>
        string ConvertTablesForDisplay(string tables);

        /// <summary>
        /// Get the position compensation json table from the DB
        /// </summary>
        /// <param name="axis">The axis - X, Y or Theta</param>
        /// <returns>PositionCompensation </returns>
        string GetDbPositionCompensationTable(Axis? axis);

        /// <summary>
        /// Gets or sets the position compensation table.
        /// </summary>
        /// <value>
        /// The table.
        /// </value>
        string Table { get; set; }

        /// <summary>
        /// Updates the masks after axis compensation table received.
        /// </summary>
        /// <returns> 1 - if table received </returns>
        int AfterAxisCompensationTableReceived();
    }
}
