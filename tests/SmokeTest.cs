using Xunit;

public class SmokeTest : GameTest
{
    [Fact]
    public void FirstLoginGrantsStarterPack()
    {
        Login();
        Assert.Equal(2000, Wealth.Instance.Gold);
    }
}
