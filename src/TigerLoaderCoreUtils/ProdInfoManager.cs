using System;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// The production data that goes into the CPU EEPROM, read from a product-info file in
    /// IEDInfoManager's format (Info;Category;DataPoint;Value a line).
    /// </summary>
    public class ProdInfoManager
    {
        public ProdInfoManager()
        {
        }

        public ProdInfoManager(string iedName,
                               string orderNumber,
                               string mac1,
                               string mac2,
                               string hwRevision,
                               string serialNumber,
                               string productionDate)
        {
            IEDName = iedName;
            IEDOrderNumber = orderNumber;
            MAC1 = mac1;
            MAC2 = mac2;
            IEDHwRevision = hwRevision;
            IEDSerialNumber = serialNumber;
            IEDProductionDate = productionDate;
        }

        /// <summary>
        /// Takes each EEPROM value (MACs, hardware revision, serial number, production date) from
        /// the CPU entries when the file has them, and every other value from the first line that
        /// names it.
        /// </summary>
        public void ParseProdInfo(string filePath)
        {
            try
            {
                IEDInfoManager infoManager = new IEDInfoManager();
                infoManager.ParseIEDInfosFromFile(filePath);
                IEDName = GetValue(infoManager, InfoName.IEDName, false);
                IEDOrderNumber = GetValue(infoManager, InfoName.OrderNumber, false);
                MAC1 = GetValue(infoManager, InfoName.MAC1, true);
                MAC2 = GetValue(infoManager, InfoName.MAC2, true);
                IEDHwRevision = GetValue(infoManager, InfoName.HwRevision, true);
                IEDSerialNumber = GetValue(infoManager, InfoName.SerialNumber, true);
                IEDProductionDate = GetValue(infoManager, InfoName.ProductionDate, true);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to parse product info " + filePath + ". " + ex.Message);
            }
        }

        private static string GetValue(IEDInfoManager infoManager, InfoName name, bool required)
        {
            // A required (EEPROM) value is looked for among the CPU entries first.
            InfoCategory[] categories = required ? new[] { InfoCategory.CPU, InfoCategory.All } : new[] { InfoCategory.All };
            foreach (InfoCategory category in categories)
            {
                foreach (IEDInfo info in infoManager.GetIEDInfos(category))
                {
                    if (info.Info == name)
                        return info.Value;
                }
            }
            if (required)
                throw new Exception(name.ToString() + " not found.");
            return string.Empty;
        }

        public string IEDName { get; private set; }
        public string IEDOrderNumber { get; private set; }
        public string MAC1 { get; private set; }
        public string MAC2 { get; private set; }
        public string IEDHwRevision { get; private set; }
        public string IEDSerialNumber { get; private set; }
        public string IEDProductionDate { get; private set; }
    }
}
