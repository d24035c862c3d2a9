// The start: builds the game's scenes as the editor would, then plays them from typed lines: keys
// held for some frames ("RightArrow 30", "60") or a message to an object ("OnMouseDown FireButton").
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>
	/// The GameObject constructor adds the object to Engine.objects, so each object made here joins
	/// the current scene; components are added in the order given.
	/// </summary>
	static GameObject Make(string name, float x, params System.Type[] types) {
		var o = new GameObject(name);
		o.transform.position.x = x;
		foreach (var type in types) {
			o.AddComponent(type);
		}
		return o;
	}

	/// <summary>
	/// Names the sprites by index, so Sprites(2) gives "0" and "1", which the printed state and the
	/// tests compare.
	/// </summary>
	static Sprite[] Sprites(int count) {
		return Enumerable.Range(0, count).Select(i => new Sprite { name = "" + i }).ToArray();
	}

	public static void Load(int level) {
		// LoadLevel swaps in a fresh object list first, so everything made below lands in the new
		// scene.
		Application.LoadLevel(level);
		for (int i = 0; level == 0 && i < 3; i++) {
			// Three menu aliens, at x -6, -2 and 2.
			Make("AlienMenu", -6 + 4 * i, typeof(SpriteRenderer), typeof(AlienMenu)).GetComponent<AlienMenu>().sprites = Sprites(2);
		}
		if (level == 1) {
			var tank = Make("Tank", 0, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Collider2D), typeof(AudioSource), typeof(tankMovement));
			var script = tank.GetComponent<tankMovement>();
			script.sprites = Sprites(4);
			script.shootSound = new AudioClip { name = "shoot" };
			script.gameOverSound = new AudioClip { name = "gameOver" };
			script.bulletXSpeed = 600;
			script.bulletYSpeed = 300;
			script.bulletXPos = 1.5f;
			script.bulletYPosForeward = 0.2f;
			script.bulletYPosUp = 0.6f;
			script.RightButton = Make("RightButton", 0, typeof(RightButton));
			script.BarrelButton = Make("BarrelButton", 0, typeof(BarrelButton));
			script.FireButton = Make("FireButton", 0, typeof(FireButton));
			script.camera = Make("Camera", 0, typeof(Camera));
			script.camera.GetComponent<Camera>().tank = tank;
			script.bullet = Make("Bullet", 0, typeof(Bullet), typeof(Rigidbody2D), typeof(Collider2D), typeof(SpriteRenderer));
			script.ender = Make("GameOver", 0);
			Engine.objects.Remove(script.bullet); // prefabs stay out of the scene
			Engine.objects.Remove(script.ender);
			for (int i = 0; i < 3; i++) {
				// Aliens at x 10, 16 and 22.
				Make("Alien", 10 + 6 * i, typeof(SpriteRenderer), typeof(Collider2D), typeof(Alien)).GetComponent<Alien>().sprites = Sprites(2);
			}
		}
		if (level == 4) {
			Make("Yes", 0, typeof(yesfacebook));
		}
	}

	// Runs a step, then builds the level that it loaded, if any.
	static void Step(System.Action step) {
		var scene = Engine.objects;
		step();
		// LoadLevel always assigns a new list, so a changed reference means a load happened, even
		// a reload of the same level.
		if (Engine.objects != scene) {
			Load(Application.loadedLevel);
		}
	}

	public static void Main(string[] args) {
		// Level 1 when no argument is given.
		Load(args.Length > 0 ? int.Parse(args[0]) : 1);
		string line;
		while ((line = System.Console.ReadLine()) != null) {
			var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			// A numeric last word is a frame count and the words before it are key names, so "60"
			// runs 60 frames with nothing held.
			if (int.TryParse(words[^1], out int frames)) {
				var keys = words.SkipLast(1).Select(System.Enum.Parse<KeyCode>).ToArray();
				for (; frames > 0; frames--) {
					Step(() => Engine.Frame(keys));
				}
			} else {
				// "OnMouseDown FireButton" sends OnMouseDown to the object named FireButton; an
				// unknown name sends nothing.
				Step(() => GameObject.Find(words[1])?.SendMessage(words[0]));
			}
			// After each line, prints the level, the saved counters and, for each object, its
			// name, x and y to two decimals, sprite name and played clips.
			System.Console.WriteLine($"scene {Application.loadedLevel} playCounter {PlayerPrefs.GetInt("playCounter", 0)} highscore {PlayerPrefs.GetInt("highscore", 0)}"
				+ string.Concat(Engine.objects.Select(o => $" | {o.name} {o.transform.position.x:0.##} {o.transform.position.y:0.##} {o.GetComponent<SpriteRenderer>()?.sprite?.name} "
				+ string.Join(",", o.GetComponent<AudioSource>()?.played.Select(c => c.name) ?? new string[0]))));
		}
	}
}
