/*
 * Lists named keys for IED information, grouped as network settings, product and application data,
 * product-info statuses, per-node and per-module identity fields, and language versions. No member
 * has an explicit value, so each takes its zero-based position in declaration order: RearPortIP is
 * 0 and the last member, Language_tr_TR_IEC, is 421, giving 422 keys. Inserting, removing or
 * reordering a member changes the number of every later key, so any stored or cast numeric value
 * would then map to a different key.
 */
namespace AlmeLin.IEDInformation.Definitions
{
    /// <summary>
    /// This enumeration holds the list of well-known keys that can be queried by methods
    /// from the <see cref="DataModelInformation"/> class. Also, this list contains all
    /// keys that should be display in the report.
    /// </summary>
    public enum Key
    {
        // Global network settings
        RearPortIP, RearPortSubnetMask, RearPortDefaultGateway, RearPortMAC, RearPort1Mode, FrontPortIP, FrontPortMAC, SwitchMode,

        // Category 'Communication Media Interface'
        Vendor, Type, ProductVersion, ProductSeries, NumberOfSlots, SerialNumber, OrderCode, ProductionDate,

        // Configuration information
        ConfigurationName,

        // Application information
        SWVersion, SWDate, SWNumber, HWRevision,

        // Productinfo statuses
        CustomerName, Street, HouseNumber, PostalCode, City, State, Country, TechnicalKey,
        /// <summary>
        /// IEC61850Version is 29, the last key before the per-node groups begin at 30.
        /// </summary>
        IEC61850Version,

        // Logical Node Zero
        LPHD1ArticleNumber, LPHD1HWRevision, LPHD1SerialNumber, LPHD1ManufacturingDate, 
        /// <summary>
        /// The LPHD1 group has eight keys, 30 to 37, with no Vendor or SWVersion entry, unlike
        /// LINF1 and IHMI1.
        /// </summary>
        LPHD1TestDate, LPHD1TestStationID, LPHD1TesterID, LPHD1InterfaceID,
        /// <summary>
        /// LINF1 and IHMI1 each have ten keys in the same order, Vendor through InterfaceID, so
        /// LINF1Vendor is 38 and IHMI1Vendor is 48.
        /// </summary>
        LINF1Vendor, LINF1ArticleNumber, LINF1SWVersion, LINF1HWRevision, LINF1SerialNumber, LINF1ManufacturingDate,
        /// <summary>
        /// LINF1TestDate is 44, and this line closes LINF1 at InterfaceID 47.
        /// </summary>
        LINF1TestDate, LINF1TestStationID, LINF1TesterID, LINF1InterfaceID,
        /// <summary>
        /// IHMI1 repeats the LINF1 layout from 48, ending at IHMI1InterfaceID 57.
        /// </summary>
        IHMI1Vendor, IHMI1ArticleNumber, IHMI1SWVersion, IHMI1HWRevision, IHMI1SerialNumber, IHMI1ManufacturingDate,
        IHMI1TestDate, IHMI1TestStationID, IHMI1TesterID, IHMI1InterfaceID,

        /// <summary>
        /// Each GGIO group from here to XGGIO100 has the same seventeen suffixes in the same order
        /// and uses SWRevision rather than SWVersion; XGGIO130Vendor is 58 and this block ends at
        /// XGGIO130SlotNumber 74.
        /// </summary>
        XGGIO130Vendor, XGGIO130ArticleNumber, XGGIO130SWRevision, XGGIO130HWRevision, XGGIO130SerialNumber,
        XGGIO130ManufacturingDate, XGGIO130TestDate, XGGIO130TestStationID, XGGIO130TesterID, XGGIO130InterfaceID,
        /// <summary>
        /// These last seven suffixes, ConnectionName through SlotNumber, have no counterpart in the
        /// LPHD1, LINF1 and IHMI1 groups.
        /// </summary>
        XGGIO130ConnectionName, XGGIO130Connection, XGGIO130ConnectionDescription, XGGIO130ID, XGGIO130Description, XGGIO130LN,
        XGGIO130SlotNumber,

        /// <summary>
        /// XAGGIO130 starts at 75; since every block holds seventeen keys, the nth block after
        /// XGGIO130 starts at 58 + 17 × n.
        /// </summary>
        XAGGIO130Vendor, XAGGIO130ArticleNumber, XAGGIO130SWRevision, XAGGIO130HWRevision, XAGGIO130SerialNumber,
        XAGGIO130ManufacturingDate, XAGGIO130TestDate, XAGGIO130TestStationID, XAGGIO130TesterID, XAGGIO130InterfaceID,
        XAGGIO130ConnectionName, XAGGIO130Connection, XAGGIO130ConnectionDescription, XAGGIO130ID, XAGGIO130Description, XAGGIO130LN,
        XAGGIO130SlotNumber,

        /// <summary>
        /// XARGGIO130 starts at 92, that is 58 + 17 × 2.
        /// </summary>
        XARGGIO130Vendor, XARGGIO130ArticleNumber, XARGGIO130SWRevision, XARGGIO130HWRevision, XARGGIO130SerialNumber,
        XARGGIO130ManufacturingDate, XARGGIO130TestDate, XARGGIO130TestStationID, XARGGIO130TesterID, XARGGIO130InterfaceID,
        XARGGIO130ConnectionName, XARGGIO130Connection, XARGGIO130ConnectionDescription, XARGGIO130ID, XARGGIO130Description, XARGGIO130LN,
        XARGGIO130SlotNumber,

        /// <summary>
        /// XSGGIO130 spans 109 to 125.
        /// </summary>
        XSGGIO130Vendor, XSGGIO130ArticleNumber, XSGGIO130SWRevision, XSGGIO130HWRevision, XSGGIO130SerialNumber,
        XSGGIO130ManufacturingDate, XSGGIO130TestDate, XSGGIO130TestStationID, XSGGIO130TesterID, XSGGIO130InterfaceID,
        XSGGIO130ConnectionName, XSGGIO130Connection, XSGGIO130ConnectionDescription, XSGGIO130ID, XSGGIO130Description, XSGGIO130LN,
        XSGGIO130SlotNumber,

        /// <summary>
        /// XRGGIO130 spans 126 to 142.
        /// </summary>
        XRGGIO130Vendor, XRGGIO130ArticleNumber, XRGGIO130SWRevision, XRGGIO130HWRevision, XRGGIO130SerialNumber,
        XRGGIO130ManufacturingDate, XRGGIO130TestDate, XRGGIO130TestStationID, XRGGIO130TesterID, XRGGIO130InterfaceID,
        XRGGIO130ConnectionName, XRGGIO130Connection, XRGGIO130ConnectionDescription, XRGGIO130ID, XRGGIO130Description, XRGGIO130LN,
        XRGGIO130SlotNumber,

        /// <summary>
        /// XBRGGIO130 spans 143 to 159, the last of six blocks with the 130 suffix.
        /// </summary>
        XBRGGIO130Vendor, XBRGGIO130ArticleNumber, XBRGGIO130SWRevision, XBRGGIO130HWRevision, XBRGGIO130SerialNumber,
        XBRGGIO130ManufacturingDate, XBRGGIO130TestDate, XBRGGIO130TestStationID, XBRGGIO130TesterID, XBRGGIO130InterfaceID,
        XBRGGIO130ConnectionName, XBRGGIO130Connection, XBRGGIO130ConnectionDescription, XBRGGIO130ID, XBRGGIO130Description, XBRGGIO130LN,
        XBRGGIO130SlotNumber,

        /// <summary>
        /// XGGIO120 starts at 160, that is 58 + 17 × 6.
        /// </summary>
        XGGIO120Vendor, XGGIO120ArticleNumber, XGGIO120SWRevision, XGGIO120HWRevision, XGGIO120SerialNumber,
        XGGIO120ManufacturingDate, XGGIO120TestDate, XGGIO120TestStationID, XGGIO120TesterID, XGGIO120InterfaceID,
        XGGIO120ConnectionName, XGGIO120Connection, XGGIO120ConnectionDescription, XGGIO120ID, XGGIO120Description, XGGIO120LN,
        XGGIO120SlotNumber,

        /// <summary>
        /// XAGGIO120 spans 177 to 193.
        /// </summary>
        XAGGIO120Vendor, XAGGIO120ArticleNumber, XAGGIO120SWRevision, XAGGIO120HWRevision, XAGGIO120SerialNumber,
        XAGGIO120ManufacturingDate, XAGGIO120TestDate, XAGGIO120TestStationID, XAGGIO120TesterID, XAGGIO120InterfaceID,
        XAGGIO120ConnectionName, XAGGIO120Connection, XAGGIO120ConnectionDescription, XAGGIO120ID, XAGGIO120Description, XAGGIO120LN,
        XAGGIO120SlotNumber,

        /// <summary>
        /// XGGIO115 spans 194 to 210.
        /// </summary>
        XGGIO115Vendor, XGGIO115ArticleNumber, XGGIO115SWRevision, XGGIO115HWRevision, XGGIO115SerialNumber,
        XGGIO115ManufacturingDate, XGGIO115TestDate, XGGIO115TestStationID, XGGIO115TesterID, XGGIO115InterfaceID,
        XGGIO115ConnectionName, XGGIO115Connection, XGGIO115ConnectionDescription, XGGIO115ID, XGGIO115Description, XGGIO115LN,
        XGGIO115SlotNumber,

        /// <summary>
        /// XAGGIO115 spans 211 to 227.
        /// </summary>
        XAGGIO115Vendor, XAGGIO115ArticleNumber, XAGGIO115SWRevision, XAGGIO115HWRevision, XAGGIO115SerialNumber,
        XAGGIO115ManufacturingDate, XAGGIO115TestDate, XAGGIO115TestStationID, XAGGIO115TesterID, XAGGIO115InterfaceID,
        XAGGIO115ConnectionName, XAGGIO115Connection, XAGGIO115ConnectionDescription, XAGGIO115ID, XAGGIO115Description, XAGGIO115LN,
        XAGGIO115SlotNumber,

        /// <summary>
        /// XBGGIO115 spans 228 to 244.
        /// </summary>
        XBGGIO115Vendor, XBGGIO115ArticleNumber, XBGGIO115SWRevision, XBGGIO115HWRevision, XBGGIO115SerialNumber,
        XBGGIO115ManufacturingDate, XBGGIO115TestDate, XBGGIO115TestStationID, XBGGIO115TesterID, XBGGIO115InterfaceID,
        XBGGIO115ConnectionName, XBGGIO115Connection, XBGGIO115ConnectionDescription, XBGGIO115ID, XBGGIO115Description, XBGGIO115LN,
        XBGGIO115SlotNumber,

        /// <summary>
        /// XHBGGIO115 spans 245 to 261.
        /// </summary>
        XHBGGIO115Vendor, XHBGGIO115ArticleNumber, XHBGGIO115SWRevision, XHBGGIO115HWRevision, XHBGGIO115SerialNumber,
        XHBGGIO115ManufacturingDate, XHBGGIO115TestDate, XHBGGIO115TestStationID, XHBGGIO115TesterID, XHBGGIO115InterfaceID,
        XHBGGIO115ConnectionName, XHBGGIO115Connection, XHBGGIO115ConnectionDescription, XHBGGIO115ID, XHBGGIO115Description, XHBGGIO115LN,
        XHBGGIO115SlotNumber,

        /// <summary>
        /// XGGIO110 spans 262 to 278.
        /// </summary>
        XGGIO110Vendor, XGGIO110ArticleNumber, XGGIO110SWRevision, XGGIO110HWRevision, XGGIO110SerialNumber,
        XGGIO110ManufacturingDate, XGGIO110TestDate, XGGIO110TestStationID, XGGIO110TesterID, XGGIO110InterfaceID,
        XGGIO110ConnectionName, XGGIO110Connection, XGGIO110ConnectionDescription, XGGIO110ID, XGGIO110Description, XGGIO110LN,
        XGGIO110SlotNumber,

        /// <summary>
        /// XBGGIO110 spans 279 to 295.
        /// </summary>
        XBGGIO110Vendor, XBGGIO110ArticleNumber, XBGGIO110SWRevision, XBGGIO110HWRevision, XBGGIO110SerialNumber,
        XBGGIO110ManufacturingDate, XBGGIO110TestDate, XBGGIO110TestStationID, XBGGIO110TesterID, XBGGIO110InterfaceID,
        XBGGIO110ConnectionName, XBGGIO110Connection, XBGGIO110ConnectionDescription, XBGGIO110ID, XBGGIO110Description, XBGGIO110LN,
        XBGGIO110SlotNumber,

        /// <summary>
        /// XRGGIO110 spans 296 to 312.
        /// </summary>
        XRGGIO110Vendor, XRGGIO110ArticleNumber, XRGGIO110SWRevision, XRGGIO110HWRevision, XRGGIO110SerialNumber,
        XRGGIO110ManufacturingDate, XRGGIO110TestDate, XRGGIO110TestStationID, XRGGIO110TesterID, XRGGIO110InterfaceID,
        XRGGIO110ConnectionName, XRGGIO110Connection, XRGGIO110ConnectionDescription, XRGGIO110ID, XRGGIO110Description, XRGGIO110LN,
        XRGGIO110SlotNumber,

        /// <summary>
        /// XGGIO105 spans 313 to 329.
        /// </summary>
        XGGIO105Vendor, XGGIO105ArticleNumber, XGGIO105SWRevision, XGGIO105HWRevision, XGGIO105SerialNumber,
        XGGIO105ManufacturingDate, XGGIO105TestDate, XGGIO105TestStationID, XGGIO105TesterID, XGGIO105InterfaceID,
        XGGIO105ConnectionName, XGGIO105Connection, XGGIO105ConnectionDescription, XGGIO105ID, XGGIO105Description, XGGIO105LN,
        XGGIO105SlotNumber,

        /// <summary>
        /// XRGGIO105 spans 330 to 346.
        /// </summary>
        XRGGIO105Vendor, XRGGIO105ArticleNumber, XRGGIO105SWRevision, XRGGIO105HWRevision, XRGGIO105SerialNumber,
        XRGGIO105ManufacturingDate, XRGGIO105TestDate, XRGGIO105TestStationID, XRGGIO105TesterID, XRGGIO105InterfaceID,
        XRGGIO105ConnectionName, XRGGIO105Connection, XRGGIO105ConnectionDescription, XRGGIO105ID, XRGGIO105Description, XRGGIO105LN,
        XRGGIO105SlotNumber,

        /// <summary>
        /// XHBGGIO105 spans 347 to 363.
        /// </summary>
        XHBGGIO105Vendor, XHBGGIO105ArticleNumber, XHBGGIO105SWRevision, XHBGGIO105HWRevision, XHBGGIO105SerialNumber,
        XHBGGIO105ManufacturingDate, XHBGGIO105TestDate, XHBGGIO105TestStationID, XHBGGIO105TesterID, XHBGGIO105InterfaceID,
        XHBGGIO105ConnectionName, XHBGGIO105Connection, XHBGGIO105ConnectionDescription, XHBGGIO105ID, XHBGGIO105Description, XHBGGIO105LN,
        XHBGGIO105SlotNumber,

        /// <summary>
        /// XGGIO100 spans 364 to 380, the nineteenth and last seventeen-key block.
        /// </summary>
        XGGIO100Vendor, XGGIO100ArticleNumber, XGGIO100SWRevision, XGGIO100HWRevision, XGGIO100SerialNumber,
        XGGIO100ManufacturingDate, XGGIO100TestDate, XGGIO100TestStationID, XGGIO100TesterID, XGGIO100InterfaceID,
        XGGIO100ConnectionName, XGGIO100Connection, XGGIO100ConnectionDescription, XGGIO100ID, XGGIO100Description, XGGIO100LN,
        XGGIO100SlotNumber,

        /// <summary>
        /// XGGIO90 breaks the pattern with an extra SWVersion after HWRevision, so it has eighteen
        /// keys, 381 to 398, and its SerialNumber sits at 386, start plus five instead of plus
        /// four.
        /// </summary>
        XGGIO90Vendor, XGGIO90ArticleNumber, XGGIO90SWRevision, XGGIO90HWRevision, XGGIO90SWVersion, 
        XGGIO90SerialNumber, XGGIO90ManufacturingDate, XGGIO90TestDate, XGGIO90TestStationID, XGGIO90TesterID, 
        XGGIO90InterfaceID, XGGIO90ConnectionName, XGGIO90Connection, XGGIO90ConnectionDescription, XGGIO90ID, 
        /// <summary>
        /// XGGIO90SlotNumber is 398, the last module key before the language keys.
        /// </summary>
        XGGIO90Description, XGGIO90LN, XGGIO90SlotNumber,

        // Language version info for AFS072
        Language_en_US_IEC, Language_en_US_ANSI, Language_zh_CN_IEC, Language_de_DE_IEC,
        /// <summary>
        /// Language keys start at 399 with Language_en_US_IEC; this line holds 403 to 407.
        /// </summary>
        Language_sv_SE_IEC, Language_es_ES_IEC, Language_ru_RU_IEC, Language_pl_PL_IEC, Language_pt_BR_IEC,
        /// <summary>
        /// These four keys are 408 to 411.
        /// </summary>
        Language_pt_PT_IEC, Language_it_IT_IEC, Language_fi_FI_IEC, Language_fr_FR_IEC,
        /// <summary>
        /// These four keys are 412 to 415.
        /// </summary>
        Language_nb_NO_IEC, Language_cs_CZ_IEC, Language_ar_SA_IEC, Language_fa_IR_IEC,
        /// <summary>
        /// Language_es_MX_ANSI, 419, is one of three ANSI entries with Language_en_US_ANSI and
        /// Language_pt_BR_ANSI; every other language key ends in _IEC.
        /// </summary>
        Language_ko_KR_IEC, Language_nl_NL_IEC, Language_da_DK_IEC, Language_es_MX_ANSI,
        /// <summary>
        /// Language_tr_TR_IEC is 421, the highest value; pt_BR appears twice, as IEC at 407 and as
        /// ANSI at 420.
        /// </summary>
        Language_pt_BR_ANSI, Language_tr_TR_IEC
    }
}
