using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TitleOpensTheShopAndStartsGames()
	{
		using (Play play = new Play("SceneMenu"))
		{
			play.Do("click TitleButtonShop");
			Assert.True(play.Active("PanelShop"));
			Assert.False(play.Active("PanelTitle"));
			play.Do("click ShopButtonBack", "click TitleButtonSurvival", "frames 1");
			Assert.Equal("SceneGame", Engine.loadedLevelName);
			Assert.True(GameParam.IsSurvivalMode());
		}
	}
}
