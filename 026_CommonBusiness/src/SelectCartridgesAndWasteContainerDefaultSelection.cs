/*
 * Default cartridge and waste container selection: all items, or the last selection.
 */
namespace Common.Business
{
    public enum SelectCartridgesAndWasteContainerDefaultSelection
    {
        AllItemsSelected,
        AccordingToLastSelection
    }
}
