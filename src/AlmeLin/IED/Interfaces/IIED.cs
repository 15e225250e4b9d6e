using AlmeLin.IED.IEDs;

namespace AlmeLin.IED.Interfaces
{
    /// <summary>
    /// The property values may go stale; RefreshProperties reloads them from the device.
    /// </summary>
    public interface IIED
    {
        /// <summary>
        /// Returns the IED's ID.
        /// </summary>
        string ID { get; }

        /// <summary>
        /// Returns the IED's Mode as enumeration value. 
        /// </summary>
        IEDMode Mode { get; }

        /// <summary>
        /// Returns the IED's EEPROM.
        /// </summary>
        IEeprom CpuEeprom { get; }

        /// <summary>
        /// Returns the IED's FLASH.
        /// </summary>
        IFlash Flash { get; }

        /// <summary>
        /// Returns the IED's data model.
        /// </summary>
        IDataModel DataModel { get; }

        /// <summary>
        /// Returns the IED's FLASH File System.
        /// </summary>
        IFlashFileSystem FlashFileSystem { get; }

        /// <summary>
        /// Updates the IED's properties.
        /// </summary>
        void RefreshProperties();
    }
}
