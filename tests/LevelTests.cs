/*
 * Plays level scenes through their scripts. GameTest.Level loads a level, builds it with
 * HostScenes and starts it. Each test then adds pieces, drives contacts with Host.Touch and
 * Host.Part, advances frames, and asserts on the ball's body, the HUD texts, popups and saved
 * data. Piece gives every extra piece a collider, an Animator, a SpriteRenderer and a
 * ParticleSystem before adding the tested component, so scripts that look these up find them.
 * Spawn instantiates prefabs, whose copies get "(Clone)" names that GameObject.Find uses later.
 * Logged captures console output, where the scripts write events such as level_complete.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Resources.Load is given the path under "Prefabs/", and the instance takes the given position
	/// with no rotation.
	/// </summary>
	static GameObject Spawn(string prefab, Vector3 at)
	{
		return Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + prefab), at, Quaternion.identity);
	}

	/// <summary>
	/// The trigger flag and tag go on the new object; T is added last by HostScenes.Add together
	/// with the optional setter.
	/// </summary>
	static GameObject Piece<T>(string name, Vector3 at, System.Action<T> set = null, bool trigger = false, string tag = "Untagged") where T : Component
	{
		return HostScenes.Make(name, go =>
		{
			go.transform.position = at;
			go.AddComponent<BoxCollider2D>().isTrigger = trigger;
			go.AddComponent<Animator>();
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<ParticleSystem>();
			HostScenes.Add(go, set);
		}, null, tag);
	}

	/// <summary>
	/// Every object found is deactivated, so the next GameObject.Find moves on to another one and
	/// the loop stops when none is left. Example: after Count returns 1, that bullet stays
	/// inactive, so a later Count sees only the newer bullets. The objects are left inactive
	/// afterwards.
	/// </summary>
	static int Count(string name)
	{
		int n = 0;
		for (GameObject g; (g = GameObject.Find(name)) != null; n++) g.SetActive(false);
		return n;
	}

	[Fact]
	public void J5_BallControl()
	{
		HostScenes.Level level = Level();
		Host.Press(KeyCode.RightArrow);
		// At 60 frames of holding right, the ball is expected to roll at 11 to 13.5 along x, with
		// the camera up to 1.5 behind it and 0.5 to 1.5 above it.
		HostScenes.Play(level, 60);
		Assert.InRange(level.body.velocity.x, 11f, 13.5f);
		Vector3 ball = level.ball.transform.position, camera = level.camera.transform.position;
		Assert.InRange(camera.x, ball.x - 1.5f, ball.x);
		Assert.InRange(camera.y, ball.y + 0.5f, ball.y + 1.5f);
		Assert.True(level.ball.GetComponent<TrailRenderer>().positionCount > 0);

		Host.Release(KeyCode.RightArrow);
		// After the key is let go, 120 frames are expected to slow the ball nearly to rest and
		// empty the trail.
		HostScenes.Play(level, 120);
		Assert.InRange(level.body.velocity.x, 0f, 0.2f);
		Assert.Equal(0, level.ball.GetComponent<TrailRenderer>().positionCount);

		Host.Press(KeyCode.Space);
		HostScenes.Play(level, 1);
		Assert.Equal(BallControls.JUMP_SPEED, level.body.velocity.y);
		Host.Release(KeyCode.Space);
		// Releasing space cuts the climb: one frame later the upward speed is expected between 12
		// and 13.7, below JUMP_SPEED.
		HostScenes.Play(level, 1);
		Assert.InRange(level.body.velocity.y, 12f, 13.7f);
		Host.Press(KeyCode.Space);
		HostScenes.Play(level, 1);
		// A second press while airborne must not restart the jump, so the speed stays below 13.7.
		Assert.True(level.body.velocity.y < 13.7f);
		Host.Release(KeyCode.Space);

		// Jumping stays allowed for a moment after leaving the ground, not longer.
		HostScenes.Play(level, 120);
		Assert.True(level.onGround);
		Host.Part(level.ball, level.ground);
		// Three frames after parting from the ground, a jump still gives JUMP_SPEED.
		Host.Frames(3);
		Host.Press(KeyCode.Space);
		Host.Frame();
		Assert.Equal(BallControls.JUMP_SPEED, level.body.velocity.y);
		Host.Release(KeyCode.Space);
		level.onGround = false;
		HostScenes.Play(level, 120);
		Host.Part(level.ball, level.ground);
		// Eight frames after parting, the press gives no jump and the ball is already falling.
		Host.Frames(8);
		Host.Press(KeyCode.Space);
		Host.Frame();
		Assert.True(level.body.velocity.y < 0);
	}

	[Fact]
	public void J5_TouchOverlayAndCamera()
	{
		PlayerPrefs.SetFloat(Constants.CONTROLS_SCALE, 1.5f);
		PlayerPrefs.SetFloat(Constants.CONTROLS_ALPHA, 0.25f);
		HostScenes.Level level = Level();
		TouchOverlayScript overlay = level.overlay;
		// With CONTROLS_SCALE at 1.5, the expected sizes are 150 by 300 for the left arrow and 300
		// by 300 for the jump button; with CONTROLS_ALPHA at 0.25, the right arrow's alpha is
		// expected at 0.75.
		Assert.Equal(new Vector2(150, 300), overlay.leftImage.rectTransform.sizeDelta);
		Assert.Equal(new Vector2(300, 300), overlay.JumpImage.rectTransform.sizeDelta);
		Assert.Equal(0.75f, overlay.rightImage.color.a);

		overlay.LeftArrow(null);
		HostScenes.Play(level, 30);
		Assert.True(level.body.velocity.x < -5);
		overlay.ReleaseLeftArrow();
		overlay.RightArrow();
		HostScenes.Play(level, 30);
		Assert.True(level.body.velocity.x > 0);
		overlay.ReleaseRightArrow();
		overlay.Jump();
		HostScenes.Play(level, 1);
		Assert.Equal(BallControls.JUMP_SPEED, level.body.velocity.y);
		overlay.ReleaseJump();
		HostScenes.Play(level, 1);
		Assert.True(level.body.velocity.y < 14);

		// Fast balls zoom the camera out; it shakes when asked.
		level.body.velocity = new Vector2(30, 0);
		// At a speed of 30, one 0.02-second frame is expected to widen the orthographic size to
		// about 5.15.
		Host.Frame(0.02f);
		Assert.InRange(Camera.main.orthographicSize, 5.14f, 5.16f);
		level.body.velocity = Vector2.zero;
		CameraScript camera = level.camera.GetComponent<CameraScript>();
		camera.isShake = true;
		Host.Frame(0.02f);
		Assert.True(camera.isShaking);
		// Twenty frames of 0.02 seconds (0.4 seconds) end the shake, and the size is expected back
		// at about 5 once the ball is still.
		Host.Frames(20, 0.02f);
		Assert.False(camera.isShaking);
		Assert.InRange(Camera.main.orthographicSize, 4.99f, 5.01f);
	}

	[Fact]
	public void J6_Collecting()
	{
		HostScenes.Level level = Level();
		HostScenes.Pass(level, level.coins[0]);
		Assert.Equal("1", level.coinText.text);
		Assert.False(level.coins[0].activeSelf);
		// The coin was deactivated on the first pass, so passing its spot again adds nothing.
		HostScenes.Pass(level, level.coins[0]);
		Assert.Equal("1", level.coinText.text);

		level.coins[1].GetComponent<CoinScript>().superCoinValue = 3;
		// A superCoinValue of 3 raises the total from 1 to 4.
		HostScenes.Pass(level, level.coins[1]);
		Assert.Equal("4", level.coinText.text);

		PanelStarsScript panel = level.starsPanel.GetComponent<PanelStarsScript>();
		HostScenes.Pass(level, level.stars[1]);
		Assert.False(level.stars[1].activeSelf);
		// The first star collected lights star1 whichever star it was, so passing stars[1] first
		// gives true, false, false.
		Assert.Equal(new[] { true, false, false }, new[] { panel.star1, panel.star2, panel.star3 }.Select(s => s.GetComponent<Image>().enabled));
		HostScenes.Pass(level, level.stars[0]);
		HostScenes.Pass(level, level.stars[2]);
		Assert.True(panel.star3.GetComponent<Image>().enabled);
		Assert.Equal(3, LevelControl.GetInstance().levelData.numStars);
	}

	[Fact]
	public void J7_CheckpointsAndRestart()
	{
		HostScenes.Level level = Level();
		PlayerData data = StorageControl.instance.playerData;
		// The level starts with 2 shields in the player data.
		Assert.Equal(2, data.totalShields);
		Popup popup = HostScenes.Make("PopupPausa", go => go.AddComponent<PopupPausa>()).GetComponent<Popup>();
		HostScenes.Pass(level, level.coins[0]);
		HostScenes.Pass(level, level.checkpoint);
		// Passing the checkpoint moves the start point onto it and shows its dot.
		Assert.Equal(level.checkpoint.transform.position, level.startPoint.transform.position);
		Assert.True(level.checkpoint.transform.Find(CheckPointScript.CHECKPOINT_DOT).GetComponent<SpriteRenderer>().enabled);
		HostScenes.Pass(level, level.coins[2]);
		HostScenes.Pass(level, level.stars[0]);
		level.ball.transform.position = new Vector3(15, HostScenes.BALL_RADIUS, 0);

		// Restarting after the checkpoint keeps what was taken before it (the first coin, "1") and
		// restores the coin and star taken after it. The ball goes back to the checkpoint and one
		// stored shield (2 to 1) is spent to turn the shield on.
		popup.Restart();
		Assert.Equal("1", level.coinText.text);
		Assert.False(level.coins[0].activeSelf);
		Assert.True(level.coins[2].activeSelf && level.stars[0].activeSelf);
		Assert.Equal(level.checkpoint.transform.position, level.ball.transform.position);
		Assert.Equal(1, data.totalShields);
		Assert.True(level.controls.isShield1);
	}

	[Fact]
	public void TotalResetWithoutCheckpoint()
	{
		HostScenes.Level level = Level();
		// The wheel's gravity is zeroed, so only the velocity set below moves it away from (-5,
		// 0.5) before the restart.
		GameObject wheel = Piece<WheelEnemy>("wheel", new Vector3(-5, 0.5f, 0), null, false, Constants.WHEEL_ENEMY);
		wheel.AddComponent<Rigidbody2D>().gravityScale = 0;
		GameObject mine = Piece<Mine>("mine", new Vector3(30, 0.5f, 0), null, true, Constants.MINE);
		Popup popup = HostScenes.Make("PopupPausa", go => go.AddComponent<PopupPausa>()).GetComponent<Popup>();
		HostScenes.Pass(level, level.coins[0]);
		HostScenes.Pass(level, level.stars[0]);
		wheel.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
		Host.Touch(mine, level.ground);
		HostScenes.Play(level, 60);
		// After the mine touches the ground and 60 frames pass, its sprite is expected to be null.
		Assert.Null(mine.GetComponent<SpriteRenderer>().sprite);
		level.ball.transform.position = new Vector3(15, HostScenes.BALL_RADIUS, 0);

		// With no checkpoint, a restart clears the coin count to "0", restores the collectables,
		// puts the wheel back at its start, shows the mine as "mineoff" and puts the ball at (0,
		// BALL_RADIUS).
		popup.Restart();
		Assert.Equal("0", level.coinText.text);
		Assert.True(level.coins[0].activeSelf && level.stars[0].activeSelf);
		Assert.Equal(new Vector3(-5, 0.5f, 0), wheel.transform.position);
		Assert.Equal(Resources.Load<Sprite>("Sprites/mineoff"), mine.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(new Vector3(0, HostScenes.BALL_RADIUS, 0), level.ball.transform.position);

		HostScenes.Pass(level, level.checkpoint);
		// RestartFromOriginalPosition is expected to turn off the checkpoint dot and leave the
		// ball on the start point.
		level.controls.RestartFromOriginalPosition();
		Assert.False(level.checkpoint.transform.Find(CheckPointScript.CHECKPOINT_DOT).GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(level.ball.transform.position, level.startPoint.transform.position);
	}

	[Fact]
	public void J8_Hurt()
	{
		HostScenes.Level level = Level();
		Vector3 at = level.ball.transform.position;
		GameObject wheel = Piece<WheelEnemy>("wheel", at);
		wheel.AddComponent<Rigidbody2D>();
		var hurters = new List<GameObject>
		{
			level.spikes, Piece<SpikesEnd>("spikesend", at), Piece<RotatingSpike>("rotatingspike", at),
			Piece<BlockEnemyScript>("blockenemy", at, null, true), Spawn("bullet", at), Spawn("roundbullet", at), wheel,
			Spawn("ballenemy", at), Spawn("ballenemysmall", at), Piece<Mine>("mine", at + new Vector3(0.5f, 0, 0), null, true)
		};
		// Index 7 is "ballenemy"; J10 shows that a lifeTime of 0 ends one, and 100 keeps it in
		// place for this loop.
		hurters[7].GetComponent<BallEnemyScript>().lifeTime = 100;
		Host.Frame();
		GameObject particle = level.controls.secondParticle;
		foreach (GameObject hurter in hurters)
		{
			level.controls.isShield1 = true;
			Host.Touch(level.ball, hurter);
			// Every hurter except the mine is expected to hurt the ball within one frame; the
			// mine, offset 0.5 along x, is given 40 frames to explode.
			HostScenes.Play(level, hurter.name == "mine" ? 40 : 1);
			Assert.True(particle.activeSelf, hurter.name);
			Assert.False(level.controls.isShield1);
			Host.Part(level.ball, hurter);

			// Invulnerable for a while: a hit then changes nothing.
			HostScenes.Pass(level, level.spikes);
			Assert.Equal(2f, level.body.gravityScale);
			HostScenes.Play(level, 130);
			Assert.False(particle.activeSelf);
		}
	}

	[Fact]
	public void HurtWithoutShieldOpensReviveOncePerRestart()
	{
		HostScenes.Level level = Level();
		level.controls.isShield1 = false;
		// With no shield, a hit is expected to zero gravity and hide the ball within 30 frames,
		// and to open the revive popup only after 40 frames more (70 in all). That popup stops
		// time and logs no level_fail.
		string log = Logged(() => { level.controls.hurt(); HostScenes.Play(level, 30); });
		Assert.Equal(0f, level.body.gravityScale);
		Assert.Equal(0f, level.ball.GetComponent<SpriteRenderer>().color.a);
		Assert.True(PopupManager.popupRevive == null);
		HostScenes.Play(level, 40);
		Assert.True(PopupManager.popupRevive.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.DoesNotContain("level_fail", log);

		PopupManager.popupRevive.SetActive(false);
		TimeControl.ResumeGame();
		HostScenes.Play(level, 130);
		// The revive was already used, so the second hit opens game over and logs level_fail.
		log = Logged(() => { level.controls.hurt(); HostScenes.Play(level, 70); });
		Assert.True(PopupManager.popupGameOver.activeSelf);
		Assert.Contains("level_fail", log);

		// Restarting from game over resets timeScale to 1 and offers the revive again on the next
		// hit.
		PopupManager.popupGameOver.GetComponent<PopupGameOver>().Restart();
		Assert.Equal(1f, Time.timeScale);
		level.controls.isShield1 = false;
		HostScenes.Play(level, 320);
		level.controls.hurt();
		HostScenes.Play(level, 70);
		Assert.True(PopupManager.popupRevive.activeSelf);
	}

	[Fact]
	public void J9_BumpersLaunchersAndBelts()
	{
		HostScenes.Level level = Level();
		Vector3 at = level.ball.transform.position;
		GameObject bumper = Piece<BumperScript>("bumper", at + new Vector3(-0.5f, -0.3f, 0));
		GameObject side = Piece<SideBumperScript>("sidebumper", at, s => s.isLeft = false, true);
		GameObject launcher = Piece<LauncherScript>("launcher", at, null, true);
		GameObject flipper = Piece<FlipperScript>("flipper", at, null, true);
		flipper.AddComponent<HingeJoint2D>();
		GameObject vent = Piece<Airvent>("airvent", at, null, true);
		GameObject belt = Piece<TreadmillScript>("treadmill", new Vector3(at.x, -0.5f, 0));
		GameObject ramp = Piece<RampScript>("ramp", at);
		// One 0.02-second frame sets the flipper's idle motor speed of 1000.
		Host.Frame(0.02f);
		Assert.Equal(1000, flipper.GetComponent<HingeJoint2D>().motor.motorSpeed);

		Host.Touch(level.ball, bumper);
		Host.Frame(0.02f);
		// The bumper, below and left of the ball, is expected to push it up and right, at 8 to 10
		// in x and 5 to 6 in y.
		Assert.InRange(level.body.velocity.x, 8f, 10f);
		Assert.InRange(level.body.velocity.y, 5f, 6f);
		Assert.Equal("bumper", bumper.GetComponent<Animator>().stateName);

		level.body.velocity = Vector2.zero;
		Host.Touch(level.ball, side);
		Host.Frame(0.02f);
		// With isLeft false, the side bumper throws the ball left (x below -35) and up (y above
		// 15).
		Assert.True(level.body.velocity.x < -35 && level.body.velocity.y > 15);

		level.body.velocity = Vector2.zero;
		Host.Touch(level.ball, launcher);
		Host.Frames(10, 0.02f);
		// The launcher is expected to hold the ball for about 10 frames and then fire it above 40
		// by frame 22.
		Assert.True(level.body.velocity.y < 1);
		Host.Frames(12, 0.02f);
		Assert.True(level.body.velocity.y > 40);
		Assert.Equal("launcher", launcher.GetComponent<Animator>().stateName);

		Host.Touch(level.ball, flipper);
		// A touch drives the flipper at -2500 at once; 20 frames later it is back at 1000.
		Assert.Equal(-2500, flipper.GetComponent<HingeJoint2D>().motor.motorSpeed);
		Host.Frames(20, 0.02f);
		Assert.Equal(1000, flipper.GetComponent<HingeJoint2D>().motor.motorSpeed);

		level.body.velocity = Vector2.zero;
		Host.Touch(level.ball, vent);
		Host.Frames(5, 0.02f);
		Assert.InRange(level.body.velocity.y, 3f, 6f);
		Host.Part(level.ball, vent);

		level.body.velocity = Vector2.zero;
		Host.Touch(level.ball, belt);
		Host.Frames(3, 0.02f);
		// The treadmill below the ball is expected to push it left past -20 within three frames.
		Assert.True(level.body.velocity.x < -20);

		Host.Touch(level.ball, ramp);
		// While the ball touches the ramp, rotation is free; parting freezes it again.
		Assert.Equal(RigidbodyConstraints2D.None, level.body.constraints);
		Host.Part(level.ball, ramp);
		Assert.Equal(RigidbodyConstraints2D.FreezeRotation, level.body.constraints);
	}

	static PlayerTeleport[] Teleports(int typeA, int typeB)
	{
		// The pair sits at (30, 1) and (40, 3), each pointing at the other, so entering one puts
		// the ball on the other's position.
		PlayerTeleport a = Piece<PlayerTeleport>("teleport", new Vector3(30, 1, 0), t => t.type = typeA, true).GetComponent<PlayerTeleport>();
		PlayerTeleport b = Piece<PlayerTeleport>("teleport", new Vector3(40, 3, 0), t => t.type = typeB, true).GetComponent<PlayerTeleport>();
		a.other = b.gameObject;
		b.other = a.gameObject;
		return new[] { a, b };
	}

	[Fact]
	public void J9_TeleportsBlocksAndRampColliders()
	{
		HostScenes.Level level = Level();
		PlayerTeleport[] pair = Teleports(0, 2);
		GameObject block = Piece<transparentblock>("block", new Vector3(5, 0, 0), null, false, Constants.TRANSPARENT_BLOCK);
		GameObject shot = Piece<transparentblock>("block", new Vector3(8, 0, 0), null, false, Constants.TRANSPARENT_BLOCK);
		PolygonCollider2D corner = HostScenes.Make("corner", go => { go.AddComponent<PolygonCollider2D>(); go.AddComponent<CornerEndScript>(); }).GetComponent<PolygonCollider2D>();
		PolygonCollider2D doubleRamp = HostScenes.Make("double", go => { go.AddComponent<PolygonCollider2D>(); go.AddComponent<DoubleRampScript>(); }).GetComponent<PolygonCollider2D>();
		Host.Frame();
		Assert.Equal(0f, block.GetComponent<SpriteRenderer>().color.a);

		level.body.velocity = new Vector2(3, 4);
		Host.Touch(level.ball, pair[0].gameObject);
		Assert.Equal(new Vector3(40, 3, 0), level.ball.transform.position);
		Assert.Equal(new Vector2(3, 4), level.body.velocity);
		// Touching the exit right after arriving must not send the ball back, so it stays at (40,
		// 3).
		Host.Touch(level.ball, pair[1].gameObject);
		Assert.Equal(new Vector3(40, 3, 0), level.ball.transform.position);
		Host.Part(level.ball, pair[1].gameObject);
		Host.Part(level.ball, pair[0].gameObject);

		Host.Touch(level.ball, block);
		// A bullet hitting a transparent block is expected to make it opaque and to be gone within
		// 20 frames, like a touch by the ball.
		Host.Touch(Spawn("bullet", new Vector3(8, 1, 0)), shot);
		Host.Frames(20);
		Assert.Equal(1f, block.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(1f, shot.GetComponent<SpriteRenderer>().color.a);
		Assert.Null(GameObject.Find("bullet(Clone)"));

		// The corner and double-ramp scripts are expected to build 13 and at least 8 polygon
		// points. Round drops the float error before comparing.
		Assert.Equal(13, corner.points.Length);
		Assert.Equal(new Vector2(-1.5f, 0), Round(corner.points[0]));
		Assert.Equal(new Vector2(1.5f, 3), Round(corner.points[6]));
		Assert.Equal(new Vector2(1.5f, -1.5f), doubleRamp.points[0]);
		Assert.Equal(new Vector2(1.5f, 3), Round(doubleRamp.points[7]));
	}

	static Vector2 Round(Vector2 v) { return new Vector2((float)System.Math.Round(v.x, 3), (float)System.Math.Round(v.y, 3)); }

	[Theory]
	[InlineData(0, 0, -3, 4)]
	[InlineData(1, 1, 3, -4)]
	[InlineData(0, 1, 4, -3)]
	[InlineData(0, 3, -4, 3)]
	[InlineData(1, 3, 3, 4)]
	public void TeleportDirectionRules(int typeA, int typeB, float x, float y)
	{
		HostScenes.Level level = Level();
		PlayerTeleport[] pair = Teleports(typeA, typeB);
		Host.Frame();
		level.body.velocity = new Vector2(3, 4);
		Host.Touch(level.ball, pair[0].gameObject);
		Assert.Equal(new Vector2(x, y), level.body.velocity);
	}

	[Fact]
	public void J10_CannonsAndSpawners()
	{
		HostScenes.Level level = Level();
		Vector3 at = level.ball.transform.position;
		GameObject cannon = Piece<CannonScript>("cannon", at + new Vector3(3, 0, 0), c => c.direzioneY = 1);
		HostScenes.Play(level, 35);
		GameObject bullet = GameObject.Find("bullet(Clone)");
		// With direzioneY at 1, the cannon's bullet is expected to fly straight up at 4, turned 90
		// degrees.
		Assert.Equal(new Vector2(0, 4), bullet.GetComponent<Rigidbody2D>().velocity);
		Assert.Equal(90f, bullet.transform.eulerAngles.z, 3);
		Assert.Equal("cannon", cannon.GetComponent<Animator>().stateName);
		Object.Destroy(cannon);

		GameObject round = Piece<RoundCannon>("roundcannon", at + new Vector3(0, 3, 0));
		HostScenes.Play(level, 65);
		Assert.True(GameObject.Find("roundbullet(Clone)").GetComponent<Rigidbody2D>().velocity.y < -2);
		// Count leaves the first round bullet inactive, so the tricannon check below counts only
		// its own three.
		Assert.Equal(1, Count("roundbullet(Clone)"));
		Object.Destroy(round);

		Piece<Tricannon>("tricannon", at + new Vector3(2, 0, 0));
		HostScenes.Play(level, 125);
		Assert.Equal(3, Count("roundbullet(Clone)"));

		GameObject other = HostScenes.Make("exit", go => go.transform.position = at + new Vector3(-4, 0, 0));
		Piece<SmallTeleport>("smallteleport", at + new Vector3(4, 0, 0), t => { t.isFirst = true; t.otherTeleport = other; });
		Piece<TeleportScript>("teleport", at + new Vector3(5, 0, 0));
		HostScenes.Play(level, 20);
		// The small teleport is expected to spawn a small enemy aimed at otherTeleport within 20
		// frames. The big teleport's enemy is expected only later, by frame 130.
		Assert.Equal(other, GameObject.Find("ballenemysmall(Clone)").GetComponent<BallEnemySmall>().target);
		Assert.Null(GameObject.Find("ballenemy(Clone)"));
		HostScenes.Play(level, 110);
		Assert.NotNull(GameObject.Find("ballenemy(Clone)"));
	}

	[Fact]
	public void J10_RollingEnemiesAndMine()
	{
		HostScenes.Level level = Level();
		Vector3 at = level.ball.transform.position;
		GameObject enemy = Spawn("ballenemy", at + new Vector3(-2, 0, 0));
		GameObject small = Spawn("ballenemysmall", at + new Vector3(-3, 0, 0));
		small.GetComponent<BallEnemySmall>().target = level.ball;
		GameObject wheel = Piece<WheelEnemy>("wheel", at + new Vector3(3, 0, 0));
		wheel.AddComponent<Rigidbody2D>();
		foreach (GameObject g in new[] { enemy, small, wheel }) g.GetComponent<Rigidbody2D>().gravityScale = 0;
		HostScenes.Play(level, 10);
		// With gravity off, the enemies left of the ball are expected to spin negative, toward it,
		// and the wheel on the right to spin positive.
		Assert.True(enemy.GetComponent<Rigidbody2D>().angularVelocity < 0);
		Assert.True(small.GetComponent<Rigidbody2D>().angularVelocity < 0);
		Assert.True(wheel.GetComponent<Rigidbody2D>().angularVelocity > 0);
		Assert.Equal(Resources.Load<Sprite>("Sprites/ballenemyon"), enemy.GetComponent<SpriteRenderer>().sprite);
		Assert.True(enemy.GetComponent<ParticleSystem>().isPlaying);
		// Twenty units away the enemy is expected to switch to its "off" sprite.
		enemy.transform.position = at + new Vector3(-20, 0, 0);
		HostScenes.Play(level, 1);
		Assert.Equal(Resources.Load<Sprite>("Sprites/ballenemyoff"), enemy.GetComponent<SpriteRenderer>().sprite);
		enemy.transform.position = at + new Vector3(-2, 0, 0);
		enemy.GetComponent<BallEnemyScript>().lifeTime = 0;
		small.transform.position = at + new Vector3(0.1f, 0, 0);
		HostScenes.Play(level, 1);
		MusicManager music = MusicManager.getInstance();
		Assert.Equal(music.teleport, music.fxSource.lastPlayed);
		music.PlaySingle(music.coin);
		HostScenes.Play(level, 20);
		Assert.Equal(music.coin, music.fxSource.lastPlayed);
		// A lifeTime of 0 and the small enemy reaching the ball are expected to destroy both, with
		// the teleport sound played. The null checks rely on destroyed objects comparing equal to
		// null.
		Assert.True(enemy == null && small == null);

		GameObject mine = Piece<Mine>("mine", at + new Vector3(1, 0, 0), null, true);
		Host.Frame();
		Host.Touch(level.ball, mine);
		Assert.Equal(Resources.Load<Sprite>("Sprites/mineon"), mine.GetComponent<SpriteRenderer>().sprite);
		// The mine shows "mineon" when touched and "mineoff" 15 frames later. After 25 more frames
		// (40 in all, as in J8) it explodes, taking the shield and throwing the ball left, away
		// from the mine one unit to its right.
		HostScenes.Play(level, 15);
		Assert.Equal(Resources.Load<Sprite>("Sprites/mineoff"), mine.GetComponent<SpriteRenderer>().sprite);
		Assert.True(level.controls.isShield1);
		HostScenes.Play(level, 25);
		Assert.True(mine.GetComponent<ParticleSystem>().isPlaying);
		Assert.False(level.controls.isShield1);
		Assert.True(level.body.velocity.x < -5);
	}

	[Fact]
	public void J11_LevelComplete()
	{
		LocalizationManager.GetInstance().SetLanguage("en.json");
		HostScenes.Level level = Level();
		HostScenes.Pass(level, level.coins[0]);
		foreach (GameObject star in level.stars) HostScenes.Pass(level, star);
		string log = Logged(() => { HostScenes.Pass(level, level.portal); Host.Frame(); });
		Assert.Contains("level_complete", log);
		Assert.Equal(0f, Time.timeScale);
		PopupCompletato popup = PopupManager.popupCompletato.GetComponent<PopupCompletato>();
		Assert.Equal("Level 1 completed", popup.textCompletato.text);
		Assert.Equal("1/3", popup.coinText.text);
		Assert.True(popup.star3.activeSelf);
		PlayerData data = StorageControl.instance.playerData;
		// The expected totals are 1 coin, 3 stars, 3 shields and 2 active levels.
		Assert.Equal(new[] { 1, 3, 3, 2 }, new[] { data.totalCoins, data.GetStars(), data.totalShields, data.activeLevels });
		// The totals are also expected in the JSON file that StorageControl writes under the
		// test's data folder.
		Assert.Contains("\"totalCoins\":1", System.IO.File.ReadAllText(System.IO.Path.Combine(folder, StorageControl.jsonName)));

		PanelRating rating = popup.transform.Find("PanelRating").GetComponent<PanelRating>();
		Assert.Contains("Level Rating rating level=1, Rating=2", Logged(rating.rating2));
		Assert.False(rating.btn1.gameObject.activeSelf || rating.text.enabled);

		popup.NextLevel();
		// The next scene loads at the end of the following frame, which also raises SceneLoaded
		// and sets scene.
		Host.Frame();
		Assert.Equal("Level2", scene);
	}

	[Theory]
	[InlineData(2, 0, false)]
	[InlineData(3, 0, true)]
	[InlineData(3, 1, false)]
	public void AdOnOddLevelsFromThree(int levelNumber, int noAds, bool shown)
	{
		// All levels are unlocked so that levels 2 and 3 can be played. The cases expect the ad
		// after level 3 but not after level 2, and never when IS_NO_ADS is 1.
		Storage().ActivateAllLevels();
		PlayerPrefs.SetInt(Constants.IS_NO_ADS, noAds);
		HostScenes.Level level = Level(levelNumber);
		string log = Logged(() => { HostScenes.Pass(level, level.portal); Host.Frame(); });
		Assert.Equal(shown, log.Contains("Ads: shown " + AdsManager.LEVEL_COMPLETE_AD));
	}
}
