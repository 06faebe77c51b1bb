/*
 * Abstract base for game backgrounds: a subclass sets BGImage and implements per-frame
 * CalculateNext, which takes the current speed, and DrawNext, while the base stores the
 * ContentLoader and offers an empty overridable Dispose.
 */
using System;
using DxLibDLL;

namespace BlockShooterDX.Design.Background
{
    public abstract class BackgroundBase : IDisposable
    {
        
        /// <summary>
        /// 背景のハンドルを取得できるようにしているよ
        /// </summary>
        public int BGImage { get; protected set; }

        /// <summary>
        /// CLを取得できるようにしているよ
        /// </summary>
        protected ContentLoader CL { get; private set; }

        public abstract bool CalculateNext(float fCurrentSpeed);
        public abstract void DrawNext();

        /// <summary>
        /// CLだけ設定するよ
        /// </summary>
        public BackgroundBase(ContentLoader CL)
        {
            this.CL = CL;
        }

        public virtual void Dispose()
        { 
        }

    }
}
