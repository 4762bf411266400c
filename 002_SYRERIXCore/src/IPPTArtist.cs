namespace SYRERIX.Core
{
    /// <summary>
    /// 在演示过程中动态操作PPT
    /// </summary>
    public interface IPPTArtist
    {
        /// <summary>
        /// 插入HTML
        /// </summary>
        bool InsertHtml(string content);

        /// <summary>
        /// 插入图片
        /// </summary>
        bool InsertImage(string localFile, ObjectFit fit);

        /// <summary>
        /// 插入音频
        /// </summary>
        bool InsertAudio(string localFile);

        /// <summary>
        /// 插入视频
        /// </summary>
        bool InsertVideo(string url, string title, int id);

        /// <summary>
        /// 插入文本
        /// </summary>
        bool InsertText(string content);

        /// <summary>
        /// 打开PPT
        /// </summary>
        bool OpenPPT(string file);

        /// <summary>
        /// 打开Word
        /// </summary>
        bool OpenWord(string file);
    }
}
