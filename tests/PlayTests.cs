using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void ChallengeLevelOneCanBeWon()
	{
		OpenLevel("1.BtnChallenge");
		float took = PlayToEnd();
		System.Console.WriteLine("took " + took);
		Assert.Equal("Level complete", Text("SceneGameOver/Title"));
	}
}
