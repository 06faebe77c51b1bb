/*
 * Checks that XMLStage.Load reads a saved stage while another stream keeps the same file open for
 * reading.
 */
using System.IO;
using XMLSystem;
using Xunit;

public class XMLStageTests
{
    [Fact]
    public void AStageIsReadWhileAnotherProgramReadsItToo()
    {
        string sFile = Path.Combine(Path.GetTempPath(), "XMLStageTests.xml");
        new XMLStage { Length = 900 }.Save(sFile);
        using (File.OpenRead(sFile))
        {
            Assert.Equal(900, XMLStage.Load(sFile).Length);
        }
    }
}
