/*
 * Owns the DX Library handles for the game's images, fonts and sounds, loading most of them lazily
 * the first time a property or getter asks for them. Lazily loaded images and fonts are recorded
 * in two lists, while sounds sit in arrays indexed by the EffectSoundNames and BGMNames enum
 * values, so Dispose can release them all in one pass. The constructor loads every effect sound at
 * once, allocates empty BGM slots and then applies the setting volumes. BGM tracks are loaded on
 * demand through SetBGM and faded out frame by frame through bFadeOut and BGMCalculateNext. It
 * also holds the current design mode taken from the settings.
 */
using System;
using System.Collections.Generic;
using DxLibDLL;

namespace BlockShooterDX
{
    public class ContentLoader : IDisposable
    {
        //読み込んだファイルのハンドル列挙にListを使うよ
        List<int> GraphHandleList;
        List<int> FontHandleList;

        /// <summary>
        /// Order matters here: both sound arrays must exist before nEffectSoundVolume and
        /// nBGMMaxVolume are assigned, because both setters index into those arrays. Setting
        /// volumes are doubled, so the default of 70 becomes 140 for ChangeVolumeSoundMem, whose
        /// range is 0 to 255.
        /// </summary>
        public ContentLoader(Setting SettingData)
        {
            // The archive key is set before anything is loaded, so every later load call already
            // uses it.
            DX.SetDXArchiveKeyString("<ARCHIVE_KEY>");

            //一部テクスチャはここで読み込み
            this.GraphHandleList = new List<int>();
            this.FontHandleList = new List<int>();
            // The loading-screen object receives this loader; Dispose releases it with the rest of
            // the content.
            this.NL = new BlockShooterDX.Menu.NowLoading(this);

            // Ten slots, one per numbered background image; a 0 entry means not yet loaded, which
            // GetGameBackgroundImageHandle relies on to load on first use.
            this.arrGameBackgroundImageHandle = new int[10];
            for (int i = 0; i < this.arrGameBackgroundImageHandle.Length; i++)
            {
                this.arrGameBackgroundImageHandle[i] = 0;
            }

            LoadEffectSoundFile();
            PrepareBGMFile();
            // Assigning through the setters also pushes the volume to DX Library: effects get it
            // on every loaded handle, and BGM sets both the maximum and the current volume on the
            // slot of CurrentBGM, which is still empty at this point.
            this.nBGMMaxVolume = SettingData.BGMVolume * 2;
            this.nEffectSoundVolume = SettingData.EffectVolume * 2;
            this.UserModeDesign = SettingData.UserMode;
        }


        /// <summary>
        /// Lazy pattern shared by every image and font property below: a backing field of 0 means
        /// not loaded, so the first get loads the file, records the handle in a list for Dispose,
        /// and later gets return the cached value. DX Library returns -1 on a failed load, which is
        /// nonzero, so a failure is cached rather than retried.
        /// </summary>
        int _ChoiceImageHandle;
        public int ChoiceImageHandle
        {
            get
            {
                if (this._ChoiceImageHandle == 0)
                {
                    this._ChoiceImageHandle = DX.LoadGraph("MenuImage\\MenuChoice.bmp");
                    this.GraphHandleList.Add(this._ChoiceImageHandle);
                }
                return this._ChoiceImageHandle;
            }
        }
        int _LoadingImageHandle;
        public int LoadingImageHandle
        {
            get
            {
                if (this._LoadingImageHandle == 0)
                {
                    this._LoadingImageHandle = DX.LoadGraph("MenuImage\\LoadingImage.bmp");
                    this.GraphHandleList.Add(this._LoadingImageHandle);
                }
                return this._LoadingImageHandle;
            }
        }

        #region GameDesignData
        int _DefaultGameDesignHandle;
        public int DefaultGameDesignHandle
        {
            get
            {
                if (this._DefaultGameDesignHandle == 0)
                {
                    this._DefaultGameDesignHandle = DX.LoadGraph("GameDesign\\DefaultDesign.bmp");
                    this.GraphHandleList.Add(this._DefaultGameDesignHandle);
                }
                return this._DefaultGameDesignHandle;
            }
        }
        int _AntiqueGameDesignHandle;
        public int AntiqueGameDesignHandle
        {
            get
            {
                if (this._AntiqueGameDesignHandle == 0)
                {
                    this._AntiqueGameDesignHandle = DX.LoadGraph("GameDesign\\AntiqueDesign.bmp");
                    this.GraphHandleList.Add(this._AntiqueGameDesignHandle);
                }
                return this._AntiqueGameDesignHandle;
            }
        }
        #endregion

        #region Sound

        #region ESound

        /// <summary>
        /// Effect handles indexed by (int)EffectSoundNames; an entry of 0 means no file was loaded
        /// for that name, and Dispose skips such entries.
        /// </summary>
        int[] arrEffectSound;
        int _nEffectSoundVolume;
        public int nEffectSoundVolume
        {
            get { return this._nEffectSoundVolume; }
            // The new volume is reapplied to every effect handle immediately, so this setter must
            // not run before LoadEffectSoundFile has built arrEffectSound.
            set
            {
                this._nEffectSoundVolume = value;
                foreach (int Handle in this.arrEffectSound)
                {
                    DX.ChangeVolumeSoundMem(value, Handle);
                }
            }
        }
  
        void LoadEffectSoundFile()
        {
            // The array length comes from the number of enum names, so each enum value must be a
            // valid index counted from 0; a name with no load line below keeps handle 0.
            this.arrEffectSound = new int[Enum.GetNames(typeof(EffectSoundNames)).Length];
            for (int i = 0; i < Enum.GetNames(typeof(EffectSoundNames)).Length; i++)
            {
                this.arrEffectSound[i] = 0;
            }

            //ここに処理
            this.arrEffectSound[(int)EffectSoundNames.MenuMove] = DX.LoadSoundMem("Sound\\Effect\\MenuMove.mp3");
            this.arrEffectSound[(int)EffectSoundNames.MenuDecision] = DX.LoadSoundMem("Sound\\Effect\\MenuDecision.mp3");
            this.arrEffectSound[(int)EffectSoundNames.BlockBreak] = DX.LoadSoundMem("Sound\\Effect\\BlockBreak.mp3");
            this.arrEffectSound[(int)EffectSoundNames.BlockHit] = DX.LoadSoundMem("Sound\\Effect\\BlockHit.mp3");
            // BarHit loads the same file as BlockHit but gets its own handle, so the two sounds
            // can be stopped and restarted independently.
            this.arrEffectSound[(int)EffectSoundNames.BarHit] = DX.LoadSoundMem("Sound\\Effect\\BlockHit.mp3");
            this.arrEffectSound[(int)EffectSoundNames.ItemCreated] = DX.LoadSoundMem("Sound\\Effect\\ItemCreated.mp3");
            this.arrEffectSound[(int)EffectSoundNames.ItemGet] = DX.LoadSoundMem("Sound\\Effect\\ItemGet.mp3");
            this.arrEffectSound[(int)EffectSoundNames.Miss] = DX.LoadSoundMem("Sound\\Effect\\Miss.mp3");
            this.arrEffectSound[(int)EffectSoundNames.Explosion] = DX.LoadSoundMem("Sound\\Effect\\Explosion.mp3");
            this.arrEffectSound[(int)EffectSoundNames.Razor] = DX.LoadSoundMem("Sound\\Effect\\Razor.mp3");
        }

        public void PlayEffectSound(EffectSoundNames ESN)
        {
            // An effect that is still playing is stopped and restarted from the beginning rather
            // than layered; DX_PLAYTYPE_BACK returns at once without waiting for playback to end.
            if (DX.CheckSoundMem(this.arrEffectSound[(int)ESN]) == 1)//もし再生中なら
            {
                DX.StopSoundMem(this.arrEffectSound[(int)ESN]);//再生を止め
            }
            DX.PlaySoundMem(this.arrEffectSound[(int)ESN], DX.DX_PLAYTYPE_BACK);//再生ー
        }

        #endregion

        #region BGMSound

        /// <summary>
        /// BGM handles indexed by (int)BGMNames, 0 meaning not loaded; slots are filled by
        /// LoadBGMFile and freed by ClearBGMExceptMenuAndStaff or Dispose.
        /// </summary>
        int[] arrBGM;

        /// <summary>
        /// While this is true, each BGMCalculateNext call lowers the current track's volume; SetBGM
        /// clears it whenever the track changes.
        /// </summary>
        public bool bFadeOut;//フェードアウトのときはTrueにしておくれよ

        /// <summary>
        /// Starts at the enum's zero value; SetBGM compares against it to avoid restarting the
        /// track that is already current.
        /// </summary>
        BGMNames CurrentBGM;

        int _nBGMMaxVolume;
        public int nBGMMaxVolume
        {
            get { return this._nBGMMaxVolume; }
            // Changing the maximum also resets the current volume to it and applies that to the
            // current track, which undoes any fade progress made so far while leaving bFadeOut as
            // it was.
            set
            {
                this._nBGMMaxVolume = value;
                this.nCurrentBGMVolume = value;
                DX.ChangeVolumeSoundMem(this.nCurrentBGMVolume, this.arrBGM[(int)this.CurrentBGM]);
            }
        }
        /// <summary>
        /// Volume actually applied to the current track; it equals nBGMMaxVolume except while a
        /// fade is running.
        /// </summary>
        int nCurrentBGMVolume;

        void PrepareBGMFile()
        {
            this.arrBGM = new int[Enum.GetNames(typeof(BGMNames)).Length];
            for (int i = 0; i < Enum.GetNames(typeof(BGMNames)).Length; i++)
            {
                this.arrBGM[i] = 0;
            }
        }

        /// <summary>
        /// Frees every loaded BGM except Opening and Staff and zeroes its slot, so a later
        /// LoadBGMFile reads that track from disk again, while the Opening and Staff tracks stay
        /// cached across scenes.
        /// </summary>
        public void ClearBGMExceptMenuAndStaff()
        {
            for (int i = 0; i < Enum.GetNames(typeof(BGMNames)).Length; i++)
            {
                if (i != (int)BGMNames.Opening && i != (int)BGMNames.Staff)
                {
                    if (this.arrBGM[i] != 0)
                    {
                        DX.DeleteSoundMem(this.arrBGM[i]);
                        this.arrBGM[i] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// BGMやメニューBGMなんかを一括管理
        /// シーン切り替えで出ていけなくなっちゃうから、うまくやってね
        /// </summary>
        public void LoadBGMFile(BGMNames bgm)
        {
            // An already-loaded track is skipped, so each file is read once until its slot is
            // cleared.
            if (this.arrBGM[(int)bgm] != 0)//もう読み込まれてたらスルー
            {
                return;
            }

            //ここに処理
            switch ((int)bgm)
            {
                // NoMusic loads no file: it stops the current track and leaves its own slot at 0,
                // so the early return above never applies to it.
                case (int)BGMNames.NoMusic:
                    DX.StopSoundMem(this.arrBGM[(int)this.CurrentBGM]);
                    break;
                case (int)BGMNames.Opening:
                    this.arrBGM[(int)BGMNames.Opening] = DX.LoadSoundMem("Sound\\BGM\\cyrf_misty_memories.mp3");
                    break;
                case (int)BGMNames.Staff:
                    this.arrBGM[(int)BGMNames.Staff] = DX.LoadSoundMem("Sound\\BGM\\m2.mp3");
                    break;
                case (int)BGMNames.PlayBGM1:
                    this.arrBGM[(int)BGMNames.PlayBGM1] = DX.LoadSoundMem("Sound\\BGM\\rengokunosai.mp3");
                    break;
                case (int)BGMNames.PlayBGM2:
                    this.arrBGM[(int)BGMNames.PlayBGM2] = DX.LoadSoundMem("Sound\\BGM\\cyrf_the_disposal_point.mp3");
                    break;
                case (int)BGMNames.PlayBGM3:
                    this.arrBGM[(int)BGMNames.PlayBGM3] = DX.LoadSoundMem("Sound\\BGM\\tower.mp3");
                    break;
                case (int)BGMNames.PlayBGM4:
                    this.arrBGM[(int)BGMNames.PlayBGM4] = DX.LoadSoundMem("Sound\\BGM\\tearsofdoll.mp3");
                    break;
                case (int)BGMNames.UserBGM1:
                    this.arrBGM[(int)BGMNames.UserBGM1] = DX.LoadSoundMem("Sound\\BGM\\cyrf_remain_of_old_world_silent.mp3");
                    break;
                case (int)BGMNames.UserBGM2:
                    this.arrBGM[(int)BGMNames.UserBGM2] = DX.LoadSoundMem("Sound\\BGM\\cyrf_fall_leaf.mp3");
                    break;
                // Enum values without a case load nothing and keep handle 0.
                default:
                    break;
            }
        }

        /// <summary>
        /// これを参照するようにしてほしい
        /// </summary>
        public void SetBGM(BGMNames bgm)
        {
            // Asking for the track that is already current does nothing, so repeated calls keep it
            // playing without restarting it.
            if (bgm == this.CurrentBGM)
            {
                return;
            }
            else
            {
                // Steps run in this order: cancel any fade, stop the old track, make sure the new
                // one is loaded, restore it to full volume and start it looping. The volume is set
                // before playing because each handle keeps its own volume, so a track that faded
                // earlier would otherwise resume quietly.
                this.bFadeOut = false;
                DX.StopSoundMem(this.arrBGM[(int)this.CurrentBGM]);
                LoadBGMFile(bgm);
                this.nCurrentBGMVolume = this.nBGMMaxVolume;
                DX.ChangeVolumeSoundMem(this.nCurrentBGMVolume, this.arrBGM[(int)bgm]);
                DX.PlaySoundMem(this.arrBGM[(int)bgm], DX.DX_PLAYTYPE_LOOP);
                // CurrentBGM is updated last, because the stop call above still needs the old
                // value.
                this.CurrentBGM = bgm;
            }
        }

        /// <summary>
        /// Meant to run once per frame: while bFadeOut is set, the volume drops by 2 per call as
        /// long as it is 1 or more. From 140 it reaches 0 after 70 calls; an odd start such as 141
        /// stops at -1.
        /// </summary>
        public void BGMCalculateNext()
        {
            if (this.bFadeOut)
            {
                if (this.nCurrentBGMVolume >= 1)
                {
                    this.nCurrentBGMVolume -= 2;
                    DX.ChangeVolumeSoundMem(this.nCurrentBGMVolume, this.arrBGM[(int)this.CurrentBGM]);
                }
            }
        }
        #endregion
        #endregion

        #region Image

        int _TitleBackgroudImageHandle;
        public int TitleBackgroudImageHandle
        {
            get
            {
                if (this._TitleBackgroudImageHandle == 0)
                {
                    this._TitleBackgroudImageHandle = DX.LoadGraph("MenuImage\\TitleImage.png");
                    this.GraphHandleList.Add(this._TitleBackgroudImageHandle);
                }
                return this._TitleBackgroudImageHandle;
            }
        }
        /// <summary>
        /// These flow images are tiled by FlowBackground in 200-pixel steps, and SideBarBase treats
        /// a background exactly 200 pixels high as a flowing one.
        /// </summary>
        int _DefaultFlowBackgroundImageHandle;
        public int DefaultFlowBackgroundImageHandle
        {
            get
            {
                if (this._DefaultFlowBackgroundImageHandle == 0)
                {
                    this._DefaultFlowBackgroundImageHandle = DX.LoadGraph("GameDesign\\Grid.png");
                    this.GraphHandleList.Add(this._DefaultFlowBackgroundImageHandle);
                }
                return this._DefaultFlowBackgroundImageHandle;
            }
        }
        int _AntiqueFlowBackgroundImageHandle;
        public int AntiqueFlowBackgroundImageHandle
        {
            get
            {
                if (this._AntiqueFlowBackgroundImageHandle == 0)
                {
                    this._AntiqueFlowBackgroundImageHandle = DX.LoadGraph("GameDesign\\Paper.png");
                    this.GraphHandleList.Add(this._AntiqueFlowBackgroundImageHandle);
                }
                return this._AntiqueFlowBackgroundImageHandle;
            }
        }

        int[] arrGameBackgroundImageHandle;
        /// <summary>
        /// Lazily loads and caches one of ten numbered backgrounds. A number at or past the array
        /// length returns 0, while a negative number is not checked and would throw
        /// IndexOutOfRangeException at the array access below.
        /// </summary>
        public int GetGameBackgroundImageHandle(int nImageNumber)
        {
            if (nImageNumber >= this.arrGameBackgroundImageHandle.Length)
            {
                return 0;
            }

            if (this.arrGameBackgroundImageHandle[nImageNumber] == 0)
            {
                int BGileHandle = 0;//画像がどれもグレースケールじゃないと使えないので、注意
                // The integer is cast to GameBackgroundImageNames to pick the file; if no case
                // matches, 0 is stored, so the slot still counts as unloaded and is tried again on
                // the next call.
                switch ((GameBackgroundImageNames)nImageNumber)
                {
                    //暫定
                    case GameBackgroundImageNames.BackgroundZero:
                        BGileHandle = DX.LoadGraph("GameDesign\\BackgroundImage\\green_of_the_end.jpg");
                        break;
                    case GameBackgroundImageNames.BackgroundOne:
                        BGileHandle = DX.LoadGraph("GameDesign\\BackgroundImage\\bloody_sky.jpg");
                        break;
                    //暫定
                    case GameBackgroundImageNames.BackgroundTwo:
                        BGileHandle = DX.LoadGraph("GameDesign\\BackgroundImage\\brightest_sunrise.jpg");
                        break;
                    case GameBackgroundImageNames.BackgroundThree:
                        BGileHandle = DX.LoadGraph("GameDesign\\BackgroundImage\\rise_to_gleam.jpg");
                        break;
                    //暫定
                    case GameBackgroundImageNames.BackgroundFour:
                        BGileHandle = DX.LoadGraph("GameDesign\\BackgroundImage\\kaede_bluesky.jpg");
                        break;
                    case GameBackgroundImageNames.BackgroundFive:
                        BGileHandle = DX.LoadGraph("GameDesign\\BackgroundImage\\high_mountains.jpg");
                        break;
                    //暫定
                    case GameBackgroundImageNames.BackgroundSix:
                        BGileHandle = DX.LoadGraph("GameDesign\\BackgroundImage\\fall_into_mountain.jpg");
                        break;
                    case GameBackgroundImageNames.BackgroundSeven:
                        BGileHandle = DX.LoadGraph("GameDesign\\BackgroundImage\\live_and_die.jpg");
                        break;
                    //暫定
                    case GameBackgroundImageNames.BackgroundEight:
                        BGileHandle = DX.LoadGraph("GameDesign\\BackgroundImage\\wings_of_the_air.jpg");
                        break;
                    case GameBackgroundImageNames.BackgroundNine:
                        BGileHandle = DX.LoadGraph("GameDesign\\BackgroundImage\\anniversary.jpg");
                        break;
                    default:
                        break;
                }
                // The handle is recorded for Dispose before it is cached in its slot.
                this.GraphHandleList.Add(BGileHandle);
                this.arrGameBackgroundImageHandle[nImageNumber] = BGileHandle;
            }

            return this.arrGameBackgroundImageHandle[nImageNumber];
        }
        #endregion

        #region DezainData
        public UserModeDesignSelection UserModeDesign { get; set; }

        public void ChangeUserMode()
        {
            // Toggles between the two designs; any value other than Default becomes Default.
            if (this.UserModeDesign == UserModeDesignSelection.Default)
            {
                this.UserModeDesign = UserModeDesignSelection.Antique;
            }
            else
            {
                this.UserModeDesign = UserModeDesignSelection.Default;
            }
        }
        #endregion

        #region Font


        /// <summary>
        /// Fonts follow the same lazy pattern as the images but go into FontHandleList, because
        /// they must be freed with DeleteFontToHandle rather than DeleteGraph; the arguments are
        /// font name, size and thickness.
        /// </summary>
        int _MenuChoiceFontHandle;
        public int MenuChoiceFontHandle
        {
            get
            {
                if (this._MenuChoiceFontHandle == 0)
                {
                    this._MenuChoiceFontHandle = DX.CreateFontToHandle("MS UI Gothic", 30, 1, DX.DX_FONTTYPE_ANTIALIASING);
                    this.FontHandleList.Add(this._MenuChoiceFontHandle);
                }
                return this._MenuChoiceFontHandle;
            }
        }
        int _MenuSmallChoiceFontHandle;
        public int MenuSmallChoiceFontHandle
        {
            get
            {
                if (this._MenuSmallChoiceFontHandle == 0)
                {
                    this._MenuSmallChoiceFontHandle = DX.CreateFontToHandle("MS UI Gothic", 20, 1, DX.DX_FONTTYPE_ANTIALIASING);
                    this.FontHandleList.Add(this._MenuSmallChoiceFontHandle);
                }
                return this._MenuSmallChoiceFontHandle;
            }
        }
        int _TitleFontHandle;
        public int TitleFontHandle
        {
            get
            {
                if (this._TitleFontHandle == 0)
                {
                    this._TitleFontHandle = DX.CreateFontToHandle("Times New Roman", 100, 1, DX.DX_FONTTYPE_ANTIALIASING);
                    this.FontHandleList.Add(this._TitleFontHandle);
                }
                return this._TitleFontHandle;
            }
        }
        int _MenuExplanationFontHandle;
        public int MenuExplanationFontHandle
        {
            get
            {
                if (this._MenuExplanationFontHandle == 0)
                {
                    this._MenuExplanationFontHandle = DX.CreateFontToHandle("Segoe UI", 15, 1, DX.DX_FONTTYPE_ANTIALIASING);
                    this.FontHandleList.Add(this._MenuExplanationFontHandle);
                }
                return this._MenuExplanationFontHandle;
            }
        }
        /// <summary>
        /// よくあるタイトルのフォント
        /// 入力部で使う
        /// </summary>
        int _MenuTitleFontHandle;
        public int MenuTitleFontHandle
        {
            get
            {
                if (this._MenuTitleFontHandle == 0)
                {
                    this._MenuTitleFontHandle = DX.CreateFontToHandle("Times New Roman", 60, 2, DX.DX_FONTTYPE_ANTIALIASING);
                    this.FontHandleList.Add(this._MenuTitleFontHandle);
                }
                return this._MenuTitleFontHandle;
            }
        }

        int _MenuScoreFontHandle;
        public int MenuScoreFontHandle
        {
            get
            {
                if (this._MenuScoreFontHandle == 0)
                {
                    this._MenuScoreFontHandle = DX.CreateFontToHandle("MS UI Gothic", 15, 0, DX.DX_FONTTYPE_ANTIALIASING);
                    this.FontHandleList.Add(this._MenuScoreFontHandle);
                }
                return this._MenuScoreFontHandle;
            }
        }

        #endregion

        /// <summary>
        /// Loading-screen object built in the constructor with this loader and disposed together
        /// with the content.
        /// </summary>
        public Menu.NowLoading NL;

        /// <summary>
        /// Frees everything this loader recorded: images and fonts from the two lists, the loading
        /// screen, then each nonzero effect and BGM slot. Cached fields are not reset, so the
        /// properties must not be used after this runs.
        /// </summary>
        public void Dispose()
        {
            //文字や音楽系からハンドル削除。
            foreach (int GraphHandle in this.GraphHandleList)
            {
                DX.DeleteGraph(GraphHandle);
            }

            foreach (int FontHandle in FontHandleList)
            {
                DX.DeleteFontToHandle(FontHandle);
            }

            this.NL.Dispose();

            for (int i = 0; i < Enum.GetNames(typeof(EffectSoundNames)).Length; i++)
            {
                if (this.arrEffectSound[i] != 0)
                {
                    DX.DeleteSoundMem(this.arrEffectSound[i]);
                }
            }

            for (int i = 0; i < Enum.GetNames(typeof(BGMNames)).Length; i++)
            {
                if (this.arrBGM[i] != 0)
                {
                    DX.DeleteSoundMem(this.arrBGM[i]);
                }
            }
        }
    }
}
