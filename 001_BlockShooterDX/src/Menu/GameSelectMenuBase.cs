/*
 * Runs a paged stage-select screen that lays out stages eleven per page in two columns, with Prev
 * Page, Next Page and Main Menu buttons filling the bottom of the right column. Subclasses supply
 * the stage names, the save data and the stage loader, and the constructor calls them in a fixed
 * order before building one GameModeMenuChoice per stage bound to its save entry, showing page 0
 * and saving at once. ActiveChoices holds the current page's stages followed by the three buttons,
 * and arrActiveChoice mirrors it as a 2-by-7 grid so left and right input can jump between
 * columns. Choosing an open stage loads it on a background task into Disp, and when that screen
 * closes its score and clear state are written back to save data.
 */
using BlockShooterDX.Menu.MenuObject;
using BlockShooterDX.Stage;
using System.Collections.Generic;
using System.Threading.Tasks;
using DxLibDLL;
using System.Xml.Serialization;
using BlockShooterDX.Design;
using XMLSystem;

namespace BlockShooterDX.Menu
{
    public abstract class GameSelectMenuBase : MenuBase
    {
        //現在のページ数
        int nCurrentPage;

        //ボタン
        DefaultChoice PrevPageChoice, NextPageChoice, BackToTheTitleChoice;

        /// <summary>
        /// Owned by the subclass: filled by LoadSaveData and extended by GetSaveData. Its entries
        /// are the same objects the stage choices hold.
        /// </summary>
        protected List<XMLSaveData> SaveData;
        protected List<string> FileNameList;

        /// <summary>
        /// Grid of the current page, column then row. Column 0 holds stages 0 to 6, column 1 rows 0
        /// to 3 hold stages 7 to 10, and rows 4 to 6 hold the three buttons; unused cells are null.
        /// </summary>
        DefaultChoice[,] arrActiveChoice;

        /// <summary>
        /// 指定したステージの保存データを取得します。
        /// </summary>
        /// <param name="sStageName"></param>
        /// <returns></returns>
        protected abstract XMLSaveData GetSaveData(string sStageName);

        protected abstract XMLStage LoadXML(string sFileName);

        /// <summary>
        /// 保存データを保存します。
        /// </summary>
        protected abstract void SaveSaveData();

        /// <summary>
        /// ステージファイル名リストを作成します。
        /// </summary>
        protected abstract void CreateFileNames();

        /// <summary>
        /// セーブデータを読み込みます
        /// </summary>
        protected abstract void LoadSaveData();

        /// <summary>
        /// ステージファイル名リストを基に選択肢を作成します.
        /// </summary>
        public GameSelectMenuBase(ContentLoader CL) : base(CL)
        {
            //メニューの種類判定用配列初期化
            arrActiveChoice = new DefaultChoice[2,7];

            //ファイル名リスト作成
            CreateFileNames();

            //選択を作成
            Choices = new List<DefaultChoice>();

            //セーブデータを読み込む
            LoadSaveData();

            //各ステージの選択肢作成
            for (int i = 0; i < FileNameList.Count; i++)
            {
                // The position on its page decides the slot: e.g. stage index 15 is slot 4 on page
                // 1, drawn in the left column at y 140 + 60 * 4 = 380 with a delay of 4 * 5 = 20
                // frames.
                int nTemp = i % 11;
                if (nTemp < 7)
                {
                    Choices.Add(new GameModeMenuChoice(this.CL, FileNameList[i], new Point(50, 140 + 60 * (nTemp % 8)), nTemp * 5, GetSaveData(FileNameList[i])));
                }
                else
                {
                    // Slots 7 to 10 go to right column rows 0 to 3, at y 140 to 320, above the
                    // buttons at 380, 440 and 500.
                    Choices.Add(new GameModeMenuChoice(this.CL, FileNameList[i], new Point(430, 140 + 60 * (nTemp % 7)), nTemp * 5, GetSaveData(FileNameList[i])));
                }
            }

            //ページ移動用ボタン作成
            PrevPageChoice = new DefaultChoice(this.CL, "Prev Page", new Point(430, 380), 0);
            NextPageChoice = new DefaultChoice(this.CL, "Next Page", new Point(430, 440), 5);
            // The buttons must exist before ShowPage runs, since it appends them to every page.
            // ActiveChoices is created after them and before ShowPage, which reads its count, and
            // SaveSaveData comes last so entries added by GetSaveData are written at once.
            BackToTheTitleChoice = new DefaultChoice(this.CL, "Main Menu", new Point(430, 500), 10);

            //アクティヴ選択肢初期化
            ActiveChoices = new List<DefaultChoice>();

            //現在展開中の画面を初期化
            Disp = null;

            //最初のページを表示
            ShowPage(0);

            //セーブデータを保存
            SaveSaveData();

            //音楽再生
            this.CL.SetBGM(BGMNames.Opening);

        }

        /// <summary>
        /// 指定されたページを表示します。
        /// 範囲外のページ番号は反対側の端のページに回り込みます。
        /// </summary>
        /// <param name="nPageNumber"></param>
        private void ShowPage(int nPageNumber)
        {
            //ページ表示用二次元配列初期化
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    // Clearing first keeps cells from a fuller previous page from remaining on a
                    // shorter one.
                    arrActiveChoice[i, j] = null;
                }
            }
            //最大page番号取得
            int nMaxPageNumber = (Choices.Count - 1) / 11;

            //最小page数の場合の処理
            if (nPageNumber<0)
            {
                // Eleven stages make a page: with 23 stages the last page is (23 - 1) / 11 = 2, so
                // going back from page 0 lands on page 2. The ten game-mode stages give a single
                // page 0, so both page buttons reload that page.
                nPageNumber = nMaxPageNumber;
            }

            if (nPageNumber > nMaxPageNumber)
            {
                nPageNumber = 0;
            }
            //アクティヴ選択肢初期化
            if (ActiveChoices.Count != 0)
            {
                // The old selection is cleared before the list is emptied, since the new page
                // starts with its first entry selected. This is skipped on the first call, while
                // the list is still empty.
                ActiveChoices[nSelectedChoiceNumber].bSelected = false;
            }
            ActiveChoices.Clear();

            //選択肢セット
            int nMax = 11 * (nPageNumber + 1) > Choices.Count ? Choices.Count : 11 * (nPageNumber + 1);
            // Stages from nPageNumber * 11 up to but not including nMax are copied; e.g. page 2 of
            // 23 stages takes only index 22. Each goes into the grid at Count - 1 read
            // column-major, so the eighth entry lands at column 1, row 0.
            for (int i = nPageNumber * 11; i < nMax; i++)
            {
                ActiveChoices.Add(Choices[i]);
                arrActiveChoice[(ActiveChoices.Count - 1) / 7, (ActiveChoices.Count - 1) % 7] = ActiveChoices[ActiveChoices.Count - 1];
            }

            ActiveChoices.Add(PrevPageChoice);
            // The buttons always take the same three cells, whatever the number of stages on the
            // page.
            arrActiveChoice[1, 4] = PrevPageChoice;
            ActiveChoices.Add(NextPageChoice);
            arrActiveChoice[1, 5] = NextPageChoice;
            ActiveChoices.Add(BackToTheTitleChoice);
            arrActiveChoice[1, 6] = BackToTheTitleChoice;

            //初期状態設定
            ActiveChoices[0].bSelected = true;
            nSelectedChoiceNumber = 0;
            // The menu returns to Starting each time a page is shown, as after construction.
            CurrentState = MenuState.Starting;

            //現在のページ数更新
            nCurrentPage = nPageNumber;

        }

        /// <summary>
        /// 二次元表示用配列から現在の選択肢のある位置を返します。
        /// </summary>
        /// <returns></returns>
        private Point GetSelectedChoiceLocation()
        {
            // Walks the grid column by column and returns the cell of the (n + 1)-th filled entry,
            // which matches the order of ActiveChoices. E.g. on a page of three stages, selection
            // 3 (Prev Page) is found at (1, 4); (-1, -1) is returned only when no cell matches.
            int nTemp = nSelectedChoiceNumber + 1;
            for (int x = 0; x < 2; x++)
            {
                for (int y = 0; y < 7; y++)
                {
                    if (arrActiveChoice[x, y] != null)
                    {
                        nTemp--;
                        if (nTemp == 0)
                        {
                            return new Point(x, y);
                        }
                    }
                }
            }
            return new Point(-1, -1);
        }

        /// <summary>
        /// 配列上の位置から選択肢番号を返します。
        /// </summary>
        private int GetChoiceNumber(Point p)
        {
            // An empty target cell falls back to the page's last stage (Count - 4) in the left
            // column and to Prev Page (Count - 3) in the right. E.g. moving from Next Page on a
            // page of three stages finds left row 5 empty and selects index 2.
            if (arrActiveChoice[p.X, p.Y] == null)
            {
                if (p.X == 0)
                {
                    return ActiveChoices.Count - 4;
                }
                else
                {
                    return ActiveChoices.Count - 3;
                }
            }
            else if (p.X == 0)
            {
                // Left column rows map straight to indexes 0 to 6.
                return p.Y;
            }
            else
            {
                // The right column starts after the filled left slots, seven on a full page and as
                // many as the page's stages on a shorter one. Each filled right cell above the
                // target adds one, so Prev Page on a full page becomes 7 + 4 = 11.
                int nTemp = System.Math.Min(ActiveChoices.Count - 3, 7);
                // E.g. a page of nine stages: Count is 12, the start is 7, and row 1 has one
                // filled cell above it, giving index 8, the ninth stage.
                for (int i = 0; i < p.Y; i++)
                {
                    if (arrActiveChoice[1, i] != null)
                        nTemp++;
                }
                return nTemp;
            }
        }

        public override bool CalculateNext()
        {
            // A false result from the base ends the step here.
            if (base.CalculateNext() == false) { return false; }

            //エラー終了
            if (nErrorLength > 0)
            {
                // nErrorLength counts frames; the message is cleared on the frame it reaches zero.
                nErrorLength--;
                if (nErrorLength == 0)
                {
                    ErrorContent = ErrorEnum.NoMessage;
                }
            }

            return true;

        }
        /// <summary>
        /// With only two columns, left and right both switch to the other column and keep the row;
        /// GetChoiceNumber picks the entry when that cell is empty.
        /// </summary>
        protected override void PushLeftFunc()
        {
            
            //座標取得
            Point p = GetSelectedChoiceLocation();

            //座標入れ替え
            if (p.X == 0)
            {
                p.X = 1;
            }
            else
            {
                p.X = 0;
            }

            //選択番号取得
            int nTemp = GetChoiceNumber(p);


            //入れ替え
            ActiveChoices[nSelectedChoiceNumber].bSelected = false;
            // The old entry is deselected before the index moves, so only the new entry stays
            // marked.
            nSelectedChoiceNumber = nTemp;
            ActiveChoices[nTemp].bSelected = true;

            nTimeLeftForTheNextKeyInput = nDefaultTimeLeftForThenextKeyInput;
        }
        /// <summary>
        /// Same steps as PushLeftFunc, since either direction lands in the other column.
        /// </summary>
        protected override void PushRightFunc()
        {
            //座標取得
            Point p = GetSelectedChoiceLocation();

            //座標入れ替え
            if (p.X == 0)
            {
                p.X = 1;
            }
            else
            {
                p.X = 0;
            }

            //選択番号取得
            int nTemp = GetChoiceNumber(p);


            //入れ替え
            ActiveChoices[nSelectedChoiceNumber].bSelected = false;
            nSelectedChoiceNumber = nTemp;
            ActiveChoices[nTemp].bSelected = true;

            nTimeLeftForTheNextKeyInput = nDefaultTimeLeftForThenextKeyInput;
        }
        /// <summary>
        /// Stage entries are everything before the last three. A locked stage only reloads the key
        /// delay and returns without calling the base, so nothing opens; an open stage starts a
        /// fade-out before the base decision runs, and the buttons go straight to the base.
        /// </summary>
        protected override void PushDecisionFunc()
        {
            //ステージの選択肢か判定
            if (nSelectedChoiceNumber != ActiveChoices.Count - 1
                && nSelectedChoiceNumber != ActiveChoices.Count - 2
                && nSelectedChoiceNumber != ActiveChoices.Count - 3)
            {
                //決定が出来るのか判定
                if ((ActiveChoices[nSelectedChoiceNumber] as GameModeMenuChoice).savedata.bIsOpen == false)
                {
                    //決定できないので終わり
                    nTimeLeftForTheNextKeyInput = nDefaultTimeLeftForThenextKeyInput;
                    return;
                }
                //決定が出来るのでフェードアウト
                CL.bFadeOut = true;
            }
            base.PushDecisionFunc();

        }

        public override void DrawNext()
        {
            //Disp.DrawNextを挟む
            if (Disp != null)
            {
                Disp.DrawNext();
            }
            else
            {
                base.DrawNext();
                // While the next screen is being created, only the base drawing runs.
                if (CurrentState == MenuState.Creating)
                {
                    return;
                }
                //選択者
                if (this.GetType() == typeof(GameModeMenu))
                {
                    DX.DrawStringToHandle(30, 30, "Game Mode", DX.GetColor(255, 255, 128), nMenuTitleFontHandle);
                }
                else
                {
                    DX.DrawStringToHandle(30, 30, "User Mode", DX.GetColor(255, 255, 128), nMenuTitleFontHandle);
                }
                if (CurrentState == MenuState.Waiting)
                {
                    // Explanations appear only while waiting. An XML load error takes the place of
                    // the button hints, and stage entries get no text.
                    if (ErrorContent == ErrorEnum.XMLError)
                    {
                        DX.DrawStringToHandle(400, 50, "XMLファイルの読み込みに失敗しました。\n" +
                            "ファイルに誤りがあります。",
                            DX.GetColor(255, 255, 0), nMenuExplanationFontHandle);

                    }
                    else if (nSelectedChoiceNumber == ActiveChoices.Count - 3)
                    {
                        DX.DrawStringToHandle(400, 50, "前ページを表示します。",
                            DX.GetColor(255, 255, 0), nMenuExplanationFontHandle);
                    }
                    else if (nSelectedChoiceNumber == ActiveChoices.Count - 2)
                    {
                        DX.DrawStringToHandle(400, 50, "次ページを表示します。",
                            DX.GetColor(255, 255, 0), nMenuExplanationFontHandle);
                    }
                    else if (nSelectedChoiceNumber == ActiveChoices.Count - 1)
                    {
                        DX.DrawStringToHandle(400, 50, "メインメニューに戻ります。",
                            DX.GetColor(255, 255, 0), nMenuExplanationFontHandle);
                    }
                }
            }
        }
        /// <summary>
        /// Runs when the stage screen closes. Only a finished game touches save data; any failure
        /// in these steps is swallowed.
        /// </summary>
        protected override void NextDispDisposed()
        {
            base.NextDispDisposed();
            try
            {
                if ((Disp as NormalStage).bGameEnded == true)
                {
                    // A lower score never replaces the stored high score.
                    if ((ActiveChoices[nSelectedChoiceNumber] as GameModeMenuChoice).savedata.nScore < (Disp as NormalStage).nScore)
                    {
                        (ActiveChoices[nSelectedChoiceNumber] as GameModeMenuChoice).savedata.nScore = (Disp as NormalStage).nScore;
                    }
                    if ((Disp as NormalStage).bCleared == true)
                    {
                        (ActiveChoices[nSelectedChoiceNumber] as GameModeMenuChoice).savedata.bIsCleared = (Disp as NormalStage).bCleared;
                        // The next entry is the one after this stage in ActiveChoices; when it is
                        // a page button, the cast gives null and the inner catch leaves save data
                        // unchanged.
                        if ((Disp as NormalStage).bCleared == true && this.GetType() == typeof(GameModeMenu))
                        {
                            //次ステージも開放
                            try
                            {
                                (ActiveChoices[nSelectedChoiceNumber + 1] as GameModeMenuChoice).savedata.bIsOpen = true;
                            }
                            catch
                            {

                            }
                        }
                    }
                    //セーブデータを保存
                    SaveSaveData();
                }
            }
            catch { }

            // Music and the Starting state are restored whether or not the save data was updated.
            CL.SetBGM(BGMNames.Opening);
            CurrentState = MenuState.Starting;

        }

        /// <summary>
        /// Does nothing here; GameModeMenu disposes Disp in its override.
        /// </summary>
        public override void Dispose()
        {


        }

        /// <summary>
        /// An index below Count - 3 is a stage: its file, named by the choice's text, is read on a
        /// background task while the menu goes to Creating. A null stage or a failure while
        /// building the screen sets bError. The page buttons show a page and return true, and only
        /// Main Menu returns false.
        /// </summary>
        protected override bool NextDispCreator(int nSelectedIndex)
        {
            if (nSelectedIndex < ActiveChoices.Count - 3)
            {
                Task.Factory.StartNew(() =>
                {
                    XMLStage TempStage = LoadXML(ActiveChoices[nSelectedChoiceNumber].ToString());
                    if (TempStage == null)
                    {
                        bError = true;
                        return;
                    }

                    try
                    {
                        if (this.GetType() == typeof(GameModeMenu))
                        {
                            // In game mode the stage index picks both the music and the background
                            // image, e.g. the fourth stage plays PlayBGM1.
                            CL.SetBGM((this as GameModeMenu).arrBGM[nSelectedChoiceNumber]);
                            Disp = new NormalStage(CL, TempStage, new SimplePictureDesign(CL, CL.GetGameBackgroundImageHandle(nSelectedChoiceNumber)));
                        }
                        else
                        {
                            // User mode picks music and design from the user's design setting
                            // instead of the stage.
                            if (CL.UserModeDesign == UserModeDesignSelection.Default)
                            {
                                CL.SetBGM(BGMNames.UserBGM1);
                                Disp = new NormalStage(CL, TempStage, new ModernDesign(CL));
                            }
                            else
                            {
                                CL.SetBGM(BGMNames.UserBGM2);
                                Disp = new NormalStage(CL, TempStage, new AntiqueDesign(CL));
                            }
                        }


                    }
                    catch
                    {
                        bError = true;//エラーメッセージ
                    }
                });
            }

            if (nSelectedIndex == ActiveChoices.Count - 3)
            {
                //戻る
                ShowPage(nCurrentPage - 1);
            }
            else if (nSelectedIndex == ActiveChoices.Count - 2)
            {
                //次に進む
                ShowPage(nCurrentPage + 1);
            }
            else if (nSelectedIndex == ActiveChoices.Count - 1)
            {
                //メインメニュー
                return false;
            }
            else
            {
                // Only stage entries put the menu into Creating.
                CurrentState = MenuState.Creating;
            }
            return true;

        }

    }
}
