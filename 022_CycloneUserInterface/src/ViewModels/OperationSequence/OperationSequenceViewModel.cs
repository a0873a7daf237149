using System.Windows;
using System.Windows.Shapes;
using Common.Business;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Controls.DrawingOperations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Models;
using Cyclone.UserInterface.Interfaces.Operations;

namespace Cyclone.UserInterface.ViewModels.OperationSequence;

/// <summary>
/// Editor of one operation sequence: builds its steps on the drag canvas from the stored
/// configuration, links them as the user picks an out and then an in connector, and saves them
/// through its model.
/// </summary>
public class OperationSequenceViewModel : ViewModelBase, IOperationSequenceViewModel
{
    private readonly IOperationConfigurationFactory _operationConfigurationFactory;
    private readonly IMaintenanceSequencesAdapter _maintenanceSequencesAdapter;
    private readonly IViewModelFactory _viewModelFactory;
    private readonly IDragCanvas _dragCanvas;
    private readonly IDrawingOperatorFactory _drawingOperatorFactory;
    private readonly IUIModelFactory _uiModelFactory;
    private readonly Guid _guid;
    private string _name;
    private string _description;
    private bool _inUse;
    private uint _alert;
    private uint _retries;
    private Connection _pendingConnection;
    private int _savedCount;

    public OperationSequenceViewModel(OperationSequenceType operationSequenceType, string name, Guid guid, IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory)
        : base(nameof(OperationSequenceViewModel))
    {
        SequenceType = operationSequenceType;
        _name = name;
        _guid = guid;
        _operationConfigurationFactory = operationConfigurationFactory;
        _maintenanceSequencesAdapter = maintenanceSequencesAdapter;
        _viewModelFactory = viewModelFactory;
        _dragCanvas = dragCanvas;
        _drawingOperatorFactory = drawingOperatorFactory;
        _uiModelFactory = uiModelFactory;
        OperationViewModels = new List<IOperationViewModel>();
    }

    public OperationSequenceViewModel(OperationSequenceType operationSequenceType, IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory, IOperationSequenceConfiguration configuration)
        : this(operationSequenceType, configuration?.Name, configuration?.Guid ?? Guid.NewGuid(), operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory)
    {
        OperationSequenceConfiguration = configuration;
        _description = configuration?.Description;
        _inUse = configuration?.InUse ?? false;
        _alert = configuration?.ScheduledAlert ?? 0;
        _retries = configuration?.Retries ?? 0;
    }

    public OperationSequenceType SequenceType { get; }

    public string Name
    {
        get => _name;
        set
        {
            _name = value;
            NotifyPropertyChanged();
        }
    }

    public string Description
    {
        get => _description;
        set
        {
            _description = value;
            NotifyPropertyChanged();
        }
    }

    public bool InUse
    {
        get => _inUse;
        set
        {
            _inUse = value;
            NotifyPropertyChanged();
        }
    }

    public uint Alert
    {
        get => _alert;
        set
        {
            _alert = value;
            NotifyPropertyChanged();
        }
    }

    public uint Retries
    {
        get => _retries;
        set
        {
            _retries = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Embedded sequence branches take the interval of in-job sequences, which allow them alone.
    /// </summary>
    public virtual IEnumerable<OperationPrimitive> ExcludedPrimitives => new List<OperationPrimitive> { OperationPrimitive.InJobBranch };

    public IDrawingOperator SequenceDrawingOperator { get; private set; }

    public IOperationSequenceConfiguration OperationSequenceConfiguration { get; protected set; }

    public IList<IOperationViewModel> OperationViewModels { get; }

    protected IOperationSequenceModel Model { get; private set; }

    public OperationPrimitive Operation { get; set; } = OperationPrimitive.None;

    /// <summary>
    /// A sequence has no step configuration of its own.
    /// </summary>
    public IOperationConfiguration Configuration => null;

    /// <summary>
    /// The sequence is named by its alias among the steps on the canvas.
    /// </summary>
    public string Alias
    {
        get => Name;
        set => Name = value;
    }

    public bool IsDirty => OperationViewModels.Any(i => i.IsDirty);

    /// <summary>
    /// A new sequence has changes once it holds a step; a stored one when its fields, its steps
    /// or their links differ from what was loaded or last saved.
    /// </summary>
    public virtual bool HasChanges
    {
        get
        {
            var steps = Model?.Sequence.Where(i => i != SequenceDrawingOperator).ToList() ?? new List<IDrawingOperator>();
            var configuration = OperationSequenceConfiguration;
            if (configuration == null)
            {
                return steps.Any();
            }

            return Name != configuration.Name || Description != configuration.Description || InUse != configuration.InUse
                   || Alert != configuration.ScheduledAlert || Retries != configuration.Retries
                   || Model.Sequence.Count != _savedCount
                   || steps.Any(i => i.HasChanges || i.OperationViewModel?.HasChanges == true);
        }
    }

    public void Initialize()
    {
        Model = _uiModelFactory.CreateOperationSequenceModel(this, _operationConfigurationFactory, _maintenanceSequencesAdapter, _guid);
        Load();
    }

    public IDrawingOperator AddDrawingOperator(OperationPrimitive type, IOperationConfiguration config = null)
    {
        var interval = (this as IInJobMaintenanceSequenceViewModel)?.Interval ?? TimeSpan.Zero;
        var drawingOperator = _drawingOperatorFactory.Create(type, _viewModelFactory, _operationConfigurationFactory, _maintenanceSequencesAdapter, _dragCanvas, Name, interval, config);
        drawingOperator.CreateOperationalViewModel();

        // A new step goes under the lowest one; a stored step is moved to its place when loaded.
        var lowest = Model.Sequence.OrderBy(i => i.Origin.Y + i.Height).Last();
        ((DrawingOperator)drawingOperator).X = lowest.Origin.X;
        ((DrawingOperator)drawingOperator).Y = lowest.Origin.Y + lowest.Height + 30;

        Attach(drawingOperator);
        OperationViewModels.Add(drawingOperator.OperationViewModel);
        return drawingOperator;
    }

    public IDrawingOperator AddLogical(OperationPrimitive type, IOperationConfiguration configuration = null)
    {
        return AddDrawingOperator(type, configuration);
    }

    /// <summary>
    /// Puts the steps on the canvas and draws their links.
    /// </summary>
    public void Draw()
    {
        foreach (var element in Model.Sequence.OfType<UIElement>())
        {
            if (!_dragCanvas.Contains(element))
            {
                _dragCanvas.Add(element);
            }
        }

        Model.Refresh();
    }

    /// <summary>
    /// Takes the steps and their links off the canvas; disposing a shape only removes it and its
    /// lines, which keep their curves for the next Draw.
    /// </summary>
    public void Undraw()
    {
        _pendingConnection?.Unselect();
        _pendingConnection = null;
        foreach (var drawingOperator in Model.Sequence)
        {
            drawingOperator.Dispose();
        }
    }

    public virtual string SaveSequence(string currentSequenceName)
    {
        var message = Model.SaveSequence(Name, Description, InUse, Alert, Retries, currentSequenceName);
        if (message == string.Empty)
        {
            OperationSequenceConfiguration = Model.OperationSequence;
            SaveOperations();
        }

        return message;
    }

    /// <summary>
    /// Deletes a selected link (its line) or a step with every link into and out of it; the
    /// sequence's own shape stays.
    /// </summary>
    public void Delete(UIElement control)
    {
        var connections = Model.Sequence.SelectMany(i => i.Connections).ToList();
        if (control is Path line)
        {
            connections.FirstOrDefault(i => i.HasLine(line))?.ClearLine();
            return;
        }

        if (!(control is IDrawingOperator drawingOperator) || drawingOperator == SequenceDrawingOperator)
        {
            return;
        }

        foreach (var connection in connections.Where(i => i.Destination?.Origin == drawingOperator))
        {
            connection.ClearLine();
        }

        drawingOperator.Dispose();
        Model.Remove(drawingOperator);
        OperationViewModels.Remove(drawingOperator.OperationViewModel);
        drawingOperator.OperationViewModel?.Dispose();
    }

    /// <summary>
    /// A selected line is highlighted and every other line unselected; selecting a step unselects
    /// all lines. Other canvas children (curve thumbs, arrows) leave the selection as it is.
    /// </summary>
    public void ProcessSelection(UIElement selection)
    {
        if (selection is Path line)
        {
            var connection = Model.Sequence.SelectMany(i => i.Connections).FirstOrDefault(i => i.HasLine(line));
            Model.UnselectAll(connection);
            connection?.SelectLine();
        }
        else if (selection is IDrawingOperator)
        {
            Model.UnselectAll(null);
        }
    }

    public void UpdateName(string newName)
    {
        Name = newName;
    }

    /// <summary>
    /// Makes the saved state of the links the new baseline for HasChanges.
    /// </summary>
    public void SaveOperations()
    {
        foreach (var drawingOperator in Model.Sequence)
        {
            drawingOperator.Save();
        }

        _savedCount = Model.Sequence.Count;
    }

    public string TestSafeDelete()
    {
        return Model.TestSafeDelete();
    }

    /// <summary>
    /// Numbers the steps in sequence order without saving.
    /// </summary>
    public void EnumerateSequence()
    {
        Model.EnumerateSequence();
    }

    public void InitializeData()
    {
    }

    /// <summary>
    /// Restores the stored fields and rebuilds the steps from the stored configuration.
    /// </summary>
    public virtual void Cancel()
    {
        var configuration = OperationSequenceConfiguration;
        if (configuration != null)
        {
            Name = configuration.Name;
            Description = configuration.Description;
            InUse = configuration.InUse;
            Alert = configuration.ScheduledAlert;
            Retries = configuration.Retries;
        }

        var isDrawn = _dragCanvas.Contains((UIElement)SequenceDrawingOperator);
        Clear();
        Load();
        if (isDrawn)
        {
            Draw();
        }
    }

    public virtual void Dispose()
    {
        Clear();
    }

    private void Clear()
    {
        Undraw();
        foreach (var operationViewModel in OperationViewModels)
        {
            operationViewModel?.Dispose();
        }

        OperationViewModels.Clear();
        Model.Sequence.Clear();
    }

    /// <summary>
    /// Builds the sequence shape and one shape per stored step, links each stored link to the
    /// step its configuration names and leaves them all off the canvas.
    /// </summary>
    private void Load()
    {
        SequenceDrawingOperator = _drawingOperatorFactory.CreateSequenceDrawingOperator(this, _viewModelFactory, _dragCanvas);
        ((DrawingOperator)SequenceDrawingOperator).X = 600;
        ((DrawingOperator)SequenceDrawingOperator).Y = 20;
        Attach(SequenceDrawingOperator);

        var configurations = OperationSequenceConfiguration?.OperationConfigurations ?? new List<IOperationConfiguration>();
        var steps = new Dictionary<int, IDrawingOperator>();
        foreach (var configuration in configurations)
        {
            steps[configuration.Index] = AddDrawingOperator(configuration.Primitive, configuration);
        }

        foreach (var configuration in configurations)
        {
            var step = steps[configuration.Index];
            var targets = Targets(configuration).GetEnumerator();
            var links = configuration.ConnectionConfigurations ?? new List<IConnectionConfiguration>();
            for (var i = 0; i < links.Count && i < step.Connections.Count; i++)
            {
                // Only links that were active are stored; they follow the targets in order.
                if (links[i] != null && targets.MoveNext() && steps.TryGetValue(targets.Current, out var target))
                {
                    step.Connections[i].Destination = target.Connections.First(c => c.Type == ConnectionType.In);
                }
            }

            step.ApplyConfiguration();
        }

        // The first step has index 1; the sequence shape sits above it.
        if (steps.TryGetValue(1, out var first))
        {
            SequenceDrawingOperator.Connections[0].Destination = first.Connections.First(c => c.Type == ConnectionType.In);
            ((DrawingOperator)SequenceDrawingOperator).X = first.Origin.X;
            ((DrawingOperator)SequenceDrawingOperator).Y = first.Origin.Y - 60;
        }

        _savedCount = Model.Sequence.Count;
        Undraw();
    }

    /// <summary>
    /// The indexes of the steps a stored step links to, in the order of its out connectors.
    /// </summary>
    private static IEnumerable<int> Targets(IOperationConfiguration configuration)
    {
        switch (configuration)
        {
            case IRepeatConfiguration repeat:
                return new[] { repeat.NextOperationIndex, repeat.RepeatOperationIndex }.Where(i => i >= 0);
            case IPromptYesNoConfiguration yesNo:
                return new[] { yesNo.NoOperationIndex, yesNo.YesOperationIndex }.Where(i => i >= 0);
            case IConditionalConfiguration conditional:
                return new[] { conditional.NotOkOperationIndex, conditional.OkOperationIndex }.Where(i => i >= 0);
            case ISelectionConfiguration selection:
                return selection.Labels.Select(i => i.Value);
            case ILoopFromListConfiguration loop:
                return new[] { loop.DefaultLabel.Value }.Where(i => i >= 0).Concat(loop.Labels.Select(i => i.Value));
            case IEmbeddedSequenceBranchConfiguration branch:
                return branch.Sequences.Select(i => i.Item2);
            default:
                return new[] { configuration.NextOperationIndex };
        }
    }

    private void Attach(IDrawingOperator drawingOperator)
    {
        ((DrawingOperator)drawingOperator).ConnectionSelected += OnConnectionSelected;
        Model.Add(drawingOperator);
    }

    /// <summary>
    /// An out connector picked and then an in connector links the two; a linked out connector is
    /// relinked. Linking the last free connector of a fan-out step adds the next one.
    /// </summary>
    private void OnConnectionSelected(object sender, Connection connection)
    {
        if (connection == null)
        {
            return;
        }

        if (!connection.IsSelected)
        {
            if (connection == _pendingConnection)
            {
                _pendingConnection = null;
            }

            return;
        }

        if (connection.Type != ConnectionType.In)
        {
            _pendingConnection?.Unselect();
            _pendingConnection = connection;
            return;
        }

        connection.Unselect();
        var source = _pendingConnection;
        _pendingConnection = null;
        if (source == null)
        {
            return;
        }

        source.Unselect();
        if (source.IsActive)
        {
            source.ClearLine();
        }

        // Unlinking a fan-out connector removes it from its step.
        if (!source.Origin.Connections.Contains(source))
        {
            return;
        }

        source.Destination = connection;
        source.DrawLine(source.Origin.Origin);
        if (source.Type == ConnectionType.OutMany && source == source.Origin.Connections.Last())
        {
            ((source.Origin as ISelectionDrawingOperator)?.MultiConnection ?? (source.Origin as ILoopFromListDrawingOperator)?.MultiConnection)?.Add();
        }
    }
}
