/*
 * Builds a JSON motion plan file by joining text fragments read from two configured folders, and
 * reads drop counts and platter speed back out of those same fragments. GenerateJson writes a
 * header and then one travel per carpet layer. It follows with per-channel arc travels, optional
 * mix travels and a footer. Each travel is stitched from a start fragment, a running id, an
 * interlace-specific body, a Z value and a closing fragment. The drop-count methods parse the
 * theseDrops array from the same body files. Both folder properties must be set before any call,
 * because every path is combined from them and Path.Combine throws on null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Utilities
{
    public static class MrwMotionPlanGenerator
    {
        /// <summary>
        /// Dictionary key pairing a travel type with which of its two interlace bodies was chosen;
        /// equality compares both fields.
        /// </summary>
        private struct TravelFileType : IEquatable<TravelFileType>
        {
            public int _dropSource;
            public bool _is1stInterlace;

            public bool Equals(TravelFileType other) => _dropSource == other._dropSource && _is1stInterlace == other._is1stInterlace;
        }

        #region Constants

        /// <summary>
        /// Starting slice limit in GenerateJson, replaced by the table's limit as soon as a travel
        /// type is looked up.
        /// </summary>
        private const uint DefaultSameInterlaceSliceLimit = 20;
        /// <summary>
        /// Z value written for every travel that IsZMotionTravel does not select.
        /// </summary>
        private const string ZAxis = "0.00000000";
        /// <summary>
        /// Written travel ids are the zero-based travel counter plus this, so the first travel gets
        /// id 1.
        /// </summary>
        private const int OffsetBetweenIdToTravels = 1;
        private const string COMMON_JSON_PARTS = "CommonJsonParts";

        #endregion Constants

        #region Common Folder Paths

        private static string _mrwFolder;
        public static string MrwFolder
        {
            get => _mrwFolder;
            // A value already ending in the platform separator is stored unchanged, otherwise one
            // separator is appended; a null or empty value throws because its last character is
            // indexed.
            set => _mrwFolder = value[value.Length - 1] == Path.DirectorySeparatorChar ? value : $"{value}{Path.DirectorySeparatorChar}"; // Optimization, add "\" only once on property set
        }

        private static string _mrwCommonJsonPartsFolder;
        /// <summary>
        /// Folder read for the per-type body templates (interlace and mix files) by the drop-count
        /// methods and GenerateJson.
        /// </summary>
        public static string MrwSpecificJsonPartsFolder
        {
            get => _mrwSpecificJsonPartsFolder;
            set
            {
                if (value == _mrwSpecificJsonPartsFolder) return;
                _mrwSpecificJsonPartsFolder = value;
            }
        }

        private static string _mrwSpecificJsonPartsFolder;
        /// <summary>
        /// Folder read for the header, footer, start and close fragments shared by every travel.
        /// </summary>
        public static string MrwCommonJsonPartsFolder
        {
            get => _mrwCommonJsonPartsFolder;
            set
            {
                if (value == _mrwCommonJsonPartsFolder) return;
                _mrwCommonJsonPartsFolder = value;
            }
        }

        #endregion Common Folder Paths

        #region Travel Filenames
        /// <summary>
        /// Rewinds each reader so its template can be read again in full. DiscardBufferedData is
        /// needed because seeking only the base stream would leave already-buffered text, and the
        /// next ReadToEnd would return stale or partial content.
        /// </summary>
        public static void PointToBeginigOfFiles(StreamReader[] srs)
        {
            foreach (StreamReader r in srs)
            {
                r.DiscardBufferedData();
                r.BaseStream.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Maps a travel type to its two interlace body files and the number of consecutive travels
        /// that use one body before switching. Limit 1 alternates every travel, and limit 20
        /// switches every 20 travels.
        /// </summary>
        private static readonly Dictionary<int, (string filenameInt1, string filenameInt2, uint oddEvenSliceLimit)> _mrwTravelFileNames =
            new()
            {
                [-11] = ("MRW_toughcarpetOutSwInt1.txt", "MRW_toughcarpetOutSwInt2.txt", 1),
                [-12] = ("MRW_toughcarpetOutSwInt3.txt", "MRW_toughcarpetOutSwInt4.txt", 1),
                [-13] = ("MRW_toughcarpetMidSwInt1.txt", "MRW_toughcarpetMidSwInt2.txt", 1),
                [-14] = ("MRW_toughcarpetMidSwInt3.txt", "MRW_toughcarpetMidSwInt4.txt", 1),
                [-1] = ("MRW_carpetInt1.txt", "MRW_carpetInt2.txt", 20),
                [0] = ("MRW_arc_ch0Int1.txt", "MRW_arc_ch0Int2.txt", 20),
                [1] = ("MRW_arc_ch1Int1.txt", "MRW_arc_ch1Int2.txt", 20),
                [2] = ("MRW_arc_ch2Int1.txt", "MRW_arc_ch2Int2.txt", 20),
                [3] = ("MRW_arc_ch3Int1.txt", "MRW_arc_ch3Int2.txt", 20),
                [4] = ("MRW_arc_ch4Int1.txt", "MRW_arc_ch4Int2.txt", 20),
                [5] = ("MRW_arc_ch5Int1.txt", "MRW_arc_ch5Int2.txt", 20)
            };

        /// <summary>
        /// Mix body files keyed by target channel, then partner channel; only target 4 has entries,
        /// with partners 0, 1, 2, 3 and 5. GenerateJson cycles through the list one travel at a
        /// time.
        /// </summary>
        private static readonly Dictionary<int, Dictionary<int, List<string>>> _mrwMixTravelFileNamesList =
            new()
            {
                [4] = new()
                {
                    [0] = new()
                    {
                        "MRW_arc_ch4ch0Int1.txt",
                        "MRW_arc_ch4ch0Int2.txt",
                        "MRW_arc_ch4ch0Int3.txt",
                        "MRW_arc_ch4ch0Int4.txt",
                        "MRW_arc_ch4ch0Int5.txt",
                        "MRW_arc_ch4ch0Int6.txt",
                        "MRW_arc_ch4ch0Int7.txt",
                        "MRW_arc_ch4ch0Int8.txt"
                    },
                    [1] = new()
                    {
                        "MRW_arc_ch4ch1Int1.txt",
                        "MRW_arc_ch4ch1Int2.txt",
                        "MRW_arc_ch4ch1Int3.txt",
                        "MRW_arc_ch4ch1Int4.txt",
                        "MRW_arc_ch4ch1Int5.txt",
                        "MRW_arc_ch4ch1Int6.txt",
                        "MRW_arc_ch4ch1Int7.txt",
                        "MRW_arc_ch4ch1Int8.txt"
                    },
                    [2] = new()
                    {
                        "MRW_arc_ch4ch2Int1.txt",
                        "MRW_arc_ch4ch2Int2.txt",
                        "MRW_arc_ch4ch2Int3.txt",
                        "MRW_arc_ch4ch2Int4.txt",
                        "MRW_arc_ch4ch2Int5.txt",
                        "MRW_arc_ch4ch2Int6.txt",
                        "MRW_arc_ch4ch2Int7.txt",
                        "MRW_arc_ch4ch2Int8.txt"
                    },
                    [3] = new()
                    {
                        "MRW_arc_ch4ch3Int1.txt",
                        "MRW_arc_ch4ch3Int2.txt",
                        "MRW_arc_ch4ch3Int3.txt",
                        "MRW_arc_ch4ch3Int4.txt",
                        "MRW_arc_ch4ch3Int5.txt",
                        "MRW_arc_ch4ch3Int6.txt",
                        "MRW_arc_ch4ch3Int7.txt",
                        "MRW_arc_ch4ch3Int8.txt"
                    },
                    [5] = new()
                    {
                        "MRW_arc_ch4ch5Int1.txt",
                        "MRW_arc_ch4ch5Int2.txt",
                        "MRW_arc_ch4ch5Int3.txt",
                        "MRW_arc_ch4ch5Int4.txt",
                        "MRW_arc_ch4ch5Int5.txt",
                        "MRW_arc_ch4ch5Int6.txt",
                        "MRW_arc_ch4ch5Int7.txt",
                        "MRW_arc_ch4ch5Int8.txt"
                    }
                }
            };

        #endregion Travel Filenames

        #region Public Methods

        /// <summary>
        /// Returns the drops for a channel: for an arc travel, read from that channel's first
        /// interlace file. For travel type 1 on an active mix's target or partner channel, it
        /// returns the average over the pair's mix files. Every other combination returns 0. Read
        /// or parse failures are logged and rethrown.
        /// </summary>
        public static int NumOfDrops(int channel, int travelType, PrintMrwMixSelector printMrwMixSelector)
        {
            if (travelType == 0) // Arc
            {
                try
                {
                    using var sr = new StreamReader(Path.Combine(MrwSpecificJsonPartsFolder, $"MRW_arc_ch{channel}Int1.txt"));
                    string allText = sr.ReadToEnd();
                    // Takes the text after the first comma up to and including the first ']' and
                    // wraps it in braces. For example, a,"theseDrops":[4,7] becomes
                    // {"theseDrops":[4,7]}, so the wanted array must be the first one after the
                    // first comma.
                    string json = '{' + allText.Substring(allText.IndexOf(',') + 1, allText.IndexOf(']') - allText.IndexOf(',')) + '}';
                    JObject region = JObject.Parse(json);
                    return (int)region["theseDrops"][channel];
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                    throw;
                }
            }
            else if (travelType == 1 && printMrwMixSelector.IsActive && (channel == printMrwMixSelector.TargetChannel || channel == printMrwMixSelector.PartnerChannel)) // Travel of Mix target channel or partner channel
            {
                // Both branches of the conditional yield the value of channel, so the drops are
                // read at this channel's index.
                int targetChannel = channel == printMrwMixSelector.TargetChannel ? printMrwMixSelector.TargetChannel : printMrwMixSelector.PartnerChannel;
                uint thisDropsSum = 0;
                try
                {
                    // A target or partner with no mix list yields 0 drops instead of throwing.
                    if (!_mrwMixTravelFileNamesList.TryGetValue(printMrwMixSelector.TargetChannel, out _))
                    {
                        Logger.Log(LogLevel.Warn, $"Could not find mix travel files for travel of channel {printMrwMixSelector.TargetChannel} ");
                        return 0;
                    }
                    if (!_mrwMixTravelFileNamesList[printMrwMixSelector.TargetChannel].TryGetValue(printMrwMixSelector.PartnerChannel, out List<string> mixTravelFileNamesList))
                    {
                        Logger.Log(LogLevel.Warn, $"Could not find mix travel files for travel of channel {channel} partner {targetChannel}, using default instead");
                        return 0;
                    }

                    foreach (var travelFileName in mixTravelFileNamesList)
                        thisDropsSum += TheseDropsFromFile(travelFileName, targetChannel);

                    // Integer average, so the remainder is dropped: 8 files summing 100 drops give
                    // 12.
                    return (int)(thisDropsSum / mixTravelFileNamesList.Count);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                    throw;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same extraction as the arc branch of NumOfDrops, for one named body file; failures are
        /// logged and rethrown.
        /// </summary>
        private static uint TheseDropsFromFile(string fileName, int channel)
        {
            try
            {
                using var sr = new StreamReader(Path.Combine(MrwSpecificJsonPartsFolder, fileName));
                string allText = sr.ReadToEnd();
                string json = '{' + allText.Substring(allText.IndexOf(',') + 1, allText.IndexOf(']') - allText.IndexOf(',')) + '}';
                JObject region = JObject.Parse(json);
                return (uint)region["theseDrops"][channel];
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                throw;
            }
        }
        /// <summary>
        /// Totals the channel's drops over all carpet layers. It counts how many layers use each
        /// travel type and interlace pair, so each body file is parsed once. For example, layers
        /// [-1,-1,-1] with limit 20 all map to first-interlace type -1 with count 3, and 5 drops
        /// per file gives 15.
        /// </summary>
        public static int NumOfPedestalDrops(int channel, PrintMrwCarpetSelector carpetSelector)
        {
            int[] layers = carpetSelector.CarpetLayers;
            var travelTypes = new Dictionary<TravelFileType, int>(capacity: layers.Length);
            // Reusing one struct is fine because TryAdd stores a copy of the value-type key.
            var pair = new TravelFileType();
            for (int i = 0; i < layers.Length; i++)
            {
                pair._dropSource = layers[i];
                // The interlace half is chosen from the layer's index, as GenerateJson chooses it
                // for carpet travels.
                pair._is1stInterlace = IsFirstInterlaceTravel(i, GetMrwTravelFileNames(pair._dropSource).interlaceLimit);
                if (!travelTypes.TryAdd(pair, 1))
                    ++travelTypes[pair];
            }

            int numOfDrops = 0;
            foreach (var kvp in travelTypes)
            {
                try
                {
                    var travelFiles = GetMrwTravelFileNames(kvp.Key._dropSource);
                    using var sr = new StreamReader(
                        Path.Combine(
                            MrwSpecificJsonPartsFolder,
                            kvp.Key._is1stInterlace ? travelFiles.filenameInt1 : travelFiles.filenameInt2));
                    // Skips everything up to and including the first comma; the rest of the file
                    // is then parsed.
                    while (!sr.EndOfStream && sr.Read() != ',') { }
                    // The remainder is completed with a 0 and a closing brace, so it must end
                    // where a value is expected.
                    var jsonString = new StringBuilder(capacity: 512).Append('{').Append(sr.ReadToEnd()).Append('0').Append('}').ToString();
                    int thisDrops = (int)JObject.Parse(jsonString)["theseDrops"][channel];
                    // The per-file drops are multiplied by how many layers share that file.
                    numOfDrops += thisDrops * kvp.Value;
                }
                catch (FileNotFoundException fnfe)
                {
                    // A missing or unparsable file is logged and contributes nothing. Unlike
                    // NumOfDrops, the method keeps going and returns a partial total.
                    Logger.Log(LogLevel.Warn, "missing file " + fnfe.FileName);
                    Logger.Log(fnfe);
                }
                catch (Exception ex)
                {
                    Logger.Log(LogLevel.Warn, $"failed to parse travel of type {kvp.Key._dropSource} interlace {(kvp.Key._is1stInterlace ? 1 : 2)}");
                    Logger.Log(ex);
                }
            }

            return numOfDrops;
        }

        /// <summary>
        /// Reads platter_speed_rps from the shared header. File or parse errors are not caught here
        /// and reach the caller.
        /// </summary>
        public static float GetPlatterSpeedFromMotionPlan()
        {
            using var sr = new StreamReader(Path.Combine(MrwCommonJsonPartsFolder, "MRW_header.txt"));
            string allText = sr.ReadToEnd();
            // Keeps the header up to two characters before the first '[' and appends "0}", so the
            // key that precedes the array gets the value 0 and the object closes.
            string json = allText.Substring(0, allText.IndexOf('[') - 1) + "0}";
            JObject region = JObject.Parse(json);
            return (float)region["platter_speed_rps"];
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Splits ids into alternating runs of limit length. With limit 20, ids 0–19 are first,
        /// 20–39 second and 40–59 first again; with limit 1, even ids are first. A limit of 0 would
        /// throw on the modulo.
        /// </summary>
        private static bool IsFirstInterlaceTravel(int travelId, uint limit) =>
            travelId % (2 * limit) < limit;

        /// <summary>
        /// Selects every 20th travel (ids 19, 39, 59, …) to receive the computed Z value instead of
        /// the constant.
        /// </summary>
        private static bool IsZMotionTravel(int travelId) => travelId % 20 == 19;

        /// <summary>
        /// Unknown types log a warning and fall back to type -1, then to the table's first entry;
        /// the tuple's third element is the table's slice limit, matched by position.
        /// </summary>
        private static (string filenameInt1, string filenameInt2, uint interlaceLimit) GetMrwTravelFileNames(int travelType)
        {
            if (_mrwTravelFileNames.TryGetValue(travelType, out var travelFileNames))
                return travelFileNames;
            Logger.Log(LogLevel.Warn, $"Could not find travel files for travel of type {travelType}, using default instead");
            if (_mrwTravelFileNames.TryGetValue(-1, out travelFileNames))
                return travelFileNames;

            return _mrwTravelFileNames.First().Value;
        }

        /// <summary>
        /// A target channel or partner without mix templates falls back to the target channel's
        /// own two interlace templates, so its travels are still written.
        /// </summary>
        private static IReadOnlyList<string> GetMrwMixTravelFileNamesList(int channel, int partner)
        {
            if (!_mrwMixTravelFileNamesList.TryGetValue(channel, out var partnerChannels))
            {
                Logger.Log(LogLevel.Warn, $"Could not find mix travel files for travel of channel {channel} ");
            }
            // When the channel itself is missing, partnerChannels is null, the null-conditional
            // yields null, and this also takes the fallback.
            if (partnerChannels?.TryGetValue(partner, out var mixTravelFileNamesList) != true)
            {
                Logger.Log(LogLevel.Warn, $"Could not find mix travel files for travel of channel {channel} partner {partner}, using default instead");
                var travelFileNames = GetMrwTravelFileNames(channel);
                mixTravelFileNamesList = new() { travelFileNames.filenameInt1, travelFileNames.filenameInt2 };
            }
            return mixTravelFileNamesList;
        }

        /// <summary>
        /// Writes the whole plan, in order: header, one travel per carpet layer, channelsArr[0,i]
        /// arc travels per column i, then channelsArr[1,target] mix travels, then the footer. The
        /// travel counter runs across all phases, so ids stay consecutive. Returns false after
        /// logging if any step throws.
        /// </summary>
        public static bool GenerateJson(PrintMrwCarpetSelector carpetSelector, PrintMrwMixSelector mixSelector, uint[,] channelsArr, float layerHeight, string motionPlanPath)
        {
            try
            {
                // For example, a layer height of 0.1 gives 0.1×5×1.3 = 0.65, written as
                // 0.65000000.
                string zAxis = $"{layerHeight * 5f * 1.3:F8}";                                                     //This is the magical number that is taken through a guesstimation process. Heigh from Z center to top or bottom.
                // The old file is deleted first because the writer opens in append mode.
                if (File.Exists(motionPlanPath)) File.Delete(motionPlanPath);
                var writer = new StreamWriter(motionPlanPath, true);

                var stringBuilder = new StringBuilder(capacity: 40960);
                using (var sr = new StreamReader(Path.Combine(MrwCommonJsonPartsFolder, "MRW_header.txt")))
                    stringBuilder.Append(sr.ReadToEnd());

                // These two readers are shared by all three travel phases and rewound after every
                // travel.
                var drStartArc = new StreamReader(Path.Combine(MrwCommonJsonPartsFolder, "MRW_arc_ch_start.txt"));
                var drCloseTravel = new StreamReader(Path.Combine(MrwCommonJsonPartsFolder, "MRW_CloseTravel.txt"));
                int channel = 0;
                // Only the first travel written, whichever phase it is in, gets the start fragment
                // without the text up to its first comma. After the first rewind every later
                // travel gets the whole file.
                while (!drStartArc.EndOfStream && drStartArc.Read() != ',') { }

                (string filenameInt1, string filenameInt2, uint interlaceLimit) mrwTravelFileNames;
                IReadOnlyList<string> mixTravelFileNamesList;
                int[] carpetLayers = carpetSelector.CarpetLayers;
                // int.MinValue differs from every layer value, so the first iteration always opens
                // body files.
                int lastCarpetLayer = int.MinValue;
                StreamReader drInt1, drInt2;
                // StreamReader.Null makes the first Close calls harmless before any real file is
                // open.
                drInt1 = drInt2 = StreamReader.Null;

                uint sameInterlaceSliceLimit = DefaultSameInterlaceSliceLimit;
                for (; channel < carpetLayers.Length; ++channel)
                {
                    // Body files are reopened only when the layer type changes from the previous
                    // layer, so runs of equal layers reuse the open readers.
                    if (lastCarpetLayer != carpetLayers[channel])
                    {
                        lastCarpetLayer = carpetLayers[channel];
                        mrwTravelFileNames = GetMrwTravelFileNames(lastCarpetLayer);
                        drInt1.Close();
                        drInt2.Close();
                        drInt1 = new StreamReader(Path.Combine(MrwSpecificJsonPartsFolder, mrwTravelFileNames.filenameInt1));
                        drInt2 = new StreamReader(Path.Combine(MrwSpecificJsonPartsFolder, mrwTravelFileNames.filenameInt2));
                        sameInterlaceSliceLimit = mrwTravelFileNames.interlaceLimit;
                    }

                    // One travel: start fragment, id, the interlace body picked from the travel
                    // counter, the Z value, then the closing fragment.
                    stringBuilder.Append(drStartArc.ReadToEnd()).Append(channel + OffsetBetweenIdToTravels).
                        Append((IsFirstInterlaceTravel(channel, sameInterlaceSliceLimit) ? drInt1 : drInt2).ReadToEnd()).
                        Append(IsZMotionTravel(channel) ? zAxis : ZAxis).
                        Append(drCloseTravel.ReadToEnd());

                    // Rewinds the templates so the next travel reads them from the beginning.
                    PointToBeginigOfFiles(new StreamReader[] { drStartArc, drInt1, drInt2, drCloseTravel });
                }

                writer.Write(stringBuilder);
                stringBuilder.Clear();

                // Column i of channelsArr is used as the travel type; columns past 5 fall back to
                // type -1 with a warning.
                for (int i = 0; i < channelsArr.GetLength(1); i++)
                {
                    uint sliceLimit = DefaultSameInterlaceSliceLimit;
                    mrwTravelFileNames = GetMrwTravelFileNames(i);
                    drInt1 = new StreamReader(Path.Combine(MrwSpecificJsonPartsFolder, mrwTravelFileNames.filenameInt1));
                    drInt2 = new StreamReader(Path.Combine(MrwSpecificJsonPartsFolder, mrwTravelFileNames.filenameInt2));
                    sliceLimit = mrwTravelFileNames.interlaceLimit;

                    // Interlace and Z choice follow the global counter, not j. For example, after
                    // 3 carpet layers, the first arc travel has counter 3 and id 4.
                    for (int j = 0; j < channelsArr[0, i]; ++j, ++channel)
                    {
                        stringBuilder.Append(drStartArc.ReadToEnd()).Append(channel + OffsetBetweenIdToTravels).
                            Append((IsFirstInterlaceTravel(channel, sliceLimit) ? drInt1 : drInt2).ReadToEnd()).
                            Append(IsZMotionTravel(channel) ? zAxis : ZAxis).
                            Append(drCloseTravel.ReadToEnd());
                        PointToBeginigOfFiles(new StreamReader[] { drStartArc, drInt1, drInt2, drCloseTravel });
                    }

                    // Each phase's text is flushed to the file and the builder cleared, so the
                    // builder holds one phase at a time.
                    writer.Write(stringBuilder);
                    stringBuilder.Clear();
                    drInt1.Close();
                    drInt2.Close();
                }

                // Mix travels are written only when the selector is active and its target column
                // has a positive second-row count.
                if (mixSelector.IsActive && (int)channelsArr[1, mixSelector.TargetChannel] > 0)
                {
                    mixTravelFileNamesList = GetMrwMixTravelFileNamesList(mixSelector.TargetChannel, mixSelector.PartnerChannel);
                    var drDrops = new List<StreamReader>();
                    foreach (var item in mixTravelFileNamesList)
                    {
                        drDrops.Add(new StreamReader(Path.Combine(MrwSpecificJsonPartsFolder, item)));
                    }
                    // Mix bodies are used in turn: with 8 files, travel j = 9 uses file index 1;
                    // with the 2-file fallback they alternate.
                    for (int j = 0; j < channelsArr[1, mixSelector.TargetChannel]; ++j, ++channel)
                    {
                        stringBuilder.Append(drStartArc.ReadToEnd()).Append(channel + OffsetBetweenIdToTravels).
                            Append(drDrops[j % drDrops.Count].ReadToEnd()).
                            Append(IsZMotionTravel(channel) ? zAxis : ZAxis).
                            Append(drCloseTravel.ReadToEnd());
                        // Only the body reader just used needs rewinding; the others have not been
                        // read.
                        PointToBeginigOfFiles(new StreamReader[] { drStartArc, drDrops[j % drDrops.Count], drCloseTravel });
                    }

                    writer.Write(stringBuilder);
                    stringBuilder.Clear();
                    foreach (var item in drDrops) item.Close();

                }

                stringBuilder.Clear();
                drCloseTravel.Close();
                drStartArc.Close();
                // The footer is written directly after the last phase's text.
                var drFooter = new StreamReader(Path.Combine(MrwCommonJsonPartsFolder, "MRW_footer.txt"));
                writer.Write(drFooter.ReadToEnd());
                drFooter.Close();
                writer.Close();
            }
            catch (FileNotFoundException fnfe)
            {
                // A missing template makes the whole generation report false; the partly written
                // file is left in place.
                Logger.Log(LogLevel.Warn, "File " + fnfe.FileName + " is missing!");
                Logger.Log(fnfe);
                return false;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warn, "Exception thrown: " + ex.Message + ")");
                return false;
            }

            return true;
        }

        #endregion Private Methods
    }
}
