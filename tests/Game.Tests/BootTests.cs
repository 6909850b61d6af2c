/*
 * Checks how the game starts. Each test boots the game, either through GameHost or through
 * Program.Main with scripted console input, and then reads the settings left in PlayerPrefs, the
 * requests the host's server recorded, and the lines in Engine.Errors. The first test uses the
 * served settings as they are. The second points the start at a closed port through
 * GAME_SERVER_URL. The third spoils one value in the ad block of the served settings. Parallel
 * runs are turned off for the assembly because the tests share static PlayerPrefs, Engine state,
 * environment variables and the console.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public class BootTests
	{
		[Fact]
		public void BootWithTheServerStoresItsSettingsAndReachesTitle()
		{
			using (var host = new GameHost())
			{
				host.Boot();

				Assert.Equal("Title", Application.loadedLevelName);
				Assert.Equal("adon", PlayerPrefs.GetString("adenable"));
				Assert.Equal("nend", PlayerPrefs.GetString("bannermode"));
				Assert.Equal("nend", PlayerPrefs.GetString("rectanglemode"));
				Assert.Equal("nend,goodad", PlayerPrefs.GetString("interstitialmode"));
				Assert.Equal(30, PlayerPrefs.GetInt("actadRate"));
				Assert.Equal("com.example.gallery", PlayerPrefs.GetString("actadPackage"));
				Assert.Equal("https://store.example/app?from=line", PlayerPrefs.GetString("lineurl"));
				Assert.Equal("https://store.example/app?from=review", PlayerPrefs.GetString("reviewurl"));
				Assert.Equal(20, PlayerPrefs.GetInt("toolpos"));
				Assert.Equal(15, PlayerPrefs.GetInt("interstitialmenurate"));
				Assert.Equal(50, PlayerPrefs.GetInt("interstitialselectrate"));
				// The hash is made during boot, so only its length is fixed. The launch log
				// request below must carry this same value, which ties the stored hash to what was
				// sent.
				string hash = PlayerPrefs.GetString("hash");
				Assert.Equal(32, hash.Length);
				Assert.Contains(host.Server.Requests, r => r.StartsWith("installcheck.php?aid="));
				Assert.Contains(host.Server.Requests, r => r.StartsWith("log.php hash=" + hash + "&os=android&launch=1"));
				// Boot must leave exactly one object holding an AdManager, so a second one made by
				// the title scene would fail here.
				Assert.Single(Engine.Objects, o => o.GetComponent<AdManager>() != null);
				// The title's fade child must be inactive once boot has settled, so nothing covers
				// the title screen.
				Assert.False(GameObject.Find("Title").transform.FindChild("FeadOutBG").gameObject.activeSelf);
				Assert.Contains("下段バナー", Singleton<AdManager>.Instance.Banners);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void BootWithNoServerAnsweringFallsBackAndReachesTitle()
		{
			// The user points the start at a port where nothing listens.
			var port = new TcpListener(IPAddress.Loopback, 0);
			port.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
			port.Stop();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
			TextWriter console = Console.Out;
			var output = new StringWriter();
			// Main reads its commands from this input: look prints the scene, whose text is
			// searched for the title, and quit ends the run. The output is captured for that
			// search.
			Console.SetIn(new StringReader("look\nquit\n"));
			Console.SetOut(output);
			try
			{
				Program.Main(new string[0]);
			}
			finally
			{
				// Restored in finally so that a failing Main still leaves the real console and no
				// server override for the next test.
				Console.SetOut(console);
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
			}
			Assert.Contains("Title at", output.ToString());
			// An empty BaseURL shows that the start gave up on the server. The asserts below then
			// expect the built-in settings: rate 0, the default package, links without a query,
			// and no toolpos at all.
			Assert.Equal(string.Empty, ServerExamination.BaseURL);
			Assert.Equal("adon", PlayerPrefs.GetString("adenable"));
			Assert.Equal("nend", PlayerPrefs.GetString("interstitialmode"));
			Assert.Equal("com.app.supp.aaaaaa", PlayerPrefs.GetString("actadPackage"));
			Assert.Equal(0, PlayerPrefs.GetInt("actadRate"));
			Assert.Equal("https://store.example/app", PlayerPrefs.GetString("lineurl"));
			Assert.Equal("https://store.example/app", PlayerPrefs.GetString("reviewurl"));
			Assert.False(PlayerPrefs.HasKey("toolpos"));
			Assert.Single(Engine.Objects, o => o.GetComponent<AdManager>() != null);
			Assert.Contains(Engine.Errors, e => e.StartsWith("LoadXML Err!!!"));
		}
	

		[Fact]
		public void ABadAdBlockFallsBackOnItsOwnAndKeepsTheGameSettings()
		{
			using (var host = new GameHost())
			{
				// Only actadrate is made non-numeric. The test expects just the ad block (rate and
				// package) to fall back and log its error, while interstitialmode, lineurl and
				// toolpos keep the served values.
				host.Server.Settings = host.Server.Settings.Replace("<actadrate>30</actadrate>", "<actadrate>often</actadrate>");
				host.Boot();

				Assert.Equal("nend,goodad", PlayerPrefs.GetString("interstitialmode"));
				Assert.Equal(0, PlayerPrefs.GetInt("actadRate"));
				Assert.Equal("com.app.supp.aaaaaa", PlayerPrefs.GetString("actadPackage"));
				Assert.Equal("https://store.example/app?from=line", PlayerPrefs.GetString("lineurl"));
				Assert.Equal(20, PlayerPrefs.GetInt("toolpos"));
				Assert.Contains(Engine.Errors, e => e.StartsWith("AppliSetting Err!!!"));
				Assert.Equal("Title", Application.loadedLevelName);
			}
		}
	}
}
