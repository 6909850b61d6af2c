using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class Room1stTests
	{
		[Fact]
		public void Room1stPlayedThrough()
		{
			using (var host = Boot("1st"))
			{
				// The sink: the water runs and stops; with the cap on, the basin fills and empties when it comes off.
				SpriteRenderer basin = Get<SpriteRenderer>("SinkCapSprite");
				host.Do("tap Sink", "tap Tap");
				Assert.True(Shown("SinkWater"));
				Assert.False(Shown("Cap0"));
				host.Do("tap Tap", "tap Cap1");
				Assert.Equal(0f, basin.color.a);
				Assert.False(Shown("SinkWater"));
				Assert.True(Shown("Cap0"));
				host.Do("tap Tap", "wait 0.4");
				Assert.InRange(basin.color.a, 0.2f, 0.8f);
				Assert.False(Obj("Tap").collider2D.enabled);
				host.Do("wait 0.7");
				Assert.Equal(1f, basin.color.a);
				host.Do("tap Cap0", "wait 1.1");
				Assert.Equal(0f, basin.color.a);
				Assert.True(Shown("Cap1"));
				Assert.True(Obj("Tap").collider2D.enabled);

				// The toilet: the cover both ways, then the lever bounces and flushes, dead until the bowl refills.
				SpriteRenderer[] bowl = { Get<SpriteRenderer>("ToiletWater0"), Get<SpriteRenderer>("ToiletWater1") };
				host.Do(Back, "tap Toilet", "tap Cover1");
				Assert.True(Shown("Cover0"));
				Assert.False(Shown("Cover1"));
				host.Do("tap Cover0", "tap Code");
				Assert.True(Shown("Cover1"));
				Assert.True(Obj("Code").transform.localScale.x > 1f);
				host.Do("wait 0.6", "tap Code");
				Assert.Equal(1f, bowl[1].color.a);
				Assert.Equal(1f, Obj("Code").transform.localScale.x);
				host.Do("wait 2");
				Assert.Equal(0f, bowl[0].color.a);
				Assert.Equal(0f, bowl[1].color.a);
				Assert.False(Obj("Code").collider2D.enabled);
				host.Do("wait 1.5");
				Assert.Equal(1f, bowl[0].color.a);
				Assert.True(Obj("Code").collider2D.enabled);

				// The tank cover lifts tilted and goes back; the pillow lifts and goes back in the room.
				Transform cover = Obj("TankCover").transform, pillow = Obj("Pillow").transform;
				host.Do(Back, "tap Tank", "tap TankCover");
				Assert.Equal(new Vector3(0f, 1.58f), cover.localPosition);
				Assert.Equal(355f, cover.localRotation.eulerAngles.z);
				host.Do("tap TankCover", Back, "tap Pillow");
				Assert.Equal(Vector3.zero, cover.localPosition);
				Assert.Equal(3.7f, pillow.localPosition.y);
				Assert.False(Shown("UpCollider"));
				host.Do("tap Pillow");
				Assert.Equal(0f, pillow.localPosition.y);

				// The sheet turns back and is laid again; the hole cover comes off the hole.
				host.Do("tap Bed_B", "tap Sheet0");
				Assert.True(Shown("Sheet1"));
				Assert.False(Shown("Sheet0"));
				host.Do("tap Sheet1");
				Assert.True(Shown("Sheet0"));
				host.Do(Back, "tap Hole");
				Assert.False(Shown("HoleInside"));
				host.Do("tap HoleCover");
				Assert.True(Shown("HoleInside"));

				// The rest open their views; the chair's and the table's parts open closer views.
				foreach (string path in new[] { "Chair Chair2", "Table TableTop", "Table TableLeft", "Table TableCenter", "Table TableRight", "Trush", "Pipe", "Window", "Bed_T", "Poster" })
				{
					host.Do(Back);
					foreach (string up in path.Split(' '))
					{
						host.Do("tap " + up);
						Assert.True(Open(up));
					}
				}
				Assert.Null(Text());
				Assert.Empty(Engine.Errors);

				// A call from outside whose argument the method can't take is logged, and play goes on.
				host.Do("send GameManager ItemGet x", Back, "tap Window");
				Assert.True(Open("Window"));
				Assert.Single(Engine.Errors, e => e.StartsWith("Failed to call function ItemGet of class GameManager"));
			}
		}
	}
}
