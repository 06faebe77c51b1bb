/*
 * Runs one block-breaking stage frame by frame. CalculateNext advances the game and DrawNext
 * renders it. While an overlay (pause menu or end screen) is held in Disp, that overlay takes over
 * both methods. The stage moves through the ShowReady, Playing, Miss, GameOver and GameClear
 * states, counting nTimeLfet frames down between them. During Playing it reads the Z and X keys to
 * charge lasers and bombs, picks one speed for the frame from the active items, and updates
 * background, blocks, balls, bar, line, items and lasers in a fixed order. Block behaviour,
 * collision and drawing come from abstract methods that this loop calls at set points, and game
 * over or clear builds a results image, stores the final total in nScore and raises bGameEnded and
 * bCleared.
 */
using System;
using System.Collections.Generic;
using DxLibDLL;
using XMLSystem;
using BlockShooterDX.Design;
using BlockShooterDX.Design.SideBar;
using BlockShooterDX.Stage.GameObject;
using BlockShooterDX.Menu;

namespace BlockShooterDX.Stage
{
    //ステージの基本となるクラス
    //当該クラスを継承して１つのクラスではなくすようにすれば
    //データ初期化方法やブロックの仕様をステージごとに変更することができる
    public abstract class StageBase : DisplayBase
    {
        //リソースローダー
        public ContentLoader CL { get; private set; }
        //デザインクラス　バー・背景データ保管および背景処理担当
        public DesignBase DesignSet { get; private set; }

        //デザインデータのグラフィックハンドル
        protected int GameDesignHandle{ get; private set; }
        //ゲーム画面出力
        protected int GameDisp { get; private set; }

        //スコア表示クラス　ボーナス得点で使う
        private List<ShowScoreClass> VacantScoreList;
        /// <summary>
        /// Pool of score popups. AddScore takes an idle popup from VacantScoreList when one exists
        /// and moves it here. ScoreCalculateNext moves finished popups back to the vacant list, so
        /// popups are reused instead of always being created anew.
        /// </summary>
        private List<ShowScoreClass> CurrentScoreList;

        //得点
        public int nScore { get; private set; }
        //判定用：ボム位置決定中かどうか
        protected int nBombCharge = 0;
        //判定用：レーザー発射中かどうか
        protected int nRazorCharge = 0;
        //レーザー用グラフィック部分切り抜き
        private Rectangle RazorDesignLocationRectangle;

        //ボールリスト　ボールは複数動く可能性が出るため
        protected List<Ball> Balls { get; private set; }
        //アイテムリスト
        protected List<Item> Items { get; private set; }
        //追加ボールリスト　見た目上1つだが連続で当たったときなどに2個処理されてしまうことがあるため
        //一時的に追加ボールを保管しておきそれらをまとめて処理するために用意
        protected List<Ball> AddBallList { get; private set; }

        //自機クラス
        public Bar CurrentBar { get; private set; }

        //ゲームの状態
        protected StageState State;

        //終点ライン
        protected GoalLine Line;

        //ゲーム終了フラグ
        public bool bGameEnded = false;
        //ゲームクリアフラグ
        public bool bCleared = false;
        //時間停止アイテム用ダミーボール
        protected DammyBall[] arrDammyBall { get; private set; }

        //メニューアイテム画像
        private int MenuItemHandle;

        //レーザーリスト
        public List<Razor> RazorList {get; protected set;}

        //残り時間　ゲームオーバー，ゲームクリア，ブロック出現中の表示を行う時に使用
        protected int nTimeLfet=120;

        //コンストラクタ　ステージ画像読み込みおよび初期化
        public StageBase(ContentLoader CL, DesignBase DesignSet)
        {
            // nScore stays 0 during play. The running in-game score is kept by the side bar
            // through AddScore. nScore only receives the final total, bonuses included, when a
            // results image is built.
            nScore = 0;
            //リソースローダー　各ファイルや文字のフォント
            this.CL = CL;
            //各デザインクラス
            this.DesignSet = DesignSet;
            
            // This one sprite sheet handle is passed to the bar, every ball, dummy ball and laser,
            // and is also used for the laser charge preview in DrawGameScreen.
            GameDesignHandle = DesignSet.GameDesignHandle;
            // A 600x600 off-screen target with an alpha channel. The play field is rendered into
            // it each frame and then copied to the back buffer at (0,0). Dispose deletes it.
            GameDisp = DX.MakeScreen(600, 600, DX.TRUE);
            DX.DrawBox(0, 0, 600, 600, DX.GetColor(0, 0, 0), DX.TRUE);
            
            //一時停止メニュー用
            MenuItemHandle = this.CL.ChoiceImageHandle;
            //動かすものの初期化
            //ここに書き加えられれば動かすものを増やすことができます
            Balls = new List<Ball>();
            Items = new List<Item>();
            AddBallList = new List<Ball>();
            
            //自機クラス
            CurrentBar = new Bar(this, this.CL, GameDesignHandle, 300, 510);
            // The bar starts at (300,510) and the first ball 100 pixels above it at (300,410),
            // both horizontally centred in the 600-wide field.
            Balls.Add(new Ball(this, this.CL, GameDesignHandle, 300, 410));
            //時間停止中のボール
            arrDammyBall = new DammyBall[5];
            // One Random instance serves all five dummy balls, so each draw within this loop
            // continues the same sequence.
            Random rnd = new Random();
            for (int i = 0; i < 5; i++)
            {
                //ランダムで決定して設置
                int nRand = rnd.Next(360);
                // Each dummy ball gets a start position in 10..589 on both axes, because Next's
                // upper bound is exclusive. Its direction is a unit vector from a whole-degree
                // angle 0..359; for example 90 degrees gives roughly (0, 1).
                arrDammyBall[i] = new DammyBall(this, this.CL, GameDesignHandle, rnd.Next(10, 590), rnd.Next(10, 590), Math.Cos(MathHelper.ToRadians(nRand)), Math.Sin(MathHelper.ToRadians(nRand)));
            }

            //一時的に得点表示している場所（パネル）保存
            VacantScoreList = new List<ShowScoreClass>();
            // Both pools start empty. AddScore creates popups on demand until enough have been
            // returned to the vacant list.
            CurrentScoreList = new List<ShowScoreClass>();

            //プレイヤーが出したレーザー
            RazorList = new List<Razor>(10);
            //レーザーの位置は変化する可能性が高いのでここに保管する
            RazorDesignLocationRectangle = new Rectangle(320, 0, 10, 20);
        }

        //各ステージのユニークな処理　当たり判定処理場所やブロックの挙動に関して記述をするメソッド
        //各ステージによってブロックの挙動を変更したい場合は
        //継承して下記を実装変更すればよい
        /// <summary>
        /// ボール移動時の処理
        /// </summary>
        protected abstract void BlockCalculateNextProcess(EffectiveItemData ItemData,float fCurrentSpeed);
        /// <summary>
        /// ブロックの動作処理
        /// </summary>
        protected abstract void ActionManageProcess();
        /// <summary>
        /// 爆弾効果範囲設定処理
        /// </summary>
        protected abstract void BombSetRangeProcess(Rectangle rect);
        /// <summary>
        /// 爆発処理
        /// </summary>
        protected abstract void BombExplodeProcess();
        /// <summary>
        /// ブロック削除処理
        /// </summary>
        protected abstract void BlockDeleteProcess();
        /// <summary>
        /// ブロック全体処理
        /// </summary>
        protected abstract void BlockManageProcess(EffectiveItemData ItemData, float fCurrentSpeed);
        /// <summary>
        /// レーザー衝突判定処理
        /// </summary>
        protected abstract void RazorBlockProcess();
        /// <summary>
        /// ブロック描画処理
        /// </summary>
        protected abstract void DrawBlockProcess();

        //ボール追加リストに登録
        public void CreateBall(Ball ball)
        {
            // Balls are queued here rather than added to Balls directly. Changing a List while a
            // foreach walks it throws, so the Playing frame merges this queue only after its loops
            // over Balls have finished.
            AddBallList.Add(ball);
        }
        //アイテム追加
        public void CreateItem(Item item)
        {
            // Items are added straight to Items. The Playing frame walks that list with an index
            // loop that re-reads Count, so an item added during the walk is reached later in the
            // same walk.
            Items.Add(item);
        }
        //ボール取得_アイテムの処理時に使う
        public List<Ball> GetBallList()
        {
            // Returns the live list itself, so changes the caller makes act on the stage's balls
            // directly.
            return Balls;
        }
        //バー取得_アイテムの処理時に使う
        public Bar GetBar()
        {
            // Returns the same bar instance the stage moves and draws, not a copy.
            return CurrentBar;
        }
        //得点追加
        public void AddScore(int nScore, FloatPoint Location)
        {
            // The points go into the side bar's total right away; the popup created or reused
            // below only shows them at Location.
            DesignSet.SideBar.AddScore(nScore);
            //表示領域が足りない場合は追加する
            if (VacantScoreList.Count == 0)
            {
                // No idle popup is available, so a new one is made and tracked as current.
                ShowScoreClass ClassTemp = new ShowScoreClass(DesignSet);
                CurrentScoreList.Add(ClassTemp);
                ClassTemp.Add(nScore, Location);
            }
            else
            {
                // The last idle popup is reused. Taking from the end of the list keeps RemoveAt
                // from shifting the other elements.
                ShowScoreClass ClassTemp = VacantScoreList[VacantScoreList.Count - 1];
                VacantScoreList.RemoveAt(VacantScoreList.Count - 1);
                ClassTemp.Add(nScore, Location);
                CurrentScoreList.Add(ClassTemp);
            }
        }

        /// <summary>
        /// Advances every active popup by one frame. A popup whose CalcurateNext returns false is
        /// finished and goes back to the vacant pool. Only the Playing state calls this, so popups
        /// freeze during Ready, Miss and overlays.
        /// </summary>
        public void ScoreCalculateNext()
        {
            for (int i = 0; i < CurrentScoreList.Count; i++)
            {
                if (!CurrentScoreList[i].CalcurateNext())
                {
                    VacantScoreList.Add(CurrentScoreList[i]);
                    CurrentScoreList.RemoveAt(i);
                    // Steps back so the element that moved into index i after RemoveAt is not
                    // skipped.
                    i--;
                }
            }
        }

        /// <summary>
        /// Draws only the active popups. DrawGameScreen calls this after the line, so popups appear
        /// above the field objects.
        /// </summary>
        public void ScoreDrawNext()
        {
            //処理落ち特性を持っていない
            foreach(ShowScoreClass Class in CurrentScoreList)
            {
                Class.DrawNext();
            }
        }

        //次のフレーム計算
        public override bool CalculateNext()
        {
            // Returns true to keep the stage running and false when it should end: an end screen
            // was dismissed, or the player quit from the pause menu. While an overlay is set, only
            // the overlay advances and the game beneath it stays frozen.
            if (Disp != null)
            {
                //上に表示している画面を計算できる場合はそちらを優先する
                if (Disp.CalculateNext())
                {
                    // The overlay still wants frames, so the game logic is skipped for this frame.
                    return true;
                }
                //それ以外の場合はそれぞれゲームオーバー，ゲームクリア処理，一時停止解除処理を行う
                else
                {
                    //一時停止メニューから出た画面の処理
                    //ゲームオーバーとクリアは当該画面のままでよいがメニューからもどった時は
                    //うえのNullが入りこの画面を途中から続けることになるためタイトルに戻ってしまう
                    //タイトルに戻ってしまうため特別処理をいれた
                    if (State == StageState.GameOver)
                    {
                        // The game-over screen was dismissed. bGameEnded tells the caller to leave
                        // the stage, and bCleared stays false.
                        bGameEnded = true;
                        Disp.Dispose();
                        return false;
                    }
                    else if (State == StageState.GameClear)
                    {
                        // Same as game over, but bCleared marks a successful finish.
                        bGameEnded = true;
                        bCleared = true;
                        Disp.Dispose();
                        return false;
                    }
                    else
                    {
                        // In any other state the overlay is treated as the pause menu. Its
                        // bGameEnd separates quitting to the caller from resuming play.
                        if ((Disp as PauseMenu).bGameEnd)
                        {
                            Disp.Dispose();
                            // Clearing Disp keeps the already disposed menu from being used again
                            // if the stage were advanced once more.
                            Disp = null;
                            return false;
                        }
                        else
                        {
                            Disp.Dispose();
                            // Clearing Disp lets the next frame run the game logic and drawing
                            // again.
                            Disp = null;
                            // The menu closed without quitting, so play resumes from where it
                            // paused.
                            return true;
                        }
                    }
                }
            }
            //一時停止
            if (DX.CheckHitKey(DX.KEY_INPUT_ESCAPE) == DX.TRUE)
            {
                // The pause menu is given a freshly rendered snapshot of the whole screen.
                // Returning here skips all game logic for this frame.
                Disp = new PauseMenu(CL, GetCurrentTexture());
                return true;
            }

            //ステージの状態に基づいて処置を変える
            switch (State)
            {
                case StageState.ShowReady:
                    // Only the counter moves during the ready phase. From the 120 set at
                    // construction or on a lost life, play starts 120 frames later.
                    nTimeLfet--;
                    if (nTimeLfet == 0)
                    {
                        State = StageState.Playing;
                    }
                    break;
                case StageState.Miss:
                    //バーがない間の処理
                    nTimeLfet--;
                    // When the counter reaches zero, the life check picks the next state. On
                    // earlier frames the else branch keeps blocks updating with speed 0.
                    if (nTimeLfet == 0)
                    {
                        // A true result restarts the 120-frame ready countdown. A false result
                        // means no life could be taken, which ends the game.
                        if (DesignSet.SideBar.ReduceLife())
                        {
                            nTimeLfet = 120;
                            State = StageState.ShowReady;
                        }
                        else
                        {
                            //すべてなくなったらゲームオーバー
                            nTimeLfet = 120;
                            State = StageState.GameOver;
                            // The end overlay gets the current snapshot plus the results image.
                            // Building that image also sets nScore to the final total.
                            Disp = new GameEndDisplay(CL, GetCurrentTexture(), GetGameOverTexture(), false);
                        }
                    }
                    else
                    {
                        //その間でもブロックの動作はいるのでここでブロック動作を実行
                        BlockCalculateNextProcess(DesignSet.SideBar.EffectiveData, 0);
                    }
                    break;
                // Each Playing frame handles input first, then moves objects in a fixed order,
                // with the clear check placed between the movers and the block collision pass.
                case StageState.Playing:
                    //処理
                    //レーザー処理
                    if (DX.CheckHitKey(DX.KEY_INPUT_Z) == DX.TRUE)
                    {
                        // Charging only counts while the laser gauge is full (fRazor at least
                        // 1.0). The counter caps at 300 frames, which is five 60-frame levels.
                        if (DesignSet.SideBar.fRazor >= 1.0f)
                        {
                            if(nRazorCharge < 300)
                            nRazorCharge++;
                        }
                    }
                    else
                    {
                        // Releasing Z fires only after at least 60 frames of charge. A shorter tap
                        // just resets the counter below.
                        if (nRazorCharge > 0)
                        {
                            if (nRazorCharge >= 60)
                            {
                                // Nothing fires unless ReduceRazor succeeds. Either way the
                                // counter is reset to 0 afterwards.
                                if (DesignSet.SideBar.ReduceRazor())
                                {
                                    CL.PlayEffectSound(EffectSoundNames.Razor);
                                    // The level is charge/60. Level 1 fires one laser, 2 fires
                                    // three, 3 fires five, 4 fires eight and 5 (the 300 cap) fires
                                    // ten. For example, 150 frames gives 150/60 = 2 and lasers at
                                    // bar x, x-40 and x+40. Level 0 never reaches here because of
                                    // the 60-frame check.
                                    switch (nRazorCharge / 60)
                                    {
                                        // Reached only at level 5 (charge 300). Two rows of five
                                        // lasers at y-10 and y+10, each row at x offsets 0, -40,
                                        // +40, -20 and +20.
                                        default:
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX - 40, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX + 40, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX - 20, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX + 20, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX, (int)CurrentBar.fLocationY + 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX - 40, (int)CurrentBar.fLocationY + 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX + 40, (int)CurrentBar.fLocationY + 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX - 20, (int)CurrentBar.fLocationY + 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX + 20, (int)CurrentBar.fLocationY + 10));
                                            break;
                                        // A single laser from the bar centre, 10 pixels above the
                                        // bar.
                                        case 1:
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX, (int)CurrentBar.fLocationY - 10));
                                            break;
                                        // The centre laser plus two at 40 pixels either side.
                                        case 2:
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX - 40, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX + 40, (int)CurrentBar.fLocationY - 10));
                                            break;
                                        // A full front row of five at offsets 0, ±40 and ±20.
                                        case 3:
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX - 40, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX + 40, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX - 20, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX + 20, (int)CurrentBar.fLocationY - 10));
                                            break;
                                        // The full front row of five plus three in the back row at
                                        // y+10, at offsets 0 and ±40.
                                        case 4:
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX - 40, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX + 40, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX - 20, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX + 20, (int)CurrentBar.fLocationY - 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX, (int)CurrentBar.fLocationY + 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX - 40, (int)CurrentBar.fLocationY + 10));
                                            RazorList.Add(new Razor(this, CL, GameDesignHandle,
                                                (int)CurrentBar.fLocationX + 40, (int)CurrentBar.fLocationY + 10));
                                            break;
                                    }
                                }
                            }
                            // Any release with a positive charge clears it, whether or not a laser
                            // fired.
                            nRazorCharge = 0;
                        }
                    }
                    //ボム処理
                    if (DX.CheckHitKey(DX.KEY_INPUT_X) == DX.TRUE)
                    {
                        // The bomb charges under the same rule as the laser: only with a full bomb
                        // gauge, capped at 300 frames.
                        if (DesignSet.SideBar.fBomb >= 1.0f)
                        {
                            if (nBombCharge < 300)
                                nBombCharge++;
                        }

                        // The radius grows 50 pixels per 60 frames, up to 250 at the cap. For
                        // example, 130 frames gives 130/60 = 2, a 100-pixel radius, and a 200x200
                        // square from (x-100, y-100) centred on the bar.
                        int nLen = 50 * (nBombCharge / 60);
                        // Under 60 frames the radius is 0 and no area is registered. While X is
                        // held, the area is sent again every frame with the bar's current
                        // position.
                        if (nLen > 0)
                        {
                            Rectangle CrashChangeArea = new Rectangle(
                                (int)CurrentBar.fLocationX - nLen, (int)CurrentBar.fLocationY - nLen, nLen * 2, nLen * 2);
                            //爆発エリアをブロックに登録（リフレクションが効かないよう）する
                            BombSetRangeProcess(CrashChangeArea);
                        }
                    }
                    else
                    {
                        // Releasing X only detonates after at least 60 frames and a successful
                        // ReduceBomb. The charge is reset either way.
                        if (nBombCharge > 0)
                        {
                            if (nBombCharge >= 60)
                            {
                                if (DesignSet.SideBar.ReduceBomb())
                                {
                                    CL.PlayEffectSound(EffectSoundNames.Explosion);
                                    // Plays the explosion sound, then hands detonation to the
                                    // stage's BombExplodeProcess, which can use the area
                                    // registered by BombSetRangeProcess on earlier frames.
                                    BombExplodeProcess();
                                }
                            }
                            nBombCharge = 0;
                        }
                    }

                    // Exactly one active speed item picks 0.1 (slow) or 0.3 (fast). Neither or
                    // both gives the normal 0.2. This single value is passed to every mover this
                    // frame.
                    float fNowSpeed = 0.0f;
                    if (DesignSet.SideBar.EffectiveData.IsEffective(ItemType.GameSpeedDown)
                        && !DesignSet.SideBar.EffectiveData.IsEffective(ItemType.GameSpeedUp))
                    {
                        fNowSpeed = 0.1f;
                    }
                    else if (!DesignSet.SideBar.EffectiveData.IsEffective(ItemType.GameSpeedDown)
                        && DesignSet.SideBar.EffectiveData.IsEffective(ItemType.GameSpeedUp))
                    {
                        fNowSpeed = 0.3f;
                    }
                    else
                    {
                        fNowSpeed = 0.2f;
                    }

                    //背景の動作
                    DesignSet.Background.CalculateNext(fNowSpeed);
                    //得点表示のアニメーション部分
                    ScoreCalculateNext();
                    //ブロックの切り替え
                    ActionManageProcess();
                    //ブロックの削除
                    BlockDeleteProcess();
                    //ボールの動き
                    foreach (Ball ball in Balls)
                    {
                        // Balls move before the bar and before BlockManageProcess, so block
                        // collisions are judged against this frame's ball positions.
                        ball.CalculateNext(DesignSet.SideBar.EffectiveData,fNowSpeed);
                    }
                    //バーの動き
                    CurrentBar.CalculateNext(DesignSet.SideBar.EffectiveData, fNowSpeed);
                    //見えない赤いやつの動き
                    if (Line != null)
                    {
                        // The line is optional; a stage without one never reaches the clear check.
                        Line.CalculateNext(DesignSet.SideBar.EffectiveData, fNowSpeed);
                    }
                    //時間停止中ダミーボールの動き
                    if (DesignSet.SideBar.EffectiveData.IsEffective(ItemType.DammyBall))
                    {
                        foreach (DammyBall dmb in arrDammyBall)
                        {
                            // Dummy balls only move while the DammyBall effect is active, matching
                            // DrawGameScreen, which only draws them then.
                            dmb.CalculateNext(DesignSet.SideBar.EffectiveData, fNowSpeed);
                        }
                    }

                    //ゲームクリア判定
                    if (Line != null && Line.CheckClear(CurrentBar))
                    {
                        // The clear state returns at once, so block collisions, items, ball
                        // merging, side bar and lasers are skipped on this frame. The overlay
                        // takes over from the next call.
                        nTimeLfet = 120;
                        State = StageState.GameClear;
                        Disp = new GameEndDisplay(CL, GetCurrentTexture(), GetGameClearTexture(), true);
                        return true;
                    }
                    //ブロックの削除→全ブロックのボールに対する処理
                    BlockManageProcess(DesignSet.SideBar.EffectiveData, fNowSpeed);
                    //ボールぶつかったときの処理
                    foreach (Ball ball in Balls)
                    {
                        // Runs for every ball after the block pass, so it sees all block hits the
                        // pass recorded this frame.
                        ball.ChangeAfterBlockHit();
                    }
                    //存在しないボール削除
                    for (int i = 0; i < Balls.Count; i++)
                    {
                        // Balls whose bExist is false are dropped. The index loop steps back after
                        // each removal so neighbours are not skipped.
                        if (!Balls[i].bExist)
                        {
                            Balls.RemoveAt(i);
                            i--;
                        }
                    }
                    //バーにボールが当たったときの処理
                    foreach (Ball ball in Balls)
                    {
                        // Only balls that survived removal are tested against the bar.
                        CurrentBar.Judge(ball);
                    }
                    //下回りに登録されているアイテム処理
                    for (int i = 0; i < Items.Count; i++)
                    {
                        Item CurrentItem = Items[i];
                        //1FごとにCalculateNextして終了するかどうか判定する
                        if (!CurrentItem.CalculateNext(CurrentBar))
                        {
                            // Finished items are removed. The position test below decides whether
                            // the item reaches the side bar's stock.
                            Items.RemoveAt(i);
                            //620以上なら、つまり消えたらアイテム追加しない
                            if (CurrentItem.fLocationY < 620)
                            {
                                // Items that finished above y 620 are handed to the side bar;
                                // those past it are discarded.
                                DesignSet.SideBar.AddItem(CurrentItem);
                            }
                            i--;
                        }
                    }
                    //ボール追加 
                    Balls.AddRange(AddBallList);
                    // Queued balls join only now, after every foreach over Balls this frame.
                    // Clearing the queue keeps each one from being added twice.
                    AddBallList.Clear();

                    //バーの得点追加
                    DesignSet.SideBar.CalculateNext(fNowSpeed);

                    //レーザー処理
                    for (int i = 0; i < RazorList.Count; i++)
                    {
                        // A laser whose CalculateNext returns false is removed, again stepping the
                        // index back.
                        if (RazorList[i].CalculateNext(DesignSet.SideBar.EffectiveData, fNowSpeed) == false)
                        {
                            RazorList.RemoveAt(i);
                            i--;
                        }
                    }

                    // Laser-to-block handling runs after lasers have moved and expired ones are
                    // gone.
                    RazorBlockProcess();
                    break;
            }
            // Every path that did not return earlier keeps the stage running. This includes
            // GameOver and GameClear frames, which the overlay at the top handles.
            return true;
        }

        /// <summary>
        /// Draws the play field onto whatever target is current. DrawNext and GetCurrentTexture
        /// select GameDisp before calling it. Order is back to front: dummy balls, blocks, balls,
        /// items, lasers, bar, charge preview, line, popups and state text.
        /// </summary>
        private void DrawGameScreen()
        {
            // Clears the current target so nothing from the previous frame remains before the
            // whole field is redrawn.
            DX.ClearDrawScreen();
            //ダミーボールは先に描画しないとわかりにくくなる
            if (DesignSet.SideBar.EffectiveData.IsEffective(ItemType.DammyBall))
            {
                // Dummy balls go first so every real object is drawn over them.
                foreach (DammyBall dmb in arrDammyBall)
                {
                    dmb.DrawNext(DesignSet.SideBar.EffectiveData);
                }
            }
            ////ブロック
            DrawBlockProcess();
            ////ボール
            foreach (Ball ball in Balls)
            {
                ball.DrawNext(DesignSet.SideBar.EffectiveData);
            }
            foreach (Item item in Items)
            {
                item.DrawNext(DesignSet.SideBar.EffectiveData);
            }
            foreach (Razor rzr in RazorList)
            {
                rzr.DrawNext(DesignSet.SideBar.EffectiveData);
            }

            // The bar is drawn after balls, items and lasers, so it covers them where they
            // overlap.
            CurrentBar.DrawNext(DesignSet.SideBar.EffectiveData);
            ////レーザー判定
            switch (nRazorCharge/60)
            {
                default:
                    // Level 5 shows all ten positions of the two-row pattern.
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5, CurrentBar.fLocationY - 20,
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 - 40, CurrentBar.fLocationY - 20, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 + 40, CurrentBar.fLocationY - 20, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 - 20, CurrentBar.fLocationY - 20, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 + 20, CurrentBar.fLocationY - 20, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5, CurrentBar.fLocationY + 0, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 - 40, CurrentBar.fLocationY + 0, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 + 40, CurrentBar.fLocationY + 0, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 - 20, CurrentBar.fLocationY + 0, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 + 20, CurrentBar.fLocationY + 0, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    break;
                // Below 60 frames of charge nothing is previewed.
                case 0:
                    break;
                case 1:
                    // Level 1 previews the single centre laser.
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5, CurrentBar.fLocationY - 20,
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    break;
                case 2:
                    // Level 2 previews the centre laser and the two at ±40.
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5, CurrentBar.fLocationY - 20,
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 - 40, CurrentBar.fLocationY - 20,
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 + 40, CurrentBar.fLocationY - 20,
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    break;
                case 3:
                    // Level 3 previews the full front row of five.
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5, CurrentBar.fLocationY - 20,
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 - 40, CurrentBar.fLocationY - 20,
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 + 40, CurrentBar.fLocationY - 20,
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 - 20, CurrentBar.fLocationY - 20,
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 + 20, CurrentBar.fLocationY - 20,
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    break;
                case 4:
                    // Level 4 previews the front row plus three back-row spots at offsets 0 and
                    // ±40, eight in all, matching the fired pattern.
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5, CurrentBar.fLocationY - 20,
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 - 40, CurrentBar.fLocationY - 20,
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 + 40, CurrentBar.fLocationY - 20, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 - 20, CurrentBar.fLocationY - 20, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 + 20, CurrentBar.fLocationY - 20, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5, CurrentBar.fLocationY + 0, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 - 40, CurrentBar.fLocationY + 0, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    DX.DrawRectGraphF(CurrentBar.fLocationX - 5 + 40, CurrentBar.fLocationY + 0, 
                        RazorDesignLocationRectangle.X, RazorDesignLocationRectangle.Y, RazorDesignLocationRectangle.Width, RazorDesignLocationRectangle.Height, GameDesignHandle, DX.TRUE, DX.FALSE);
                    break;
            }

            //赤いLine
            if (Line != null)
            {
                // The line is drawn over the blocks, balls and bar.
                Line.DrawNext(DesignSet.SideBar.EffectiveData);
            }

            // Popups are drawn over every field object.
            ScoreDrawNext();

            switch (State)
            {
                case StageState.ShowReady:
                    // "Ready?" slides up from y 160 at nTimeLfet 120 to y 101 at 61. "GO!!" then
                    // holds at y 100 for the last 60 frames.
                    if (nTimeLfet > 60)
                    {
                        DX.DrawStringToHandle(200, 100 + nTimeLfet - 60, "Ready?", DX.GetColor(128, 128, 128), CL.MenuTitleFontHandle);
                    }
                    else
                    {
                        DX.DrawStringToHandle(200, 100, "GO!!", DX.GetColor(128, 128, 128), CL.MenuTitleFontHandle);
                    }
                    break;
                case StageState.Miss:
                    // "Miss!!" shows while the counter is above 1.
                    if (nTimeLfet > 1)
                    {
                        DX.DrawStringToHandle(200, 100, "Miss!!", DX.GetColor(128, 128, 128), CL.MenuTitleFontHandle);
                    }
                    break;
            }
        }

        //描画
        public override void DrawNext()
        {
            // While an overlay exists, it alone draws the frame; the field and side bar are not
            // drawn.
            if (Disp != null)
            {
                Disp.DrawNext();
            }
            else
            {
                // The background goes onto the current target, which every draw path here leaves
                // as the back buffer when it finishes.
                DesignSet.Background.DrawNext();
                // The field is built off-screen in GameDisp, so DrawGameScreen's clear does not
                // erase the background just drawn.
                DX.SetDrawScreen(GameDisp);
                DrawGameScreen();
                // Drawing switches back to the back buffer so the copy and the side bar land
                // there. The 600x600 field sits at the top-left.
                DX.SetDrawScreen(DX.DX_SCREEN_BACK);
                //ゲーム画面出力_中央
                DX.DrawGraph(0, 0, GameDisp, DX.TRUE);
                //サイドバー表示
                DesignSet.SideBar.DrawNext(nRazorCharge, nBombCharge);
            }
        }

        //開放
        public override void Dispose()
        {
            //ゲーム画像平面の削除
            DX.DeleteGraph(GameDisp);
        }
        //サムネイル取得
        private int GetCurrentTexture()
        {
            // Builds an 800x600 snapshot with the same layout as DrawNext, but into a new screen
            // handle. The handle is returned to the caller; this method does not delete it.
            int nDisp = DX.MakeScreen(800, 600, DX.TRUE);
            DX.SetDrawScreen(nDisp);

            DesignSet.Background.DrawNext();
            // As in DrawNext, the field is rendered into GameDisp first and then copied into the
            // snapshot.
            DX.SetDrawScreen(GameDisp);
            DrawGameScreen();

            DX.SetDrawScreen(nDisp);

            //ゲーム画面出力_中央
            DX.DrawGraph(0, 0, GameDisp, DX.TRUE);

            //サイドバー表示
            DesignSet.SideBar.DrawNext(nRazorCharge, nBombCharge);

            // Restores the back buffer so later drawing does not go into the snapshot.
            DX.SetDrawScreen(DX.DX_SCREEN_BACK);

            return nDisp;
        }
        //ゲームオーバー画像
        private int GetGameOverTexture()
        {
            // nTotal collects the figures drawn below and ends up in nScore.
            int nTotal = 0;
            // An opaque 800x600 screen filled black, with white text drawn over it.
            int nGameOver = DX.MakeScreen(800, 600, DX.FALSE);
            DX.SetDrawScreen(nGameOver);
            DX.DrawBox(0, 0, 800, 600, DX.GetColor(0, 0, 0), DX.TRUE);

            int nStandardColor = DX.GetColor(255, 255, 255);

            //ゲームオーバー
            DX.DrawStringFToHandle(30, 30, "Game Over...", nStandardColor, CL.MenuTitleFontHandle);
            DX.DrawStringFToHandle(100, 140, "Game Score", nStandardColor, CL.MenuChoiceFontHandle);
            // "{0, 10}" right-aligns each number in ten characters, so the column at x 450 lines
            // up.
            DX.DrawStringFToHandle(450, 140, string.Format("{0, 10}", DesignSet.SideBar.nScore), nStandardColor, CL.MenuChoiceFontHandle);
            nTotal += DesignSet.SideBar.nScore;

            DX.DrawStringFToHandle(100, 200, "Clear Bonus", nStandardColor, CL.MenuChoiceFontHandle);
            // Game over shows a clear bonus of 0 and adds nothing for it.
            DX.DrawStringFToHandle(450, 200, string.Format("{0, 10}", 0), nStandardColor, CL.MenuChoiceFontHandle);

            DX.DrawStringFToHandle(100, 260, "Life Bonus", nStandardColor, CL.MenuChoiceFontHandle);
            // The cast binds before the multiplication, so the gauge is truncated first. fLife 2.7
            // gives 2 * 1000 = 2000, and any value below 1 gives 0.
            DX.DrawStringFToHandle(450, 260, string.Format("{0, 10}", (int)DesignSet.SideBar.fLife*1000),
                nStandardColor, CL.MenuChoiceFontHandle);
            // The total uses the same truncated expression as the figure shown above it.
            nTotal += (int)DesignSet.SideBar.fLife * 1000;

            DX.DrawStringFToHandle(100, 320, "Razor Bonus", nStandardColor, CL.MenuChoiceFontHandle);
            DX.DrawStringFToHandle(450, 320, string.Format("{0, 10}", (int)DesignSet.SideBar.fRazor*500),
                nStandardColor, CL.MenuChoiceFontHandle);
            // The laser gauge counts 500 per whole unit on game over; for example 1.8 gives 500.
            nTotal += (int)DesignSet.SideBar.fRazor * 500;

            DX.DrawStringFToHandle(100, 380, "Bomb Bonus", nStandardColor, CL.MenuChoiceFontHandle);
            DX.DrawStringFToHandle(450, 380, string.Format("{0, 10}", (int)DesignSet.SideBar.fBomb * 500),
                nStandardColor, CL.MenuChoiceFontHandle);
            // The bomb gauge follows the same 500-per-whole-unit rule.
            nTotal += (int)DesignSet.SideBar.fBomb * 500;

            DX.DrawStringFToHandle(100, 440, "Total", nStandardColor, CL.MenuChoiceFontHandle);
            DX.DrawStringFToHandle(450, 440, string.Format("{0, 10}", nTotal), nStandardColor, CL.MenuChoiceFontHandle);

            //抜け方と次回への意気込み
            DX.DrawStringFToHandle(100, 500, "Press Z or Esc to exit.", nStandardColor, CL.MenuChoiceFontHandle);
            DX.DrawStringFToHandle(450, 500, "Try Again...", nStandardColor, CL.MenuChoiceFontHandle);

            // Drawing is pointed back at the back buffer before returning.
            DX.SetDrawScreen(DX.DX_SCREEN_BACK);
            
            // nScore is set here as a side effect. It is the final figure the caller can read once
            // bGameEnded is raised.
            nScore = nTotal;
            return nGameOver;
        }
        //クリア画像
        private int GetGameClearTexture()
        {
            // Worked total: side-bar score 5000, fLife 2.0, fRazor 1.5 and fBomb 0.4 give 5000 +
            // 10000 + 4000 + 1000 + 0 = 20000.
            int nTotal = 0;
            int nGameClear = DX.MakeScreen(800, 600);
            DX.SetDrawScreen(nGameClear);
            // The clear image inverts the game-over colours: a white fill with black text.
            DX.DrawBox(0, 0, 800, 600, DX.GetColor(255, 255, 255), DX.TRUE);

            int nStandardColor = DX.GetColor(0, 0, 0);

            //ゲームクリア
            DX.DrawStringFToHandle(30, 30, "Game Clear!!", nStandardColor, CL.MenuTitleFontHandle);
            DX.DrawStringFToHandle(100, 140, "Game Score", nStandardColor, CL.MenuChoiceFontHandle);
            DX.DrawStringFToHandle(450, 140, string.Format("{0, 10}", DesignSet.SideBar.nScore) , nStandardColor, CL.MenuChoiceFontHandle);
            nTotal += DesignSet.SideBar.nScore;

            DX.DrawStringFToHandle(100, 200, "Clear Bonus", nStandardColor, CL.MenuChoiceFontHandle);
            DX.DrawStringFToHandle(450, 200, string.Format("{0, 10}", 10000),nStandardColor, CL.MenuChoiceFontHandle);
            // A flat 10000 is added only on clear.
            nTotal += 10000;

            DX.DrawStringFToHandle(100, 260, "Life Bonus", nStandardColor, CL.MenuChoiceFontHandle);
            DX.DrawStringFToHandle(450, 260, string.Format("{0, 10}", (int)DesignSet.SideBar.fLife * 2000),
                nStandardColor, CL.MenuChoiceFontHandle);
            // On clear, life counts 2000 per whole unit, double the game-over rate, and is
            // truncated the same way.
            nTotal += (int)DesignSet.SideBar.fLife * 2000;

            DX.DrawStringFToHandle(100, 320, "Razor Bonus", nStandardColor, CL.MenuChoiceFontHandle);
            DX.DrawStringFToHandle(450, 320, string.Format("{0, 10}", (int)DesignSet.SideBar.fRazor * 1000),
                nStandardColor, CL.MenuChoiceFontHandle);
            // The laser gauge counts 1000 per whole unit here, twice the game-over value.
            nTotal += (int)DesignSet.SideBar.fRazor * 1000;

            DX.DrawStringFToHandle(100, 380, "Bomb Bonus", nStandardColor, CL.MenuChoiceFontHandle);
            DX.DrawStringFToHandle(450, 380, string.Format("{0, 10}", (int)DesignSet.SideBar.fBomb * 1000),
                nStandardColor, CL.MenuChoiceFontHandle);
            // The bomb gauge also counts 1000 per whole unit.
            nTotal += (int)DesignSet.SideBar.fBomb * 1000;

            DX.DrawStringFToHandle(100, 440, "Total", nStandardColor, CL.MenuChoiceFontHandle);
            DX.DrawStringFToHandle(450, 440, string.Format("{0, 10}", nTotal), nStandardColor, CL.MenuChoiceFontHandle);

            DX.DrawStringFToHandle(100, 500, "Press Z or Esc to exit.", nStandardColor, CL.MenuChoiceFontHandle);
            DX.DrawStringFToHandle(450, 500, "Congratulations!", nStandardColor, CL.MenuChoiceFontHandle);

            // Drawing is pointed back at the back buffer before returning.
            DX.SetDrawScreen(DX.DX_SCREEN_BACK);

            // As on game over, the final total is stored in nScore.
            nScore = nTotal;
            return nGameClear;
        }
    }
}
