/*
 * Chooses one mix target, a channel and its material, from per-channel material arrays, then the
 * highest-ranked partner material among the final materials. The constructor copies the arrays and
 * calls BuildSelector. UpdateSelector copies and rebuilds only when an array differs. The results
 * are read through the four public properties, and IsActive reports whether a target was found.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Utilities;
public class PrintMrwMixSelector
{
    /// <summary>
    /// The values 0 and -1 mean that no partner or target was chosen.
    /// </summary>
    public int PartnerMaterialId { get; private set; } = 0;

    public int PartnerChannel { get; private set; } = -1;

    public int TargetMaterialId { get; private set; } = 0;

    public int TargetChannel { get; private set; } = -1;

    public bool IsActive { get => TargetMaterialId != 0; }


    private int[] SelectedMaterials { get; set; }

    private int[] FinalMaterials { get; set; }

    private int[] ExpectedMaterialIds { get; set; }

    private IEnumerable<Services.Interfaces.IMaterialData> MaterialData { get; set; }

    private int ChannelCount { get; set; }

    private bool IsAllCleansers { get; set; }

    private Services.ChannelType MixRequierdUsageGroup { get => Services.ChannelType.Mix; }

    public PrintMrwMixSelector(
        int[] expectedMaterialIds,
        int[] selectedMaterials,
        int[] finalMaterials,
        IEnumerable<Services.Interfaces.IChannelInfo> channelInfo,
        IEnumerable<Services.Interfaces.IMaterialData> materialData,
        bool isAllCleansers)
    {
        // The channel count comes from selectedMaterials, and later updates copy into arrays of
        // these fixed sizes.
        ChannelCount = selectedMaterials.Length;
        SelectedMaterials = new int[ChannelCount];
        FinalMaterials = new int[finalMaterials.Length];

        // The inputs are copied so that UpdateSelector can compare new arrays against the stored
        // state.
        Array.Copy(selectedMaterials, SelectedMaterials, SelectedMaterials.Length);
        Array.Copy(finalMaterials, FinalMaterials, FinalMaterials.Length);

        ExpectedMaterialIds = new int[expectedMaterialIds.Count()];
        Array.Copy(expectedMaterialIds, ExpectedMaterialIds, expectedMaterialIds.Count()); // add capability for printData component materials
        MaterialData = materialData;
        IsAllCleansers = isAllCleansers;

        BuildSelector();
    }

    private void FindBestMixPartner()
    {
        try
        {
            var target = FinalMaterials.ToArray();
            // The candidates are final materials with a positive mix rank, excluding the target.
            // First throws when none qualify, and the catch then logs while the partner stays 0
            // and -1.
            var mixBestPartner = MaterialData
                .Where(entry => target.Contains(entry.MaterialId)
                    && entry.GelMatrixMRWMixRank > 0
                    && entry.MaterialId != TargetMaterialId)
                .OrderByDescending(i => i.GelMatrixMRWMixRank).First();
            PartnerMaterialId = mixBestPartner.MaterialId;
            // PartnerChannel is the first position of the partner id in FinalMaterials. It is
            // unchanged when the id is not there.
            int idx = FinalMaterials.ToList().IndexOf(PartnerMaterialId);
            if (idx != -1)
                PartnerChannel = idx;
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Debug, $"BuildMRWMixSelector no partnerChannel found - IsActive = {IsActive} TargetChannel = {TargetChannel} TargetMaterialId = {TargetMaterialId} PartnerChannel = {PartnerChannel} PartnerMaterialId = {PartnerMaterialId}\n{ex.Message}");
        }
    }

    /// <summary>
    /// Clears all four outputs before a rebuild, since BuildSelector resets only TargetMaterialId.
    /// </summary>
    private void RestSelector()
    {
        PartnerMaterialId = 0;
        PartnerChannel = -1;
        TargetMaterialId = 0;
        TargetChannel = -1;
    }

    private void BuildSelector()
    {
        TargetMaterialId = 0;

        // A length mismatch leaves the selector inactive.
        if (SelectedMaterials.Length != ExpectedMaterialIds.Count())
            return;

        if (IsAllCleansers)
            return;
        
        // The loop stops at the first channel with a scheduled mix; an expected-mix channel is kept only as a fallback.
        bool preferredFound = false;
        // The loop ends as soon as a scheduled mix is found. For example, if channel 0 is only
        // expected to mix and channel 2 is scheduled to mix, the target becomes channel 2.
        for (int i = 0; i < ChannelCount && !preferredFound; i++)
        {
            // A selected material of -1 marks a channel with nothing scheduled, and it is skipped.
            if (SelectedMaterials[i] != -1)
            {
                var scheduled = MaterialData.FirstOrDefault(m => m.MaterialId == SelectedMaterials[i]);
                var capable = MaterialData.FirstOrDefault(m => m.MaterialId == ExpectedMaterialIds.ElementAt(i));
                
                if ((scheduled != null) && (uint)MixRequierdUsageGroup == scheduled.UsageGroup)
                {
                    // PREFERED FIRST - set scheduled mix if usage group of scheduled material of channel i matches
                    TargetMaterialId = scheduled.MaterialId;
                    TargetChannel = i;
                    preferredFound = true;
                }
                else if ((capable != null) && (uint)MixRequierdUsageGroup == capable.UsageGroup
                    && TargetMaterialId == 0)
                {
                    // ALTERNATIVE FIRST - set scheduled material if the expected material of channel i has the mix usage group
                    TargetMaterialId = SelectedMaterials[i];
                    TargetChannel = i;
                }
            }
        }

        // The partner search runs only when a target exists.
        if (IsActive)
        {
            FindBestMixPartner();
        }

        Logger.Log(LogLevel.Debug, $"BuildMRWMixSelector IsActive = {IsActive} TargetChannel = {TargetChannel} TargetMaterialId = {TargetMaterialId} PartnerChannel = {PartnerChannel} PartnerMaterialId = {PartnerMaterialId} SelectedMaterials = {string.Join(", ", SelectedMaterials)} ExpectedMaterialIds + {string.Join(", ", ExpectedMaterialIds)}");
    }

    public void UpdateSelector(int[] expectedMaterialIds, int[] selectedMaterials, int[] finalMaterials, bool isAllCleansers)
    {
        // A rebuild happens only when one of the arrays changes. A change in isAllCleansers alone
        // leaves the selector as it is.
        if (!SelectedMaterials.SequenceEqual(selectedMaterials) || !FinalMaterials.SequenceEqual(finalMaterials) || !ExpectedMaterialIds.SequenceEqual(expectedMaterialIds))
        {
            // The copies use the stored lengths, so each new array must be at least as long as the
            // one given at construction, or Array.Copy throws.
            Array.Copy(selectedMaterials, SelectedMaterials, SelectedMaterials.Length);
            Array.Copy(finalMaterials, FinalMaterials, FinalMaterials.Length);
            Array.Copy(expectedMaterialIds, ExpectedMaterialIds, ExpectedMaterialIds.Length);
            IsAllCleansers = isAllCleansers;
            RestSelector();
            BuildSelector();
        }
    }
}
