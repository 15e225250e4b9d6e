/*
 * Holds one piece of device information: which item it is (InfoName), the group it belongs to
 * (InfoCategory), a data point string and a value that can be changed later. The enum constructors
 * store their arguments directly. The all-string constructor turns text into enums through GetInfo
 * and GetCategory. Those compare the text exactly against each member's ToString(), so
 * "SwRevision" matches but the display label "SW revision" does not. Name turns the InfoName into
 * a readable label on every read. Each helper rethrows failures as a new Exception whose message
 * adds a step prefix in front of the inner message, for example "Failed to get info. Foo not
 * supported.".
 */
using System;

namespace TigerLoaderCoreUtils
{
    public class IEDInfo
    {
        private InfoName m_info;	       // Name
        private InfoCategory m_category;   // Category
        /// <summary>
        /// Every constructor overwrites this, so the empty default is never seen by callers.
        /// </summary>
        private string m_dataPoint = string.Empty; // Data point
        /// <summary>
        /// Stays empty when the three-argument constructor is used, until Value is set.
        /// </summary>
        private string m_value = string.Empty;     // Value
        /// <summary>
        /// Value is left as the empty string; a caller can fill it later through the Value setter.
        /// </summary>
        public IEDInfo(InfoName info, InfoCategory category, string dataPoint)
        {
            m_info = info;
            m_category = category;
            m_dataPoint = dataPoint;
        }
        public IEDInfo(InfoName info, InfoCategory category, string dataPoint, string value)
        {
            m_info = info;
            m_category = category;
            m_dataPoint = dataPoint;
            m_value = value;
        }
        /// <summary>
        /// Used by IEDInfoManager.ParseIEDInfo with the first two file fields as text. The info
        /// text is resolved before the category, so a line with both fields wrong reports only the
        /// info error. Either unknown text throws, and no object is created.
        /// </summary>
        public IEDInfo(string info, string category, string dataPoint, string value)
        {
            m_info = GetInfo(info);
            m_category = GetCategory(category);
            m_dataPoint = dataPoint;
            m_value = value;
        }
        public InfoName Info
        {
            get { return m_info; }
        }
        public InfoCategory Category
        {
            get { return m_category; }
        }
        /// <summary>
        /// Computed through GetName on each read rather than stored, so it throws for an InfoName
        /// value that is not one of the listed members.
        /// </summary>
        public string Name
        {
            get { return GetName(); }
        }
        public string DataPoint
        {
            get { return m_dataPoint; }
        }
        /// <summary>
        /// The only settable property; Info, Category and DataPoint are fixed once the constructor
        /// has run.
        /// </summary>
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        /// <summary>
        /// Maps each member to a human label, which differs from ToString() for multi-word members,
        /// e.g. IEDName gives "IED name" and SwRevision gives "SW revision". IEDInfoManager uses
        /// this label in its readable report.
        /// </summary>
        private string GetName()
        {
            try
            {
                switch (m_info)
                {
                    case InfoName.Undefined:
                        return "Undefined";
                    case InfoName.Vendor:
                        return "Vendor";
                    case InfoName.Model:
                        return "Model";
                    case InfoName.IEDName:
                        return "IED name";
                    case InfoName.OrderNumber:
                        return "Order number";
                    case InfoName.ConfigurationName:
                        return "Configuration name";
                    case InfoName.ProductionDate:
                        return "Production date";
                    case InfoName.SwRevision:
                        return "SW revision";
                    case InfoName.SwNumber:
                        return "SW number";
                    case InfoName.SwDate:
                        return "SW date";
                    case InfoName.ModuleBOM:
                        return "Module BOM";
                    case InfoName.InterfaceID:
                        return "Interface ID";
                    case InfoName.HwRevision:
                        return "HW revision";
                    case InfoName.SerialNumber:
                        return "Serial number";
                    case InfoName.ManufacturingDate:
                        return "Manufacturing date";
                    case InfoName.TestStationID:
                        return "Test station ID";
                    case InfoName.TesterID:
                        return "Tester ID";
                    case InfoName.TestDate:
                        return "Test date";
                    case InfoName.MAC1:
                        return "MAC1";
                    case InfoName.MAC2:
                        return "MAC2";
                    case InfoName.ID:
                        return "ID";
                    case InfoName.Description:
                        return "Description";
                    case InfoName.LN:
                        return "LN";
                    case InfoName.Connection:
                        return "Connection";
                    // Reached only for an integer cast into InfoName that matches no member. Its
                    // ToString() is then the number itself, so the message reads like "Failed to
                    // get name. 99 is not supported.".
                    default:
                        throw new Exception(m_info.ToString() + " is not supported.");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get name. " + ex.Message);
            }
        }
        /// <summary>
        /// Inverse of Info.ToString(), which IEDInfoManager.SaveIEDInfosToFile writes out.
        /// String.Equals is ordinal and case-sensitive, so "vendor" or " Vendor" fail. A null
        /// argument throws inside the try and is rewrapped with the same prefix.
        /// </summary>
        private InfoName GetInfo(string info)
        {
            try
            {
                if (info.Equals(InfoName.Undefined.ToString()))
                    return InfoName.Undefined;
                if (info.Equals(InfoName.Vendor.ToString()))
                    return InfoName.Vendor;
                if (info.Equals(InfoName.Model.ToString()))
                    return InfoName.Model;
                if (info.Equals(InfoName.IEDName.ToString()))
                    return InfoName.IEDName;
                if (info.Equals(InfoName.OrderNumber.ToString()))
                    return InfoName.OrderNumber;
                if (info.Equals(InfoName.ConfigurationName.ToString()))
                    return InfoName.ConfigurationName;
                if (info.Equals(InfoName.ProductionDate.ToString()))
                    return InfoName.ProductionDate;
                if (info.Equals(InfoName.SwRevision.ToString()))
                    return InfoName.SwRevision;
                if (info.Equals(InfoName.SwNumber.ToString()))
                    return InfoName.SwNumber;
                if (info.Equals(InfoName.SwDate.ToString()))
                    return InfoName.SwDate;
                if (info.Equals(InfoName.ModuleBOM.ToString()))
                    return InfoName.ModuleBOM;
                if (info.Equals(InfoName.InterfaceID.ToString()))
                    return InfoName.InterfaceID;
                if (info.Equals(InfoName.HwRevision.ToString()))
                    return InfoName.HwRevision;
                if (info.Equals(InfoName.SerialNumber.ToString()))
                    return InfoName.SerialNumber;
                if (info.Equals(InfoName.ManufacturingDate.ToString()))
                    return InfoName.ManufacturingDate;
                if (info.Equals(InfoName.TestStationID.ToString()))
                    return InfoName.TestStationID;
                if (info.Equals(InfoName.TesterID.ToString()))
                    return InfoName.TesterID;
                if (info.Equals(InfoName.TestDate.ToString()))
                    return InfoName.TestDate;
                if (info.Equals(InfoName.MAC1.ToString()))
                    return InfoName.MAC1;
                if (info.Equals(InfoName.MAC2.ToString()))
                    return InfoName.MAC2;
                if (info.Equals(InfoName.ID.ToString()))
                    return InfoName.ID;
                if (info.Equals(InfoName.Description.ToString()))
                    return InfoName.Description;
                if (info.Equals(InfoName.LN.ToString()))
                    return InfoName.LN;
                if (info.Equals(InfoName.Connection.ToString()))
                    return InfoName.Connection;
                // Reached when no member name matched, including for an empty string.
                throw new Exception(info + " not supported.");
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get info. " + ex.Message);
            }
        }
        /// <summary>
        /// Works the same way as GetInfo but for categories. It also accepts "Undefined" and "All",
        /// even though IEDInfoManager.GetIEDInfos throws when asked for Undefined.
        /// </summary>
        private InfoCategory GetCategory(string category)
        {
            try
            {
                if (category.Equals(InfoCategory.Undefined.ToString()))
                    return InfoCategory.Undefined;
                if (category.Equals(InfoCategory.All.ToString()))
                    return InfoCategory.All;
                if (category.Equals(InfoCategory.GeneralInfo.ToString()))
                    return InfoCategory.GeneralInfo;
                if (category.Equals(InfoCategory.CPU.ToString()))
                    return InfoCategory.CPU;
                if (category.Equals(InfoCategory.LHMI.ToString()))
                    return InfoCategory.LHMI;
                if (category.Equals(InfoCategory.Slot0XGGIO130.ToString()))
                    return InfoCategory.Slot0XGGIO130;
                if (category.Equals(InfoCategory.Slot0XAGGIO130.ToString()))
                    return InfoCategory.Slot0XAGGIO130;
                if (category.Equals(InfoCategory.Slot0XSGGIO130.ToString()))
                    return InfoCategory.Slot0XSGGIO130;
                if (category.Equals(InfoCategory.Slot0XRGGIO130.ToString()))
                    return InfoCategory.Slot0XRGGIO130;
                if (category.Equals(InfoCategory.Slot1XGGIO120.ToString()))
                    return InfoCategory.Slot1XGGIO120;
                if (category.Equals(InfoCategory.Slot1XAGGIO120.ToString()))
                    return InfoCategory.Slot1XAGGIO120;
                if (category.Equals(InfoCategory.Slot2XGGIO110.ToString()))
                    return InfoCategory.Slot2XGGIO110;
                if (category.Equals(InfoCategory.Slot3XGGIO100.ToString()))
                    return InfoCategory.Slot3XGGIO100;
                if (category.Equals(InfoCategory.Slot4XGGIO90.ToString()))
                    return InfoCategory.Slot4XGGIO90;
                if (category.Equals(InfoCategory.Slot5XGGIO105.ToString()))
                    return InfoCategory.Slot5XGGIO105;
                if (category.Equals(InfoCategory.Slot6XGGIO115.ToString()))
                    return InfoCategory.Slot6XGGIO115;
                // Any text not equal to a member name, such as the bracketed report header "SLOT0
                // XGGIO130", ends up here.
                throw new Exception(category + " category not supported.");
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get category. " + ex.Message);
            }
        }
    }
}
