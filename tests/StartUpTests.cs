using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartUpTests
{
	[Fact]
	public void StartsAtTheMenu()
	{
		SceneBuilder.Start(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".json"));
		AppController app = GameObject.Find("1.AppController").GetComponent<AppController>();
		Assert.Equal(AppController.eScenes._eSceneMenu, app._eActualScene);
	}
}
