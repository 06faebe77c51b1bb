using System;


namespace BlockShooterDX
{
    /// <summary>
    /// A screen or phase that is updated and then drawn once per frame.
    /// </summary>
    public abstract class DisplayBase : IDisposable
    {
        protected DisplayBase Disp = null;
        public abstract bool CalculateNext();
        public abstract void DrawNext();
        public abstract void Dispose();
    }
}
