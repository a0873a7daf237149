/*
 * Holds three integers for one slice, set once by the constructor: slice id, first travel id,
 * travel count.
 */
namespace Common.Business.Models.PrintJobs {
  public class SliceMetadata {
    public int SliceId;
    public int FirstTravelId;
    public int NumTravels;

    public SliceMetadata(int sliceId, int firstTravelId, int numTravels) {
      SliceId = sliceId;
      FirstTravelId = firstTravelId;
      NumTravels = numTravels;
    }
  }
}
