/*
 * Holds the pieces of one game-screen design: a background, a frame texture handle, a sidebar and
 * a score font, all taken from a ContentLoader. Subclasses must set Background and SideBar in
 * their constructors, because Dispose calls both without null checks. The base constructor only
 * stores the loader and fetches the score font.
 */
using System;

namespace BlockShooterDX.Design
{
    /// <summary>
    /// ゲーム画面のデザインはここで設定しています
    /// GameDesignHandleのゲッター、Dispose、サイドバーの内容を勝手に管理してくれる抽象メソッドを載せる
    /// </summary>
    public class DesignBase : IDisposable
    {
        /// <summary>
        /// ゲーム画面のデザインを入力してね
        /// </summary>
        public BlockShooterDX.Design.Background.BackgroundBase Background { get; protected set; }
        public int GameDesignHandle { get; protected set; }

        /// <summary>
        /// CLを取得できるようにしているよ
        /// </summary>
        protected ContentLoader CL { get; private set; }

        /// <summary>
        /// サイドバーのデザインを入力してね
        /// </summary>
        public BlockShooterDX.Design.SideBar.SideBarBase SideBar { get; protected set; }

        /// <summary>
        /// スコアのフォント入れてくだされ候
        /// </summary>
        public int ScoreFontHandle { get; protected set; }

        /// <summary>
        /// DesignBaseのデータをもらって、使わなかったものを省きました、ご容赦ください。
        /// </summary>
        public DesignBase(ContentLoader CL)
        {
            this.CL = CL;
            this.ScoreFontHandle = this.CL.MenuScoreFontHandle;
        }

        /// <summary>
        /// Only the background and the sidebar are disposed; the textures and fonts belong to the
        /// ContentLoader and are freed there.
        /// </summary>
        public void Dispose()
        {
            this.Background.Dispose();
            this.SideBar.Dispose();
        }
    }
}
