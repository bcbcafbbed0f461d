/*
 * NewsModule holds one announcement: a title, a short text, and image, download and detail links.
 * News reads these entries from a fixed XML location and returns them in a SortedList keyed by
 * Title. Each child of the named node becomes one entry, and its five attributes are copied over
 * unchanged.
 */
using System;
using Com.ValriLor.Utils;
using System.Xml;
using System.Collections;
namespace Com.ValriLor.Common.Module
{
    /// <summary>
    /// 公告模块类
    /// </summary>
    public class NewsModule
    {
        private string title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private string info;
        /// <summary>
        /// 简介
        /// </summary>
        public string Info
        {
            get { return info; }
            set { info = value; }
        }
        private string imageUrl;
        /// <summary>
        /// 图片Url地址
        /// </summary>
        public string ImageUrl
        {
            get { return imageUrl; }
            set { imageUrl = value; }
        }
        private string downloadUrl;
        /// <summary>
        /// 下载Url地址
        /// </summary>
        public string DownloadUrl
        {
            get { return downloadUrl; }
            set { downloadUrl = value; }
        }
        private string detailUrl;
        /// <summary>
        /// 详细地址
        /// </summary>
        public string DetailUrl
        {
            get { return detailUrl; }
            set { detailUrl = value; }
        }

    }
    /// <summary>
    /// 用于读取配置用信息
    /// </summary>
    public class News
    {
        //公告配置文件地址
        private string NewsFile = "http://news.example/upload/Xml/UpdateLog.xml";
        
        /// <summary>
        /// Each call builds a new list, so nothing carries over between calls. Keys sort by Title
        /// string order.
        /// </summary>
        public SortedList GetSettings(string nodeName)
        {
            SortedList configList = new SortedList();
            // One try wraps the whole loop, so the first failure ends the read but keeps what was
            // added before it. A failure can be an unreadable file, a missing node or attribute,
            // or a repeated Title, since Add throws on a key already present. For example, if the
            // third of five entries has no Info, the list holds only the first two.
            try
            {
                XmlNodeList sites = XmlHelper.ReadAll(NewsFile).SelectSingleNode(nodeName).ChildNodes;
                foreach (XmlNode site in sites)
                {
                    NewsModule news = new NewsModule();
                    news.Title = site.Attributes["Title"].Value;
                    news.Info = site.Attributes["Info"].Value;
                    news.ImageUrl = site.Attributes["ImageUrl"].Value;
                    news.DownloadUrl = site.Attributes["DownloadUrl"].Value;
                    news.DetailUrl = site.Attributes["DetailUrl"].Value;
                    configList.Add(news.Title, news);
                }
            }
            catch (Exception)
            { 
            }
            return configList;
        }
    }
}
