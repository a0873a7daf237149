using System.ComponentModel.DataAnnotations.Schema;

namespace Common.DataAccess.Entities
{
    /// <summary>
    /// Represents a PrintJob 
    /// </summary>
    public class PrintJob : Entity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrintJob"/> class.
        /// </summary>
        public PrintJob()
        {
            // Start and End default to the moment the object is created, so End equals Start until
            // it is set.
            Start = DateTime.Now;
            End = DateTime.Now;
        }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        /// <value>
        /// The file name.
        /// </value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the start.
        /// </summary>
        /// <value>
        /// The start.
        /// </value>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public DateTime Start { get; set; }

        /// <summary>
        /// Gets or sets the end.    
        /// </summary>
        /// <value>
        /// The end.
        /// </value>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public DateTime End { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public string Status { get; set; }
    }
}
