namespace peldetra
{
    public enum MediaType
    {
        /// <summary>
        /// 播放器播放
        /// </summary>
        Native,
        /// <summary>
        /// 网页播放
        /// </summary>
        Three
    }
}
