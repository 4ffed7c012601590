using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void BootOpensTheStartMenu()
	{
		Host.Start();
		Assert.Equal("boot", Host.scene);
		Host.Frames(0.1f);
		Assert.Equal("start", Host.scene);
		Assert.NotNull(GameObject.Find("levelSelect"));
	}
}
