/*
 * Edits an IgnoreError operation step: an error code taken from a supplied table of errors, and
 * whether ignoring is on or off. The table maps codes to Error objects. Errors and
 * ErrorsForDisplay build sorted views of it, and SelectedCode and SelectedErrorForDisplay move the
 * selection by code or by description. The constructor first selects the None code when the table
 * has it, then Reset applies any stored Configuration. HasChanges compares code and type with
 * Configuration, Cancel reverts through Reset, and CreateConfiguration builds and stores a new
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Services.Errors;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Primitives;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
  public class IgnoreErrorViewModel : PrimitiveViewModel, IIgnoreErrorViewModel, IIgnoreError
  {
    /// <summary>
    /// The reference is held as passed; a null table gives empty views and leaves the selection at
    /// 0.
    /// </summary>
    private readonly IDictionary<uint, Error> _errorTable;
    private uint _selectedCode;
    private IgnoreErrorType _ignoreErrorType;
    public IgnoreErrorViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IDictionary<uint, Error> errorTable,
      IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
      : base(OperationPrimitive.IgnoreError, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
      _errorTable = errorTable;
      // Selects the None code only when the table contains it; otherwise the selection stays 0
      // unless Reset changes it.
      var error = Errors.FirstOrDefault(i => i.Code == CycloneErrorsAlerts.None.Code);
      if(error != null) SelectedCode = error.Code;
      Reset();
    }

    private void Reset()
    {
      var op = Configuration as IIgnoreErrorConfiguration;
      if (op != null)
      {
        // A stored code of 0 means no code was chosen; the selection then returns to 0.
        if (op.ErrorCode != 0)
        {
          var errorLogItem = Errors.FirstOrDefault(i => i.Code == op.ErrorCode);
          if (errorLogItem != null)
          {
            SelectedCode = errorLogItem.Code;
          }
        }
        else
        {
          SelectedCode = 0;
        }

        _ignoreErrorType = op.IgnoreErrorType;
        NotifyTypeChanged();
      }
    }

    public bool SelectIgnoreOn
    {
      get { return _ignoreErrorType == IgnoreErrorType.On; }
      // Only a true write selects; a false write from an unchecked radio is ignored, and the pair
      // is refreshed through NotifyTypeChanged.
      set { if (!value) return; _ignoreErrorType = IgnoreErrorType.On; NotifyTypeChanged(); }
    }

    public bool SelectIgnoreOff
    {
      get { return _ignoreErrorType == IgnoreErrorType.Off; }
      set { if (!value) return; _ignoreErrorType = IgnoreErrorType.Off; NotifyTypeChanged(); }
    }

    private void NotifyTypeChanged()
    {
      NotifyPropertyChanged("SelectIgnoreOn", "NotifyTypeChanged");
      NotifyPropertyChanged("SelectIgnoreOff", "NotifyTypeChanged");
    }

    public IOrderedEnumerable<Error> Errors
    {
      get
      {
        // A new collection is built on every read from new Error objects carrying the table's code
        // and description; e.g. codes 5 "Door" and 2 "Belt" come back as Belt, then Door.
        var collection = new System.Collections.ObjectModel.ObservableCollection<Error>();
        if (_errorTable != null)
        {
          foreach (var kvp in _errorTable)
          {
            collection.Add(new Error(kvp.Value.Code, kvp.Value.Description, null));
          }
        }

        return collection.OrderBy(i => i.Description);
      }
    }

    public uint SelectedCode
    {
      get { return _selectedCode; }
      set
      {
        _selectedCode = value;
        NotifyPropertyChanged("", "SelectedCode");
      }
    }

    public IList<string> ErrorsForDisplay
    {
      get
      {
        // Gives only the descriptions, sorted by the default string order; these are the strings
        // that SelectedErrorForDisplay matches on.
        return _errorTable != null ? _errorTable.Select(error => error.Value.Description).OrderBy(i => i).ToList() : new List<string>();
      }
    }

    public string SelectedErrorForDisplay
    {
      get
      {
        // An unknown code yields the default pair, whose null value gives a null result; with
        // no table the result is null.
        string error = _errorTable?.FirstOrDefault(error => error.Key.Equals(_selectedCode)).Value?.Description;
        return error;
      }
      set
      {
        // Takes the first pair whose description equals the value; with no match the default pair
        // gives key 0, and with no table the ?? gives 0.
        _selectedCode = _errorTable?.FirstOrDefault(error => error.Value.Description.Equals(value)).Key ?? 0;
        NotifyPropertyChanged("", "SelectedErrorForDisplay");
        NotifyPropertyChanged("CanSendError", "SelectedErrorForDisplay");
      }
    }

    public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
    {
      Configuration = OperationConfigurationFactory.CreateIgnoreErrorConfiguration(Alias, id, nextId, _ignoreErrorType, _selectedCode);
      return Configuration;
    }

    public override bool HasChanges
    {
      get
      {
        var changes = false;
        var op = Configuration as IIgnoreErrorConfiguration;
        if (op != null)
        {
          // Worked cases: stored 7 and selected 7 is no code change; stored 7 and selected 3 is a
          // change; stored 0 and selected 3 is a change; stored 0 and selected 0 is none.
          if ((op.ErrorCode != 0 && op.ErrorCode != _selectedCode) || (op.ErrorCode == 0 && _selectedCode != 0) ||
              _ignoreErrorType != op?.IgnoreErrorType)
          {
            changes = true;
          }
        }
        return base.HasChanges || changes;
      }
    }

    public override void Cancel()
    {
      // Reverting goes through Reset, which keeps the current selection when the stored code is no
      // longer in the table.
      if (HasChanges)
      {
        base.Cancel();
        Reset();
      }
    }

  }
}
