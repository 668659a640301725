// The example host: does Unity's part for the game's scripts and no more. It builds each level's objects in code
// (blank art: a clip, sprite, sound or material is a plain object named after its field), runs the frames and
// takes a player's input as typed commands, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Add fills only fields of engine object types, so both string links of the menu are set to
	/// this page in MainMenu, or they would stay null.
	/// </summary>
	const string StorePage = "https://play.google.com/store/apps/details?id=com.example.game";

	static void Main()
	{
		Launch(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt");
		string line;
		// Quit is checked before each read, so the loop ends without waiting for another line.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// A failing command, such as an unknown key name or seconds that do not parse, prints
			// its message and the loop goes on.
			try
			{
				Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		PlayerPrefs.Save(); // as a phone keeps them when the app closes
	}

	public static void Launch(string prefsFile)
	{
		Engine.Launch(Build, prefsFile);
	}

	public static void Command(string line)
	{
		// Split(' ', 2) keeps all after the first space as one argument: "key Escape 0.5" gives
		// "key" and "Escape 0.5". A blank line gives the one word "".
		var words = line.Trim().Split(' ', 2);
		var argument = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
		case "key":
			var keyAndSeconds = argument.Split(' ', 2);
			// Case is ignored, so "escape" works. A name not in KeyCode throws ArgumentException,
			// which Main prints.
			var key = Enum.Parse<KeyCode>(keyAndSeconds[0], true);
			// Without seconds the key is down for one frame. "key Escape 0.5" gives 30 frames.
			var keyFrames = keyAndSeconds.Length > 1 ? Frames(keyAndSeconds[1]) : 1;
			// Frames after the first pass held, so GetKeyDown is true once per command. A quit
			// stops the remaining frames.
			for (var frame = 0; frame < keyFrames && !Engine.quit; frame++)
				Engine.Frame(key, null, frame > 0);
			break;
		case "tap":
			// The tap runs inside the frame before Update, so that frame's Update, Invoke and any
			// level load come after it.
			Engine.Frame(null, () => Tap(argument));
			break;
		case "hit":
			Engine.Frame(null, () => Hit(argument));
			break;
		case "wait":
			// "wait 0" or a negative time runs no frame.
			for (var frames = Frames(argument); frames > 0 && !Engine.quit; frames--)
				Engine.Frame();
			break;
		case "show":
			Show();
			break;
		case "":
			break;
		default:
			Console.WriteLine("commands: key NAME [SECONDS], tap SCRIPT.METHOD, hit TAG, wait SECONDS, show");
			break;
		}
	}

	// The frames of that many seconds of game time, 60 a second.
	static double Frames(string seconds)
	{
		// Rounded to the nearest frame: 0.1 gives 6, 0.5 gives 30 and 0.01 gives 1 (0.6).
		// InvariantCulture keeps "0.5" parsing the same under any system locale.
		return Math.Round(double.Parse(seconds, CultureInfo.InvariantCulture) * 60);
	}

	// Calls a public method of the level's script, as its button would, with the method's default argument.
	static void Tap(string target)
	{
		var names = target.Split('.');
		// The first script of that type name on any object, active or not.
		var script = Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(s => s.GetType().Name == names[0]);
		// A target with no dot or with two gives no method. GetMethod sees public methods only and
		// throws AmbiguousMatchException for an overloaded name.
		var method = names.Length == 2 ? script?.GetType().GetMethod(names[1]) : null;
		// A parameter with no default has DBNull.Value as its DefaultValue, which Invoke cannot
		// pass. DoNotWrapExceptions lets the game's own exception reach Main with its own message.
		if (method == null)
			Console.WriteLine("no " + target + " in this level");
		else
			method.Invoke(script, System.Reflection.BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Select(p => p.DefaultValue).ToArray(), null);
	}

	// An object with the tag enters the level's triggers, then leaves them.
	static void Hit(string tag)
	{
		// Only an active object. If several have the tag, the first one built is used.
		var thing = Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		if (thing == null)
		{
			Console.WriteLine("nothing tagged " + tag + " in this level");
			return;
		}
		var collider = thing.GetComponent<Collider>();
		// Every active object gets Enter before any gets Exit. The list is taken again for each
		// message and copied, so objects made by Enter also get Exit and the walk is not broken.
		foreach (var message in new[] { "OnTriggerEnter", "OnTriggerExit" })
			foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy).ToList())
				o.SendMessage(message, collider);
	}

	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevel);
		foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			var text = o.GetComponent<Text>();
			var image = o.GetComponent<Image>();
			var button = o.GetComponent<Button>();
			// Text on one line, the sprite in brackets, "(off)" for a button that cannot be
			// pressed, and the world position unless it is the origin.
			Console.WriteLine("  " + o.name
				+ (text != null ? ": " + text.text.Replace("\n", " ") : "")
				+ (image?.sprite != null ? " [" + image.sprite.name + "]" : "")
				+ (button != null && !button.interactable ? " (off)" : "")
				+ (o.transform.position.Equals(default(Vector3)) ? "" : " at " + o.transform.position));
		}
		// In key order, as the sorted store keeps them.
		Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
	}

	// Levels, from the numbers in the scripts: 0 main menu, 8 ball selection, 6 theme selection, the others themes.
	static void Build(int level)
	{
		// Any other number builds a theme.
		if (level == 0)
			MainMenu();
		else if (level == 8)
			BallSelection();
		else if (level == 6)
			ThemeSelection();
		else
			Theme();
	}

	static void MainMenu()
	{
		new GameObject("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		var menu = Add<MainMenuFunctions>(new GameObject("MainMenu"), m => m.RateUsLink = m.MoreLink = StorePage);
		Animate(menu.InfoObj, menu.MedalsObj, menu.QuitObj);
		menu.Click.clip = new AudioClip { name = "Click" };
		// SoundBtn is a component on an object of its own. This Image is where the toggle's sprite
		// is read by Show and the tests.
		menu.SoundBtn.gameObject.AddComponent<Image>();
		// Switched off before the load's Begin, so their scripts get no Awake or Start until
		// switched on.
		Off(menu.LoadImg, menu.FreeCoins);
		Add<MedalsCounter>(menu.MedalsObj);
		var promotion = Add<AppAdvertisment>(new GameObject("Promotion"), a => a.GameIcons = Blank<Sprite>("GameIcon", 5));
		// Under PopUp, AppAdv is inactive in the hierarchy whenever PopUp is off.
		promotion.AppAdv.transform.parent = promotion.PopUp.transform;
		Off(promotion.PopUp);
		var shop = new GameObject("CoinShop");
		Add<IAPManager>(shop);
		Add<Purchaser>(shop);
		// Height 10 is where Respawn places the next piece. The menu test checks y 10.
		Add<TreeInitialization>(new GameObject("TreeTrigger")).spawnPoint.transform.position = new Vector3(0, 10, 0);
		Pool("TreePiece", piece => piece.AddComponent<TreeMovement>());
		// The one piece live at launch. The pool's pieces stay inactive.
		var first = Piece("FirstPiece");
		first.AddComponent<TreeMovement>();
		first.AddComponent<Rigidbody>();
		first.AddComponent<SetUpMovement>();
	}

	static void BallSelection()
	{
		var shop = new GameObject("BallShop");
		shop.AddComponent<Animation>();
		shop.AddComponent<AudioSource>();
		var balls = Add<BallsSelection>(shop);
		Off(balls.NotEnoughMoney, balls.LoadImage);
	}

	static void ThemeSelection()
	{
		var slider = new GameObject("Slider");
		slider.AddComponent<Animation>();
		slider.AddComponent<AudioSource>();
		Add<Animations>(slider);
		var ui = Add<UIFUNCTIONS>(new GameObject("UI"));
		Off(ui.LoadImg, ui.InfoPanel);
	}

	static void Theme()
	{
		new GameObject("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		var ball = new GameObject("Ball");
		ball.transform.rotation = Quaternion.Euler(90, 0, 0); // it rolls along its own y, down the track in z
		ball.AddComponent<Renderer>();
		ball.AddComponent<AudioSource>();
		ball.AddComponent<Animation>();
		ball.AddComponent<PlayerMovement>();
		var player = Add<InitializingScript>(ball, p =>
		{
			// Numbered from 1: BallMaterial1 to BallMaterial6 and Chance1 to Chance4.
			p.BallsMaterial = Blank<Material>("BallMaterial", 6);
			p.Chances = Blank<GameObject>("Chance", 4);
		});
		player.spawnPoint.transform.position = new Vector3(0, 10, 0);
		Animate(player.GameOverTag, player.BestImg);
		Off(player.BestImg, player.LightC, player.RateUsPanel, player.FireParticle, player.SaveLifePop, player.CountDownText.gameObject);
		// Only the first chance shows at the start.
		Off(player.Chances.Skip(1).ToArray());

		var manager = new GameObject("GameManager");
		manager.AddComponent<AudioSource>();
		var score = Add<ScoreManager>(manager, s => s.fireworks = Blank<GameObject>("Firework", 3));
		Animate(score.GoldMedal, score.SilverMedal, score.BronzeMedal, score.ScoreObj);
		// GameManager itself is off, so ScoreManager gets no Start until something switches it on.
		Off(score.GoldMedal, score.SilverMedal, score.BronzeMedal, score.MedalsBg, manager);
		Off(score.fireworks);
		var start = Add<StartScript>(new GameObject("Start"), s =>
		{
			// Set before Add fills fields, so StartScript holds this manager and not a blank
			// object of its own.
			s.GameManager = manager;
			s.CoinTxt = score.CoinTxt;
		});
		start.LeftBtn.interactable = start.RightBtn.interactable = false;

		Add<CylinderRotation>(new GameObject("Tree"), c => c.ball = ball);
		var ui = Add<UIFUNCTIONS>(new GameObject("UI"));
		Off(ui.LoadImg, ui.InfoPanel);
		Add<FollowScript>(new GameObject("Camera"), f => f.player = ball).transform.position = new Vector3(0, 3, 0);
		// Each section also holds a branch tagged Enemy, beside its coin and Respawn trigger.
		Pool("Section", section => Tagged("Branch", "Enemy", section));
		Tagged("Branch", "Enemy", Piece("FirstSection"));
	}

	// A piece of the tree: a spinning coin and the Respawn trigger that asks for the next piece.
	static GameObject Piece(string name)
	{
		var piece = new GameObject(name);
		Tagged("Coin", "Coin", piece).AddComponent<CoinRotation>();
		Tagged("Respawn", "Respawn", piece);
		return piece;
	}

	// The pool's four types, each an inactive piece, as a prefab is no object of the level.
	static void Pool(string name, Action<GameObject> make)
	{
		var pool = new GameObject("Pool").AddComponent<ObjectPoolerScript>();
		// Names run from 1 to 4, for example Section1 to Section4.
		var types = Enumerable.Range(1, 4).Select(i => Piece(name + i)).ToArray();
		foreach (var type in types)
			make(type);
		// Switched off after make, so the components added there sit on inactive pieces. Their
		// clones keep activeSelf false until a script switches them on.
		Off(types);
		pool.pooledObjectType1 = types[0];
		pool.pooledObjectType2 = types[1];
		pool.pooledObjectType3 = types[2];
		pool.pooledObjectType4 = types[3];
	}

	static GameObject Tagged(string name, string tag, GameObject parent)
	{
		var thing = new GameObject(name) { tag = tag };
		// Every tagged child has a Collider, which Hit passes with OnTriggerEnter and
		// OnTriggerExit.
		thing.AddComponent<Collider>();
		thing.transform.parent = parent.transform;
		return thing;
	}

	// Adds a script, sets what the level sets, and gives each other unset public field a fresh object named after it.
	static T Add<T>(GameObject owner, Action<T> set = null) where T : MonoBehaviour
	{
		var script = owner.AddComponent<T>();
		set?.Invoke(script);
		// Only instance fields of engine object types that are still null, so what set gave stays.
		// Strings and value types are left alone.
		foreach (var field in typeof(T).GetFields().Where(f => !f.IsStatic && f.GetValue(script) == null && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)))
			field.SetValue(script, Fresh(field.FieldType, field.Name));
		return script;
	}

	static UnityEngine.Object Fresh(Type type, string name)
	{
		if (type == typeof(GameObject))
			return new GameObject(name);
		// A component gets an object of its own named after the field, so tests can Find it by
		// that name.
		if (typeof(Component).IsAssignableFrom(type))
			return new GameObject(name).AddComponent(type);
		// The type needs a public parameterless constructor, as the clip, sprite and material
		// types have.
		var blank = (UnityEngine.Object)Activator.CreateInstance(type);
		blank.name = name;
		return blank;
	}

	static T[] Blank<T>(string name, int count) where T : UnityEngine.Object
	{
		return Enumerable.Range(1, count).Select(i => (T)Fresh(typeof(T), name + i)).ToArray();
	}

	// Gives each object an Animation whose clip is named after it.
	static void Animate(params GameObject[] objects)
	{
		foreach (var o in objects)
			o.AddComponent<Animation>().clip = new AnimationClip { name = o.name };
	}

	static void Off(params GameObject[] objects)
	{
		foreach (var o in objects)
			o.SetActive(false);
	}
}
