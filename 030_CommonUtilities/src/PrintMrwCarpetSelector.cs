/*
 * Works out, once, in the constructor, a per-layer array of channel codes for the carpet printed
 * under a part, and exposes it as CarpetLayers. The constructor first picks the support channel
 * and turns the requested capabilities into carpet rules. It then scans every channel to collect
 * the carpet types that match its support material, and to find the first WSS-carpet model channel
 * on another head. From these it picks Grid or WssLayers, and GenerateCarpetBuildingInstructions
 * expands that choice into the layer array.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Utilities;

public class PrintMrwCarpetSelector
{
    /// <summary>
    /// Only capabilities found in the fixed preference table give a rule. For example,
    /// {"WaterSolubleSupport", "Other"} yields one rule, and TryAdd ignores a repeated name.
    /// </summary>
    private static Dictionary<string, CarpetType> GenerateCarpetRules(string[] capabilityNames)
    {
        Dictionary<string, CarpetType> preferedCarpetForCapability = new Dictionary<string, CarpetType>()
        {
            { "WaterSolubleSupport", CarpetType.WssLayers },
        };

        Dictionary<string, CarpetType> carpetRules = new Dictionary<string, CarpetType>();
        foreach (var capabilityName in capabilityNames)
        {
            //select a carpet for in the requested capability
            if (preferedCarpetForCapability.TryGetValue(capabilityName, out var carpetType))
            {
                carpetRules.TryAdd(capabilityName, carpetType);
            }
        }

        return carpetRules;
    }

    public int[] CarpetLayers { get; private set; }

    private enum CarpetType
    {
        Grid,
        WssLayers
    }

    public PrintMrwCarpetSelector(
        IEnumerable<Services.Interfaces.IChannelInfo> channelInfo,
        IEnumerable<Services.Interfaces.IMaterialData> materialData,
        IEnumerable<Services.Interfaces.IModeMaterialData> modeMaterialData,
        string[] capabilityStrings,
        uint gridCarpetLayerCount = 2,
        uint gridPedestalLayerCount = 100)
    {

        // A null or empty channel list is rejected, because a support channel must always exist
        // below.
        if (channelInfo == null || channelInfo.Count() == 0)
            throw new ArgumentException(nameof(channelInfo));

        // Whitespace is stripped so that "Water Soluble Support" still matches the table key
        // "WaterSolubleSupport" and the '_'-split mode tokens.
        string[] capabilityNames = capabilityStrings
            .Select(capability => string.Concat(capability.Where(unicode => !char.IsWhiteSpace(unicode))))
            .ToArray();

        //collect channel data
        var preferedModelChan = -1;

        // This compares Usage for exact equality with Support and takes the highest matching
        // index. For example, usages [Model, Support, Support] give 2, while no match gives -1.
        var supportChan = channelInfo.Select((inf, i) => (inf.Usage == Services.ChannelType.Support) ? i : -1).Max(); //default to highest support channel 
        if (-1 == supportChan)//no dedicated support could be found
        {
            supportChan = channelInfo.Count() - 1; //use the last channel to build structures
        }


        // The support head is kept so that model channels sharing it are not picked as the carpet
        // seed.
        var supportHead = channelInfo.ElementAt(supportChan).DestinationHead;

        //carpet constraints
        var selectedCarpet = CarpetType.Grid;
        var carpetRules = GenerateCarpetRules(capabilityNames);

        //select carpet
        HashSet<CarpetType> carpetsUsed = new();//collect all matching carpets
        for (int i = 0; i < channelInfo.Count(); i++)
        {
            var chan = channelInfo.ElementAt(i);

            // A channel whose expected material is missing from materialData takes no part in the
            // carpet choice.
            var selectedMaterial = materialData.FirstOrDefault(m => m.MaterialId == chan.ExpectedMaterialId);
            if (null == selectedMaterial)
                continue;
            
            if (chan.Usage.HasFlag(Services.ChannelType.Support) && selectedMaterial.IsSupport)
            {
                // Print mode names are split on '_' into capability tokens.
                var modeMaterialsForSupport = modeMaterialData.Where(entry => entry.MaterialData.MaterialId == chan.ExpectedMaterialId).Select(entry => entry.PrintModeData.Name.Split('_')); //get all extrusion modes for requested support material
                // A mode is kept only when every one of its tokens was requested.
                var filteredSupports = modeMaterialsForSupport.Where(capabilities => capabilities.All(capability => capabilityNames.Contains(capability)));
                foreach (var rule in carpetRules)
                {
                    // All is true on an empty sequence, so when no mode survives the filter, the
                    // first rule's carpet is added. Only the first matching rule is used per
                    // channel.
                    if (filteredSupports.All(capabilities => capabilities.Contains(rule.Key)))
                    {
                        carpetsUsed.Add(rule.Value);
                        break;
                    }
                }
            }
            else if (chan.Usage.HasFlag(Services.ChannelType.Model))
            {
                if (chan.DestinationHead != supportHead)
                {
                    // Only the first qualifying model channel is kept; later ones are ignored.
                    if (preferedModelChan == -1 && selectedMaterial.IsWssCarpet)
                    {
                        preferedModelChan = i;
                    }
                }
            }
        }

        //grid is default carpet
        if (carpetsUsed.Count == 1 && preferedModelChan >= 0) //only 1 carpet type was detected and model channels were detected for seeding
        {
            // Otherwise Grid remains. Mixed carpet types, or no seed model channel, both fall back
            // to Grid.
            selectedCarpet = carpetsUsed.ElementAt(0);
        }
        CarpetLayers = GenerateCarpetBuildingInstructions(selectedCarpet, preferedModelChan, supportChan, gridCarpetLayerCount, gridPedestalLayerCount);
    }

    private static int[] GenerateCarpetBuildingInstructions(CarpetType selectedCarpet, int preferedModelChan, int selectedSupportChan, uint gridCarpetLayerCount, uint gridPedestalLayerCount)
    {
        Logger.Log(LogLevel.Debug, $"selectedCarpet={selectedCarpet} preferedModelChan={preferedModelChan}");
        switch (selectedCarpet)
        {
            case CarpetType.Grid:
                // The two sequences hold the same codes in a rotated order and must be the same
                // length. Alternating them varies successive carpet layers.
                List<int> gridChannelsA = new List<int>() { -11, -11, -12, -12, -13, -13, -14, -14 };
                List<int> gridChannelsB = new List<int>() { -13, -13, -14, -14, -11, -11, -12, -12 };
                if (!(gridChannelsA.Count == gridChannelsB.Count))
                    throw new ArrayTypeMismatchException();

                // add grid carpet data
                var printData = new List<int>((int)(gridCarpetLayerCount * gridChannelsA.Count + gridPedestalLayerCount));
                // InsertRange at index 0 prepends, so the last block inserted comes first. With
                // the default count of 2, the result is A then B, which is 16 entries, then 100
                // pedestal entries of -1, for 116 in total.
                for (uint i = 0; i < gridCarpetLayerCount; i++)
                {
                    printData.InsertRange(0, ((i % 2 == 0) ? gridChannelsB : gridChannelsA));
                }

                // add pedestal and return
                printData.AddRange(Enumerable.Repeat(-1, (int)gridPedestalLayerCount));
                return printData.ToArray();
            
            case CarpetType.WssLayers:
                // The layout is a fixed 100 slots. The first 36 are passed to the model channel,
                // then the loop steps i = 36, 44, and so on up to 92. Each step gives offset i to
                // the model channel and offset i + 4 to the support channel, each with a length of
                // 4, so the last block ends at 100.
                var printData2 = new int[100];
                printData2.Fill(preferedModelChan, 0, 36);
                for (int i = 36; i < 100; i += 8)
                {
                    printData2.Fill(preferedModelChan, i, 4);
                    printData2.Fill(selectedSupportChan, i + 4, 4);
                }
                return printData2;
            
            default:
                // This is reached only for a value outside the two enum members.
                return new int[] { -1 };
           
        }
    }
}
