using System;
using Com.ValriLor.Utils;
using System.Xml;
using System.Collections;
namespace Com.ValriLor.Common.Module
{
    /// <summary>
    /// 时钟模块
    /// </summary>
    public class ClockModule
    {
        private string name;
        /// <summary>
        /// 时钟名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private TimeSpan time;
        /// <summary>
        /// 时间
        /// </summary>
        public TimeSpan Time
        {
            get { return time; }
            set { time = value; }
        }
        private string music;
        /// <summary>
        /// 音乐地址
        /// </summary>
        public string Music
        {
            get { return music; }
            set { music = value; }
        }
        private bool isEnable;
        /// <summary>
        /// 是否可用
        /// </summary>
        public bool IsEnable
        {
            get { return isEnable; }
            set { isEnable = value; }
        }
    }
    /// <summary>
    /// 时钟列表模块
    /// </summary>
    public class ClockListModule
    {
        private SortedList clockList = new SortedList();
        /// <summary>
        /// 时钟列表
        /// </summary>
        public SortedList ClockList
        {
            get { return clockList; }
            set { clockList = value; }
        }
        
        private string ConfigFile;
        //构造函数
        public ClockListModule(string ConfigFile)
        {
            this.ConfigFile = ConfigFile;
        }

        public SortedList GetSettings(string nodeName)
        {
            // Reads all alarms under the named node into ClockList, keyed and sorted by time
            // of day. Entries stay in the same list across calls, so calling again only adds
            // times not seen before. A missing file or node throws to the caller.
            XmlNodeList sites = XmlHelper.ReadAll(ConfigFile).SelectSingleNode(nodeName).ChildNodes;
            foreach (XmlNode site in sites)
            {
                try
                {
                    ClockModule clockConfig = new ClockModule();
                    clockConfig.Name = site.Attributes["Name"].Value;
                    // TimeSpan.Parse takes a value such as "09:30:00"; an unparsable value throws
                    // and skips this entry (as a comment or a missing attribute does).
                    clockConfig.Time = TimeSpan.Parse(site.Attributes["Time"].Value);
                    // Only the exact string "1" turns an alarm on; any other value, such as
                    // "true", leaves it off.
                    clockConfig.IsEnable = site.Attributes["IsEnable"].Value == "1";
                    clockConfig.Music = site.Attributes["Music"].Value;
                    // Only one alarm per time is kept: the first one wins and later duplicates are
                    // skipped without error.
                    if (!this.clockList.ContainsKey(clockConfig.Time))
                    {
                        clockList.Add(clockConfig.Time, clockConfig);
                    }
                }
                catch (Exception)
                {
                }
            }
            return this.clockList;
        }
        

    }

}
