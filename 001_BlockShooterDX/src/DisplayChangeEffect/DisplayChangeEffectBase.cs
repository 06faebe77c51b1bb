using DxLibDLL;

using BlockShooterDX.Stage.GameObject;

namespace BlockShooterDX.DisplayChangeEffect
{
    /// <summary>
    /// A timed transition between two textures. CalculateNext returns true for nTime frames and
    /// then false. For example, with nTime 3 it returns true three times and false on the fourth
    /// call.
    /// </summary>
    public abstract class DisplayChangeEffectBase : DisplayBase
    {
        protected int TexturePre;
        protected int TexturePost;
        protected int nBaseTime, nCurrentTime;
        public DisplayChangeEffectBase(int TexturePre, int TexturePost, int nTime)
        {
            this.TexturePre = TexturePre;
            this.TexturePost = TexturePost;
            this.nCurrentTime = nTime;
            this.nBaseTime = nTime;
        }
        public override bool CalculateNext()
        {
            if (nCurrentTime == 0)
                return false;
            nCurrentTime--;
            return true;
        }
        /// <summary>
        /// Releases nothing; the texture handles are only stored here.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
