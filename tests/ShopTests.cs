/*
 * Plays the shop as a player would: with 100 saved stars, buying character 3 costs 85 and selects
 * it. Character 4 then shows "Not enough stars" and stays locked. Reselecting a character costs
 * nothing, and the chosen character's sprite is used in play.
 */
using Host;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void TheShopSellsCharactersForStarsAndSelectsThem()
	{
		// Saved before Start so the shop reads the balance at start-up.
		SelectionData.SaveEarnedStars(100);
		Start();
		Tap("4.BtnShop");
		Assert.Equal("100", Text("EarnedStars"));
		Tap("3.Character");
		Assert.Equal("15", Text("EarnedStars"));
		Assert.True(Find<ButtonCharacter>("3.Character").IsCharacterUnlocked());
		Assert.Equal(2, SelectionData.LoadSelectedCharacter());
		Commands.Tap("4.Character");
		Wait(0.2f);
		Assert.Equal("Not enough stars", Text("WinMessage/Text"));
		Assert.False(Find<ButtonCharacter>("4.Character").IsCharacterUnlocked());
		Assert.Equal("15", Text("EarnedStars"));
		Wait(1.5f);
		Tap("1.Character");
		Assert.Equal(0, SelectionData.LoadSelectedCharacter());
		Tap("3.Character");
		Assert.Equal(2, SelectionData.LoadSelectedCharacter());
		Assert.Equal("15", Text("EarnedStars"));
		SceneShop shop = Find<SceneShop>("SceneShop");
		// Hide and Show each set their trigger on the bottom panel's animator.
		shop.Hide();
		Wait(0.1f);
		Assert.Equal("hide", Find<Animator>("BottomPanel").lastTrigger);
		shop.Show();
		Wait(0.1f);
		Assert.Equal("show", Find<Animator>("BottomPanel").lastTrigger);
		Tap("SceneShop/BtnBack");
		OpenLevel("1.BtnChallenge");
		Assert.Equal("player/2", Find<tk2dSprite>("MainCharacter/Sprite").spriteName);
	}
}
