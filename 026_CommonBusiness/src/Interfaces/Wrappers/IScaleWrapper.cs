using Common.Services;
using System;

namespace Common.Business.Interfaces.Wrappers
{
    /// <summary>
    /// Interface to Scale Wrapper
    /// </summary>
    public interface IScaleWrapper : IDisposable
    {
        #region Events

        /// <summary>
        /// Scale io connection state event
        /// </summary>
        event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

        /// <summary>
        /// Weight changed event
        /// </summary>
        event EventHandler<ScaleEventArgs> ScaleChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Connect to scale communication port
        /// </summary>
        bool Connect();

        /// <summary>
        /// Close communication port
        /// </summary>
        void Close();

        /// <summary>
        /// Reset scale to zero
        /// </summary>
        bool ResetScale();

        /// <summary>
        /// Tare scale
        /// </summary>
        bool TareScale();

        /// <summary>
        /// Read next weight measurement from scale
        /// </summary>
        bool ReadFromScale(ref float weight);


        /// <summary>
        /// Read the value of next weight measurement to be returned from scale
        /// </summary>
        bool ReadImmediatelyFromScale(ref float weight);

        #endregion

        #region Properties

        /// <summary>
        /// Validation of scale communication port connection
        /// </summary>
        bool IsConnected { get; set; }

        /// <summary>
        /// Check if Scale cable is connected
        /// </summary>
        /// <returns>True if the cable is connected</returns>
        bool IsCableConnected { get; }

        #endregion
    }
}
