/*
 * Edits a HaspFile operation step: which one of seven HASP file operations to run, plus a version
 * and a serial text entered by the user. The operation lives in one field that seven boolean flags
 * expose as a radio group, and each flag setter and Cancel rely on NotifyTypeChanged to refresh
 * all seven. The constructor and Cancel load the field and both texts from a configuration, and
 * HasChanges compares all three with Configuration. CreateConfiguration builds a new configuration
 * from them and stores it as Configuration.
 */
using System.Threading;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
  public class HaspFileViewModel : PrimitiveViewModel, IHaspFile
  {
    private string _enteredSerial;
    private string _enteredVersion;
    /// <summary>
    /// This field is set directly rather than through a flag, so after assigning it
    /// NotifyTypeChanged must be called for the flags to show the new value.
    /// </summary>
    private HaspFileOperation _haspFileOperation;

    public HaspFileViewModel(CancellationTokenSource tokenSource,
      IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null)
      : base(
        OperationPrimitive.HaspFile, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
      // Uses the passed configuration when there is one, else the factory's stored HaspFile
      // configuration; any other type leaves the operation at its default and both texts null.
      var op = (opConfiguration ?? operationConfigurationFactory.GetConfiguration(OperationPrimitive.HaspFile)) as IHaspFileConfiguration;
      if (op != null)
      {
        _haspFileOperation = op.HaspFileOperation;
        // The text setters notify even when the value is unchanged, since they have no equality
        // check.
        EnteredVersion = op.EnteredVersion;
        EnteredSerial = op.EnteredSerial;
      }
    }

    /// <summary>
    /// Each operation flag selects its operation only when true is written, so a binding that
    /// writes false from an unchecked radio does not switch to it.
    /// </summary>
    public bool Initialize
    {
      get { return _haspFileOperation == HaspFileOperation.Initialize; }
      set
      {
        if (!value) return;
        _haspFileOperation = HaspFileOperation.Initialize;
        NotifyTypeChanged();
      }
    }
    public bool CopyDataFromHaspToDb
    {
      get { return _haspFileOperation == HaspFileOperation.CopyDataFromHaspToDb; }
      set
      {
        if (!value) return;
        _haspFileOperation = HaspFileOperation.CopyDataFromHaspToDb;
        NotifyTypeChanged();
      }
    }
    public bool CopyDataFromDbToHasp
    {
      get { return _haspFileOperation == HaspFileOperation.CopyDataFromDbToHasp; }
      set
      {
        if (!value) return;
        _haspFileOperation = HaspFileOperation.CopyDataFromDbToHasp;
        NotifyTypeChanged();
      }
    }
    public bool ResetFile
    {
      get { return _haspFileOperation == HaspFileOperation.ResetFile; }
      set
      {
        if (!value) return;
        _haspFileOperation = HaspFileOperation.ResetFile;
        NotifyTypeChanged();
      }
    }
    public bool ResetFileWithoutPrinterSerialNumber
    {
      get { return _haspFileOperation == HaspFileOperation.ResetFileWithoutPrinterSerialNumber; }
      set
      {
        if (!value) return;
        _haspFileOperation = HaspFileOperation.ResetFileWithoutPrinterSerialNumber;
        NotifyTypeChanged();
      }
    }
    /// <summary>
    /// Maps to HaspFileOperation.SetSerialNumber; the entered serial is kept whichever operation is
    /// selected and goes into every created configuration.
    /// </summary>
    public bool SetSerial
    {
      get { return _haspFileOperation == HaspFileOperation.SetSerialNumber; }
      set
      {
        if (!value) return;
        _haspFileOperation = HaspFileOperation.SetSerialNumber;
        NotifyTypeChanged();
      }
    }
    public string EnteredSerial
    {
      get { return _enteredSerial; }
      set
      {
        _enteredSerial = value;
        NotifyPropertyChanged("", "EnteredSerial");
      }
    }
    public bool SetVersion
    {
      get { return _haspFileOperation == HaspFileOperation.SetVersionNumber; }
      set
      {
        if (!value) return;
        _haspFileOperation = HaspFileOperation.SetVersionNumber;
        NotifyTypeChanged();
      }
    }
    public string EnteredVersion
    {
      get { return _enteredVersion; }
      set
      {
        _enteredVersion = value;
        NotifyPropertyChanged("", "EnteredVersion");
      }
    }

    private void NotifyTypeChanged()
    {
      NotifyPropertyChanged("Initialize", "NotifyTypeChanged");
      NotifyPropertyChanged("CopyDataFromHaspToDb", "NotifyTypeChanged");
      NotifyPropertyChanged("CopyDataFromDbToHasp", "NotifyTypeChanged");
      NotifyPropertyChanged("ResetFile", "NotifyTypeChanged");
      NotifyPropertyChanged("ResetFileWithoutPrinterSerialNumber", "NotifyTypeChanged");
      NotifyPropertyChanged("SetSerial", "NotifyTypeChanged");
      NotifyPropertyChanged("SetVersion", "NotifyTypeChanged");
    }

    public override bool HasChanges
    {
      get
      {
        var changes = false;
        var op = Configuration as IHaspFileConfiguration;
        if (op != null)
        {
          // Strings compare by value, but null and empty differ: a stored null serial against an
          // entered empty one counts as a change.
          if (_haspFileOperation != op.HaspFileOperation || EnteredVersion != op.EnteredVersion || EnteredSerial != op.EnteredSerial)
          {
            changes = true;
          }
        } 
        return base.HasChanges || changes;
      }
    }
    public override void Cancel()
    {
      // Runs base.Cancel and restores the fields every time, without checking HasChanges first.
      base.Cancel();
      var op = Configuration as IHaspFileConfiguration;
      if (op != null)
      {
        // The field is assigned directly, so NotifyTypeChanged follows to refresh the seven flags.
        _haspFileOperation = op.HaspFileOperation;
        NotifyTypeChanged();
        EnteredVersion = op.EnteredVersion;
        EnteredSerial = op.EnteredSerial;
      }
    }

    public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
    {
      // Passes every entered value, whichever operation is selected; the result replaces
      // Configuration, so this override reports no change again until something is edited.
      Configuration = OperationConfigurationFactory.CreateHaspFileConfiguration(Alias, id, nextId, _haspFileOperation, EnteredVersion, EnteredSerial);
      return Configuration;
    }
  }
}
