/*
 * Checks the ad setup done at session start, from the default reply or from a reply file. The
 * tests look at what is saved in PlayerPrefs and in the ads folder of the persistent data path,
 * which banners AdBanners.SHOWN lists, and what the screen and output show after clicks and waits.
 * The house-ad tests reach the home screen by clicking start, close, pause and home, then waiting
 * one second.
 */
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
		// The first banner is read before each 30 s wait, at 0, 30, ... 150 s. One banner is up
		// each time, and the six reads see both of these entries and no other.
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

		// On the 640x960 screen the 512x768 house ad is centred: ((640 - 512) / 2, (960 - 768) /
		// 2) = (64, 96).
		Session.play("click btnStart", "click BtnClose", "click btnPause", "click BtnHome", "wait 1");
		Assert.Contains("texture house.png 64,96 512x768", Session.screen());
		// The screen centre falls inside that image, so the click opens the house link and takes
		// the ad off the screen.
		Session.play("click 320 480");
		Assert.Contains("OpenURL http://ads.example/house", Session.OUT.ToString());
		Assert.DoesNotContain("texture house.png", Session.screen());
	}

	/// <summary>
	/// Writes the XML to reply.xml in the folder from Session.newData and returns that path for
	/// Session.start.
	/// </summary>
	static string reply(string xml)
	{
		string file = Path.Combine(Session.newData(), "reply.xml");
		File.WriteAllText(file, xml);
		return file;
	}

	static byte[] image(string folder, string name)
	{
		return File.ReadAllBytes(Path.Combine(folder, name));
	}

	[Fact]
	public void HouseAdsFallBackToTheNextBlockWithAnImageAndIconsArePacked()
	{
		if (Session.isolate()) return;
		Session.start(reply: reply("<HOUSEAD><LINK_URL>ads.example/first</LINK_URL></HOUSEAD>"
			+ "<HOUSEAD2><FREQUENCY>5</FREQUENCY></HOUSEAD2>"
			+ "<HOUSEAD3><IMG_URL>ads.example/icon2.png</IMG_URL><LINK_URL>ads.example/third</LINK_URL></HOUSEAD3>"
			+ "<ICONAD><LINK1_URL>ads.example/one</LINK1_URL><IMG2_URL>ads.example/icon1.png</IMG2_URL><LINK2_URL>ads.example/two</LINK2_URL>"
			+ "<IMG5_URL>ads.example/icon2.png</IMG5_URL></ICONAD>"));
		string ads = Path.Combine(Application.persistentDataPath, "ads");
		string stub = Path.Combine(Session.ROOT, "stubs", "adconfig");
		// HOUSEAD has no image and HOUSEAD2 has neither image nor link, so HOUSEAD3 gives the link
		// and the image. Icon slot 1 has no image and is dropped, while slots 2 and 5 become
		// iconAd0 and iconAd1 with no gap.
		Assert.Equal("ads.example/third", PlayerPrefs.GetString("ADS_HOUSE_ADS_LINK"));
		Assert.Equal(image(stub, "icon2.png"), image(ads, "houseAd.png"));
		Assert.Equal("ads.example/two", PlayerPrefs.GetString("ADS_ICON_ADS_LINK_0"));
		Assert.Equal(image(stub, "icon1.png"), image(ads, "iconAd0.png"));
		Assert.Equal(image(stub, "icon2.png"), image(ads, "iconAd1.png"));
		Assert.False(File.Exists(Path.Combine(ads, "iconAd2.png")));
		Assert.Empty(AdBanners.SHOWN);
	}

	[Fact]
	public void ANetworkWithoutARatioStopsTheRestOfTheReply()
	{
		if (Session.isolate()) return;
		Session.start(reply: reply("<USERID>7</USERID><NEND><APIKEY>k</APIKEY><SPOTID>s</SPOTID></NEND>"
			+ "<ADMOB><PUBLISHERID>p</PUBLISHERID><RATIO>60</RATIO></ADMOB>"
			+ "<HOUSEAD><IMG_URL>ads.example/house.png</IMG_URL></HOUSEAD>"));
		Session.play("wait 1");
		// NEND has no RATIO, so one ArgumentNullException is recorded. The USERID before it is
		// saved, and the ADMOB and house-ad blocks after it take no effect.
		Assert.Equal("7", PlayerPrefs.GetString("KEY_SPALS_ID"));
		Assert.IsType<System.ArgumentNullException>(Assert.Single(Engine.ERRORS));
		Assert.DoesNotContain("admob: init", Session.OUT.ToString());
		Assert.Empty(AdBanners.SHOWN);
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "ads", "houseAd.png")));
	}

	[Fact]
	public void AHouseAdWaitsTheFrequencyOfTheReplyAfterTheLastOne()
	{
		if (Session.isolate()) return;
		// The reply's FREQUENCY is 60 minutes; the last house ad showed a minute ago.
		Session.start(Session.savedProfile("KEY_LAST_HOUSE_ADS_TIME", System.DateTime.Now.AddMinutes(-1).Ticks));
		Session.play("click btnStart", "click BtnClose", "click btnPause", "click BtnHome", "wait 1");
		Assert.Contains("button btnStart ", Session.screen());
		Assert.DoesNotContain("texture house.png", Session.screen());
	}

	[Fact]
	public void TheHouseAdsCloseButtonClosesItWithoutOpeningIt()
	{
		if (Session.isolate()) return;
		Session.start();
		Session.play("click btnStart", "click BtnClose", "click btnPause", "click BtnHome", "wait 1", "click btnHouseAdsClose");
		Assert.DoesNotContain("texture house.png", Session.screen());
		Assert.DoesNotContain("OpenURL http://ads.example/house", Session.OUT.ToString());
		Session.play("click btnStart");
		Assert.Equal(Game.STATE_PLAY, Session.game.myGameState);
	}
}
