using System.Media;
namespace Com.ValriLor.Utils
{
    /// <summary>
    /// 声音播放
    /// </summary>
    public static class MusicHelper
    {
        /// <summary>
        /// 开始播放 WAV 文件，不等待播放结束
        /// </summary>
        public static void PlayMusic(string file)
        {
            new SoundPlayer(file).Play();
        }
    }
}
