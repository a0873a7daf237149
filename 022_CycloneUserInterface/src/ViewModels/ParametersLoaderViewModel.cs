/*
 * Loads parameter definitions from a comma-separated file into the parameter database.
 * ReadParameters turns each 13-field row into an IParameter through the factory, skips header rows
 * and reports bad rows in LoadResults. LoadParameters then replaces the database contents when at
 * least one parameter was built. It also lists every ParameterIDs name except None that no row
 * supplied, and adds a success line when nothing else was reported. This class does not clear
 * LoadResults or the list of loaded names, so calling LoadParameters again on one instance
 * accumulates both.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Cyclone.UserInterface.Interfaces;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;

namespace Cyclone.UserInterface.ViewModels
{
  public class ParametersLoaderViewModel : IParametersLoaderViewModel
  {
    /// <summary>
    /// Expected columns: 0 ID, 1 description, 2 category, 3 subcategory, 4 min, 5 max, 6 value, 7
    /// type, 8 units, 9 units description, 10 equipment constraints, 11 access rights, 12
    /// data-collection flag.
    /// </summary>
    private const int NumFields = 13;
    private readonly IParameterManagerAdapter _parameterManagerAdapter;
    private List<IParameter> _parameterList;
    private readonly IParameterFactory _parameterFactory;
    /// <summary>
    /// Holds column 0 of each row that produced a parameter; it is compared against
    /// _parameterEnumList to find unused IDs.
    /// </summary>
    private readonly IList<string> _newParametersList;
    private readonly IList<string> _parameterEnumList;

    public ParametersLoaderViewModel(IParameterFactory parameterFactory)
    {
      _parameterManagerAdapter = InterfaceRepository.Get<IParameterManagerAdapter>() ?? throw new NullReferenceException(nameof(_parameterManagerAdapter));

      if (parameterFactory == null)
        throw new ArgumentNullException("parameterFactory");

      _parameterFactory = parameterFactory;

      LoadResults = new ObservableCollection<string>();
      var nameList = Enum.GetNames(typeof(ParameterIDs));
      _parameterEnumList = nameList.Where( i => i != "None").ToList();
      _newParametersList = new List<string>();
    }

    public void LoadParameters(string filePath)
    {
      ReadParameters(filePath);

      // The database is cleared and rewritten only when at least one row parsed; a file with no
      // valid rows, or whose reading failed part way, leaves it untouched.
      if (_parameterList.Any())
      {
        _parameterManagerAdapter.ClearDatabase();
        _parameterManagerAdapter.SetParameters(_parameterList.ToArray(), true);
      }

      // Example: with enum names A, B and C and parameters built for A and B, the only message is
      // 'Enum ParameterIDs contains unused C'.
      var missingParamList = _parameterEnumList.Except(_newParametersList); //Need to do a compare from enum to new list of parameters

      foreach (var parameter in missingParamList)
      {
        LoadResults.Add("Enum ParameterIDs contains unused " + parameter);
      }

      // The success line appears only when no row and no unused ID produced a message.
      if (!LoadResults.Any())
      {
        LoadResults.Add("Parameter database updated successfully!");
      }
    }

    public ObservableCollection<string> LoadResults { get; set; }

    private void ReadParameters(string fileName)
    {
      _parameterList = new List<IParameter>();
      // A file that cannot be opened is reported through the catch below like any other read
      // failure.
      StreamReader reader = null;
      try
      {
        reader = new StreamReader(fileName); //path is here comes from openfiledialog
        var line = "";
        while ((line = reader.ReadLine()) != null)
        {
          // A plain comma split with no quote handling: a description that contains a comma
          // changes the field count, and the row is reported as wrongly formatted.
          var split = line.Split(',');

          //Header defines first 13 elements of a Parameter
          if (IsHeader(split))
          {

          }
          else if (split.Length == NumFields)
          {
            // Each enum failure reports the offending text and moves on to the next row.
            // Enum.TryParse here is case-sensitive and also accepts numeric text, so '7' parses as
            // ParameterIDs 7.
            if(!Enum.TryParse(split[0], out ParameterIDs parameterName))
            {
              LoadResults.Add("Parameter " + split[0] + " failed to parse as ParameterIDs Enum");
              continue;
            }

            if(!Enum.TryParse(split[2], out Category category))
            {
              LoadResults.Add("Parameter " + split[2] + " failed to parse as Category Enum");
              continue;
            }

            if(!Enum.TryParse(split[3], out SubCategory subCategory))
            {
              LoadResults.Add("Parameter " + split[3] + " failed to parse as SubCategory Enum");
              continue;
            }

            // A units parse failure is ignored and leaves units at the enum's default value.
            Enum.TryParse(split[8], out Units units);

            var name = split[0];
            var parameterId = (ParameterIDs)Enum.Parse(typeof(ParameterIDs), name);
            var parameterDescription = split[1];
            var parameterUnitsDescription = split[9];
            var equipmentConstraints = split[10];
            // Enum.Parse throws on an unknown access-rights name, and the catch below then drops
            // every row read so far.
            var accessRights = (AccessRights)Enum.Parse(typeof(AccessRights), split[11]);
            // Any text other than '0' counts as true, including an empty field.
            var visibleOnDataCollection = (split[12] != "0");

            IParameter parameter = null;
            // Type names are compared case-sensitively; a row with any other type builds no
            // parameter.
            if (split[7] == "Float")
            {
              float min = 0f;
              float max = 0f;
              float value = 0f;

              // The parse results are ignored: an empty or unparsable field leaves 0, since
              // TryParse also sets 0 on failure.
              IsFloat(split[4], ref min);
              IsFloat(split[5], ref max);
              IsFloat(split[6], ref value);

              //parameterId is the name of the parameter.
              //split[1] is description of the parameter
              //SendDataOnDataCollection is false and it is defualt
              parameter = _parameterFactory.CreateParameter(parameterId, parameterDescription, category, subCategory, units,
                parameterUnitsDescription, equipmentConstraints, accessRights, visibleOnDataCollection, value, value,
                min, max, false, false);

              if(parameter !=null)
                _parameterList.Add(parameter);

            }
            else if (split[7] == "Integer")
            {
              int min = 0;
              int max = 0;
              int value = 0;

              IsInteger(split[4], ref min);
              IsInteger(split[5], ref max);
              IsInteger(split[6], ref value);

              parameter = _parameterFactory.CreateParameter<int>(parameterId, parameterDescription, category, subCategory,
                units,
                parameterUnitsDescription, equipmentConstraints, accessRights, visibleOnDataCollection, value, value, min,
                max, false, false);

              if(parameter !=null)
                _parameterList.Add(parameter);
            }
            else if (split[7] == "Boolean")
            {
              bool value = false;
              // Accepts 'true' or 'false' in any case, or '1'; anything else, including '0',
              // leaves false.
              IsBool(split[6], ref value);

              parameter = _parameterFactory.CreateParameter(parameterId, parameterDescription, category, subCategory,
                units,
                parameterUnitsDescription, equipmentConstraints, accessRights, visibleOnDataCollection, value, value,
                false, false);

              if(parameter !=null)
                _parameterList.Add(parameter);
            }
            else if (split[7] == "String")
            {
              var value = split[6];
              parameter = _parameterFactory.CreateParameter(parameterId, parameterDescription, category, subCategory,
                units,
                parameterUnitsDescription, equipmentConstraints, accessRights, visibleOnDataCollection, value, value,
                false, false);

              if(parameter !=null)
                _parameterList.Add(parameter);
            }

            // When no parameter was built, a message appears only if column 0 is not among
            // _parameterEnumList's names, such as 'None' or a numeric ID. A known name with an
            // unrecognised type is skipped without a message.
            if (parameter == null)
            {
              if (_parameterEnumList.FirstOrDefault(i => i == split[0]) == null)
              {
                LoadResults.Add("Parameter " + split[0] + " not found in ParameterIDs Enum");
              }
              
            }
            else
            {
              _newParametersList.Add(split[0]);
            }
          }
          else
          {
            // Rows with any field count other than 13 land here. A blank line splits into one
            // empty field and is reported with an empty name.
            LoadResults.Add("Parameter " + split[0] + " is not in the correct format");
          }
        }
      }
      catch (Exception ex)
      {
        // A file that fails part way is not applied: the rows read so far are dropped.
        _parameterList.Clear();
        LoadResults.Add("Exception loading parameters file " + ex.Message);
      }
      finally
      {
        // Runs on success and failure; reader stays null when the StreamReader constructor threw.
        reader?.Close();
      }
    }

    /// <summary>
    /// A row counts as a header only with 13 fields and exactly 'Description' and 'Category' in
    /// columns 1 and 2. This holds wherever the row appears in the file, and header rows are
    /// skipped without a message.
    /// </summary>
    private bool IsHeader(string[] split)
    {
      if (split.Length == NumFields)
        if (!string.IsNullOrEmpty(split[1]) && split[1] == "Description" &&
            !string.IsNullOrEmpty(split[2]) && split[2] == "Category")
          return true;
      return false;
    }

    private bool IsInteger(string item, ref int value)
    {
      if (string.IsNullOrEmpty(item))
        return false;

      return (int.TryParse(item, out value));
    }


    private bool IsFloat(string item, ref float value)
    {
      if (string.IsNullOrEmpty(item))
        return false;

     return(float.TryParse(item, out value));
    }

    /// <summary>
    /// Tries bool.TryParse first, then treats the integer 1 as true. Example: 'True' and '1' give
    /// true, while '0' and 'yes' return false with value false.
    /// </summary>
    private bool IsBool(string item, ref bool value)
    {
      if (string.IsNullOrEmpty(item))
        return false;

      bool result = bool.TryParse(item, out value);
      if (result)
        return true;
      
      int number;
      result = int.TryParse(item, out number);
      if (result && number == 1)
      {
        value = true;
        return true;
      }
      return false;
    }
  }
}
