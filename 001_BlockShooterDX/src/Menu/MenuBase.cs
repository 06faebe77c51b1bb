/*
 * A shared driver for menu screens. Each frame, CalculateNext advances either the child screen
 * held in Disp or the menu's own state machine, and DrawNext draws the matching picture. The menu
 * goes Starting, Waiting, Ending: it waits for all choices to leave Starting, reads keys to move
 * the highlight or to confirm or cancel, then waits for the choices' exit animation and asks the
 * subclass's NextDispCreator for what comes next. Subclasses fill Choices and ActiveChoices and
 * set DefaultBGM in their constructors, and nSelectedChoiceNumber indexes ActiveChoices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DxLibDLL;
using BlockShooterDX.Menu.MenuObject;

namespace BlockShooterDX.Menu
{
    // 全てのメニュー系クラスの基底クラス。
    public abstract class MenuBase:DisplayBase
    {
        //コンテンツ読み込み
        protected ContentLoader     CL;

        //タイトルバック画像ハンドル
        protected int               nBGGraphHandle;

        //選択項目達
        protected List<DefaultChoice> Choices;

        //表示される選択項目達
        protected List<DefaultChoice> ActiveChoices;

        //タイトルのフォントハンドル
        protected int               nTitleFontHandle;

        //メニュー説明のフォントハンドル
        protected int               nMenuExplanationFontHandle;

        //メニューのフォントハンドル
        protected int               nMenuTitleFontHandle;


        //メニューの状態
        protected MenuState         CurrentState;

        //選択番号
        protected int               nSelectedChoiceNumber;
        
        //キー入力が可能になるまでの時間
        protected int               nTimeLeftForTheNextKeyInput;
        /// <summary>
        /// Frames of delay after each move. With 7, a held key moves the highlight once every 8
        /// frames: 7 frames counting down, then one frame reading keys.
        /// </summary>
        protected int               nDefaultTimeLeftForThenextKeyInput = 7;

        //エラー列挙型
        protected ErrorEnum          ErrorContent;

        //エラー表示時間
        protected int                nErrorLength;

        //エラーが起きたならtrue
        protected bool               bError;

        //デフォルトで流れるBGM
        protected BGMNames          DefaultBGM = BGMNames.Opening;

        //選択された項目に応じて次の画面を作る。次の画面がなければ偽を返す。
        protected abstract bool NextDispCreator(int nSelectedIndex);
             
        //コンストラクタ
        public MenuBase(ContentLoader CL)
        {
            // Handles and fonts are copied from the loader once. Subclasses may replace Choices,
            // but ActiveChoices starts empty and must be filled before the first key is handled,
            // because the key handlers index it.
            this.CL = CL;
            nBGGraphHandle              = CL.TitleBackgroudImageHandle;
            Choices                     = new List<DefaultChoice>();
            ActiveChoices               = new List<DefaultChoice>();
            nTitleFontHandle            = CL.TitleFontHandle;
            nMenuExplanationFontHandle  = CL.MenuExplanationFontHandle;
            nMenuTitleFontHandle        = CL.MenuTitleFontHandle;
            CurrentState                = MenuState.Starting;
            Disp                        = null;
        }
            

        //次の状態を計算する。このメニューが終わるなら偽を返す。
        public override bool CalculateNext()
        {
            //子供がいれば子供の処理を進める。
            if(Disp!=null)
            {
                // While a child screen exists it receives every update; this menu tidies up and
                // carries on only when the child reports it has finished.
                if (Disp.CalculateNext())
                {

                    return true;//子供の処理が続く
                }
                else
                {//子供の処理が終わった

                    // The order matters: the BGM is restored, the child is released, and the state
                    // returns to Starting, where the choices, already reset to Starting, replay
                    // their entry. Control then falls through to this menu's own update in the
                    // same frame.
                    NextDispDisposed();//次の画面がなくなった場合に起きる工程。BGM調整とか
                    Disp.Dispose();
                    Disp = null;//次の状態を排除する
                    CurrentState = MenuState.Starting;//現在の状態を次の列挙型の始まりに設定する。

                }
            }
            //子供がいなければ、自らのプログレスを進める。

            //次への状態を用意している時は、ロード作業に集中しながら進める。
            if(CurrentState==MenuState.Creating)
            {
                // An error raised while preparing the next screen returns to Starting, records
                // XMLError with a length of 300, and clears the flag so it is handled once.
                if(bError)
                {
                    CurrentState = MenuState.Starting;
                    nErrorLength = 300;
                    ErrorContent = ErrorEnum.XMLError;
                    bError = false;
                    return true;
                }
                else
                {
                    // While Creating, choices and keys are ignored and only the loader in CL.NL
                    // advances.
                    CL.NL.CalculateNext();//ロードを実行
                    return true;//ロードが終わるまで実行し続ける。
                }
            }
            //選択項目関連の計算
            foreach (var C in ActiveChoices)
            {
                // Every active choice animates each frame whatever the menu's state.
                C.CalculateNext();
            }

            //メニューの状態に応じて計算する。
            switch (CurrentState)
            {
                    //始まりの状態
                case MenuState.Starting:
                    //状態Startingの選択項目が残っていないなら、待機状態に移る
                    {
                        // The menu stays in Starting while any choice is still Starting; an empty
                        // ActiveChoices passes straight to Waiting.
                        bool bAllChoiceChangeState=true;
                        foreach (var C in ActiveChoices)
                        {
                            if (C.CurrentState == MenuState.Starting)
                            {
                                bAllChoiceChangeState = false;
                                break;
                            }
                        }
                        if (bAllChoiceChangeState)
                        {
                            CurrentState = MenuState.Waiting;
                            // Zero delay lets the next Waiting frame read a key at once.
                            nTimeLeftForTheNextKeyInput = 0;
                        }
                    }
                    break;

                // Keys are read only when the delay is zero, and at most one per frame, in the
                // order up, down, left, right, Z, then X or Escape. Decision and cancel leave the
                // delay alone because they switch to Ending.
                case MenuState.Waiting:
                    //しばらくはキーを押してもすぐには反応しない
                    if (nTimeLeftForTheNextKeyInput == 0)
                    {
                        //キーが押されたら、それに合わせて選択項目を移動する
                        //上キー
                        if (DX.CheckHitKey(DX.KEY_INPUT_UP) == DX.TRUE)
                        {
                            CL.PlayEffectSound(EffectSoundNames.MenuMove);
                            PushUpFunc();

                        }
                        // 下キー
                        else if (DX.CheckHitKey(DX.KEY_INPUT_DOWN) == DX.TRUE)
                        {
                            CL.PlayEffectSound(EffectSoundNames.MenuMove);
                            PushDownFunc();


                        }
                        // 左キー
                        else if (DX.CheckHitKey(DX.KEY_INPUT_LEFT) == DX.TRUE)
                        {
                            CL.PlayEffectSound(EffectSoundNames.MenuMove);
                            PushLeftFunc();

                        }
                        // 右キー
                        else if (DX.CheckHitKey(DX.KEY_INPUT_RIGHT) == DX.TRUE)
                        {
                            CL.PlayEffectSound(EffectSoundNames.MenuMove);
                            PushRightFunc();

                        }
                        //決定(Zキー)
                        else if (DX.CheckHitKey(DX.KEY_INPUT_Z) == DX.TRUE)
                        {
                            
                            CL.PlayEffectSound(EffectSoundNames.MenuDecision);
                            PushDecisionFunc();

                        }
                        //キャンセル(Xキーとエスケープキーはキャンセルキーとする)
                        else if (DX.CheckHitKey(DX.KEY_INPUT_X) == DX.TRUE ||
                               DX.CheckHitKey(DX.KEY_INPUT_ESCAPE) == DX.TRUE)
                        {

                            CL.PlayEffectSound(EffectSoundNames.MenuDecision);
                            PushCancelFunc();
                        }
                    }
                    else
                    {
                        nTimeLeftForTheNextKeyInput--;
                    }
                    break;

                case MenuState.Ending:
                    //変数宣言
                    {
                        // Once no choice is still Ending, every choice is reset to Starting and
                        // NextDispCreator's result becomes this method's return value, so false
                        // ends this menu.
                        bool bAllChangedEndState = true;
                        //状態「Ending」の選択項目が残っていないのなら
                        {
                            foreach (var C in ActiveChoices)
                            {
                                if (C.CurrentState == MenuState.Ending)
                                {
                                    bAllChangedEndState = false;
                                    break;
                                }
                            }
                            if (bAllChangedEndState)
                            {

                                //選択項目の状態を更新
                                CurrentState = MenuState.Starting;
                                foreach (var C in ActiveChoices)
                                {
                                    C.CurrentState = MenuState.Starting;
                                }
                                // After a cancel, PushCancelFunc has already forced this index to
                                // the last entry.
                                return NextDispCreator(nSelectedChoiceNumber);
                            }
                        }
                    }
                    break;
            }
            //さらに計算し続ける。
            return true;
        }
        
        //上キーを押した時の動作
        protected virtual void PushUpFunc()
        {
            // The old highlight is cleared before moving. Moving up from the top wraps to the
            // bottom; for example, with 5 choices, index 0 becomes -1 + 5 = 4.
            ActiveChoices[nSelectedChoiceNumber].bSelected= false;

            nSelectedChoiceNumber--;

            if (nSelectedChoiceNumber < 0)
            {
                nSelectedChoiceNumber += ActiveChoices.Count;//一番下に戻る
            }
            ActiveChoices[nSelectedChoiceNumber].bSelected = true;

            nTimeLeftForTheNextKeyInput = nDefaultTimeLeftForThenextKeyInput;
    
        }

        //下キーを押した時の動作
        protected virtual void PushDownFunc()
        {
            // Moving down past the end wraps to the top; for example, with 5 choices, index 4
            // becomes 5 - 5 = 0. At least one active choice is needed for the indexing.
            ActiveChoices[nSelectedChoiceNumber].bSelected = false;

            nSelectedChoiceNumber++;


            if (nSelectedChoiceNumber >= ActiveChoices.Count)
            {
                nSelectedChoiceNumber -= ActiveChoices.Count;//一番上に戻る
            }
            ActiveChoices[nSelectedChoiceNumber].bSelected = true;

            nTimeLeftForTheNextKeyInput = nDefaultTimeLeftForThenextKeyInput;
            
        }

        //左キーを押した時の動作  
        protected virtual void PushLeftFunc()
        {
            // Left acts as up unless a subclass overrides it.
            PushUpFunc();
        }
        //右キーを押した時の動作 
        protected virtual void PushRightFunc()
        {
            PushDownFunc();
        }

        //キャンセルキーを押した場合の動作
        protected virtual void PushCancelFunc()
        {

            //キャンセルするのは一番下の選択肢の役割であることからの技

            nSelectedChoiceNumber = ActiveChoices.Count - 1;
            // The index jumps to the last entry without moving the bSelected flags, and every
            // choice starts its exit animation.
            foreach (var C in ActiveChoices)
            {
                C.CurrentState = MenuState.Ending;
            }

            CurrentState = MenuState.Ending;
        }

        //決定キーを押した場合の動作
        protected virtual void PushDecisionFunc()
        {
            // Every choice starts its exit; the current index is handed to NextDispCreator once
            // all of them finish.
            foreach (var C in ActiveChoices)
            {
                C.CurrentState = MenuState.Ending;
            }

            CurrentState = MenuState.Ending;
        }

        /// <summary>
        /// NextDispメンバが開放された場合の処理
        /// </summary>
        protected virtual void NextDispDisposed()
        {
            // Called after a child screen ends, so returning to this menu brings back its own BGM.
            CL.SetBGM(DefaultBGM);
        }  
        //次の状態を表示する。
        public override void DrawNext()
        {
            //------------------------------
            //    次の状態作成中なら、特別に
            //------------------------------
            if (CurrentState == MenuState.Creating)
            {
                // While Creating, only the loader's screen is drawn.
                CL.NL.DrawNext();
            }
            //------------------------
            //       普通の画面
            //------------------------
            else
            {
                //背景を描画
              
                DX.DrawGraph(0, 0, nBGGraphHandle, DX.FALSE);

                //選択肢を描画
                // エンディング中なら状態エンディングの選択項目だけを描画
                
                if (CurrentState != MenuState.Ending)
                {
                    foreach (var C in ActiveChoices)
                    {
                        C.DrawNext();
                    }
                }
                else
                {
                    // During Ending only choices still animating out are drawn, so finished ones
                    // vanish.
                    foreach (var C in ActiveChoices)
                    {
                        if (C.CurrentState == MenuState.Ending)
                        {
                            C.DrawNext();
                        }
                    }
                }


            }

            return;
        }

        /// <summary>
        /// Only a live child is released here; the handles copied from CL are not touched.
        /// </summary>
        public override void Dispose()
        {
            if (Disp != null)
            {
                Disp.Dispose();
            }
        }
    }
}
