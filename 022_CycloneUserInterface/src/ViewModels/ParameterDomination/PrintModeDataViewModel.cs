/*
 * Holds an editable copy of one print mode record. The constructor loads every value from the
 * wrapped IPrintModeData through Cancel. The UI then edits these copies through setters that raise
 * change notifications, and Save writes them back. HasChanges compares the copies with the record
 * so a table can tell whether saving would alter anything. The record is read or written only by
 * Save, Cancel and HasChanges, so edits stay local until Save runs.
 */
using System;
using Cyclone.UserInterface.Interfaces.ParameterDomination;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Helpers;

namespace Cyclone.UserInterface.ViewModels.ParameterDomination;

public class PrintModeDataViewModel : ViewModelBase, IPrintModeDataViewModel
{
	/// <summary>
	/// The record being edited. It is set once in the constructor, is never null, and is read again
	/// by Cancel and HasChanges, so edits are always measured against its current values.
	/// </summary>
	private readonly IPrintModeData _printModeData;

	private string _name;

	private float _layerHeight;

	private int _radialDPI;

	private int _tangentialDPI;

	private int _travelsPerSwath;

	private int _numberOfNozzlesForScattering;

	private float _rollerWastePercent;

	private int _fireFrequency;

	private int _interlaceVector0;

	private int _interlaceVector1;

	private int _interlaceVector2;

	private int _interlaceVector3;

	private int _interlaceVector4;

	private int _interlaceVector5;

	private int _interlaceVector6;

	private int _interlaceVector7;

	private string _parentPrintMode;

	private string _standardPrintMode;

	private bool _visibleToGui;

	/// <summary>
	/// Exposes the wrapped record so a table can gather every row's record after each row's Save
	/// and pass them on in one batch.
	/// </summary>
	public IPrintModeData PrintModeData => _printModeData;

	public string Name
	{
		get
		{
			return _name;
		}
		set
		{
			// Like every setter here, this stores the value and notifies only when it differs, so
			// Cancel re-applying unchanged values fires nothing.
			if (!(value == _name))
			{
				_name = value;
				NotifyPropertyChanged("", "Name");
			}
		}
	}

	public float LayerHeight
	{
		get
		{
			return _layerHeight;
		}
		set
		{
			// Exact float comparison. Since NaN == NaN is false, assigning NaN notifies every
			// time. A difference in the last bit also notifies here, even where HasChanges treats
			// the two values as equal.
			if (!(value == _layerHeight))
			{
				_layerHeight = value;
				NotifyPropertyChanged("", "LayerHeight");
			}
		}
	}

	public int RadialDPI
	{
		get
		{
			return _radialDPI;
		}
		set
		{
			if (value != _radialDPI)
			{
				_radialDPI = value;
				NotifyPropertyChanged("", "RadialDPI");
			}
		}
	}

	public int TangentialDPI
	{
		get
		{
			return _tangentialDPI;
		}
		set
		{
			if (value != _tangentialDPI)
			{
				_tangentialDPI = value;
				NotifyPropertyChanged("", "TangentialDPI");
			}
		}
	}

	public int TravelsPerSwath
	{
		get
		{
			return _travelsPerSwath;
		}
		set
		{
			if (value != _travelsPerSwath)
			{
				_travelsPerSwath = value;
				NotifyPropertyChanged("", "TravelsPerSwath");
			}
		}
	}

	public int NumberOfNozzlesForScattering
	{
		get
		{
			return _numberOfNozzlesForScattering;
		}
		set
		{
			if (value != _numberOfNozzlesForScattering)
			{
				_numberOfNozzlesForScattering = value;
				NotifyPropertyChanged("", "NumberOfNozzlesForScattering");
			}
		}
	}

	public float RollerWastePercent
	{
		get
		{
			return _rollerWastePercent;
		}
		set
		{
			if (!(value == _rollerWastePercent))
			{
				_rollerWastePercent = value;
				NotifyPropertyChanged("", "RollerWastePercent");
			}
		}
	}

	public int FireFrequency
	{
		get
		{
			return _fireFrequency;
		}
		set
		{
			if (value != _fireFrequency)
			{
				_fireFrequency = value;
				NotifyPropertyChanged("", "FireFrequency");
			}
		}
	}

	/// <summary>
	/// The eight interlace values are separate properties rather than an array. Save, Cancel and
	/// HasChanges each handle them one by one, so adding another means changing all three.
	/// </summary>
	public int InterlaceVector0
	{
		get
		{
			return _interlaceVector0;
		}
		set
		{
			if (value != _interlaceVector0)
			{
				_interlaceVector0 = value;
				NotifyPropertyChanged("", "InterlaceVector0");
			}
		}
	}

	public int InterlaceVector1
	{
		get
		{
			return _interlaceVector1;
		}
		set
		{
			if (value != _interlaceVector1)
			{
				_interlaceVector1 = value;
				NotifyPropertyChanged("", "InterlaceVector1");
			}
		}
	}

	public int InterlaceVector2
	{
		get
		{
			return _interlaceVector2;
		}
		set
		{
			if (value != _interlaceVector2)
			{
				_interlaceVector2 = value;
				NotifyPropertyChanged("", "InterlaceVector2");
			}
		}
	}

	public int InterlaceVector3
	{
		get
		{
			return _interlaceVector3;
		}
		set
		{
			if (value != _interlaceVector3)
			{
				_interlaceVector3 = value;
				NotifyPropertyChanged("", "InterlaceVector3");
			}
		}
	}

	public int InterlaceVector4
	{
		get
		{
			return _interlaceVector4;
		}
		set
		{
			if (value != _interlaceVector4)
			{
				_interlaceVector4 = value;
				NotifyPropertyChanged("", "InterlaceVector4");
			}
		}
	}

	public int InterlaceVector5
	{
		get
		{
			return _interlaceVector5;
		}
		set
		{
			if (value != _interlaceVector5)
			{
				_interlaceVector5 = value;
				NotifyPropertyChanged("", "InterlaceVector5");
			}
		}
	}

	public int InterlaceVector6
	{
		get
		{
			return _interlaceVector6;
		}
		set
		{
			if (value != _interlaceVector6)
			{
				_interlaceVector6 = value;
				NotifyPropertyChanged("", "InterlaceVector6");
			}
		}
	}

	public int InterlaceVector7
	{
		get
		{
			return _interlaceVector7;
		}
		set
		{
			if (value != _interlaceVector7)
			{
				_interlaceVector7 = value;
				NotifyPropertyChanged("", "InterlaceVector7");
			}
		}
	}

	/// <summary>
	/// Only read from the record: Cancel loads it, but Save and HasChanges leave it out, so
	/// changing it neither reaches the record nor counts as an edit.
	/// </summary>
	public string ParentPrintMode
	{
		get
		{
			return _parentPrintMode;
		}
		set
		{
			if (!(value == _parentPrintMode))
			{
				_parentPrintMode = value;
				NotifyPropertyChanged("", "ParentPrintMode");
			}
		}
	}

	/// <summary>
	/// Handled the same way as ParentPrintMode: loaded by Cancel, skipped by Save and HasChanges.
	/// </summary>
	public string StandardPrintMode
	{
		get
		{
			return _standardPrintMode;
		}
		set
		{
			if (!(value == _standardPrintMode))
			{
				_standardPrintMode = value;
				NotifyPropertyChanged("", "StandardPrintMode");
			}
		}
	}

	/// <summary>
	/// Save writes this back, and HasChanges checks it on its own, outside the main comparison.
	/// </summary>
	public bool VisibleToGui
	{
		get
		{
			return _visibleToGui;
		}
		set
		{
			if (value != _visibleToGui)
			{
				_visibleToGui = value;
				NotifyPropertyChanged("", "VisibleToGui");
			}
		}
	}

	/// <summary>
	/// The two float values use Equals7DigitPrecision instead of ==, so rounding noise in
	/// LayerHeight or RollerWastePercent does not count as an edit, even though their setters
	/// notify on any exact difference. VisibleToGui is joined with || after the negated
	/// conjunction. For example, if every field matches except a flipped VisibleToGui, the result
	/// is !(true) || true, which is true.
	/// </summary>
	public bool HasChanges
    => !(Name == _printModeData.Name && RadialDPI == _printModeData.RadialDPI
                                     && TangentialDPI == _printModeData.TangentialDPI
                                     && TravelsPerSwath == _printModeData.TravelsPerSwath
                                     && NumberOfNozzlesForScattering ==
                                     _printModeData.NumberOfNozzlesForScattering
                                     && FireFrequency == _printModeData.FireFrequency
                                     && InterlaceVector0 == _printModeData.InterlaceVector0
                                     && InterlaceVector1 == _printModeData.InterlaceVector1
                                     && InterlaceVector2 == _printModeData.InterlaceVector2
                                     && InterlaceVector3 == _printModeData.InterlaceVector3
                                     && InterlaceVector4 == _printModeData.InterlaceVector4
                                     && InterlaceVector5 == _printModeData.InterlaceVector5
                                     && InterlaceVector6 == _printModeData.InterlaceVector6
                                     && InterlaceVector7 == _printModeData.InterlaceVector7
                                     && LayerHeight.Equals7DigitPrecision(_printModeData.LayerHeight)
                                     && RollerWastePercent.Equals7DigitPrecision(_printModeData
                                         .RollerWastePercent))
       || VisibleToGui != _printModeData.VisibleToGui;

    /// <summary>
    /// A null record throws at once, because every other member reads it. Cancel then fills the
    /// fields and raises a notification for each value that differs from its field default, such as
    /// a RadialDPI of 600 replacing 0.
    /// </summary>
    public PrintModeDataViewModel(IPrintModeData printModeData)
		: base("PrintModeDataViewModel")
	{
		if (printModeData == null)
		{
			throw new ArgumentNullException("printModeData");
		}
		_printModeData = printModeData;
		Cancel();
	}

	/// <summary>
	/// Only copies the edited values into the record. Sending the record anywhere is up to the
	/// caller, as the print mode table does after calling Save on every row.
	/// </summary>
	public void Save()
	{
		_printModeData.Name = Name;
		_printModeData.LayerHeight = LayerHeight;
		_printModeData.RadialDPI = RadialDPI;
		_printModeData.TangentialDPI = TangentialDPI;
		_printModeData.TravelsPerSwath = TravelsPerSwath;
		_printModeData.NumberOfNozzlesForScattering = NumberOfNozzlesForScattering;
		_printModeData.RollerWastePercent = RollerWastePercent;
		_printModeData.FireFrequency = FireFrequency;
		_printModeData.InterlaceVector0 = InterlaceVector0;
		_printModeData.InterlaceVector1 = InterlaceVector1;
		_printModeData.InterlaceVector2 = InterlaceVector2;
		_printModeData.InterlaceVector3 = InterlaceVector3;
		_printModeData.InterlaceVector4 = InterlaceVector4;
		_printModeData.InterlaceVector5 = InterlaceVector5;
		_printModeData.InterlaceVector6 = InterlaceVector6;
		_printModeData.InterlaceVector7 = InterlaceVector7;
		_printModeData.VisibleToGui = VisibleToGui;
	}

	/// <summary>
	/// Overwrites every edit with the record's values, including the two fields Save never writes.
	/// It also serves as the constructor's initial load.
	/// </summary>
	public void Cancel()
	{
		Name = _printModeData.Name;
		LayerHeight = _printModeData.LayerHeight;
		RadialDPI = _printModeData.RadialDPI;
		TangentialDPI = _printModeData.TangentialDPI;
		TravelsPerSwath = _printModeData.TravelsPerSwath;
		NumberOfNozzlesForScattering = _printModeData.NumberOfNozzlesForScattering;
		RollerWastePercent = _printModeData.RollerWastePercent;
		FireFrequency = _printModeData.FireFrequency;
		InterlaceVector0 = _printModeData.InterlaceVector0;
		InterlaceVector1 = _printModeData.InterlaceVector1;
		InterlaceVector2 = _printModeData.InterlaceVector2;
		InterlaceVector3 = _printModeData.InterlaceVector3;
		InterlaceVector4 = _printModeData.InterlaceVector4;
		InterlaceVector5 = _printModeData.InterlaceVector5;
		InterlaceVector6 = _printModeData.InterlaceVector6;
		InterlaceVector7 = _printModeData.InterlaceVector7;
		ParentPrintMode = _printModeData.ParentPrintMode;
		StandardPrintMode = _printModeData.StandardPrintMode;
		VisibleToGui = _printModeData.VisibleToGui;
	}
}
