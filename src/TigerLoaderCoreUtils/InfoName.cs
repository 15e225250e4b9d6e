/*
 * Identifies each kind of IED information. Member names are stored in files and matched back by
 * IEDInfo.GetInfo, while IEDInfo.GetName supplies the readable labels.
 */
namespace TigerLoaderCoreUtils
{
    public enum InfoName
    {
        Undefined,
        Vendor,
        Model,
        IEDName,
        OrderNumber,
        ConfigurationName,
        ProductionDate,
        SwRevision,
        SwNumber,
        SwDate,
        ModuleBOM,
        InterfaceID,
        HwRevision,
        SerialNumber,
        ManufacturingDate,
        TestStationID,
        TesterID,
        TestDate,
        MAC1,
        MAC2,
        ID,
        Description,
        LN,
        Connection
    }
}
