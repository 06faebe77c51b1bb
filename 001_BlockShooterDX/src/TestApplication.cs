/*
 * Program entry point. It opens an 800x600 DX Library window, loads the settings (writing a
 * default file when needed), builds the shared ContentLoader and runs a fixed-step loop over a
 * single current screen. Each frame updates the music, then the screen. When the screen's
 * CalculateNext returns false, that screen is disposed and the loop ends; closing the window ends
 * it too. The loader and the library are then shut down. SaveSettingData is also called by the
 * option menu to persist changes.
 */
using System;

using DxLibDLL;

namespace BlockShooterDX
{
    class TestApplication
    {
        /// <summary>
        /// プログラム開始
        /// </summary>
        /// <param name="args"></param>
        [STAThread]
        static void Main(string[] args)
        {
            DX.ChangeWindowMode(DX.TRUE);
            DX.SetMainWindowText("Block Shooter");
            DX.SetWindowIconHandle(Properties.Resources.Game.Handle);
            DX.SetGraphMode(800, 600, 32);
            // If initialisation fails, the program ends before any settings or content are loaded.
            if(DX.DxLib_Init() == -1)
            {
                return;
            }
            var Setting = LoadSettingData();

            var CL =  new ContentLoader(Setting);

            DisplayBase Disp = null;

            // A file path given on the command line opens that stage directly; if the file is
            // missing or loading it throws, the title menu is shown.
            if (args.Length != 0)
            {
                try
                {
                    if (System.IO.File.Exists(args[0]))
                    {
                        Disp = new StageLoader(CL, args[0]);
                    }
                    else
                    {
                        Disp = new Menu.TitleMenu(CL);
                    }
                }
                catch
                {
                    Disp = new Menu.TitleMenu(CL);
                }
            }
            else
            {
                Disp = new Menu.TitleMenu(CL);
            }

            // 16 ms per frame, about 60 frames per second.
            int CommonTime = 16;
            int NextFrameTime = DX.GetNowCount() + CommonTime;
            // True when the previous frame skipped drawing.
            bool IsProhitDraw = false;
            while (Disp != null)
            {
                //ウィンドウが閉じられたら終了
                if (DX.GetWindowUserCloseFlag(DX.TRUE) != 0)
                {
                    break;
                }

                CL.BGMCalculateNext();

                // A false result means the current screen has finished. It is disposed, and the
                // null Disp ends the loop.
                if (Disp.CalculateNext())
                {
                    //描画処理
                    //処理が追い付かないなら、1フレーム分描画をスキップする
                    if (DX.GetNowCount() > NextFrameTime)
                    {
                        // When running behind, one frame's drawing is skipped and the deadline
                        // moves on by 16 ms. If still behind on the next frame, it draws anyway
                        // and restarts the schedule from now, so drawing is never skipped twice in
                        // a row. Example: deadline 1000, now 1005 skips and sets 1016; at 1020 it
                        // draws and sets 1036.
                        if (IsProhitDraw)
                        {
                            Disp.DrawNext();
                            DX.ScreenFlip();
                            IsProhitDraw = false;
                            NextFrameTime = DX.GetNowCount() + CommonTime;
                        }
                        else
                        {
                            IsProhitDraw = true;
                            NextFrameTime += CommonTime;
                        }
                    }
                    //処理速度に余裕があるなら、余ったフレーム分待つ。
                    else
                    {
                        DX.SetDrawScreen(DX.DX_SCREEN_BACK);
                        Disp.DrawNext();
                        DX.ScreenFlip();
                        IsProhitDraw = false;
                        // Sleeping until the deadline and then adding 16 keeps frames on a fixed
                        // schedule rather than drifting by the drawing time.
                        int SleepTime = NextFrameTime - DX.GetNowCount();
                        if (SleepTime > 0)
                        {
                            DX.WaitTimer(SleepTime);
                        }
                        NextFrameTime += CommonTime;
                    }
                }
                else
                {
                    Disp.Dispose();
                    Disp = null;
                }
            }
            CL.Dispose();
            DX.DxLib_End();
        }

        /// <summary>
        /// 設定ファイルを読み込む
        /// </summary>
        private static Setting LoadSettingData()
        {
            // A missing or unreadable settings file is replaced by defaults that are written
            // straight back, so the next start finds a readable file.
            if (System.IO.File.Exists(Environment.CurrentDirectory + "\\setting.dat"))
            {
                try
                {
                    System.Xml.Serialization.XmlSerializer serializer =
                        new System.Xml.Serialization.XmlSerializer(typeof(Setting));
                    // Closed also when Deserialize throws, so that the defaults can be written over it.
                    using (System.IO.FileStream fs = new System.IO.FileStream(
                        Environment.CurrentDirectory + "\\setting.dat", System.IO.FileMode.Open))
                    {
                        return (Setting)serializer.Deserialize(fs);
                    }
                }
                catch
                {
                    Setting SettingData = new Setting();
                    SaveSettingData(SettingData);
                    return SettingData;
                }
            }
            else
            {
                Setting SettingData = new Setting();
                SaveSettingData(SettingData);
                return SettingData;
            }
        }

        /// <summary>
        /// 設定ファイルを保存する
        /// </summary>
        /// <param name="SettingData">保存する設定data</param>
        public static void SaveSettingData(Setting SettingData)
        {
                // FileMode.Create empties any existing settings file before the new data is
                // serialised into it.
                System.Xml.Serialization.XmlSerializer serializer =
                    new System.Xml.Serialization.XmlSerializer(typeof(Setting));
                System.IO.FileStream fs = new System.IO.FileStream(
                    Environment.CurrentDirectory + "\\setting.dat", System.IO.FileMode.Create);
                serializer.Serialize(fs ,SettingData);
                fs.Close();
        }

    }
}
