/*
 * Option screen with four rows: BGM volume, sound-effect volume, user-mode design and a return to
 * the main menu. Left and right on the first three rows step the matching selector and write the
 * result straight into the ContentLoader. The loader holds volumes at twice the selector's scale
 * (selector 0–120, loader 0–240). After the base handling, the decision button writes the loader's
 * values, halved, to the settings file through TestApplication.SaveSettingData. The row order in
 * Choices fixes the case numbers 0–3 used in drawing and in input handling.
 */
using System.Collections.Generic;

using BlockShooterDX.Menu.MenuObject;

using DxLibDLL;

namespace BlockShooterDX.Menu
{
    /// <summary>
    /// オプションメニュー
    /// </summary>
    public class OptionMenu : MenuBase
    {
        /// <summary>
        /// BGM音量セッター
        /// </summary>
        private VolumeSelector BGMVolume;

        /// <summary>
        /// 効果音セッター
        /// </summary>
        private VolumeSelector EffectVolume;

        /// <summary>
        /// Two-way selector between "Default" (index 0) and "Antique" (index 1), drawn below the
        /// design row.
        /// </summary>
        private TwoSelection DesignSelector;

        /// <summary>
        /// コンストラクタ
        /// <param name="CL">コンテンツローダー</param>
        public OptionMenu(ContentLoader CL)
            : base(CL)
        {
            // The loader's value is halved to the selector's scale, so a loader value of 200 opens
            // the selector at 100. The last argument is passed on as the object's nDelayFrames.
            BGMVolume = new VolumeSelector(
                CL,
                CL.nBGMMaxVolume/2,
                new Point(50, 200),
                10);

            EffectVolume = new VolumeSelector(
                CL,
                CL.nEffectSoundVolume/2,
                new Point(50, 320),
                30);

            // The starting index mirrors the current design: 0 when it is Default, 1 for any other
            // value.
            if (CL.UserModeDesign == UserModeDesignSelection.Default)
            {
                DesignSelector = new TwoSelection(
                    CL, "Default", "Antique", 0,
                    new Point(50,440),50);
            }
            else
            {
                DesignSelector = new TwoSelection(
                    CL, "Default", "Antique", 1,
                    new Point(50, 440), 50);
            }


            // This order gives the case numbers used below: 0 BGM, 1 effects, 2 design, 3 main
            // menu.
            Choices = new List<DefaultChoice>();

            Choices.Add(new DefaultChoice(CL, "BGM Volume", new Point(50, 140), 0));
            Choices.Add(new DefaultChoice(CL, "Sound Effect", new Point(50 , 260), 20));
            Choices.Add(new DefaultChoice(CL, "User Mode Design", new Point(50, 380), 40));

            Choices.Add(new DefaultChoice(CL, "Main Menu", new Point(50, 500), 60));

            ActiveChoices = new List<DefaultChoice>();
            // The first row starts out selected.
            Choices[0].bSelected = true;
            ActiveChoices = new List<DefaultChoice>();
            ActiveChoices.AddRange(Choices);
        }

        public override bool CalculateNext()
        {
            if (!base.CalculateNext())
            {
                return false;
            }
            BGMVolume.CalculateNext();
            EffectVolume.CalculateNext();
            DesignSelector.CalculateNext();
            return true;
        }

        public override void DrawNext()
        {
            // While a child screen exists, it is drawn in place of this menu.
            if(Disp != null)
            {
                Disp.DrawNext();
                return;
            }

            base.DrawNext();
            DX.DrawStringToHandle(30, 30,
                "Option",
                DX.GetColor(255, 255, 128),
                nMenuTitleFontHandle);

            switch (nSelectedChoiceNumber)
            {
                case 0:
                    DX.DrawStringToHandle(400,50,
                        "BGMの音量を調節します。",
                        DX.GetColor(255,255,0),
                        nMenuExplanationFontHandle);
                    break;
                case 1:
                    DX.DrawStringToHandle(400, 50,
                        "効果音の音量を調節します。",
                        DX.GetColor(255, 255, 0),
                        nMenuExplanationFontHandle);
                    break;
                case 2:
                    DX.DrawStringToHandle(400, 50,
                        "ユーザーモードでのデザインを選択します。",
                        DX.GetColor(255, 255, 0),
                        nMenuExplanationFontHandle);
                    break;
                case 3:
                    DX.DrawStringToHandle(400, 50,
                        "メインメニューに戻ります。",
                        DX.GetColor(255, 255, 0),
                        nMenuExplanationFontHandle);
                    break;
            }

            // In the Ending state only selectors that have themselves reached Ending are drawn. In
            // every other state all three are drawn.
            if (CurrentState == MenuState.Ending)
            {
                if (BGMVolume.CurrentState == MenuState.Ending)
                {
                    BGMVolume.DrawNext();
                }
                if (EffectVolume.CurrentState == MenuState.Ending)
                {
                    EffectVolume.DrawNext();
                }
                if (DesignSelector.CurrentState == MenuState.Ending)
                {
                    DesignSelector.DrawNext();
                }

            }
            else
            {
                BGMVolume.DrawNext();
                EffectVolume.DrawNext();
                DesignSelector.DrawNext();
            }

        }

        /// <summary>
        /// 右ボタンを押されたとき
        /// </summary>
        protected override void PushRightFunc()
        {
            nTimeLeftForTheNextKeyInput = nDefaultTimeLeftForThenextKeyInput;

            switch (nSelectedChoiceNumber)
            {
                case 0:
                    BGMVolume.Up();
                    // Stored doubled, so a selector value of 60 becomes 120 in the loader.
                    CL.nBGMMaxVolume = BGMVolume.nCurrentValue*2;
                    break;
                case 1:
                    EffectVolume.Up();
                    CL.nEffectSoundVolume = EffectVolume.nCurrentValue*2;
                    break;
                case 2:
                    DesignSelector.Up();
                    CL.ChangeUserMode();break;
                // Rows without a selector fall back to the base right-button handling.
                default:
                    base.PushRightFunc();
                    break;
            }
        }

        /// <summary>
        /// 左ボタンを押されたとき
        /// </summary>
        protected override void PushLeftFunc()
        {
            nTimeLeftForTheNextKeyInput = nDefaultTimeLeftForThenextKeyInput;

            switch (nSelectedChoiceNumber)
            {
                case 0:
                    BGMVolume.Down();
                    // The same doubling as on the right button: a selector value of 55 becomes
                    // 110.
                    CL.nBGMMaxVolume = BGMVolume.nCurrentValue * 2;
                    break;
                case 1:
                    EffectVolume.Down();
                    CL.nEffectSoundVolume = EffectVolume.nCurrentValue * 2;
                    break;
                case 2:
                    DesignSelector.Down();
                    CL.ChangeUserMode();
                    break;
                default:
                    base.PushLeftFunc();
                    break;
            }
        }

        /// <summary>
        /// 決定ボタンを押されたとき
        /// </summary>
        protected override void PushDecisionFunc()
        {
            base.PushDecisionFunc();

            // The loader values are halved back to the selector's scale for the file, so a loader
            // value of 240 is saved as 120.
            Setting SettingData = new Setting();
            SettingData.EffectVolume = CL.nEffectSoundVolume / 2;
            SettingData.BGMVolume = CL.nBGMMaxVolume / 2;
            SettingData.UserMode = CL.UserModeDesign;

            TestApplication.SaveSettingData(SettingData);
        }

        /// <summary>
        /// Only a child screen, if one exists, is disposed here.
        /// </summary>
        public override void Dispose()
        {
            if (Disp != null)
            {
                Disp.Dispose();
            }
        }


        /// <summary>
        /// Always false: no row here opens a further screen.
        /// </summary>
        protected override bool NextDispCreator(int nSelectedIndex)
        {
            return false;
        }
    }
}
