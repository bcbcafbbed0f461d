/*
 * Checks the XML settings readers against files written to temp paths, and checks the news reader
 * against LoopbackServer acting as the proxy. Each test builds its input, calls GetSettings with
 * an XPath to the list or element, and checks the keyed result.
 */
using System;
using System.IO;
using Com.ValriLor.Common.Module;
using Xunit;

public class ModuleTests
{
    static string Write(string xml)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, xml);
        return file;
    }

    [Fact]
    public void ClockListKeepsFirstAlarmOfATimeEnablesOnlyOneAndSkipsABadEntry()
    {
        // Of five alarms, the second 09:00:00 repeats a time and the '25:99' one has a time that
        // cannot be parsed, so three remain; 'true' counts as disabled, so only '1' enables.
        string file = Write(@"<FortunesTimer><ClockList>
<Clock Name='开盘' Time='09:00:00' IsEnable='1' Music='a.wav'/>
<Clock Name='重复' Time='09:00:00' IsEnable='1' Music='b.wav'/>
<Clock Name='午休' Time='11:30:00' IsEnable='true' Music='c.wav'/>
<Clock Name='坏' Time='25:99' IsEnable='1' Music='d.wav'/>
<Clock Name='收盘' Time='15:00:00' IsEnable='1' Music='e.wav'/>
</ClockList></FortunesTimer>");
        var list = new ClockListModule(file).GetSettings("/FortunesTimer/ClockList");

        Assert.Equal(3, list.Count);
        var first = (ClockModule)list[TimeSpan.Parse("09:00:00")];
        Assert.Equal("开盘", first.Name);
        Assert.Equal("a.wav", first.Music);
        Assert.True(first.IsEnable);
        Assert.False(((ClockModule)list[TimeSpan.Parse("11:30:00")]).IsEnable);
        Assert.True(list.ContainsKey(TimeSpan.Parse("15:00:00")));
    }

    [Fact]
    public void CorpListMapsNamesToUrlsAndSkipsAnEntryWithoutOne()
    {
        // Of five entries, the second 甲 repeats a name and the first one is kept, and 丙 has no
        // Url, so three remain.
        string file = Write(@"<FortunesTimer><CorpList>
<Corp Name='乙' Url='http://b/#yyyy#'/><Corp Name='甲' Url='http://a/#yyyy#'/><Corp Name='甲' Url='http://x'/>
<Corp Name='丙'/><Corp Name='丁' Url='http://d'/>
</CorpList></FortunesTimer>");
        var list = new FuturesCorpListModule(file).GetSettings("/FortunesTimer/CorpList");

        Assert.Equal(3, list.Count);
        Assert.Equal("http://a/#yyyy#", list["甲"]);
        Assert.Equal("http://d", list["丁"]);
    }

    const string Release = @"<ValriLor><FortunesTimer UpdateDay='2012-3-5' Version='2.0' DownloadUrl='http://d' DetailUrl='http://e' Title='新版' Info='说明' ImageUrl='http://i'/>
<NewsList><News Title='一' Info='甲' ImageUrl='i' DownloadUrl='d1' DetailUrl='e1'/><News Title='二' Info='乙' ImageUrl='i' DownloadUrl='d2' DetailUrl='e2'/></NewsList></ValriLor>";

    [Fact]
    public void UpdateLogReadsTheReleaseAndGivesNullWithoutIt()
    {
        string file = Write(Release);
        var log = new UpdateLogConfig(file).GetSettings("/ValriLor/FortunesTimer");

        // UpdateDay '2012-3-5', without zero padding, still parses to a date.
        Assert.Equal(new DateTime(2012, 3, 5), log.UpdateDay);
        Assert.Equal("2.0", log.Version);
        Assert.Equal("http://d", log.DownloadUrl);
        // A path that matches no element gives null rather than throwing.
        Assert.Null(new UpdateLogConfig(file).GetSettings("/ValriLor/Missing"));
    }

    [Fact]
    public void NewsReadsTheNewsServerThroughTheProxy()
    {
        using (var server = new LoopbackServer(Release))
        {
            var list = new News().GetSettings("/ValriLor/NewsList");

            // Because the request goes through a proxy, the request line carries the absolute URL
            // rather than just the path.
            Assert.Equal("GET http://news.example/upload/Xml/UpdateLog.xml HTTP/1.1", server.LastRequest);
            Assert.Equal(2, list.Count);
            // News items are keyed by their Title.
            Assert.Equal("e2", ((NewsModule)list["二"]).DetailUrl);
        }
    }
}
