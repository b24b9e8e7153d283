using Xunit;
public class SmokeTest : PlayTest
{
	[Fact]
	public void FirstStartShowsTutorialZero()
	{
		Load("Main");
		Assert.Contains("ようこそ", Text("tutorialText"));
		Assert.Equal("8部", Text("LeagueRank"));
	}
}
