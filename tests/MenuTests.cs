using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void StartOpensTheGarageAndMoreGamesItsAddress() {
		// Opening a link is seen only as printed text, captured from the console.
		Assert.Contains("OpenURL: https://play.google.com/store/apps", Printed(() => Run("click MoreGames")));
		Run("click Start");
		Assert.Equal(2, Host.scene);
	}
}
