/*
 * Base view model for one operation, holding its primitive, its configuration and an editable
 * Alias. HasChanges and Cancel compare and restore Alias against the configuration, while
 * InitializeData and Dispose are empty hooks that subclasses may override.
 */
using Cyclone.UserInterface.Interfaces.Operations;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.OperationSequence;

public class OperationViewModel : ViewModelBase, IOperationViewModel
{
    private OperationPrimitive _operation;
    private string _alias;

    /// <summary>
    /// The primitive's name goes to the base. Alias starts as the configuration's alias, or null
    /// when there is no configuration.
    /// </summary>
    public OperationViewModel(OperationPrimitive primitive, IOperationConfiguration configuration) : base(primitive.ToString())
    {
        Operation = primitive;
        Configuration = configuration;
        Alias = configuration?.Alias;
    }

    public OperationPrimitive Operation
    {
        get => _operation;
        set
        {
            _operation = value;
            NotifyPropertyChanged("", nameof(Operation));
        }
    }
    public string Alias
    { 
        get => _alias;
        set
        {
            _alias = value;
            NotifyPropertyChanged("", nameof(Alias));
        }
    }
    /// <summary>
    /// Without a configuration nothing counts as changed; aliases compare by exact string equality.
    /// </summary>
    public virtual bool HasChanges => Configuration != null && _alias != Configuration.Alias;
    public virtual void Cancel()
    {
        // Goes through the property so a change is raised for Alias.
        if(Configuration != null) Alias = Configuration.Alias;
    }

    public virtual void InitializeData()
    {

    }

    public bool IsDirty { get; set; }
    public IOperationConfiguration Configuration { get; set; }
    public virtual void Dispose()
    {

    }
}
