using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BlockShooterDX;
using DxLibDLL;
using Xunit;

public class OptionStaffTests
{
    [Fact]
    public void OptionSavesTheShownValuesOnZAndTheNextStartShowsThem()
    {
        // Shared opening: Z, two DOWNs and Z again reach Option, with the NONE steps as pauses.
        const string ToOption = "NONE 60;Z;NONE 120;DOWN;NONE 10;DOWN;NONE 10;Z;NONE 300;";
        string File = Path.Combine(GameRun.Folder, "setting.dat");
        // Deleting the file makes this run start from the game's own settings.
        System.IO.File.Delete(File);
        GameRun.Run(ToOption + "RIGHT;NONE 10;RIGHT;NONE 10;DOWN;NONE 10;LEFT;NONE 10;LEFT;NONE 10;LEFT;NONE 10;DOWN;NONE 10;RIGHT;NONE 10;Z;NONE 120");
        // One press moves a volume by 5 (80 becomes 85 below): two RIGHTs and three LEFTs set the
        // volumes, DOWN then RIGHT sets the design, and Z saves.
        Assert.Contains("BGMVolume=\"80\" EffectVolume=\"55\" UserModeDesign=\"Antique\"", System.IO.File.ReadAllText(File));

        // The next start shows them again; a change closed with X is shown but not saved.
        string Screen = GameRun.Run(ToOption + "RIGHT;NONE 10;X;NONE 120").Replace("\r", "");
        // 80 printed before 85 shows the saved value first and the RIGHT press after it.
        Assert.True(Screen.IndexOf("\n80\n") < Screen.IndexOf("\n85\n") && Screen.Contains("\n55\n"));
        Assert.Contains("BGMVolume=\"80\" EffectVolume=\"55\" UserModeDesign=\"Antique\"", System.IO.File.ReadAllText(File));
        System.IO.File.Delete(File);
    }

    [Fact]
    public void StaffsOpensEachCreditPageAndTheBGMFollowsTheHighlight()
    {
        // Main Menu -> Staffs; each page in turn (Programming left by its Back, the BGM-1 page
        // after two entries, the others by X); then X leaves Staffs.
        string Keys = "NONE 60;DOWN;NONE 10;DOWN;NONE 10;DOWN;NONE 10;Z;NONE 250;";
        for (int i = 0; i < 6; i++)
        {
            // Page 0 is Programming, left by UP to its Back and then Z; page 3 is BGM-1, with two
            // DOWNs first; the DOWN at the end moves to the next entry.
            Keys += "Z;NONE 250;" + (i == 3 ? "DOWN;NONE 10;DOWN;NONE 10;" : "") + (i == 0 ? "UP;NONE 10;Z" : "X") + ";NONE 250;DOWN;NONE 10;";
        }
        // GameRun.Keys redirects the console without restoring it, so the old reader and writer
        // are kept here.
        var OldIn = Console.In;
        var OldOut = Console.Out;
        var Played = new List<string>();
        var Out = GameRun.Keys(Keys + "X;NONE 150");
        try
        {
            var CL = new ContentLoader(new Setting());
            var Flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var BGM = (int[])typeof(ContentLoader).GetField("arrBGM", Flags).GetValue(CL);
            var Volume = typeof(ContentLoader).GetField("nCurrentBGMVolume", Flags);
            var Menu = new BlockShooterDX.Menu.MainMenu(CL);
            while (DX.GetWindowUserCloseFlag(DX.TRUE) == 0)
            {
                CL.BGMCalculateNext();
                Assert.True(Menu.CalculateNext());
                Menu.DrawNext();
                DX.ScreenFlip();
                // The tracks playing now, "~" while the volume is below the full BGM volume.
                string Now = string.Join("+", Enum.GetValues(typeof(BGMNames)).Cast<BGMNames>()
                    .Where(B => BGM[(int)B] > 0 && DX.CheckSoundMem(BGM[(int)B]) == 1))
                    + ((int)Volume.GetValue(CL) < CL.nBGMMaxVolume ? "~" : "");
                // Only changes are recorded, so a state held for many frames appears once.
                if (Played.Count == 0 || Played.Last() != Now) Played.Add(Now);
                System.Threading.Thread.Sleep(1);
            }
        }
        finally
        {
            Console.SetIn(OldIn);
            Console.SetOut(OldOut);
        }
        // A "~" marks a volume below full. The BGM-1 page's entries switch the track to Opening
        // and then PlayBGM2, and Staff returns once that page closes.
        Assert.Equal("Opening Opening~ Staff Opening PlayBGM2 Staff Staff~ Opening", string.Join(" ", Played));
        string Screen = Out.ToString();
        int At = 0;
        foreach (string S in new[] { "プログラマーです。", "Pridalia", "ゲームモードの背景の作者です。", "Background Artist A",
            "ゲームモード以外の背景の作者です。", "Background Artist B", "BGMの作者です。1ページ目です。", "Music Circle A",
            "BGMの作者です。2ページ目です。", "Sound Site C", "効果音の作者です。", "メニュー効果音", "メニューに戻ります。", "スタッフ一覧です。" })
        {
            // Each search starts from the last find, so the strings must appear in this order; S
            // names the first one missing.
            At = Screen.IndexOf(S, At);
            Assert.True(At >= 0, S);
        }
    }
}
