/*
 * Each Run gives the built program its own edited copy of the settings file: alert mode, chime
 * switch, and the first alarm's time, enabled flag and music path. It then starts the program
 * under mono with libfaketime and an ALSA configuration that records playback to files. After six
 * seconds, which span the alarm time, it kills the process and reports which rates were recorded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Com.ValriLor.Utils;
using Xunit;

// Runs the clock itself with libfaketime, started three seconds before 09:30:00, with the first
// alarm moved to 09:30:00, and names the sounds the stand-in sound card (stubs/asound.conf)
// received by their rate: 8000 is Wav/Chimes.wav, 11025 the alarm's Music (tests/Music.wav);
// null where the clock had ended by then.
public class AlarmTests
{
    static string[] Run(string alarmMode, string timeAlarm, string isEnable, string music = "tests/Music.wav")
    {
        string bin = AppDomain.CurrentDomain.BaseDirectory, root = Path.GetFullPath(FormTests.Root);
        string xml = Path.Combine(bin, "FortunesTimer.xml"), sound = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        File.Copy(Path.Combine(root, "ComValriLorFortunesTimer/FortunesTimer.xml"), xml, true);
        // Pushing the update-check date far ahead keeps the new-release window from opening during
        // the run.
        XmlHelper.Update(xml, "/FortunesTimer/UploadDate", "", "2999-1-1");
        XmlHelper.Update(xml, "/FortunesTimer/AlarmMode", "", alarmMode);
        XmlHelper.Update(xml, "/FortunesTimer/TimeAlarm", "", timeAlarm);
        XmlHelper.Update(xml, "/FortunesTimer/ClockList/Clock", "Time", "09:30:00");
        XmlHelper.Update(xml, "/FortunesTimer/ClockList/Clock", "IsEnable", isEnable);
        XmlHelper.Update(xml, "/FortunesTimer/ClockList/Clock", "Music", Path.Combine(root, music));

        ProcessStartInfo start = new ProcessStartInfo("mono", "FortunesTimer.exe") { WorkingDirectory = bin, UseShellExecute = false };
        // Uses the first multiarch library folder that holds libfaketime. First throws if none
        // does, which fails the test.
        start.EnvironmentVariables["LD_PRELOAD"] = Directory.GetDirectories("/usr/lib", "*-linux-gnu")
            .Select(d => Path.Combine(d, "faketime/libfaketime.so.1")).First(File.Exists);
        start.EnvironmentVariables["FAKETIME"] = "@2026-12-14 09:29:57";
        start.EnvironmentVariables["ALSA_CONFIG_PATH"] = "/usr/share/alsa/alsa.conf:" + Path.Combine(root, "stubs/asound.conf");
        // A fresh prefix per run, so files left by earlier runs cannot count. The files checked
        // below are this prefix plus -8000.raw or -11025.raw.
        start.EnvironmentVariables["FORTUNESTIMER_SOUND"] = sound;
        using (Process clock = Process.Start(start))
        {
            // Six seconds covers the three before the alarm and leaves time for the chime and the
            // music to start.
            Thread.Sleep(6000);
            if (clock.HasExited) return null;
            clock.Kill();
        }
        // Rates are checked in a fixed order, so the expected arrays do not depend on which sound
        // started first.
        return new[] { "8000", "11025" }.Where(rate => File.Exists(sound + "-" + rate + ".raw")).ToArray();
    }

    [Fact]
    public void AnEnabledAlarmInMusicModePlaysTheChimeThenItsMusic()
    {
        Assert.Equal(new[] { "8000", "11025" }, Run("1", "0", "1"));
    }

    [Fact]
    public void AnAlarmWhoseMusicIsMissingLeavesTheClockRunning()
    {
        Assert.Equal(new[] { "8000" }, Run("1", "0", "1", "tests/Missing.wav"));
    }

    [Fact]
    public void NothingPlaysForADisabledAlarmInBeepModeOrWithAlarmsOff()
    {
        // Run's arguments are alert mode, chime switch and alarm enabled. Here a disabled alarm,
        // beep mode and mode 0 each record neither rate.
        Assert.Empty(Run("1", "0", "0"));
        Assert.Empty(Run("2", "0", "1"));
        Assert.Empty(Run("0", "0", "1"));
    }

    [Fact]
    public void TheHalfHourChimesAlsoOverADisabledAlarm()
    {
        Assert.Equal(new[] { "8000" }, Run("1", "1", "0"));
    }
}
