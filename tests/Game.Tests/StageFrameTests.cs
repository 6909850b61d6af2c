using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class StageFrameTests
	{
		[Fact]
		public void TapOpensTheCloseUpAndIsIgnoredBeforeTheStartFadeEnds()
		{
			using (var host = Boot())
			{
				host.Do("load st1", "tap Bench");
				Assert.False(Shown("BenchUp0"));
				Assert.DoesNotContain(Engine.Objects, o => o.name == "TouchBase(Clone)");

				host.Do("send GameManager OpeningGoEnd", "wait 3", "tap Bench");
				Assert.True(Open("Bench"));
				Assert.True(Shown("UpCollider"));
				Assert.True(Shown("UpCloseBtn"));
				Assert.True(Banner("アップ画面バナー"));
				Assert.False(Banner("下段バナー"));
				Assert.Contains(Engine.Objects, o => o.name == "TouchBase(Clone)");
				Assert.True(Logged("Audio plays: タッチ"));
				Transform bench = Obj("Room0").transform.FindChild("Bench");
				Assert.NotEqual(1f, bench.localScale.x);
				host.Do("wait 0.2");
				Assert.Equal(1f, bench.localScale.x);

				// The room behind the close-up is blocked.
				host.Do("tap Window");
				Assert.False(Shown("Text"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ClosingACloseUpGoesBackToItsParentThenToTheRoom()
		{
			using (var host = Stage1())
			{
				host.Do("tap Bench", "tap BenchDown");
				Assert.True(Open("BenchDown"));
				Assert.Equal("ベンチの下をのぞき込んだ", Get<UILabel>("Text").text);
				host.Do("send \"UI Root\" TextUnDisp");
				Assert.True(Open("Bench"));
				Assert.False(Open("BenchDown"));
				Assert.True(Banner("アップ画面バナー"));

				host.Do("send \"UI Root\" GimmicUnDisp");
				Assert.False(Open("Bench"));
				Assert.False(Shown("UpCollider"));
				Assert.True(Shown("LeftBtn"));
				Assert.True(Banner("下段バナー"));
				Assert.False(Banner("アップ画面バナー"));
				Assert.Empty(Engine.Errors);
			}
		}
	}
}
