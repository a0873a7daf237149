using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Managers
{
  /// <summary>
  /// Business layer of the heaters
  /// </summary>
  internal class HeaterManager : ManagerBase, IHeaterManager, IPrinterStatusClient
  {
    /// <summary>
    /// Reference to the printer
    /// </summary>
    private readonly IPrinter _printer;

    /// <summary>
    /// Collection of subscribed printheads
    /// </summary>
    private readonly IDictionary<IHeater, int> _subscribedPrintheadHeaters;

    /// <summary>
    /// Collection of subscribed heaters
    /// </summary>
    private readonly IList<IHeater> _subscribedBlockHeaters;

    /// <summary>
    /// Mutex for enable/disable access
    /// </summary>
    private readonly object _enabledLock;

    /// <summary>
    /// Are heaters ready (unknown, ready or not ready)
    /// </summary>
    private HeatersReadyStatus _areHeatersReady;

    /// <summary>
    /// Name of the registered class (automatically get at construction)
    /// </summary>
    private readonly string _registeredClassName;

    /// <summary>
    /// Initializes a new instance of the <see cref="HeaterManager"/> class
    /// </summary>
    /// <param name="printer">Reference to the printer</param>
    /// <param name="errorHandler">Reference to the error handler</param>
    public HeaterManager(IPrinter printer, IErrorHandler errorHandler)
        : base(errorHandler)
    {
      if (printer == null)
        throw new ArgumentNullException("printer");

      _printer = printer;

      _subscribedBlockHeaters = new List<IHeater>();
      _subscribedPrintheadHeaters = new Dictionary<IHeater, int>();
      _areHeatersReady = HeatersReadyStatus.Unknown;

      _enabledLock = new object();

      // The full type name is used as the printer status client name, so two instances of this
      // class report the same name.
      _registeredClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName;
    }


    #region Interface IPrinterStatusClient

    /// <summary>
    /// Gets registered printer status class name (fulle name for printer registration)
    /// </summary>
    public string PrinterStatusClientName { get { return _registeredClassName; } }

    #endregion Interface IPrinterStatusClient

    #region Interface IHeaterManager

    /// <summary>
    /// Gets if heaters are ready or not
    /// </summary>
    public HeatersReadyStatus AreHeatersReady
    {
      get
      {
        return _areHeatersReady;
      }
      private set
      {
        // Only a real change raises PropertyChanged, so repeated updates with the same result
        // notify no one.
        if (value == _areHeatersReady)
          return;

        _areHeatersReady = value;
        NotifyPropertyChanged();
      }
    }

    #endregion Interface IHeaterManager

    #region Interface IEnabled

    /// <summary>
    /// Enables or disables this object
    /// Suscribes to all events and updates Printhead heaters status when enabling. Unsubscribes to all evens on disabling
    /// </summary>
    /// <param name="enabled">Indicates if the heater manager is enabled</param>
    public override void SetEnabled(bool enabled)
    {
      // Enabling and disabling are serialized so that subscribe and unsubscribe never run
      // interleaved for the same manager.
      lock (_enabledLock)
      {
        if (enabled)
          Enable();
        else
          Disable();
      }
    }
    #endregion Interface IEnabled

    #region Override Object

    ///<summary>
    ///Releases resources after the object is destroyed
    ///</summary> 
    ///<param name="disposing">Indicates if the object has to be disposed</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Unsubscribing here detaches this manager from the printer and heaters, which would
        // otherwise keep calling it after disposal.
        UnsubscribeAll();
      }

      base.Dispose(disposing);
    }

    #endregion Override Object

    #region Override ManagerBase

    /// <summary>
    /// (From Subject) Updates the head manager at temperature: compares current temperature with target temperature
    /// </summary>
    public override void PrinterUpdateHeaterManagerAtTemperature()
    {
      UpdateAreHeatersReady();
    }

    /// <summary>
    /// Gets if all Printhead heaters are ready measuring current temperature with the target one
    /// </summary>
    private bool ArePrintheadHeatersReady
    {
      get
      {
        // With no printheads the count is zero on both sides, so an empty printhead list counts as
        // ready.
        int readyPrintheadHeaters = _printer.Printheads.Count(p => p.Heater.AtTemperature);

        return readyPrintheadHeaters == _printer.Printheads.Count;
      }
    }

    /// <summary>
    /// Updates Preheater, block heaters and Printhead heaters status to know if all are ready
    /// </summary>
    private void UpdateAreHeatersReady()
    {
      // When disabled, the status is set to Unknown and left there; it is not recomputed.
      if (!IsEnabled)
      {
        AreHeatersReady = HeatersReadyStatus.Unknown;
        return;
      }

      bool preheaterAtTemperature = _printer.Preheater.AtTemperature;
      int readyBlockHeaters = _printer.BlockHeaters.Count(b => b.AtTemperature);
      // An empty block heater list also counts as ready, since zero equals zero.
      bool isBlockHeaterReady = readyBlockHeaters == _printer.BlockHeaters.Count;

      // All three groups must be at temperature for True; any single heater below target gives
      // False.
      AreHeatersReady = preheaterAtTemperature && isBlockHeaterReady
                        && ArePrintheadHeatersReady ? HeatersReadyStatus.True : HeatersReadyStatus.False;

      if (AreHeatersReady == HeatersReadyStatus.True)
        Logger.Log(LogLevel.Info, "Heaters are ready");
    }

    /// <summary>
    /// Logic to enable the heating manager. Subscribes to all events and updates printhead heaters status
    /// </summary>
    private void Enable()
    {
      if (IsEnabled)
        return;

      // The base state is switched on before subscribing so that a heater callback arriving during
      // SubscribeAll sees the manager as enabled.
      base.SetEnabled(true);
      SubscribeAll();
      // The status is computed right away rather than waiting for the first heater event, which
      // may not come if every heater is already stable.
      UpdateAreHeatersReady();
    }

    /// <summary>
    /// Logic to unsubscribe events and leave the heating manager in an initial state
    /// </summary>
    private void Disable()
    {
      if (!IsEnabled)
        return;

      // Unknown is set only after unsubscribing, so no late heater event can overwrite it with
      // True or False.
      base.SetEnabled(false);
      UnsubscribeAll();

      AreHeatersReady = HeatersReadyStatus.Unknown;
    }

    /// <summary>
    /// (From Subject) Updates printheads with its heaters
    /// </summary>
    public override void UpdatePrintheads()
    {
      // The old heaters are dropped before subscribing the new set; subscribing first would throw
      // on Add for a heater key that is already present.
      UnsubscribePrintheadHeaterEvents(_subscribedPrintheadHeaters);
      SubscribePrintheadHeaterEvents(_printer.Printheads);

      UpdateAreHeatersReady();
    }

    /// <summary>
    /// (From Subject) Updates block heaters
    /// </summary>
    public override void UpdateBlockHeaters()
    {
      // The old list is cleared before the new heaters are added, so the same heater is never
      // listed twice.
      UnsubscribeHeaterEvents(_subscribedBlockHeaters);
      SubscribeBlockHeaterEvents(_printer.BlockHeaters);

      UpdateAreHeatersReady();
    }

    /// <summary>
    /// Subscribes to all the necessary events: Preheater, block heaters, printheads' heaters and printer status
    /// </summary>
    private void SubscribeAll()
    {
      // The preheater is not kept in a list; UnsubscribeAll removes it straight from the printer's
      // current preheater.
      _printer.Preheater.RegisterToHeaterClients(this);
      SubscribeBlockHeaterEvents(_printer.BlockHeaters);
      SubscribePrintheadHeaterEvents(_printer.Printheads);

      _printer.RegisterToPrinterStatusClients(this);
    }

    /// <summary>
    /// Unsubscribes to all the evnts: Preheater, block heaters, printheads' heaters and printer status
    /// </summary>
    private void UnsubscribeAll()
    {
      // Each part is checked for null because this also runs from Dispose, where the printer may
      // be only partly set up.
      if (_printer != null)
      {
        _printer.RemoveFromPrinterStatusClients(this);

        if (_printer.Preheater != null)
          _printer.Preheater.RemoveFromHeaterClients(this);
        if (_printer.BlockHeaters != null)
          UnsubscribeHeaterEvents(_subscribedBlockHeaters);
        if (_printer.Printheads != null)
          UnsubscribePrintheadHeaterEvents(_subscribedPrintheadHeaters);
      }
    }

    /// <summary>
    /// Subscribe a collection of heaters to do any action when it is on/off or it is at temperature
    /// </summary>
    /// <param name="heaters">Collection of heaters to subscribe</param>
    private void SubscribeBlockHeaterEvents(IEnumerable<IHeater> heaters)
    {
      foreach (IHeater heater in heaters)
      {
        heater.RegisterToHeaterClients(this);
        _subscribedBlockHeaters.Add(heater);
      }
    }

    /// <summary>
    /// Subscribe a collection of printheads with its heaters to do any action when it is on/off or it is at temperature
    /// </summary>
    /// <param name="printheads">Collection of printheads to subscribe</param>
    private void SubscribePrintheadHeaterEvents(IEnumerable<IPrinthead> printheads)
    {
      foreach (var printhead in printheads)
      {
        printhead.Heater.RegisterToHeaterClients(this);
        // The heater is the key, so two printheads sharing one heater object would make Add throw.
        _subscribedPrintheadHeaters.Add(printhead.Heater, printhead.Channel);
      }
    }

    /// <summary>
    /// Unsubscribe a collection of heaters
    /// </summary>
    /// <param name="subscribedHeaters">Collection of heaters to unsubscribe</param>
    private void UnsubscribeHeaterEvents(ICollection<IHeater> subscribedHeaters)
    {
      foreach (IHeater heater in subscribedHeaters)
      {
        heater.RemoveFromHeaterClients(this);
      }
      // Clearing after the loop keeps the list in step with what is actually registered, so a
      // later unsubscribe does not remove twice.
      subscribedHeaters.Clear();
    }

    /// <summary>
    /// Unsubscribe a collection of printheads with its heaters
    /// </summary>
    /// <param name="subscribedPrintheads">Collection of printheads to unsubscribe</param>
    private void UnsubscribePrintheadHeaterEvents(IDictionary<IHeater, int> subscribedPrintheads)
    {
      foreach (var printhead in subscribedPrintheads)
      {
        printhead.Key.RemoveFromHeaterClients(this);
      }
      subscribedPrintheads.Clear();
    }
    #endregion Override ManagerBase
  }
}
