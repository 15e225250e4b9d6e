/*
 * Reads an XML file from disk and turns it into an UpdateInfo object with XmlSerializer.
 */
using System;
using System.IO;

namespace AlmeLin.Update
{
    public static class UpdateInfoFactory
    {
        public static UpdateInfo DeserializeUpdateInfo(string filepath)
        {
            UpdateInfo updateInfo = null;
            System.Xml.Serialization.XmlSerializer deserializer = null;

            TextReader reader = null;
            try
            {
                reader = new StreamReader(filepath);
                deserializer = new System.Xml.Serialization.XmlSerializer(typeof(UpdateInfo));
                updateInfo = (UpdateInfo)deserializer.Deserialize(reader);
            }
            catch (Exception ex)
            {
                // Any failure, whether opening the file or parsing it, is rethrown with the path
                // in the message and the cause as the inner exception.
                throw new Exception(string.Format("Failed to deserialize {0} to UpdateInfo object!", filepath), ex);
            }
            finally
            {
                // Closing in finally releases the file even when deserialization throws.
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return updateInfo;
        }

    }
}
