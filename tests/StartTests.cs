/*
 * Drives the program from its title through GameRun with key scripts and checks the text it
 * returns, then checks how setting.dat is written when missing or corrupt and read when valid.
 * Each script step names a key and, where given, a frame count.
 */
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void TitleOpensMainMenuAndBackToTheTitleReturns()
    {
        // Z leaves the title; four DOWN presses reach Back To The Title, and Z on it returns to
        // the title.
        string Screen = GameRun.Run("NONE 60;Z;NONE 120;DOWN;NONE 10;DOWN;NONE 10;DOWN;NONE 10;DOWN;NONE 10;Z;NONE 60");
        int Main = Screen.IndexOf("Back To The Title");
        Assert.True(Screen.IndexOf("Start Game") < Main && Main > 0);
        Assert.Contains("タイトルに戻ります。", Screen);
        Assert.Contains("Start Game", Screen.Substring(Screen.LastIndexOf("Back To The Title")));
    }

    [Fact]
    public void EndGameEndsTheProgram()
    {
        // The script goes on after End Game; Main returns at once without reading the rest.
        string Screen = GameRun.Run("NONE 60;DOWN;NONE 5;Z;NONE 30;Z;NONE 100;DOWN");
        Assert.DoesNotContain("Main Menu", Screen);
    }

    [Fact]
    public void SettingsAreWrittenWhenMissingOrCorruptAndReadWhenValid()
    {
        // Deleting the file makes the next run write the defaults.
        string File = Path.Combine(GameRun.Folder, "setting.dat");
        System.IO.File.Delete(File);
        GameRun.Run("");
        Assert.Contains("BGMVolume=\"70\" EffectVolume=\"70\" UserModeDesign=\"Default\"", System.IO.File.ReadAllText(File));

        System.IO.File.WriteAllText(File, "not xml");
        GameRun.Run("");
        Assert.Contains("BGMVolume=\"70\"", System.IO.File.ReadAllText(File));

        System.IO.File.WriteAllText(File, "<Setting BGMVolume=\"20\" EffectVolume=\"30\" UserModeDesign=\"Antique\" />");
        // LoadSettingData is private and static on TestApplication, so it is found and invoked by
        // reflection.
        var Read = (BlockShooterDX.Setting)typeof(BlockShooterDX.Setting).Assembly.GetType("BlockShooterDX.TestApplication")
            .GetMethod("LoadSettingData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
        var CL = new BlockShooterDX.ContentLoader(Read);
        // The stored 20 and 30 come out of ContentLoader as 40 and 60.
        Assert.Equal(new[] { 40, 60 }, new[] { CL.nBGMMaxVolume, CL.nEffectSoundVolume });
        Assert.Equal(BlockShooterDX.UserModeDesignSelection.Antique, CL.UserModeDesign);
        System.IO.File.Delete(File);
    }
}
