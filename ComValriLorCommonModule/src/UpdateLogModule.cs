/*
 * UpdateLogModule adds an update date and a version to the announcement fields it inherits.
 * UpdateLogConfig fills one such entry from the attributes of a single node in its configured XML
 * file. Unlike the list readers, it reads the node itself and ignores its children.
 */
using System;
using Com.ValriLor.Utils;
using System.Xml;
namespace Com.ValriLor.Common.Module
{
    /// <summary>
    /// 更新记录模块类
    /// </summary>
    public class UpdateLogModule : NewsModule
    {
        private DateTime updateDay;
        /// <summary>
        /// 更新日期
        /// </summary>
        public DateTime UpdateDay
        {
            get { return updateDay; }
            set { updateDay = value; }
        }
        private string version;
        /// <summary>
        /// 版本
        /// </summary>
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

    }
    /// <summary>
    /// 用于读取配置用信息
    /// </summary>
    public class UpdateLogConfig
    {
        private string ConfigFile;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ConfigFile">file</param>
        public UpdateLogConfig(string ConfigFile)
        {
            this.ConfigFile = ConfigFile;
        }
        /// <summary>
        /// 得到配置设置
        /// </summary>
        /// <param name="nodeName">nodeName</param>
        public UpdateLogModule GetSettings(string nodeName)
        {
            UpdateLogModule updateLog = new UpdateLogModule();
            // All seven attributes are required. The file or node may be unreadable, an attribute
            // may be missing, or UpdateDay may not parse as a date with DateTime.Parse. In any of
            // these cases the half-filled entry is dropped.
            try
            {
                XmlNode node = XmlHelper.ReadAll(ConfigFile).SelectSingleNode(nodeName);
                updateLog.UpdateDay = DateTime.Parse(node.Attributes["UpdateDay"].Value);
                updateLog.Version = node.Attributes["Version"].Value;
                updateLog.DownloadUrl = node.Attributes["DownloadUrl"].Value;
                updateLog.DetailUrl = node.Attributes["DetailUrl"].Value;
                updateLog.Title = node.Attributes["Title"].Value;
                updateLog.Info = node.Attributes["Info"].Value;
                updateLog.ImageUrl = node.Attributes["ImageUrl"].Value;
            }
            catch (Exception)
            {
                // Callers get null instead of a partial entry, so they must check for it before
                // reading any field.
                return null;
            }
            return updateLog;
        }
    }
}
