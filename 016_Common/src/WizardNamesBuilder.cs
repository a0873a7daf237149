/*
 * Maps every text shown on wizard screens to the enum key that defines it in one of two GUI string
 * tables, and returns one entry per text found. BuildWizardNames drives four steps in a fixed
 * order: fill both lookup dictionaries from enum descriptions, load each sequence file named in a
 * list file, load the wizard definitions JSON, then walk every wizard-type sequence. The walk
 * follows embedded sequences recursively. For each prompt screen it resolves the screen definition
 * and turns its pane elements into (wizard, screen alias, table, key) tuples. Problems are written
 * to the console; the load steps abort with null, while lookup misses are reported and skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Business;
using Common.Business.Configuration;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Services;
using Common.Utilities;
using Newtonsoft.Json;
using GuiGeneralStrings = Common.Services.GuiGeneralStrings;
using GuiWizardsStrings = Common.Services.GuiWizardsStrings;

namespace Common
{
    /// <summary>
    /// Holds the loaded configurations and lookup tables in fields, so one instance serves one
    /// BuildWizardNames call: a second call re-adds the same keys to the dictionaries, and
    /// Dictionary.Add throws on a duplicate key.
    /// </summary>
    public class WizardNamesBuilder
    {
        /// <summary>
        /// Tells which of the two string tables a returned key belongs to, since the same key name
        /// could exist in both.
        /// </summary>
        public enum GuiStringsTypesEnum
        {
            GuiWizardsStrings,
            GuiGeneralStrings,
        }

        private readonly bool _showMessages;
        /// <summary>
        /// Each line of this list file names one sequence JSON file that sits in the same folder as
        /// the list.
        /// </summary>
        private const string _maintenanceSequencesListFileName = "maintenanceSequencesList.txt";
        private const string _wizDefinitionsFileName = "wizDefinitions.json";
        /// <summary>
        /// Both paths are folders; the fixed file names above are joined onto them with
        /// Path.Combine.
        /// </summary>
        private readonly string _maintenanceSequencesJsonFilesPath;
        private readonly string _wizDefinitionsJsonFilePath;

        /// <summary>
        /// Key is the enum value's name, Item1 its description text and Item2 its screen names;
        /// displayed texts are matched against Item1 and screen element types against Item2.
        /// </summary>
        private IDictionary<string, (string, string[])> _wizardsGuiDictionaryStringsList;
        private IDictionary<string, (string, string[])> _generalGuiDictionaryStringsList;

        private IMaintenanceSequenceConfiguration _maintenanceSequenceConfiguration;
        private IWizDefinitionsConfiguration _wizDefinitionsConfiguration;

        public WizardNamesBuilder(bool showMessages, string maintenanceSequencesJsonFilesPath, string wizDefinitionsJsonFilePath)
        {
            _showMessages = showMessages;
            _maintenanceSequencesJsonFilesPath = maintenanceSequencesJsonFilesPath;
            _wizDefinitionsJsonFilePath = wizDefinitionsJsonFilePath;

            _wizardsGuiDictionaryStringsList = new Dictionary<string, (string, string[])>();
            _generalGuiDictionaryStringsList = new Dictionary<string, (string, string[])>();
        }

        /// <summary>
        /// Returns null if either configuration fails to load; otherwise returns a list that may be
        /// empty when no wizard texts resolve.
        /// </summary>
        public IList<(string, string, GuiStringsTypesEnum, string)> BuildWizardNames()
        {
            UpdateNames();

            if (!ReadMaintenanceSequencesJsonFiles())
                return null;

            if (!ReadWizDefinitionsFile())
                return null;

            return FindAllTextsInWizards();
        }

        private void UpdateNames()
        {
            // Each element supplies Value, Description and ScreenNames; Add throws if two elements
            // produce the same Value.ToString().
            foreach (var element in EnumHelper.GetEnumValueDescriptionScreenNames<GuiWizardsStrings.GuiWizardsStringsType>())
            {
                _wizardsGuiDictionaryStringsList.Add(element.Value.ToString(), (element.Description, element.ScreenNames));
            }

            foreach (var element in EnumHelper.GetEnumValueDescriptionScreenNames<GuiGeneralStrings.GuiGeneralStringsType>())
            {
                _generalGuiDictionaryStringsList.Add(element.Value.ToString(), (element.Description, element.ScreenNames));
            }
        }

        private bool ReadMaintenanceSequencesJsonFiles()
        {
            //Read list of all maintenance sequences
            var maintenanceSequencesFile = Path.Combine(_maintenanceSequencesJsonFilesPath, _maintenanceSequencesListFileName);
            // A missing list file makes BuildWizardNames return null before the definitions file
            // is read.
            if (!File.Exists(maintenanceSequencesFile))
            {
                string message = $"Maintenance sequences list file doesn't exist: {maintenanceSequencesFile}";
                Console.WriteLine(message);
                return false;
            }

            try
            {
                // isOk is false only when a sequence file threw while being read or deserialized;
                // missing files and files that deserialize to null are just reported, and loading
                // still succeeds.
                _maintenanceSequenceConfiguration = BuildMaintenanceSequenceConfiguration(File.ReadAllText(maintenanceSequencesFile), out var isOk);
                if (!isOk)
                    return false;

                // An empty result, for example when every listed file is missing, counts as a
                // failure even though isOk was true.
                if (_maintenanceSequenceConfiguration.OperationSequenceConfigurations == null || _maintenanceSequenceConfiguration.OperationSequenceConfigurations.Count == 0)
                {
                    string message = $"No maintenance sequences' configurations were loaded from: {maintenanceSequencesFile}";
                    Console.WriteLine(message);
                    return false;
                }
            }
            catch (Exception ex)
            {
                string message = $"Exception thrown during read of maintenance sequences list file {maintenanceSequencesFile}:\n{ex}";
                Console.WriteLine(message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the list text line by line and deserializes each named file into the returned
        /// configuration, in list order. Blank lines are not skipped: Path.Combine(folder, "")
        /// yields the folder itself, File.Exists returns false for a directory, so the line is
        /// reported as not found.
        /// </summary>
        private MaintenanceSequenceConfiguration BuildMaintenanceSequenceConfiguration(string maintenanceSequencesListStr, out bool isOK)
        {
            MaintenanceSequenceConfiguration maintenanceSequenceConfiguration = new MaintenanceSequenceConfiguration();
            isOK = true;
            List<string> notFoundMaintenanceSequences = new List<string>();
            List<string> notDeserializedMaintenanceSequences = new List<string>();

            using (var reader = new StringReader(maintenanceSequencesListStr))
            {
                string maintenanceName;
                while ((maintenanceName = reader.ReadLine()) != null)
                {
                    // Path.Combine returns the second part unchanged when it is rooted, so an
                    // absolute path on a line bypasses the sequences folder.
                    string identifiedTestsFile = Path.Combine(_maintenanceSequencesJsonFilesPath, maintenanceName);
                    if (!File.Exists(identifiedTestsFile))
                    {
                        notFoundMaintenanceSequences.Add(maintenanceName);
                        continue;
                    }

                    try
                    {
                        OperationSequenceConfigurationWrapper operationSequenceConfigurationWrapper =
                            JsonConvert.DeserializeObject<OperationSequenceConfigurationWrapper>(File.ReadAllText(identifiedTestsFile));
                        // A file that parses but yields no wrapper or no inner configuration, such
                        // as JSON null or a missing property, is only recorded, and the loop moves
                        // on to the next line.
                        if (operationSequenceConfigurationWrapper != null && operationSequenceConfigurationWrapper.OperationSequenceConfiguration != null)
                            maintenanceSequenceConfiguration.OperationSequenceConfigurations.Add(operationSequenceConfigurationWrapper.OperationSequenceConfiguration);
                        else
                            notDeserializedMaintenanceSequences.Add(maintenanceName);
                    }
                    catch (Exception ex)
                    {
                        // The first failing file stops the loop, so later lines are neither loaded
                        // nor reported as missing; the caller then treats the whole load as
                        // failed.
                        notDeserializedMaintenanceSequences.Add(maintenanceName);
                        var message = $"Exception thrown deserializing sequence configuration file {maintenanceName}:\n{ex}";
                        Console.WriteLine(message);
                        isOK = false;
                        break;
                    }
                }
            }

            // The summaries still print after a break, listing only what was seen before the loop
            // stopped.
            if (notFoundMaintenanceSequences.Count > 0)
            {
                string message = $"Cannot find the following maintenance sequences:\n{string.Join(",\n", notFoundMaintenanceSequences)}";
                Console.WriteLine(message);
            }

            if (notDeserializedMaintenanceSequences.Count > 0)
            {
                string message = $"Cannot deserialize the following maintenance sequences:\n{string.Join(",\n", notDeserializedMaintenanceSequences)}";
                Console.WriteLine(message);
            }

            return maintenanceSequenceConfiguration;
        }

        /// <summary>
        /// The definitions file lives in its own folder, separate from the sequence files.
        /// </summary>
        private bool ReadWizDefinitionsFile()
        {
            var wizardsDefinitionsFile = Path.Combine(_wizDefinitionsJsonFilePath, _wizDefinitionsFileName);
            if (!File.Exists(wizardsDefinitionsFile))
            {
                string message = $"wizDefinitions.json file doesn't exist: {wizardsDefinitionsFile}";
                Console.WriteLine(message);
                return false;
            }

            try
            {
                _wizDefinitionsConfiguration = JsonConvert.DeserializeObject<WizDefinitionsConfiguration>(File.ReadAllText(wizardsDefinitionsFile));
            }
            catch (Exception ex)
            {
                string message = $"Exception thrown deserializing wizDefinitions.json file: {wizardsDefinitionsFile}\n{ex}";
                Console.WriteLine(message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Walks each wizard-type sequence in configuration order and appends its results: first
        /// the wizard title entry, with "_" as its screen alias, then the Start screen texts, then
        /// the texts of every prompt screen reached through its operations.
        /// </summary>
        private IList<(string, string, GuiStringsTypesEnum, string)> FindAllTextsInWizards()
        {
            var results = new List<(string, string, GuiStringsTypesEnum, string)>();

            // Item1 is a sequence name; Item2 says whether the entry survives the end of the
            // current wizard, which is true only for wizard-type sequences.
            List<(string, bool)> alreadyPassedSequences = new List<(string, bool)>();

            // Only wizard-type sequences start a walk; other sequences are reached only by being
            // embedded in one.
            var wizardSequences = _maintenanceSequenceConfiguration.OperationSequenceConfigurations.Where(sequence => sequence.SequenceType == OperationSequenceType.Wizard).ToList();
            foreach (IOperationSequenceConfiguration wizardSequence in wizardSequences)
            {
                // A wizard already walked, either at top level or as a sequence embedded in an
                // earlier wizard, is skipped so its texts are not added twice.
                if (alreadyPassedSequences.Any(i => i.Item1 == wizardSequence.Name))
                {
                    //These texts have been already added
                    continue;
                }
                alreadyPassedSequences.Add((wizardSequence.Name, true));

                // Definitions are matched by OperationName against the sequence name; a wizard
                // without a definition is skipped with no message.
                var wizardConfiguration = _wizDefinitionsConfiguration.WizardsConfigurations.FirstOrDefault(wizard => wizard.OperationName == wizardSequence.Name);
                if (wizardConfiguration == null)
                {
                    //Wizard not found in definitions. It shouldn't happen. This has to be detected during json files' validation.
                    continue;
                }

                // The wizard title's enum key is looked up in the wizards table first, then the
                // general table, and the first match is used. If neither table matches, a message
                // is printed but the screens are still collected.
                var kv = _wizardsGuiDictionaryStringsList.Where(x => string.Equals(x.Value.Item1, wizardConfiguration.Name));
                if (kv != null && kv.Count() > 0)
                    results.Add((wizardSequence.Name, "_", GuiStringsTypesEnum.GuiWizardsStrings, kv.First().Key));
                else
                {
                    kv = _generalGuiDictionaryStringsList.Where(x => string.Equals(x.Value.Item1, wizardConfiguration.Name));
                    if (kv != null && kv.Count() > 0)
                        results.Add((wizardSequence.Name, "_", GuiStringsTypesEnum.GuiGeneralStrings, kv.First().Key));
                    else
                    {
                        string message =
                            $"There is a wizard name '{wizardConfiguration.Name}' in wizDefinitions.json which is not defined in GuiGeneralStringsType and not in GuiWizardsStringsType (shared with GUI files placed in Cyclone side)";
                        Console.WriteLine(message);
                    }
                }

                //Parse Operations inside this sequence: Identify
                List<(string, string, GuiStringsTypesEnum, string)> textsInWizard = new List<(string, string, GuiStringsTypesEnum, string)>();
                //Start screen first
                var startScreen = wizardConfiguration.Screens.FirstOrDefault(screen =>
                    screen.Name == "Start");
                if (startScreen != null)
                {
                    var textsInStartScreen = FindAllTextsInScreen(wizardSequence.Name, "Start");
                    if (textsInStartScreen != null && textsInStartScreen.Count > 0)
                        textsInWizard.AddRange(textsInStartScreen.Select(textInScreen =>
                            (wizardSequence.Name, "Start", textInScreen.Item1, textInScreen.Item2)));
                }

                // Fills textsInWizard with the prompt screens of this sequence and of everything
                // it embeds.
                FindAllTextsInSequence(wizardSequence.Name, wizardSequence.OperationConfigurations, ref textsInWizard, ref alreadyPassedSequences);

                // The per-wizard list exists so the duplicate-alias check in
                // FindAllTextsInSequence only sees screens collected for the current wizard.
                if (textsInWizard != null && textsInWizard.Count > 0)
                    textsInWizard.ForEach(x => results.Add((x.Item1, x.Item2, x.Item3, x.Item4)));

                // Drops non-wizard embedded sequences after each wizard, so a plain sequence
                // shared by wizards A and B is walked again for B and its texts appear under both.
                // Wizard-type entries stay, so each wizard is walked only once overall.
                alreadyPassedSequences = alreadyPassedSequences.Where(i => i.Item2).ToList();
            }

            return results;
        }

        /// <summary>
        /// Recursively visits the operations in order. Each embedded sequence's name is recorded
        /// before descending into it, so a cycle such as A embeds B embeds A stops at the second A.
        /// Screens inside an embedded wizard-type sequence are attributed to that wizard's own
        /// name; any other embedded sequence keeps the caller's wizard name.
        /// </summary>
        private void FindAllTextsInSequence(string wizardName, IList<IOperationConfiguration> primitives, ref List<(string, string, GuiStringsTypesEnum, string)> textsInWizard, ref List<(string, bool)> alreadyPassedSequences)
        {
            foreach (var primitive in primitives)
            {
                //Embedded sequence
                if (primitive is IEmbeddedSequenceConfiguration)
                {
                    // Embedded sequences are resolved by exact name among every loaded sequence,
                    // wizard or not; a name that matches nothing is reported and skipped.
                    var embeddedSequence =
                        _maintenanceSequenceConfiguration.OperationSequenceConfigurations.FirstOrDefault(sequence =>
                            sequence.Name == (primitive as IEmbeddedSequenceConfiguration)?.Sequence);
                    if (embeddedSequence == null)
                    {
                        string message = "Not found embedded sequence with name: " + (primitive as IEmbeddedSequenceConfiguration)?.Sequence;
                        Console.WriteLine(message);
                        continue;
                    }

                    if (alreadyPassedSequences.Any(i => i.Item1 == embeddedSequence.Name))
                    {
                        //These texts have been already added
                        continue;
                    }
                    // The flag decides whether the skip survives into the next top-level wizard;
                    // see the filtering in FindAllTextsInWizards.
                    alreadyPassedSequences.Add((embeddedSequence.Name, embeddedSequence.SequenceType == OperationSequenceType.Wizard));

                    string sequenceName = wizardName;
                    if (embeddedSequence.SequenceType == OperationSequenceType.Wizard)
                        sequenceName = embeddedSequence.Name;

                    FindAllTextsInSequence(sequenceName, embeddedSequence.OperationConfigurations, ref textsInWizard, ref alreadyPassedSequences);
                }
                else if (primitive is IPromptUserConfiguration && !(primitive is ISetParameterConfiguration) &&
                         //WizardStartScreen is an special one and its text is inside this screen definition
                         !string.Equals((primitive as IPromptUserConfiguration)?.Prompt, "WizardStartScreen"))
                {
                    // Aliases are compared case-insensitively, regardless of which wizard name an
                    // entry carries. A screen alias already collected anywhere in this walk,
                    // including "Start" or an alias seen in an enclosing wizard, is not collected
                    // again.
                    if (textsInWizard.Any(x => string.Equals(x.Item2, primitive.Alias, StringComparison.OrdinalIgnoreCase)))
                    {
                        //These texts have been already added
                        continue;
                    }

                    // wizardName here is the embedded wizard's name where one applies, so the
                    // screen definition comes from that wizard's configuration.
                    var textsInPrimitiveScreen = FindAllTextsInScreen(wizardName, primitive.Alias);
                    if (textsInPrimitiveScreen != null && textsInPrimitiveScreen.Count > 0)
                        textsInWizard.AddRange(textsInPrimitiveScreen.Select(textInScreen => (wizardName, primitive.Alias, textInScreen.Item1, textInScreen.Item2)));
                }
            }
        }

        /// <summary>
        /// Resolves a screen by exact Name or AlternativeNames match, first in the named wizard's
        /// screens, then in the generic screens. It returns null when the wizard or the screen is
        /// not found, and otherwise returns the left pane texts followed by the right pane texts.
        /// </summary>
        private IList<(GuiStringsTypesEnum, string)> FindAllTextsInScreen(string wizardName, string screenAlias)
        {
            var wizardConfiguration = _wizDefinitionsConfiguration.WizardsConfigurations.FirstOrDefault(wizard => wizard.OperationName == wizardName);
            //Wizard has been already checked
            if (wizardConfiguration == null)
                return null;
            // Contains on AlternativeNames is case-sensitive here, unlike the alias check in
            // FindAllTextsInSequence.
            var screenConfig = wizardConfiguration.Screens.FirstOrDefault(screen => (screen.Name == screenAlias) || (screen.AlternativeNames != null && screen.AlternativeNames.Contains(screenAlias)));
            if (screenConfig == null)
                screenConfig = _wizDefinitionsConfiguration.GenericsConfigurations.Screens.FirstOrDefault(screen => (screen.Name == screenAlias) || (screen.AlternativeNames != null && screen.AlternativeNames.Contains(screenAlias)));
            if (screenConfig == null)
            {
                string message =
                    $"Not found screen definition in wizDefinitions.json for wizard name: {wizardName}, screen alias: {screenAlias}";
                Console.WriteLine(message);
                return null;
            }

            List<(GuiStringsTypesEnum, string)> results = new List<(GuiStringsTypesEnum, string)>();
            foreach (var screenElement in screenConfig.LeftPaneElements)
            {
                var screenElements = FindTextsInScreenElement(screenElement, wizardName, screenAlias);
                if (screenElements != null && screenElements.Count > 0)
                    results.AddRange(screenElements);
            }

            foreach (var screenElement in screenConfig.RightPaneElements)
            {
                var screenElements = FindTextsInScreenElement(screenElement, wizardName, screenAlias);
                if (screenElements != null && screenElements.Count > 0)
                    results.AddRange(screenElements);
            }

            return results;
        }

        /// <summary>
        /// Converts one screen element into table keys according to its Type, compared
        /// case-insensitively. Text, CheckBox and RadioButton use Text, and ProgressScreen uses
        /// ImmediateOperationText, each giving at most one key. Image, ProgressBar and
        /// PrintingProgressScreen give every key whose screen names include the type. Any other
        /// type gives an empty list.
        /// </summary>
        private IList<(GuiStringsTypesEnum, string)> FindTextsInScreenElement(IScreenElementConfiguration screenElement, string wizardName, string screenAlias)
        {
            //Values like 'Text and simple image'
            List<(GuiStringsTypesEnum, string)> results = new List<(GuiStringsTypesEnum, string)>();

            if (string.Equals(screenElement.Type, "Text", StringComparison.OrdinalIgnoreCase) || string.Equals(screenElement.Type, "CheckBox", StringComparison.OrdinalIgnoreCase) || string.Equals(screenElement.Type, "RadioButton", StringComparison.OrdinalIgnoreCase))
            {
                if (!string.IsNullOrWhiteSpace(screenElement.Text))
                {
                    // Text is matched exactly and case-sensitively against descriptions; if two
                    // enum values share a description, the one returned depends on the
                    // dictionary's enumeration order.
                    var kv = _wizardsGuiDictionaryStringsList.Where(x => string.Equals(x.Value.Item1, screenElement.Text));
                    if (kv != null && kv.Count() > 0)
                        results.Add((GuiStringsTypesEnum.GuiWizardsStrings, kv.First().Key));
                    else
                    {
                        kv = _generalGuiDictionaryStringsList.Where(x => string.Equals(x.Value.Item1, screenElement.Text));
                        if (kv != null && kv.Count() > 0) results.Add((GuiStringsTypesEnum.GuiGeneralStrings, kv.First().Key));
                        else
                        {
                            string message =
                                $"There is a text '{screenElement.Text}' in wizDefinitions.json which is not defined in GuiGeneralStringsType and not in GuiWizardsStringsType (shared with GUI files placed in Cyclone side) for wizard name: {wizardName}, screen alias: {screenAlias}";
                            Console.WriteLine(message);
                            // Nothing has been added before this point, so an unmatched text
                            // yields an empty list.
                            return results;
                        }
                    }
                }
            }
            else if (string.Equals(screenElement.Type, "ProgressScreen", StringComparison.OrdinalIgnoreCase))
            {
                if (!string.IsNullOrWhiteSpace(screenElement.ImmediateOperationText))
                {
                    // Same two-table lookup as for Text elements, wizards table first, applied to
                    // the progress text.
                    var kv = _wizardsGuiDictionaryStringsList.Where(x => string.Equals(x.Value.Item1, screenElement.ImmediateOperationText));
                    if (kv != null && kv.Count() > 0)
                        results.Add((GuiStringsTypesEnum.GuiWizardsStrings, kv.First().Key));
                    else
                    {
                        kv = _generalGuiDictionaryStringsList.Where(x => string.Equals(x.Value.Item1, screenElement.ImmediateOperationText));
                        if (kv != null && kv.Count() > 0) results.Add((GuiStringsTypesEnum.GuiGeneralStrings, kv.First().Key));
                        else
                        {
                            string message =
                                $"There is a text '{screenElement.ImmediateOperationText}' in wizDefinitions.json which is not defined in GuiGeneralStringsType and not in GuiWizardsStringsType (shared with GUI files placed in Cyclone side) for wizard name: {wizardName}, screen alias: {screenAlias}";
                            Console.WriteLine(message);
                            return results;
                        }
                    }
                }
            }
            else if (string.Equals(screenElement.Type, "Image", StringComparison.OrdinalIgnoreCase) || string.Equals(screenElement.Type, "ProgressBar", StringComparison.OrdinalIgnoreCase) || string.Equals(screenElement.Type, "PrintingProgressScreen", StringComparison.OrdinalIgnoreCase))
            {
                //CompleteImage does not have strings
                if (string.Equals(screenElement.Type, "CompleteImage", StringComparison.OrdinalIgnoreCase)) return results;
                bool isInGenericFile = false;
                // Every matching entry is taken, not just the first. For example, a "ProgressBar"
                // element, with two wizards-table entries listing "progressbar" and one general
                // entry listing it, yields three results.
                var kv = _wizardsGuiDictionaryStringsList.Where(x => x.Value.Item2 != null && x.Value.Item2.Contains(screenElement.Type, StringComparer.OrdinalIgnoreCase));
                if (kv != null && kv.Count() > 0)
                {
                    kv.ToList().ForEach(x => results.Add((GuiStringsTypesEnum.GuiWizardsStrings, x.Key)));
                    isInGenericFile = true;
                }
                // Unlike the text lookups, the general table is searched even when the wizards
                // table already matched, so keys from both tables are returned together.
                kv = _generalGuiDictionaryStringsList.Where(x => x.Value.Item2 != null && x.Value.Item2.Contains(screenElement.Type, StringComparer.OrdinalIgnoreCase));
                if (kv != null && kv.Count() > 0)
                {
                    kv.ToList().ForEach(x => results.Add((GuiStringsTypesEnum.GuiGeneralStrings, x.Key)));
                    isInGenericFile = true;
                }
                if (!isInGenericFile)
                {
                    return results;
                }
            }
            return results;
        }
    }
}
