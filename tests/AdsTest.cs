using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class AdsTest
{
	[Fact]
	public void TheAdConfigReplySetsTheNetworksThatRotateAndTheHouseIconAndDialogAds()
	{
		if (Session.isolate()) return;
		Session.start();
		Assert.Equal("100042", PlayerPrefs.GetString("KEY_SPALS_ID"));
		Assert.Equal(File.ReadAllBytes(Path.Combine(Session.ROOT, "stubs", "adconfig", "house.png")), File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "ads", "houseAd.png")));

		HashSet<string> shown = new HashSet<string>();
		for (int i = 0; i < 6; i++)
		{
			Assert.Single(AdBanners.SHOWN);
			shown.Add(AdBanners.SHOWN[0]);
			Session.play("wait 30");
		}
		Assert.Equal(new HashSet<string> { "nend", "admob phone320x50 BOTTOM" }, shown);
		Assert.Contains("texture icon", Session.screen());

		Session.play("alert Install");
		Assert.Contains("OpenURL http://ads.example/dialog", Session.OUT.ToString());

		Session.play("click btnStart", "click BtnClose", "click btnPause", "click BtnHome", "wait 1");
		Assert.Contains("texture house.png 64,96 512x768", Session.screen());
		Session.play("click 320 480");
		Assert.Contains("OpenURL http://ads.example/house", Session.OUT.ToString());
		Assert.DoesNotContain("texture house.png", Session.screen());
	}
}
