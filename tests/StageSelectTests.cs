using System;
using System.IO;
using System.Threading;
using BlockShooterDX;
using BlockShooterDX.Menu;
using BlockShooterDX.Stage;
using DxLibDLL;
using XMLSystem;
using Xunit;

/// <summary>
/// Game Mode and User Mode through the real menus and the stand-in, with their save files in the
/// test output folder.
/// </summary>
public class StageSelectTests : IDisposable
{
    readonly TextReader OldIn = Console.In;
    readonly TextWriter OldOut = Console.Out;
    readonly string Save = Path.Combine(GameRun.Folder, "save.dat"), User = Path.Combine(GameRun.Folder, "UserGameData");

    public StageSelectTests()
    {
        Environment.CurrentDirectory = GameRun.Folder;
        Dispose();
    }

    public void Dispose()
    {
        Console.SetIn(OldIn);
        Console.SetOut(OldOut);
        File.Delete(Save);
        if (Directory.Exists(User)) Directory.Delete(User, true);
    }

    /// <summary>Runs the screen's frames as the game loop does with a new key script, until sUntil is printed; returns the print.</summary>
    static string Play(DisplayBase Menu, string Keys, int nFrames, string sUntil = "\0")
    {
        var Screen = GameRun.Keys(Keys);
        for (int i = 0; i < nFrames && !Screen.ToString().Contains(sUntil); i++)
        {
            Menu.CalculateNext();
            Menu.DrawNext();
            DX.ScreenFlip();
            // Stages load on a worker task, which needs time beside the frames.
            Thread.Sleep(1);
        }
        return Screen.ToString().Replace("\r", "");
    }

    static object Field(object Obj, Type Type, string sName)
    {
        return Type.GetField(sName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Obj);
    }

    [Fact]
    public void GameModeClearOpensTheNextStageAndIsSaved()
    {
        var CL = new ContentLoader(new Setting());
        var Menu = new GameModeMenu(CL);
        // Only Stage1 is open: Z on the locked Stage2 does nothing.
        string Screen = Play(Menu, "NONE 120;DOWN;NONE 10;Z;NONE 60", 200);
        Assert.Contains("Stage1\nHigh Score:0\nStage2\nStage3", Screen);
        Assert.DoesNotContain("Now Loading", Screen);

        Assert.Contains("Ready?", Play(Menu, "UP;NONE 10;Z", 9000, "Ready?"));
        Assert.Equal(BGMNames.PlayBGM1, Field(CL, typeof(ContentLoader), "CurrentBGM"));
        Assert.IsType<BlockShooterDX.Design.SimplePictureDesign>(((NormalStage)Field(Menu, typeof(DisplayBase), "Disp")).DesignSet);
        // The bar goes up the free lane on the left and passes the goal line.
        Assert.Contains("Game Clear!!", Play(Menu, "NONE 120;LEFT 60;UP 130", 3000, "Game Clear!!"));
        Assert.Contains("Stage2\nHigh Score:0\nStage3", Play(Menu, "NONE 300;Z", 1000, "Stage3"));
        Assert.Matches("Name=\"Stage1\" UnLocked=\"true\" Cleared=\"true\" Score=\"[1-9][0-9]+\"", File.ReadAllText(Save));

        // The next start reads it back.
        Assert.Contains("Stage2\nHigh Score:0\nStage3\nStage4", Play(new GameModeMenu(CL), "NONE 60", 60));
    }

    [Fact]
    public void ACorruptSaveStartsFreshAndIsWrittenOver()
    {
        var CL = new ContentLoader(new Setting());
        File.WriteAllText(Save, "not xml");
        new GameModeMenu(CL);
        Assert.Contains("Name=\"Stage1\" UnLocked=\"true\"", File.ReadAllText(Save));

        Directory.CreateDirectory(User);
        new XMLStage().Save(Path.Combine(User, "One.xml"));
        File.WriteAllText(Path.Combine(User, "save.dat"), "not xml");
        new UserModeMenu(CL);
        Assert.Contains("Name=\"One\"", File.ReadAllText(Path.Combine(User, "save.dat")));
    }

    [Fact]
    public void RightFromTheLastStageOfAShortPageChoosesPrevPage()
    {
        Directory.CreateDirectory(User);
        for (int i = 0; i < 5; i++) new XMLStage().Save(Path.Combine(User, "S" + i + ".xml"));
        string Screen = Play(new UserModeMenu(new ContentLoader(new Setting())), "NONE 60;DOWN;NONE 10;DOWN;NONE 10;DOWN;NONE 10;DOWN;NONE 10;RIGHT;NONE 30", 200);
        Assert.EndsWith("前ページを表示します。\n", Screen);
    }

    [Fact]
    public void UserModeListsTheFilesKeepsProgressByMd5AndShowsTheXmlError()
    {
        var CL = new ContentLoader(new Setting { UserMode = UserModeDesignSelection.Antique });
        Assert.Contains("Main Menu\nUser Mode", Play(new UserModeMenu(CL), "NONE 60", 60));

        Directory.CreateDirectory(User);
        // Big enough that its loading outlasts a frame.
        var Good = new XMLStage { Length = 300 };
        for (int i = 0; i < 2000; i++) Good.Blocks.Add(new XMLBlock { sBlockID = "b" + i, Type = BlockType.DefaultBlock2, nBlockHP = 2, X = i % 10 * 60, Y = -20 - i / 10 * 20 });
        Good.Save(Path.Combine(User, "Good.xml"));
        File.WriteAllText(Path.Combine(User, "Bad.xml"), "<Foo />");
        new UserModeMenu(CL);
        string sSave = Path.Combine(User, "save.dat");
        File.WriteAllText(sSave, File.ReadAllText(sSave).Replace("\"Good\" UnLocked=\"true\" Cleared=\"false\" Score=\"0\"", "\"Good\" UnLocked=\"true\" Cleared=\"true\" Score=\"777\""));
        var Menu = new UserModeMenu(CL);
        string List = Play(Menu, "NONE 60", 60);
        Assert.Contains("Good\nHigh Score:777", List);
        // Listed in the folder's order; the first entry starts selected.
        bool bBadFirst = List.IndexOf("Bad") < List.IndexOf("Good");
        string ToBad = bBadFirst ? "" : "DOWN;NONE 10;", ToGood = bBadFirst ? "DOWN;NONE 10;" : "UP;NONE 10;";
        Assert.Contains("XMLファイルの読み込みに失敗しました。", Play(Menu, ToBad + "Z", 3000, "XMLファイル"));
        // The menu stays usable: the good file plays, with the design chosen in Option.
        string Screen = Play(Menu, "NONE 60;" + ToGood + "Z", 9000, "Ready?");
        // Straight from Now Loading into the stage: the earlier error is not taken again.
        Assert.Matches("Now Loading[^H]*Ready\\?", Screen);
        Assert.IsType<BlockShooterDX.Design.AntiqueDesign>(((NormalStage)Field(Menu, typeof(DisplayBase), "Disp")).DesignSet);

        // An edited file starts fresh.
        File.AppendAllText(Path.Combine(User, "Good.xml"), "<!-- edited -->");
        Assert.Contains("Good\nHigh Score:0", Play(new UserModeMenu(CL), "NONE 60", 60));
        Assert.DoesNotContain("777", File.ReadAllText(sSave));
    }
}
