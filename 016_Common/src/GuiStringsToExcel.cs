/*
 * Builds and maintains an Excel workbook of GUI strings for one string group by overriding the
 * hooks of BasicExcelCreator. GuiDictionaryStringsList stays empty until UpdateNames fills it from
 * the enum picked by the creator name; UpdateNames also renames the first column header. For a new
 * workbook, WriteNewTranslationSources writes one row per string into the first sheet. For an
 * existing workbook, UpdateExcel archives rows whose enum is gone, appends new strings, refreshes
 * changed descriptions and screen names, and extends every other sheet. The remaining overrides
 * match rows by description, then by enum, to clear, merge or report translations between
 * workbooks.
 */
using Common.Services;
using Common.Services.Errors;
using Common.Utilities;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using Application = Microsoft.Office.Interop.Excel.Application;
using GuiGeneralStrings = Common.Services.GuiGeneralStrings;
using GuiMonitorsStrings = Common.Services.GuiMonitorsStrings;
using GuiWizardsStrings = Common.Services.GuiWizardsStrings;

namespace Common
{
  public class GuiStringsToExcel : BasicExcelCreator
  {
    #region Variables

    /// <summary>
    /// Chooses the enum in UpdateNames and forms the first sheet name and column header. It is
    /// compared case-sensitively with "General", "Wizards" and "Monitors"; any other value leaves
    /// the string dictionary empty.
    /// </summary>
    private readonly string _creatorName;

    /// <summary>
    /// Fixed at construction. It adds the "Screen Name" header as column 4 and makes every write
    /// path fill that column from _wizardNames.
    /// </summary>
    private bool _wizardNamesSupported;
    /// <summary>
    /// Row count of the first sheet's used range, set by UpdateExcel. It stays 0 until then, and
    /// GetTotalProgress reads 0 as "not known yet".
    /// </summary>
    private int _lastGuiStringsExcelRowNumber;

    /// <summary>
    /// Links screen fields to GUI string ids. Several tuples may share one guiStringId, and all of
    /// them end up in a single Screen Name cell. May be null.
    /// </summary>
    private IList<(string fieldName, string fieldStringId, string guiStringId)> _wizardNames;

    /// <summary>
    /// Both arrays belong to the instance, so renaming element 0 in UpdateNames only affects this
    /// object.
    /// </summary>
    private string[] _firstSheetFieldsNamesWithWizardName = { "Any Enum", "Description", "Archive", "Screen Name", "Version", "Date" };
    private string[] _firstSheetFieldsNamesNoWizardName = { "Any Enum", "Description", "Archive", "Version", "Date" };

    /// <summary>
    /// The getter and setter both act on the array selected by _wizardNamesSupported. The getter
    /// returns that array itself, so element writes persist. Its Length sets the width of every
    /// first-sheet block read or written here: 6 columns with screen names, otherwise 5.
    /// </summary>
    protected override string[] FirstSheetFieldsNames
    {
      get
      {
        return _wizardNamesSupported ? _firstSheetFieldsNamesWithWizardName : _firstSheetFieldsNamesNoWizardName;
      }
      set
      {
        if (_wizardNamesSupported)
          _firstSheetFieldsNamesWithWizardName = value;
        else
          _firstSheetFieldsNamesNoWizardName = value;
      }
    }

    protected override IDictionary<string, string> DataList { get; }
    protected override IDictionary<uint, Error> AlertsList { get; }
    /// <summary>
    /// Maps an enum value name to its description text. It is created empty in the constructor and
    /// filled by UpdateNames.
    /// </summary>
    protected override IDictionary<string, string> GuiDictionaryStringsList { get; }

    protected override string FirstSheetName { get; set; } = "Original";

    /// <summary>
    /// Three columns, matching the three-column blocks UpdateExcel reads from every sheet after the
    /// first. Only Translation is unlocked and has no link letter. UpdateNames renames the first
    /// entry.
    /// </summary>
    protected override ColumnDefinition[] FieldsTrDefinitions { get; set; } =
    {
      new ColumnDefinition { ColumnName = "Any Enum", IsLocked = true, LinkToCellInSheet0 = "A" },
      new ColumnDefinition { ColumnName = "Description", IsLocked = true, LinkToCellInSheet0 = "B" },
      new ColumnDefinition { ColumnName = "Translation", IsLocked = false, LinkToCellInSheet0 = null }
    };
    #endregion

    #region Constructors

    /// <summary>
    /// DataList and AlertsList stay null because only GUI strings are handled. wizardNames may be
    /// null even when wizardNamesSupported is true; Screen Name cells are then written as empty
    /// strings.
    /// </summary>
    public GuiStringsToExcel(bool showMessages, string creatorName,
                             string excelOutputDir, bool wizardNamesSupported,
                             IList<(string fieldName, string fieldStringId, string guiStringId)> wizardNames = null) : base(showMessages, creatorName, excelOutputDir)
    {
      _creatorName = creatorName;

      DataList = null;
      GuiDictionaryStringsList = new Dictionary<string, string>();
      AlertsList = null;

      _wizardNamesSupported = wizardNamesSupported;
      _wizardNames = wizardNames;
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Must run once per instance. The dictionary is filled with Add and never cleared, so a second
    /// call would throw on the first repeated key. Each enum value contributes its name as key and
    /// its Description as value.
    /// </summary>
    protected override void UpdateNames()
    {
      FirstSheetName = $"Original{_creatorName}Strings";

      if (_creatorName == "General")
      {
        var enumBindings = EnumHelper.GetEnumBinding<GuiGeneralStrings.GuiGeneralStringsType>();
        foreach (var item in enumBindings)
        {
          GuiDictionaryStringsList.Add(item.Value.ToString(), item.Description);
        }
      }
      else if (_creatorName == "Wizards")
      {
        var enumBindings = EnumHelper.GetEnumBinding<GuiWizardsStrings.GuiWizardsStringsType>();
        foreach (var item in enumBindings)
        {
          GuiDictionaryStringsList.Add(item.Value.ToString(), item.Description);
        }
      }
      else if (_creatorName == "Monitors")
      {
        var enumBindings = EnumHelper.GetEnumBinding<GuiMonitorsStrings.GuiMonitorsStringsType>();
        foreach (var item in enumBindings)
        {
          GuiDictionaryStringsList.Add(item.Value.ToString(), item.Description);
        }
      }

      var anyEnumName = _creatorName;
      // Drops one trailing 's' to get a singular header: "Wizards" gives "Wizard Enum", "Monitors"
      // gives "Monitor Enum", and "General" stays "General Enum".
      if (_creatorName.Last() == 's')
      {
        anyEnumName = anyEnumName.Remove(anyEnumName.Length - 1);
      }
      // Writes into the array that the getter returns, so the new header persists for later reads
      // of FirstSheetFieldsNames[0] in log messages.
      FirstSheetFieldsNames[0] = $"{anyEnumName} Enum";
      FieldsTrDefinitions[0].ColumnName = $"{anyEnumName} Enum";
    }

    /// <summary>
    /// Fills a freshly created first sheet in one round trip. It reads the whole block as an array,
    /// fills rows 2 onward in dictionary order, then writes the array back. Row 1 keeps the values
    /// already present in the sheet.
    /// </summary>
    protected override void WriteNewTranslationSources(Application xlApp)
    {
      int currentRowInExcelFile = 1;

      var guiStringsCount = GuiDictionaryStringsList.Count;
      // One extra row covers the header. For example, 3 strings with screen names give a block
      // from A1 to F4; without screen names the block ends at E4.
      Microsoft.Office.Interop.Excel.Range resizedRange =
        ((Microsoft.Office.Interop.Excel.Range)XlWorkSheetArr[0].Cells[1, 1]).Resize[guiStringsCount + 1, FirstSheetFieldsNames.Length];
      // Value2 of a multi-cell range is a 1-based object[,], so [row, column] indexes match sheet
      // rows and columns directly.
      var resizedRange_data = (object[,])resizedRange.Value2;

      foreach (var item in GuiDictionaryStringsList)
      {
        currentRowInExcelFile++;
        resizedRange_data[currentRowInExcelFile, 1] = item.Key; // Enum
        resizedRange_data[currentRowInExcelFile, 2] = item.Value; // Description
        // Column 3 is left empty so a new row never starts with a mark in that column.
        resizedRange_data[currentRowInExcelFile, 3] = ""; // Translation
        if (_wizardNamesSupported)
          resizedRange_data[currentRowInExcelFile, 4] = GetWizardNamesCellData(item.Key) ?? ""; // Screen Name

        UpdateProgressEvent();
      }

      // Unprotects first because writing locked cells of a protected sheet fails. Columns 5 and 6
      // are written back with the values that were read.
      XlWorkSheetArr[0].Unprotect(ExcelPassword);
      resizedRange.Value[MisValue] = resizedRange_data;
    }

    /// <summary>
    /// Returns null when _wizardNames is null or has no tuple for the id (matched
    /// case-insensitively). Otherwise it returns each matching tuple as "field" -&gt; "stringId",
    /// joined by a comma and CRLF. For example, two matches produce two quoted pairs on two lines
    /// of one cell.
    /// </summary>
    private string GetWizardNamesCellData(string guiStringId)
    {
      string wizardNamesText = null;

      if (_wizardNames != null)
      {
        var filterByDescription = _wizardNames.Where(i => String.Equals(i.guiStringId, guiStringId, StringComparison.OrdinalIgnoreCase));
        var filteredWizardNamesList = filterByDescription?.Select(i => $"\"{i.fieldName}\" -> \"{i.fieldStringId}\"");
        if (filteredWizardNamesList != null && filteredWizardNamesList.Count() > 0)
          wizardNamesText = String.Join(",\r\n", filteredWizardNamesList);
      }

      return wizardNamesText;
    }

    /// <summary>
    /// Syncs an existing workbook with the dictionary in three passes. First it reads the enum
    /// column, then it archives rows whose enum vanished, then it walks the dictionary to add,
    /// update or restore rows. Each change is written back at once, and later steps re-read the
    /// sheet, so the order of writes matters.
    /// </summary>
    protected override void UpdateExcel(Application xlApp)
    {
      var needToSaveChangedFile = false;
      var needToRemoveExcelFilter = false;

      int numberOfSheets = XlWorkBook.Worksheets.Count;
      // The used range's row count equals the last row only while the data starts at row 1.
      _lastGuiStringsExcelRowNumber = XlWorkSheetArr[0].UsedRange.Rows.Count;

      Microsoft.Office.Interop.Excel.Range resizedRange_FirstSheet =
        ((Microsoft.Office.Interop.Excel.Range)XlWorkSheetArr[0].Cells[1, 1]).Resize[_lastGuiStringsExcelRowNumber, FirstSheetFieldsNames.Length];
      var resizedRange_FirstSheet_data = (object[,])resizedRange_FirstSheet.Value2;

      // Index 0 of both arrays stays unused. Sheet 0 is handled separately, and the loops over
      // other sheets start at 1 with three columns each.
      Microsoft.Office.Interop.Excel.Range[] resizedRange_otherSheets = new Microsoft.Office.Interop.Excel.Range[numberOfSheets];
      var resizedRange_otherSheets_data = new object[numberOfSheets][,];
      for (int currentSheetIndex = 1; currentSheetIndex < numberOfSheets; currentSheetIndex++)
      {
        resizedRange_otherSheets[currentSheetIndex] = (Microsoft.Office.Interop.Excel.Range)XlWorkSheetArr[currentSheetIndex].Cells[1, 1].Resize[_lastGuiStringsExcelRowNumber, 3];
        resizedRange_otherSheets_data[currentSheetIndex] = (object[,])resizedRange_otherSheets[currentSheetIndex].Value2;
      }

      // Indexed by sheet row. Entries 0 and 1 stay null so that Array.IndexOf from 2 returns sheet
      // row numbers directly.
      var excelGuiStringEnum = new string[_lastGuiStringsExcelRowNumber + 1];

      for (int currentRow = 2; currentRow <= _lastGuiStringsExcelRowNumber; currentRow++)
      {
        excelGuiStringEnum[currentRow] = resizedRange_FirstSheet_data[currentRow, 1].ToString();
        UpdateProgressEvent();
      }

      for (int currentRow = 2; currentRow <= _lastGuiStringsExcelRowNumber; currentRow++)
      {
        // An enum missing from the dictionary gets "V" in column 3 and an empty Screen Name. A row
        // already marked "V" causes no write.
        if (!GuiDictionaryStringsList.ContainsKey(excelGuiStringEnum[currentRow]))
        {
          var cellData = resizedRange_FirstSheet_data[currentRow, 3]?.ToString();
          if (String.IsNullOrEmpty(cellData) || cellData != "V")
          {
            needToSaveChangedFile = true;
            resizedRange_FirstSheet_data[currentRow, 3] = "V";
            if (_wizardNamesSupported) resizedRange_FirstSheet_data[currentRow, 4] = "";
          }
        }

        UpdateProgressEvent(GuiDictionaryStringsList.Count);
      }

      // The archive marks are written before the dictionary pass, because every later branch
      // re-reads the sheet and would otherwise lose them.
      if (needToSaveChangedFile)
      {
        XlWorkSheetArr[0].Unprotect(ExcelPassword);
        resizedRange_FirstSheet.Value[MisValue] = resizedRange_FirstSheet_data;
      }

      // New rows are appended after the last used row. This counter also sets how many rows later
      // re-reads cover, so appended rows stay in range.
      var currentRowInExcelFile = _lastGuiStringsExcelRowNumber;

      foreach (var item in GuiDictionaryStringsList)
      {
        bool shouldUpdate = false;
        // Searching from index 2 skips the header slot. With duplicate enums in the sheet, only
        // the first matching row is used.
        int indexInExcelFile = Array.IndexOf(excelGuiStringEnum, item.Key, 2);
        UpdateProgressEvent(_lastGuiStringsExcelRowNumber);

        // Checking Missing GuiString row (Enum not found in file)
        if (indexInExcelFile == -1)
        {
          currentRowInExcelFile++;
          needToSaveChangedFile = true;
          needToRemoveExcelFilter = true;
          shouldUpdate = true;

          // Re-reads the block grown by one row. For example, with 50 used rows the first missing
          // string lands on row 51, and the next one on row 52.
          resizedRange_FirstSheet = (Microsoft.Office.Interop.Excel.Range)XlWorkSheetArr[0].Cells[1, 1].Resize[currentRowInExcelFile, FirstSheetFieldsNames.Length];
          resizedRange_FirstSheet_data = (object[,])resizedRange_FirstSheet.Value2;
          resizedRange_FirstSheet_data[currentRowInExcelFile, 1] = item.Key;
          resizedRange_FirstSheet_data[currentRowInExcelFile, 2] = item.Value;
          resizedRange_FirstSheet_data[currentRowInExcelFile, 3] = "";
          if(_wizardNamesSupported) resizedRange_FirstSheet_data[currentRowInExcelFile, 4] = GetWizardNamesCellData(item.Key) ?? "";

          XlWorkSheetArr[0].Unprotect(ExcelPassword);
          resizedRange_FirstSheet.Value[MisValue] = resizedRange_FirstSheet_data;

          for (int currentSheetIndex = 1; currentSheetIndex < numberOfSheets; currentSheetIndex++)
          {
            resizedRange_otherSheets[currentSheetIndex] = ((Microsoft.Office.Interop.Excel.Range)XlWorkSheetArr[currentSheetIndex].Cells[1, 1]).Resize[currentRowInExcelFile, 3];
            resizedRange_otherSheets_data[currentSheetIndex] = (object[,])resizedRange_otherSheets[currentSheetIndex].Value2;
            // Each other sheet's data is extended by the same row and passed to CreateNewRowLinks
            // before being written back, so all sheets stay row-aligned with the first sheet.
            CreateNewRowLinks(XlWorkSheetArr[currentSheetIndex], resizedRange_otherSheets_data[currentSheetIndex], currentRowInExcelFile);

            XlWorkSheetArr[currentSheetIndex].Unprotect(ExcelPassword);
            resizedRange_otherSheets[currentSheetIndex].Value[MisValue] = resizedRange_otherSheets_data[currentSheetIndex];
          }
        }
        else
        {
          // A missing description cell compares as an empty string, so any non-empty new
          // description counts as a change.
          var descriptionExcelData = resizedRange_FirstSheet_data[indexInExcelFile, 2]?.ToString() ?? "";

          // Compare "Any Enum" Description for file
          if (descriptionExcelData != item.Value)
          {
            needToSaveChangedFile = true;
            needToRemoveExcelFilter = true;
            shouldUpdate = true;

            // Sized by currentRowInExcelFile rather than the original count so that rows appended
            // earlier in this loop stay inside the block.
            resizedRange_FirstSheet = (Microsoft.Office.Interop.Excel.Range)XlWorkSheetArr[0].Cells[1, 1].Resize[currentRowInExcelFile, FirstSheetFieldsNames.Length];
            resizedRange_FirstSheet_data = (object[,])resizedRange_FirstSheet.Value2;
            resizedRange_FirstSheet_data[indexInExcelFile, 2] = item.Value;
            if(_wizardNamesSupported && _wizardNames != null)
              resizedRange_FirstSheet_data[indexInExcelFile, 4] = GetWizardNamesCellData(item.Key) ?? "";

            XlWorkSheetArr[0].Unprotect(ExcelPassword);
            resizedRange_FirstSheet.Value[MisValue] = resizedRange_FirstSheet_data;
          }

          // Checking Archive mark
          var variableExcelData = (resizedRange_FirstSheet_data[indexInExcelFile, 3] != null)
            ? resizedRange_FirstSheet_data[indexInExcelFile, 3].ToString()
            : "";

          // A non-empty column 3 means the enum was archived earlier and is back in the
          // dictionary. The row is restored, and the Translation column of every other sheet is
          // emptied for that row.
          if (!String.IsNullOrEmpty(variableExcelData))
          {
            needToSaveChangedFile = true;
            shouldUpdate = true;

            resizedRange_FirstSheet = (Microsoft.Office.Interop.Excel.Range)XlWorkSheetArr[0].Cells[1, 1].Resize[currentRowInExcelFile, FirstSheetFieldsNames.Length];
            resizedRange_FirstSheet_data = (object[,])resizedRange_FirstSheet.Value2;
            resizedRange_FirstSheet_data[indexInExcelFile, 1] = item.Key;
            resizedRange_FirstSheet_data[indexInExcelFile, 2] = item.Value;
            resizedRange_FirstSheet_data[indexInExcelFile, 3] = "";
            if(_wizardNamesSupported && _wizardNames != null)
              resizedRange_FirstSheet_data[indexInExcelFile, 4] = GetWizardNamesCellData(item.Key) ?? "";

            XlWorkSheetArr[0].Unprotect(ExcelPassword);
            resizedRange_FirstSheet.Value[MisValue] = resizedRange_FirstSheet_data;

            for (int currentSheetIndex = 1; currentSheetIndex < numberOfSheets; currentSheetIndex++)
            {
              resizedRange_otherSheets[currentSheetIndex] = ((Microsoft.Office.Interop.Excel.Range)XlWorkSheetArr[currentSheetIndex].Cells[1, 1]).Resize[currentRowInExcelFile, 3];
              resizedRange_otherSheets_data[currentSheetIndex] = (object[,])resizedRange_otherSheets[currentSheetIndex].Value2;
              resizedRange_otherSheets_data[currentSheetIndex][indexInExcelFile, 3] = "";

              XlWorkSheetArr[currentSheetIndex].Unprotect(ExcelPassword);
              resizedRange_otherSheets[currentSheetIndex].Value[MisValue] = resizedRange_otherSheets_data[currentSheetIndex];
            }
          }

          // Check Wizard Names
          if (_wizardNamesSupported && _wizardNames != null && !shouldUpdate)
          {
            // Runs only when neither earlier branch rewrote column 4 for this item; both of those
            // branches already refresh the Screen Name under the same condition.
            resizedRange_FirstSheet = (Microsoft.Office.Interop.Excel.Range)XlWorkSheetArr[0].Cells[1, 1].Resize[currentRowInExcelFile, FirstSheetFieldsNames.Length];
            resizedRange_FirstSheet_data = (object[,])resizedRange_FirstSheet.Value2;

            string wizardNamesCellData = GetWizardNamesCellData(item.Key) ?? "";
            string wizardNamesExcelData = resizedRange_FirstSheet_data[indexInExcelFile, 4]?.ToString();
            // Compares case-insensitively and treats null and empty as equal. An empty cell with
            // no current names therefore causes no write, while any text difference beyond letter
            // case does.
            if (!String.Equals(wizardNamesCellData, wizardNamesExcelData, StringComparison.OrdinalIgnoreCase) &&
                !(String.IsNullOrEmpty(wizardNamesCellData) && String.IsNullOrEmpty(wizardNamesExcelData)))
            {
              needToSaveChangedFile = true;
              shouldUpdate = true;

              resizedRange_FirstSheet_data[indexInExcelFile, 4] = wizardNamesCellData;

              XlWorkSheetArr[0].Unprotect(ExcelPassword);
              resizedRange_FirstSheet.Value[MisValue] = resizedRange_FirstSheet_data;
            }
          }
        }
      }

      // Only sets the flag; saving is left to whoever reads SaveChangedExcelFile.
      if (needToSaveChangedFile || needToRemoveExcelFilter)
      {
        SaveChangedExcelFile = true;
      }
    }

    /// <summary>
    /// Without a file, the total is one step per sheet plus one per sheet per string; for example,
    /// 3 sheets and 100 strings give 303. With a file, the total is the string count once
    /// UpdateExcel has read the row count, and 1 before that. A null dictionary also gives 1.
    /// </summary>
    public override int GetTotalProgress()
    {
      int totalProgress;

      if (GuiDictionaryStringsList != null)
      {
        if (!IsExcelFileExists)
          totalProgress = SheetNames.Length + SheetNames.Length * GuiDictionaryStringsList.Count;
        else
        {
          if (_lastGuiStringsExcelRowNumber == 0)
            totalProgress = 1;
          else
            totalProgress = GuiDictionaryStringsList.Count;
        }
      }
      else
        totalProgress = 1;

      return totalProgress;
    }

    /// <summary>
    /// Finds this row's counterpart in the previous file's English sheet by description, falling
    /// back to the enum when several rows share it. If the English translation changed (ignoring
    /// case), it clears that row's translation on every other language sheet. Returns true whenever
    /// a counterpart was found, even if nothing was cleared.
    /// </summary>
    protected override bool RemoveTranslationsInNeededColumns(int rowNumber_CurrentFile,
                                                              object[,] englishSheet_CurrentFile_Data,
                                                              object[,] englishSheet_PreviousFile_Data,
                                                              int englishSheetIndex_CurrentFile,
                                                              Dictionary<int, object[,]> languageSheets_CurrentFile_ToData_Map)
    {
      var guiStringEnum_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 1]?.ToString();
      var field_Description_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 2]?.ToString();
      var field_Translation_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString();

      // Returned rows are 0-based: element 0 holds the enum and element 2 holds the translation.
      var foundRowsInPreviousFile = FindRowsInFileWithTheSameValueInSpecificColumn(englishSheet_PreviousFile_Data, 2, field_Description_English_CurrentFile, StringComparison.OrdinalIgnoreCase);

      if (foundRowsInPreviousFile.Count() == 0)
        return false;

      object[] currentRow_PreviousFile = null;
      if (foundRowsInPreviousFile.Count() > 1)
      {
        // Try to find row with the same field "Enum"
        currentRow_PreviousFile = foundRowsInPreviousFile.FirstOrDefault(row => String.Equals(row[0]?.ToString(), guiStringEnum_English_CurrentFile, StringComparison.OrdinalIgnoreCase));

        // Several rows sharing a description but none with the same enum is logged as an error.
        // The row is then skipped rather than guessed.
        if (currentRow_PreviousFile == null || currentRow_PreviousFile.Count() == 0)
        {
          LogUtils.Log(LogUtils.LogOptions.LogFile, $"Error: {FirstSheetFieldsNames[0]} {guiStringEnum_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => " +
                                                    $"Found SEVERAL rows in previous file with current Description \"{field_Description_English_CurrentFile}\" (English Sheet), " +
                                                    $"but no one has the needed {FirstSheetFieldsNames[0]} {guiStringEnum_English_CurrentFile}.");

          return false;
        }
      }
      else
        currentRow_PreviousFile = foundRowsInPreviousFile[0];

      var field_Translation_English_PreviousFile = currentRow_PreviousFile[2]?.ToString();
      if (!String.Equals(field_Translation_English_CurrentFile, field_Translation_English_PreviousFile, StringComparison.OrdinalIgnoreCase))
      {
        // Remove Translation in all sheet except English
        for (int currentSheetIndex = 1; currentSheetIndex < XlWorkSheetArr.Count(); currentSheetIndex++)
        {
          if (currentSheetIndex == englishSheetIndex_CurrentFile)
            continue;

          // The map must contain a key for every sheet index visited, since the Dictionary indexer
          // throws on a missing key. A null value marks a sheet with nothing to clear.
          if (languageSheets_CurrentFile_ToData_Map[currentSheetIndex] != null)
          {
            // Only non-empty cells are cleared and logged, so SaveChangedExcelFile is set only
            // when a value was actually removed.
            if (!String.IsNullOrEmpty(languageSheets_CurrentFile_ToData_Map[currentSheetIndex][rowNumber_CurrentFile, 3]?.ToString()))
            {
              LogUtils.Log(LogUtils.LogOptions.LogFile, $"{FirstSheetFieldsNames[0]} {guiStringEnum_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => English Translation \"{field_Translation_English_CurrentFile}\" (from current file) is not equal to English Translation \"{field_Translation_English_PreviousFile}\" (from previous file). " +
                                                        $"Delete Translation in {XlWorkSheetArr[currentSheetIndex].Name} Sheet.");

              languageSheets_CurrentFile_ToData_Map[currentSheetIndex][rowNumber_CurrentFile, 3] = "";
              SaveChangedExcelFile = true;
            }
          }
        }
      }


      return true;
    }

    /// <summary>
    /// Copies a translation from another workbook into this row of one language sheet. Both the
    /// translated file's English sheet and its language sheet must yield a row matching by
    /// description, or by enum among several matches. Returns false when either lookup fails, and
    /// true otherwise, even if nothing was copied.
    /// </summary>
    protected override bool MergeTranslationsInNeededColumns(int rowNumber_CurrentFile,
                                                             object[,] englishSheet_CurrentFile_Data,
                                                             object[,] englishSheet_TranslatedFile_Data,
                                                             object[,] languageSheet_TranslatedFile_Data,
                                                             object[,] languageSheet_CurrentFile_Data,
                                                             string neededLanguage)
    {
      var guiStringEnum_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 1]?.ToString();
      var field_Description_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 2]?.ToString();
      var field_Translation_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString();

      var foundRowsInEnglishFile = FindRowsInFileWithTheSameValueInSpecificColumn(englishSheet_TranslatedFile_Data, 2, field_Description_English_CurrentFile, StringComparison.OrdinalIgnoreCase);

      if (foundRowsInEnglishFile.Count() == 0)
        return false;

      object[] foundRow_EnglishFile = null;
      if (foundRowsInEnglishFile.Count() > 1)
      {
        // Try to find row with the same field "Enum"
        foundRow_EnglishFile = foundRowsInEnglishFile.FirstOrDefault(row => String.Equals(row[0]?.ToString(), guiStringEnum_English_CurrentFile, StringComparison.OrdinalIgnoreCase));

        if (foundRow_EnglishFile == null || foundRow_EnglishFile.Count() == 0)
        {
          LogUtils.Log(LogUtils.LogOptions.LogFile, $"Error: {FirstSheetFieldsNames[0]} {guiStringEnum_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => " +
                                                    $"Found SEVERAL rows in translated file with current Description \"{field_Description_English_CurrentFile}\" (English Sheet), " +
                                                    $"but no one has the needed {FirstSheetFieldsNames[0]} {guiStringEnum_English_CurrentFile}. No translation is taken.");

          return false;
        }
      }
      else
        foundRow_EnglishFile = foundRowsInEnglishFile[0];

      // Column 3 of the translated file's English sheet is the English translation that the
      // current file's value is checked against.
      var translation_English_EnglishFile = foundRow_EnglishFile[2]?.ToString();


      var foundRowsInLanguageFile = FindRowsInFileWithTheSameValueInSpecificColumn(languageSheet_TranslatedFile_Data, 2, field_Description_English_CurrentFile, StringComparison.OrdinalIgnoreCase);

      if (foundRowsInLanguageFile.Count() == 0)
      {
        LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {guiStringEnum_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => " +
                                                  $"No row found in translated file with current Description \"{field_Description_English_CurrentFile}\" ({neededLanguage} Sheet). No translation is taken.");

        return false;
      }

      object[] foundRow_LanguageFile = null;
      if (foundRowsInLanguageFile.Count() > 1)
      {
        // Try to find row with the same field "Enum"
        foundRow_LanguageFile = foundRowsInLanguageFile.FirstOrDefault(row => String.Equals(row[0]?.ToString(), guiStringEnum_English_CurrentFile, StringComparison.OrdinalIgnoreCase));

        if (foundRow_LanguageFile == null || foundRow_LanguageFile.Count() == 0)
        {
          LogUtils.Log(LogUtils.LogOptions.LogFile, $"Error: {FirstSheetFieldsNames[0]} {guiStringEnum_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => " +
                                                    $"Found SEVERAL rows in translated file with current Description \"{field_Description_English_CurrentFile}\" ({neededLanguage} Sheet), " +
                                                    $"but no one has the needed {FirstSheetFieldsNames[0]} {guiStringEnum_English_CurrentFile}. No translation is taken.");

          return false;
        }
      }
      else
        foundRow_LanguageFile = foundRowsInLanguageFile[0];

      var translation_NeededLanguage_LanguageFile = foundRow_LanguageFile[2]?.ToString();


      // A differing English translation (ignoring case) means the source text changed, so no
      // translation is copied. Otherwise the same copy rule applies whether the English
      // translation is empty or not.
      if (!String.Equals(field_Translation_English_CurrentFile, translation_English_EnglishFile, StringComparison.OrdinalIgnoreCase))
      {
        LogUtils.Log(LogUtils.LogOptions.LogFile, $"Warning: {FirstSheetFieldsNames[0]} {guiStringEnum_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => " +
                                                  $"English Translation \"{field_Translation_English_CurrentFile}\" (from current file) is not equal to English Translation \"{translation_English_EnglishFile}\" (from translated file). No translation is taken.");
      }
      else if (String.IsNullOrEmpty(translation_English_EnglishFile))
      {
        var translation = languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString();
        // This comparison is case-sensitive. For example, "Open" in the current sheet is replaced
        // by "open" from the translated file, while an empty source never overwrites an existing
        // value.
        if (!String.IsNullOrEmpty(translation_NeededLanguage_LanguageFile) && !String.Equals(translation, translation_NeededLanguage_LanguageFile))
        {
          languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 3] = translation_NeededLanguage_LanguageFile;
          SaveChangedExcelFile = true;
        }
      }
      else
      {
        var translation = languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString();
        if (!String.IsNullOrEmpty(translation_NeededLanguage_LanguageFile) && !String.Equals(translation, translation_NeededLanguage_LanguageFile))
        {
          languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 3] = translation_NeededLanguage_LanguageFile;
          SaveChangedExcelFile = true;
        }
      }

      return true;
    }

    /// <summary>
    /// Returns true when this row's language cell in column 3 is empty and the row is a real
    /// string. The missing text is logged only when ShowMessages is set, and lastRowInResultFile is
    /// used as the running number in the message.
    /// </summary>
    protected override bool AddRowWithMissingTranslationIfNeeded(int rowNumber_CurrentFile, object[,] englishSheet_CurrentFile_Data, object[,] languageSheet_CurrentFile_Data, int lastRowInResultFile)
    {
      var guiStringEnum_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 1]?.ToString();
      var field_Description_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 2]?.ToString();
      var field_Translation_English_CurrentFile = englishSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString();

      // Skips rows with neither description nor English translation, and separator rows whose
      // description starts with "----". Such rows never count as missing.
      if ((String.IsNullOrEmpty(field_Translation_English_CurrentFile) && String.IsNullOrEmpty(field_Description_English_CurrentFile)) || (field_Description_English_CurrentFile?.StartsWith("----") ?? false))
        return false;

      bool needToModifyResultFile = false;

      if (String.IsNullOrEmpty(languageSheet_CurrentFile_Data[rowNumber_CurrentFile, 3]?.ToString()))
      {
        if (ShowMessages)
        {
          var logOption = LogUtils.LogOptions.LogFile;
          // The English translation is reported when present, and the description otherwise.
          LogUtils.Log(logOption, $"{lastRowInResultFile}. {FirstSheetFieldsNames[0]} {guiStringEnum_English_CurrentFile}, Current Line #{rowNumber_CurrentFile} => Missing Translation of \"{(!String.IsNullOrEmpty(field_Translation_English_CurrentFile) ? field_Translation_English_CurrentFile : field_Description_English_CurrentFile)}\".");
        }

        needToModifyResultFile = true;
      }

      return needToModifyResultFile;
    }


    /// <summary>
    /// Caps the enum column at 40 and the description column at 80. Narrower columns are left as
    /// they are.
    /// </summary>
    protected override void ArrangeColumnsInFirstSheet(Microsoft.Office.Interop.Excel.Worksheet xlWorkSheet_FirstSheet_MissingTranslationsFile)
    {
      if (xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[1, 1].EntireColumn.ColumnWidth > 40)
        xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[1, 1].EntireColumn.ColumnWidth = 40;
      if (xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[1, 2].EntireColumn.ColumnWidth > 80)
        xlWorkSheet_FirstSheet_MissingTranslationsFile.Cells[1, 2].EntireColumn.ColumnWidth = 80;
    }
    /// <summary>
    /// Same caps as the first sheet, plus an 80 cap on the translation column.
    /// </summary>
    protected override void ArrangeColumnsInLanguageSheet(Microsoft.Office.Interop.Excel.Worksheet xlWorkSheet_LanguageSheet_MissingTranslationsFile)
    {
      if (xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 1].EntireColumn.ColumnWidth > 40)
        xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 1].EntireColumn.ColumnWidth = 40;
      if (xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 2].EntireColumn.ColumnWidth > 80)
        xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 2].EntireColumn.ColumnWidth = 80;
      if (xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 3].EntireColumn.ColumnWidth > 80)
        xlWorkSheet_LanguageSheet_MissingTranslationsFile.Cells[1, 3].EntireColumn.ColumnWidth = 80;
    }

    #endregion
  }
}
