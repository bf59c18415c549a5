using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play {

	[Fact]
	public void EscapeClosesTheTopLayerThenOffersToExit() {
		Do("press MenuController gotoPlayMenu", "press MenuController gotoLevel1");
		Assert.Contains("canvases: PlayCanvas", Do("escape"));
		Assert.Contains("canvases: FirstMenu", Do("escape"));
		Assert.Contains("Exitter", Do("escape"));
		Assert.DoesNotContain("Exitter", Do("press MenuController Exit false"));
		Do("escape");
		Assert.Equal("quit", Do("press MenuController Exit true"));
	}
}
