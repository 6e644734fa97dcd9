using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Disclaimer_opens_three_seconds_after_a_first_start_and_agreeing_closes_and_saves_it()
    {
        Start("Menu");
        Run("wait 2.9");
        Assert.False(Shown("disclaimer"));
        Run("wait 0.2");
        Assert.True(Shown("disclaimer"));
        Run("DisclaimerHandler.OnButton Agree");
        Assert.False(Shown("disclaimer"));
        Assert.Equal((1, 1, 0), (Pref("disclaimerdone"), Pref("disclaimeryes"), Pref("disclaimerno")));
    }
}
