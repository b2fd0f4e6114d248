/*
 * Checks the main menu shop: coupon codes are sent to a local CouponServer the test starts, and
 * buying hearts is refused. Every case starts from a profile with no coins, so any hearts granted
 * show up in PlayerPrefs.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using static Game;

// the main menu's shop (MainUI): coupon codes through the coupon server stand-in, hearts through the billing stand-in
public class ShopTests
{
	/// <summary>
	/// Shared by both tests; coins at 0 means the player has no hearts.
	/// </summary>
	private static readonly object[] outOfHearts = { "max_level", 2, "coins", 0, "rate", 1, "like", 1, "share", 1, "locale", "EN" };

	/// <summary>
	/// The menu is restarted from the same profile for every code, so coins go back to 0 before
	/// each attempt; the reply shown must equal the formatted localized answer.
	/// </summary>
	private static void Coupon(string code, string answer)
	{
		Start("main", outOfHearts);
		Do("wait 2", "click ui_coupon", "wait 2.5", "type " + code, "wait 1");
		Assert.Equal(Butler.FormatString(LocaleSet.dir[answer], 20), Text("txt_output"));
	}

	[Fact]
	public void ACouponCodeTheServerKnowsGivesFreeHeartsOnceAndOthersAreRefused()
	{
		// Binding to port 0 gets a free port from the system, which is released again so the
		// coupon server can listen on it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		CouponServer server = new CouponServer(port);
		// Sends the game's web requests to the local server; the finally block clears it again.
		Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "127.0.0.1:" + port);
		try
		{
			server.Issue("DOG123");
			Coupon("DOG123", "main_code_success");
			Assert.Equal(1, PlayerPrefs.GetInt("free"));
			Assert.Equal(3, PlayerPrefs.GetInt("coins"));
			Assert.Null(GameObject.Find("btn_coupon"));
			// A code that has already been used is refused, and so is one the server never issued.
			Coupon("DOG123", "main_code_fail");
			Coupon("CAT456", "main_code_fail");
			Assert.Equal(0, PlayerPrefs.GetInt("coins"));
			Coupon("DOG", "main_code_short");
			// With the server stopped the request fails, which must show the error message rather
			// than the refusal.
			server.Stop();
			Coupon("DOG123", "main_code_error");
		}
		finally
		{
			Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null);
			server.Stop();
		}
	}

	[Fact]
	public void BuyingHeartsIsRefusedByTheStore()
	{
		Start("main", outOfHearts);
		Do("wait 2", "click ui_iap2", "wait 1");
		Assert.Equal(Butler.FormatString(LocaleSet.dir["main_error"], 20), Text("txt_output"));
		// After the refusal the camera target is still mrk10 and no coins were added.
		Assert.Equal("mrk10", GameControl.camScript.target.name);
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
	}
}
