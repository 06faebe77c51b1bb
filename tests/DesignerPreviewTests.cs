using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

// Preview starts BlockShooter.exe from the working folder; the game inherits this process's
// standard input and output, so for the run they are pointed at a key script and a file.
public partial class DesignerTests
{
    [DllImport("libc")] static extern int dup(int fd);
    [DllImport("libc")] static extern int dup2(int fd, int to);

    [Fact]
    public void PreviewPlaysTheSavedStageInTheGameAndDeletesItOrDoesNothingWithoutTheGame()
    {
        string old = Environment.CurrentDirectory, keys = Tmp(), shown = Tmp();
        string empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        File.WriteAllText(keys, "NONE 70\n");
        using var m = Open();
        NewStage(m, "1000");
        Environment.CurrentDirectory = GameRun.Folder;
        BlockShooterDX.TestApplication.SaveSettingData(new BlockShooterDX.Setting()); // the game writes one when missing
        var before = Directory.GetFiles(GameRun.Folder);
        try
        {
            Environment.CurrentDirectory = empty;
            Menu(m, "Block Shooterで実行");
            Assert.Empty(Directory.GetFileSystemEntries(empty));
            Environment.CurrentDirectory = GameRun.Folder;
            using (var i = File.OpenRead(keys))
            using (var o = File.Create(shown))
            {
                int in0 = dup(0), out1 = dup(1);
                dup2((int)i.SafeFileHandle.DangerousGetHandle(), 0);
                dup2((int)o.SafeFileHandle.DangerousGetHandle(), 1);
                Menu(m, "Block Shooterで実行");
                dup2(in0, 0);
                dup2(out1, 1);
            }
        }
        finally { Environment.CurrentDirectory = old; }
        Assert.True(m.Visible);
        Assert.Equal(before, Directory.GetFiles(GameRun.Folder));
        // "Ready?" is drawn only by a stage loaded from the file given to the game.
        Assert.Contains("Ready?", File.ReadAllText(shown));
    }
}
