using System;
using System.Media;
namespace Com.ValriLor.Utils
{
    /// <summary>
    /// 声音播放
    /// </summary>
    public static class MusicHelper
    {
        /// <summary>
        /// 开始播放 WAV 文件，不等待播放结束；文件读不到时不播放
        /// </summary>
        public static void PlayMusic(string file)
        {
            SoundPlayer player = new SoundPlayer(file);
            // Loaded here: a load failing inside Play() would end the program from a pool thread.
            try { player.Load(); }
            catch (Exception) { return; }
            player.Play();
        }
    }
}
