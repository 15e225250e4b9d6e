/*
 * Groups IEDInfo entries; member names are written to and parsed back from files, and Slot members
 * carry the slot number and LN text that IEDInfoManager extracts.
 */
namespace TigerLoaderCoreUtils
{
    public enum InfoCategory
    {
        Undefined,
        All,
        GeneralInfo,
        LHMI,
        CPU,
        Slot0XGGIO130,
        Slot0XAGGIO130,
        Slot0XSGGIO130,
        Slot0XRGGIO130,
        Slot1XGGIO120,
        Slot1XAGGIO120,
        Slot2XGGIO110,
        Slot3XGGIO100,
        Slot4XGGIO90,
        Slot5XGGIO105,
        Slot6XGGIO115
    }
}
