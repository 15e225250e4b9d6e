using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Objects
{
    /// <summary>
    /// One image named on the UPDATE line.
    /// </summary>
    public class UpdateImage
    {
        public UpdateImage() { }
        public UpdateImage(string imageName) { ImageName = imageName; }
        public string ImageName { get; set; }
    }

    /// <summary>
    /// PORT=value: the port the update goes through.
    /// </summary>
    public class UpdatePort
    {
        public UpdatePort() { }
        public UpdatePort(string value) { Value = value; }
        public string Value { get; set; }
        public override string ToString() { return "PORT=" + Value; }
    }

    /// <summary>
    /// FLAGS=value: options of the update.
    /// </summary>
    public class UpdateFlags
    {
        public UpdateFlags() { }
        public UpdateFlags(string value) { Value = value; }
        public string Value { get; set; }
        public override string ToString() { return "FLAGS=" + Value; }
    }

    /// <summary>
    /// FILE=local->remote: a local file and the device path it is put to.
    /// </summary>
    public class UpdateFile
    {
        private const string SEPARATOR = "->";

        public UpdateFile() { }
        public UpdateFile(string value)
        {
            int index = value.IndexOf(SEPARATOR, StringComparison.Ordinal);
            if (index == -1)
            {
                throw new Exception(string.Format("File line {0} does not contain {1}", value, SEPARATOR));
            }
            LocalFilePath = value.Substring(0, index);
            RemoteFilePath = value.Substring(index + SEPARATOR.Length);
        }
        public string LocalFilePath { get; set; }
        public string RemoteFilePath { get; set; }
        public override string ToString() { return "FILE=" + LocalFilePath + SEPARATOR + RemoteFilePath; }
    }
}
