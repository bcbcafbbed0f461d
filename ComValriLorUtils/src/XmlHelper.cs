/*
 * Reads and writes single values in XML settings files, loading the whole document on every call.
 * Update reloads the file, changes one element's text or attribute, and saves it, holding one lock
 * throughout. A read in this process therefore never overlaps a write. Paths starting with "http",
 * https included, are loaded as remote documents without the lock.
 */
using System.Xml;
namespace Com.ValriLor.Utils
{
    /// <summary>
    /// XML 配置读写
    /// </summary>
    public static class XmlHelper
    {
        // 本地文件的读写互斥：更新检查线程写入时，界面线程可能正在读取
        static readonly object fileLock = new object();

        /// <summary>
        /// 读取整个文件（本地路径或 http 地址）
        /// </summary>
        public static XmlDocument ReadAll(string file)
        {
            XmlDocument doc = new XmlDocument();
            if (file.StartsWith("http")) doc.Load(file);
            else lock (fileLock) doc.Load(file);
            return doc;
        }

        /// <summary>
        /// 读取节点的属性值；attribute 为 "" 时读取节点文本。节点或属性不存在时返回 null
        /// </summary>
        public static string Read(string file, string xpath, string attribute)
        {
            XmlNode node = ReadAll(file).SelectSingleNode(xpath);
            if (node == null) return null;
            if (attribute == "") return node.InnerText;
            XmlAttribute attr = node.Attributes[attribute];
            return attr == null ? null : attr.Value;
        }

        /// <summary>
        /// 修改节点的属性值（attribute 为 "" 时修改节点文本）并保存
        /// </summary>
        public static void Update(string file, string xpath, string attribute, string value)
        {
            // ReadAll takes this lock again. C# locks are re-entrant on one thread, so that does
            // not deadlock, and holding the lock from load to save keeps two concurrent updates
            // from losing each other's change.
            lock (fileLock)
            {
                XmlDocument doc = ReadAll(file);
                // A missing node makes the cast yield null and the next line throw
                // NullReferenceException. A node that is not an element throws
                // InvalidCastException.
                XmlElement node = (XmlElement)doc.SelectSingleNode(xpath);
                if (attribute == "") node.InnerText = value;
                else node.SetAttribute(attribute, value);
                doc.Save(file);
            }
        }
    }
}
