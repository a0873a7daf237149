namespace Common.Business.Interfaces.DataSharing
{
    /// <summary>
    /// Interface of the shared properties passed between the DataBaseMigration operations.
    /// </summary>
    public interface IDatabaseMigrationSharedData
    {
            /// <summary>
            /// Indicates whether the input DB path is valid or not.
            /// </summary>
            bool InputDBPathValid { get; set; }

            /// <summary>
            /// Indicates whether the input DNC path is valid or not.
            /// </summary>
            bool InputDNCPathValid { get; set; }

            /// <summary>
            /// Indicates whether the selected DB path is valid or not.
            /// </summary>
            string DBPathValid { get; set; }

            /// <summary>
            /// Indicates whether the selected DNC path is valid or not.
            /// </summary>
            string DNCPathValid { get; set; }
    }
}
