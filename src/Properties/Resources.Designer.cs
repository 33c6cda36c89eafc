namespace peldetra.Properties
{
    /// <summary>
    /// 图片资源（原图缺失，均为同一张占位图）
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("peldetra.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap Collapse
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("Collapse");
            }
        }

        internal static System.Drawing.Bitmap expand
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("expand");
            }
        }

        internal static System.Drawing.Bitmap icon_播放默认状态__2_
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_播放默认状态__2_");
            }
        }

        internal static System.Drawing.Bitmap icon_播放点击状态__2_
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_播放点击状态__2_");
            }
        }

        internal static System.Drawing.Bitmap icon_用户
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_用户");
            }
        }

        internal static System.Drawing.Bitmap 登录状态
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("登录状态");
            }
        }

        internal static System.Drawing.Bitmap 删除
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("删除");
            }
        }
    }
}
