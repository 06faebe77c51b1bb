namespace Designer.Properties
{
    /// <summary>
    /// Properties/Resources.resx の厳密に型指定されたリソース クラス
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Designer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// ブロック選択画像(60x20の行がBlockTypeの順に並ぶ)
        /// </summary>
        internal static global::System.Drawing.Bitmap Blocks
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Blocks");
            }
        }
    }
}
