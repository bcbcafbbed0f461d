using Com.ValriLor.Utils;
using System.Xml;
using System.Collections;
namespace Com.ValriLor.Common.Module
{
    /// <summary>
    /// 期货公司列表模块
    /// </summary>
    public class FuturesCorpListModule
    {
        private SortedList futuresCorpList = new SortedList();
        /// <summary>
        /// 期货公司列表
        /// </summary>
        public SortedList FuturesCorpList
        {
            get { return futuresCorpList; }
            set { futuresCorpList = value; }
        }
        private string ConfigFile;
        //构造函数
        public FuturesCorpListModule(string ConfigFile)
        {
            this.ConfigFile = ConfigFile;
        }

        /// <summary>
        /// Maps each broker Name to its Url, keyed and sorted by name. Entries build up across
        /// calls, and the first Url seen for a name is kept. A missing file or node throws.
        /// </summary>
        public SortedList GetSettings(string nodeName)
        {
            XmlNodeList sites = XmlHelper.ReadAll(ConfigFile).SelectSingleNode(nodeName).ChildNodes;
            foreach (XmlNode site in sites)
            {
                try 
                {
                    // An element without a Name or Url attribute, or a comment, throws and is
                    // skipped; later brokers are still read.
                    if (!this.futuresCorpList.ContainsKey(site.Attributes["Name"].Value))
                    {
                        futuresCorpList.Add(site.Attributes["Name"].Value, site.Attributes["Url"].Value);
                    }
                }
                catch { }
            }
            return this.futuresCorpList;
        }

    }
}
