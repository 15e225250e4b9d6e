/*
 * Holds one file or directory entry: name, directory flag, size, creation time, and permission,
 * owner and group strings, all of them settable properties. Each property is serialized by
 * XmlSerializer as an XML attribute of the same name rather than as a child element. The
 * constructors fill different subsets of the properties, and anything not passed keeps its type
 * default.
 */
using System;
using System.Xml.Serialization;

namespace FTPUtils.Utils
{
    /// <summary>
    /// 文件详细信息
    /// </summary>
    public class FileDetail
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object when reading
        /// XML, and this one leaves every property at its default.
        /// </summary>
        public FileDetail() { }
        public FileDetail(string name) { this.Name = name; }
        /// <summary>
        /// Properties that are not passed stay at their defaults: Size is 0, CreateTime is
        /// DateTime.MinValue, and Flags, Owner and Group are null.
        /// </summary>
        public FileDetail(bool isDirectory, string name)
        {
            this.IsDirectory = isDirectory;
            this.Name = name;
        }
        public FileDetail(bool isDirectory, DateTime createTime, string name)
        {
            this.IsDirectory = isDirectory;
            this.CreateTime = createTime;
            this.Name = name;
        }
        public FileDetail(bool isDirectory, string name, long size)
        {
            this.IsDirectory = isDirectory;
            this.Name = name;
            this.Size = size;
        }
        public FileDetail(bool isDirectory, DateTime createTime, string name, long size)
        {
            this.IsDirectory = isDirectory;
            this.CreateTime = createTime;
            this.Name = name;
            this.Size = size;
        }
        /// <summary>
        /// Only this constructor and the next one set Flags, Owner and Group, and neither sets
        /// Size, so it stays 0.
        /// </summary>
        public FileDetail(string flags, string owner, string group, bool isDirectory, string name)
        {
            this.Flags = flags;
            this.Owner = owner;
            this.Group = group;
            this.IsDirectory = isDirectory;
            this.Name = name;
        }
        public FileDetail(string flags, string owner, string group, bool isDirectory, DateTime createTime, string name)
        {
            this.Flags = flags;
            this.Owner = owner;
            this.Group = group;
            this.IsDirectory = isDirectory;
            this.CreateTime = createTime;
            this.Name = name;
        }

        /// <summary>
        /// 权限
        /// </summary>
        [XmlAttribute("Flags")]
        public string Flags { get; set; }
        /// <summary>
        /// 所有者
        /// </summary>
        [XmlAttribute("Owner")]
        public string Owner { get; set; }
        /// <summary>
        /// 组
        /// </summary>
        [XmlAttribute("Group")]
        public string Group { get; set; }
        /// <summary>
        /// 是否为目录
        /// </summary>
        [XmlAttribute("IsDirectory")]
        public bool IsDirectory { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [XmlAttribute("CreateTime")]
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// 文件名
        /// </summary>
        [XmlAttribute("Name")]
        public string Name { get; set; }
        /// <summary>
        /// 文件大小
        /// </summary>
        [XmlAttribute("Size")]
        public long Size { get; set; }
    }
}
