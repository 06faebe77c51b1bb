using Xunit;

public class XMLStageTests
{
    [Fact]
    public void Placeholder() { }
}
