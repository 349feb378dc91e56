using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Unity player's part for the scenes a session enters: makes each scene's objects as the editor
/// would have laid them out, with their fields set before Awake runs.
/// </summary>
public static class HostScenes
{
	public const float BALL_RADIUS = 0.19f;

	/// <summary>
	/// Makes an inactive object, lets setup add and fill its components, then activates it.
	/// </summary>
	public static GameObject Make(string name, Action<GameObject> setup = null, Transform parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.SetActive(false);
		go.transform.SetParent(parent);
		setup?.Invoke(go);
		go.SetActive(true);
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	public static Text MakeText(string name, Transform parent = null)
	{
		return Make(name, null, parent).AddComponent<Text>();
	}

	public static Image MakeImage(string name, Transform parent = null)
	{
		return Make(name, null, parent).AddComponent<Image>();
	}

	/// <summary>
	/// The first scene: the player's data keeper, the store initialiser and the loading screen.
	/// </summary>
	public static void FirstScene()
	{
		Make(Constants.PLAYER_CONTROL, go => go.AddComponent<StorageControl>());
		Make("EasyMobile", go => go.AddComponent<EasyMobileInitializer>());
		Make("Loading", go => go.AddComponent<Loading>());
	}

	public static MenuScript MainMenu()
	{
		MenuScript menu = null;
		Make("Menu", go => menu = Add<MenuScript>(go, m =>
		{
			m.textCoins = MakeText("Coins", go.transform);
			m.textStars = MakeText("Stars", go.transform);
			m.textShields = MakeText("Shields", go.transform);
		}));
		return menu;
	}

	/// <summary>
	/// The objects of a level scene that the session touches.
	/// </summary>
	public class Level
	{
		public GameObject ball, ground, camera, startPoint, starsPanel, checkpoint, spikes, portal;
		public BallControls controls;
		public Rigidbody2D body;
		public Text coinText;
		public List<GameObject> coins = new List<GameObject>(), stars = new List<GameObject>();
		public TouchOverlayScript overlay;
		public bool onGround = true;
	}

	public static Level MakeLevel()
	{
		Level level = new Level();
		level.ground = Make("ground", go => go.transform.position = new Vector3(50, -0.5f, 0));
		level.ground.AddComponent<BoxCollider2D>().size = new Vector2(200, 1);
		level.ball = Make(Constants.PLAYER, go =>
		{
			go.transform.position = new Vector3(0, BALL_RADIUS, 0);
			Add<CircleCollider2D>(go, c => c.radius = BALL_RADIUS);
			level.body = Add<Rigidbody2D>(go, b => { b.gravityScale = 2f; b.constraints = RigidbodyConstraints2D.FreezeRotation; });
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<TrailRenderer>();
			Make(Constants.SHIELD_1, s => s.AddComponent<SpriteRenderer>(), go.transform);
			GameObject particles = Make("particles", null, go.transform);
			particles.SetActive(false);
			level.controls = Add<BallControls>(go, b => b.secondParticle = particles);
		});
		level.camera = Make("Main Camera", go =>
		{
			go.transform.position = new Vector3(0, 0, -10);
			go.AddComponent<Camera>();
			go.AddComponent<CameraScript>();
		}, null, "MainCamera");
		level.startPoint = Make(Constants.START_POINT, go =>
		{
			go.transform.position = level.ball.transform.position;
			go.AddComponent<StartPointScript>();
		});
		level.starsPanel = Make(Constants.STARS_PANEL, go => Add<PanelStarsScript>(go, p =>
		{
			p.star1 = MakeImage("StarImage1", go.transform).gameObject;
			p.star2 = MakeImage("StarImage2", go.transform).gameObject;
			p.star3 = MakeImage("StarImage3", go.transform).gameObject;
		}));
		level.coinText = MakeText(Constants.COIN_TEXT);
		level.coins.Add(Trigger("coin", 3, Constants.COINS).AddComponent<CoinScript>().gameObject);
		level.coins.Add(Trigger("supercoin", 5, Constants.COINS).AddComponent<CoinScript>().gameObject);
		level.coins[1].GetComponent<CoinScript>().superCoin = true;
		level.coins.Add(Trigger("coin", 12, Constants.COINS).AddComponent<CoinScript>().gameObject);
		for (int i = 0; i < 3; i++) level.stars.Add(Trigger("star", 6 + i, "Untagged", go => go.AddComponent<StarScript>()));
		level.checkpoint = Trigger("checkpoint", 10, Constants.CHECKPOINT, go =>
		{
			Make(CheckPointScript.CHECKPOINT_DOT, dot => dot.AddComponent<SpriteRenderer>().enabled = false, go.transform);
			go.AddComponent<CheckPointScript>();
		});
		level.spikes = Trigger("spikes", 14, "Untagged", go => go.AddComponent<SpikesScript>());
		level.portal = Trigger("portal", 20, "Untagged", go => go.AddComponent<PortalScript>());
		Make("TouchOverlay", go => level.overlay = Add<TouchOverlayScript>(go, t =>
		{
			t.leftImage = MakeImage("Left", go.transform);
			t.rightImage = MakeImage("Right", go.transform);
			t.JumpImage = MakeImage("Jump", go.transform);
			t.buttonPausa = MakeImage("Pause", go.transform);
		}));
		UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/LevelControl"));
		Host.Touch(level.ball, level.ground);
		return level;
	}

	/// <summary>
	/// A trigger at x along the level's floor.
	/// </summary>
	public static GameObject Trigger(string name, float x, string tag, Action<GameObject> setup = null)
	{
		return Make(name, go =>
		{
			go.transform.position = new Vector3(x, 0.5f, 0);
			go.AddComponent<BoxCollider2D>().isTrigger = true;
			setup?.Invoke(go);
		}, null, tag);
	}

	/// <summary>
	/// The floor's part of the physics: the ball leaves the ground when it rises and lands back on it.
	/// </summary>
	public static void Settle(Level level)
	{
		if (level.onGround && level.body.velocity.y > 0.1f)
		{
			Host.Part(level.ball, level.ground);
			level.onGround = false;
		}
		else if (!level.onGround && level.ball.transform.position.y <= BALL_RADIUS && level.body.velocity.y <= 0)
		{
			level.body.position = new Vector2(level.body.position.x, BALL_RADIUS);
			Host.Touch(level.ball, level.ground);
			level.onGround = true;
		}
	}

	/// <summary>
	/// Runs frames with the floor's physics.
	/// </summary>
	public static void Play(Level level, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Host.Frame();
			Settle(level);
		}
	}

	/// <summary>
	/// The ball rolls through a trigger: enters, one frame inside, leaves.
	/// </summary>
	public static void Pass(Level level, GameObject other)
	{
		Host.Touch(level.ball, other);
		Play(level, 1);
		Host.Part(level.ball, other);
	}
}
