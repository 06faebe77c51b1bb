/*
 * Gives every menu entry a slide-in and slide-out animation driven by a small state machine.
 * CalculateNext, called once per frame, first counts down the entry's delay and then counts
 * elapsed frames up to 40, at which point the entry becomes Waiting. DrawNext turns the state and
 * elapsed count into the X position subclasses draw at. Setting Starting or Ending restarts both
 * counters, so entries with larger delays move later and a menu staggers its entries.
 */
using DxLibDLL;


namespace BlockShooterDX.Menu.MenuObject
{
    /// <summary>
    /// メニューに表示されるオブジェクトの基底クラス
    /// </summary>
    public class MenuObjectBase
    {
        /// <summary>
        /// このMenuObjectが持つ座標
        /// </summary>
        protected Point vOutputPosition;
        /// <summary>
        /// Drawで表示される座標
        /// </summary>
        protected Point CurrentPosition;
        /// <summary>
        /// StartingからWaitingに移行するまでの時間
        /// </summary>
        protected int nDelayFrames;
        /// <summary>
        /// 次の状態に移行するまでに掛かる時間(Delayと同じ)。
        /// </summary>
        protected int nTimeLeft;
        /// <summary>
        /// StartingからWaitingになるまでに掛かる時間
        /// </summary>
        protected int nTimeElapsed;

        /// <summary>
        /// 画像などを読み込むメソッドを持ったクラス
        /// </summary>
        protected ContentLoader CL;
        /// <summary>
        /// 選ばれた時の四角のサイズと、画像内の位置
        /// </summary>
        protected Rectangle SelectedRectangle;
        /// <summary>
        /// 選ばれていない時の四角のサイズと、画像内の位置
        /// </summary>
        protected Rectangle NotSelectedRectangle;
        /// <summary>
        /// メニューで使用する文字フォントのハンドル
        /// </summary>
        protected int nFontHandle;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="CL">画像などを読み込むメソッドを持ったクラス</param>
        /// <param name="vOutputPosition">Object本来の座標</param>
        /// <param name="nDelayFrames">表示されるまでのフレーム</param>
        public MenuObjectBase(ContentLoader CL, Point vOutputPosition, int nDelayFrames)
        {
            this.CL = CL;
            nFontHandle = CL.MenuChoiceFontHandle;
            this.vOutputPosition = vOutputPosition;
            this.nDelayFrames = nDelayFrames;
            this.nTimeLeft = this.nDelayFrames;
            this.nTimeElapsed = 0;
            bSelected = false;
            _CurrentState = MenuState.Starting;
            // The start position matches Starting at 0 elapsed frames: 40 * 20 = 800 pixels right
            // of the target.
            this.CurrentPosition = new Point(this.vOutputPosition.X + (40 - this.nTimeElapsed) * 20, vOutputPosition.Y);
            // Tile cells in the choice image: unselected at the top, selected 40 pixels below.
            this.SelectedRectangle = new Rectangle(0, 40, 320, 40);
            this.NotSelectedRectangle = new Rectangle(0, 0, 320, 40);
        }
        /// <summary>
        /// 指定したオブジェクトが選択されているか
        /// </summary>
        public bool bSelected { get; set; }
        /// <summary>
        /// 現在状態
        /// </summary>
        public MenuState CurrentState
        {
            get { return _CurrentState; }
            set
            {
                // Any other value, such as Creating, leaves the state and counters unchanged, and
                // Waiting keeps the counters as they are.
                switch (value)
                {
                    case MenuState.Starting:
                        nTimeLeft = nDelayFrames;
                        nTimeElapsed = 0;
                        _CurrentState = MenuState.Starting;
                        break;
                    case MenuState.Waiting:
                        _CurrentState = MenuState.Waiting;
                        break;
                    case MenuState.Ending:
                        nTimeLeft = nDelayFrames;
                        nTimeElapsed = 0;
                        _CurrentState = MenuState.Ending;
                        break;
                }
            }
        }
        private MenuState _CurrentState;

        /// <summary>
        /// フレーム毎に呼ばれる計算
        /// </summary>
        /// <returns></returns>
        public virtual bool CalculateNext()
        {

            // Waiting entries do not count. E.g. a delay of 10 spends 10 calls counting down, then
            // 40 more raising nTimeElapsed, so the entry is Waiting on the 50th call; Ending also
            // ends in Waiting after the same count.
            if (CurrentState != MenuState.Waiting)
            {
                if (nTimeLeft == 0)
                {
                    if (nTimeElapsed != 40)
                    {
                        nTimeElapsed++;
                    }
                    // Checked after the increment, so the switch happens on the same frame that
                    // reaches 40.
                    if (nTimeElapsed == 40)
                    {
                        CurrentState = MenuState.Waiting;
                    }
                }
                else
                {
                    nTimeLeft--;
                }
            }

            return true;

        }
        /// <summary>
        /// フレーム毎に呼ばれる描画処理
        /// </summary>
        /// <returns></returns>
        public virtual void DrawNext()
        {
            switch (CurrentState)
            {
                case MenuState.Starting:
                    // Moves 20 pixels per elapsed frame and reaches the target at 40.
                    CurrentPosition.X = vOutputPosition.X + (40 - nTimeElapsed) * 20;
                    break;
                case MenuState.Waiting:
                    CurrentPosition.X = vOutputPosition.X;
                    break;
                case MenuState.Ending:
                    // Leaves toward the right, 800 pixels off at 40 frames.
                    CurrentPosition.X = vOutputPosition.X + nTimeElapsed * 20;
                    break;
            }

        }


    }
}
