/*
 * Stands in for the slice-to-travel native library (SliceToTravelApi), which turns slice bitmaps
 * into print travels. Every call answers RC_OK (0) and leaves its outputs alone, except that a
 * processed slice gives no travels.
 */
int SliceToTravelInit(float nativeNozzlePitch, int numHeads, int numNozzles, int numMaterials, const int *materialToHeadMap,
    float r0X, float r0Y, float rHatX, float rHatY, const float *ccx, const float *ccy, const float *angleN, float minR, float maxR,
    float uvLedLength, float phInnerLimit, float phOuterLimit, float uvInnerLimit, float uvOuterLimit, float *printHeadAngle)
{
    return 0;
}

int SliceToTravelInitJob(int bitmapDpi, int effectiveDpi, int direction, int maxFireRate, float boundingRMin, float boundingRMax,
    int numSwaths, int numTravelsPerSwath, int maxScatterValue, float uvNom, const int *interlaceVector, int *maxTravelSize)
{
    return 0;
}

int SliceToTravelProcessSlice(const void *data, int rowOffset, int colOffset, int numRows, int numCols, int fourBpp, int travelStartId,
    void *travelsOutput, int *numTravels, void *outputTravelSize, void *travelPositions, void *uvPositions, void *uvIntensities, void *dropCounts)
{
    *numTravels = 0;
    return 0;
}

int SliceToTravelUpdateHeadToMaterialMap(int numMaterials, const int *materialToHeadMap)
{
    return 0;
}
