using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Builds the scene in code as the engine would load it: the world (World.Build), then the UI, every
/// menu with its fields filled by placeholder child objects named after the fields, MenuManager last.
/// </summary>
public static class Scene
{
	public static MenuManager Manager;
	public static GameController Controller;
	public static GameObject UIRoot;

	// Field path of every placeholder object, e.g. "gameOver.giftPanel.text".
	static Dictionary<GameObject, string> paths = new Dictionary<GameObject, string>();
	// Objects that fields of a given type point at instead of a placeholder.
	static Dictionary<Type, object> shared = new Dictionary<Type, object>();
	static GameObject prefabHolder;
	static GameObject gameOverMain;
	static GameObject houseAd;

	const BindingFlags AllFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	public static MenuManager Build()
	{
		Host.Clear();
		ServiceStandIns.Reset();
		paths.Clear();
		shared.Clear();

		prefabHolder = new GameObject("prefabs");
		prefabHolder.SetActive(false);
		Controller = World.Build(prefabHolder.transform);

		UIRoot = new GameObject("ui");
		UIRoot.transform.position = new Vector3(0, 1000, 0);
		shared[typeof(GameController)] = Controller;
		shared[typeof(Light)] = Controller.gameLight;
		GameObject listener = Child("audioListener", UIRoot.transform);
		shared[typeof(AudioListener)] = listener.AddComponent<AudioListener>();

		// The house-ad overlay; its own library would close it on a tap, so the host does.
		houseAd = Child("houseAd", UIRoot.transform);
		Text(houseAd, "House Ad");
		houseAd.AddComponent<tk2dUIItem>().OnClick += delegate { houseAd.SetActive(false); };
		houseAd.SetActive(false);

		HUD hud = BuildHUD();
		Controller.hud = hud;
		BuildStartScreen();
		BuildGameOver();
		BuildMenu<SettingsScreen>("settingsScreen");
		BuildMenu<PauseScreen>("pauseScreen");
		// Built off: its OnDisable would unmute the game sounds when MenuManager switches it off.
		BuildMenu<BoughtCharacterUnlockScreen>("boughtCharacterScreen", false);
		CharacterSelectScreen select = BuildMenu<CharacterSelectScreen>("characterSelect", false);
		Text(select.lockedIcon, "Locked");
		select.gameObject.SetActive(true);
		LoadingScreen loading = BuildMenu<LoadingScreen>("loadingScreen", false);
		loading.text.text = "Smash the City";
		loading.gameObject.SetActive(true);

		// The coin count with its icon kept left of the text.
		GameObject money = Child("moneyTxt", UIRoot.transform);
		tk2dTextMesh moneyTxt = money.AddComponent<tk2dTextMesh>();
		paths[money] = "moneyTxt";
		GameObject coinIcon = Child("coinIcon", money.transform);
		coinIcon.AddComponent<tk2dSprite>().SetSprite("coin");
		MeshRenderer iconRenderer = coinIcon.GetComponent<MeshRenderer>() ?? coinIcon.AddComponent<MeshRenderer>();
		iconRenderer.bounds = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
		coinIcon.AddComponent<LeftTextAdjuster>().text = moneyTxt;

		// Last, so its Start runs after every other one.
		GameObject mm = Off("menuManager", UIRoot.transform);
		Manager = mm.AddComponent<MenuManager>();
		Manager.moneyTxt = moneyTxt;
		Fill(Manager, mm.transform);
		mm.SetActive(true);

		SetLayer(UIRoot, GameLayers.UI_LAYER);
		return Manager;
	}

	static HUD BuildHUD()
	{
		HUD hud = Begin<HUD>("hud");
		Transform t = hud.transform;

		// Score, hearts and the kill button only show in game mode.
		Transform scoreHolder = Place(hud, "scoreHolder", t);
		Place(hud, "scoreTxt", scoreHolder);
		Place(hud, "cowScore", scoreHolder);
		Place(hud, "heartHolder", scoreHolder);
		Place(hud, "killBtn", scoreHolder);

		// The rage gauge sits right, or left in left-hand mode.
		Transform gauge = Place(hud, "gauge", t);
		Place(hud, "rageBar", gauge);
		Place(hud, "monsterIcon", gauge);
		Transform gaugeLeft = Place(hud, "gaugeLeft", t);
		Place(hud, "rageBarLeft", gaugeLeft);
		Place(hud, "monsterIconLeft", gaugeLeft);

		// The second rampage button swaps sides with the left-hand setting.
		GameObject rightSide = Child("rightSide", t);
		GameObject leftSide = Child("leftSide", t);
		Place(hud, "rampageBtn2", rightSide.transform);
		Place(hud, "rampageBtn2Left", leftSide.transform);
		LeftHandController lhc = Child("leftHandController", t).AddComponent<LeftHandController>();
		lhc.leftItems = new GameObject[] { leftSide };
		lhc.rightItems = new GameObject[] { rightSide };

		hud.threatStars = new GameObject[5];
		for (int i = 0; i < hud.threatStars.Length; i++)
		{
			hud.threatStars[i] = Child("threatStar" + i, t);
			hud.threatStars[i].AddComponent<tk2dSprite>().SetSprite("star");
			paths[hud.threatStars[i]] = "hud.threatStars[" + i + "]";
		}

		Fill(hud, t);

		Text(hud.damageBuildingsTutorial.gameObject, "Smash buildings for cash!");
		Text(hud.rampageTutorial.gameObject, "Rage full! Hit Rampage!");
		Text(hud.rearDamageTutorial.gameObject, "Watch your back!");
		Text(hud.tapText, "Tap to continue");
		Hide(hud.tutorialFade, hud.damageBuildingsTutorial, hud.rampageTutorial, hud.rearDamageTutorial, hud.tapText,
			hud.rampageBtn, hud.rampageBtn2, hud.rampageBtn2Left);

		shared[typeof(HUD)] = hud;
		hud.gameObject.SetActive(true);
		return hud;
	}

	static void BuildStartScreen()
	{
		StartScreen start = Begin<StartScreen>("startScreen");
		Fill(start, start.transform);
		start.seasonalPanel.iapID = "smashycitynutcracker";
		Text(start.seasonalPanel.gameObject, "Holiday Special");
		Hide(start.seasonalPanel);
		shared[typeof(StartScreen)] = start;
		start.gameObject.SetActive(true);
	}

	static void BuildGameOver()
	{
		GameOver go = Begin<GameOver>("gameOver");
		// The gift and hatch panels hide this while they are open.
		gameOverMain = Child("main", go.transform);
		Transform main = gameOverMain.transform;
		Place(go, "giftPanel", go.transform);
		Place(go, "characterPanel", go.transform);

		go.renderTexture = new RenderTexture(256, 256, 24);
		Place(go, "shareCamera", main);
		go.shareCamera.targetTexture = go.renderTexture;

		Transform paper = Place(go, "newspaper", main);
		Place(go, "headline", paper);
		Place(go, "subText", paper);
		Place(go, "cowIcon", paper);

		// Bar 0 video or rate, bar 1 gift, bar 2 character; each holds its own button and text.
		go.slideInBars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			go.slideInBars[i] = Child("bar" + i, main);
			go.slideInBars[i].transform.localPosition = new Vector3(0, -1 - i, 0);
			paths[go.slideInBars[i]] = "gameOver.slideInBars[" + i + "]";
		}
		Transform videoPanel = Place(go, "videoPanel", go.slideInBars[0].transform);
		Place(go, "videoBtn", videoPanel);
		Place(go, "videoText", videoPanel);
		Transform ratePanel = Place(go, "ratePanel", go.slideInBars[0].transform);
		Place(go, "rateBtn", ratePanel);
		Text(ratePanel.gameObject, "Enjoying it? Rate us!");
		Place(go, "giftBtn", go.slideInBars[1].transform);
		Place(go, "giftTxt", go.slideInBars[1].transform);
		Place(go, "characterBtn", go.slideInBars[2].transform);
		Place(go, "moneyToPrizeTxt", go.slideInBars[2].transform);

		Fill(go, main);

		Text(go.characterPanel.tryAgainTxt, "Already yours, try again!");
		Hide(go.characterPanel, go.tryCharacterPanel, go.buyCharacterPanel, go.facebookBtn, go.twitterBtn);
		shared[typeof(GameOver)] = go;
		go.gameObject.SetActive(true);
	}

	static T BuildMenu<T>(string name, bool active = true) where T : Component
	{
		T menu = Begin<T>(name);
		Fill(menu, menu.transform);
		shared[typeof(T)] = menu;
		menu.gameObject.SetActive(active);
		return menu;
	}

	// A menu object under the UI root, kept inactive while its fields are filled.
	static T Begin<T>(string name) where T : Component
	{
		GameObject go = Off(name, UIRoot.transform);
		paths[go] = name;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Fills every null GameObject or Component field of c (public or [SerializeField]) with a shared
	/// object or a new placeholder child under parent, recursively.
	/// </summary>
	static void Fill(Component c, Transform parent)
	{
		for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(AllFields))
			{
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
				{
					continue;
				}
				// Runtime state, not a scene reference.
				if (f.Name == "previousMonster" || f.GetValue(c) != null)
				{
					continue;
				}
				Type ft = f.FieldType;
				if (ft == typeof(GameObject) && f.Name == "gameRoot")
				{
					f.SetValue(c, Controller.gameRoot);
				}
				else if (ft == typeof(GameObject) && f.Name == "mainGameOver")
				{
					f.SetValue(c, gameOverMain);
				}
				else if (ft == typeof(GameObject) && f.Name == "houseAd")
				{
					f.SetValue(c, houseAd);
				}
				else if (shared.ContainsKey(ft))
				{
					f.SetValue(c, shared[ft]);
				}
				else if (ft == typeof(GameObject) && f.Name == "coinPrefab")
				{
					GameObject coin = Child("giftCoin", prefabHolder.transform);
					coin.AddComponent<Rigidbody>();
					f.SetValue(c, coin);
				}
				else if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
				{
					Place(c, f, parent);
				}
				else if (ft == typeof(RenderTexture))
				{
					f.SetValue(c, new RenderTexture(256, 256, 24));
				}
				else if (ft == typeof(Heart[]))
				{
					Heart[] hearts = new Heart[5];
					for (int i = 0; i < hearts.Length; i++)
					{
						GameObject h = Child("heart" + i, parent);
						paths[h] = PathOf(c) + "." + f.Name + "[" + i + "]";
						hearts[i] = h.AddComponent<Heart>();
						Fill(hearts[i], h.transform);
					}
					f.SetValue(c, hearts);
				}
				else if (ft.IsArray && (ft.GetElementType() == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft.GetElementType())))
				{
					f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				}
			}
		}
	}

	static Transform Place(Component owner, string field, Transform parent)
	{
		FieldInfo f = FindField(owner.GetType(), field);
		return Place(owner, f, parent);
	}

	// A placeholder child named after the field, holding the field's component, filled in turn.
	static Transform Place(Component owner, FieldInfo f, Transform parent)
	{
		GameObject go = Child(f.Name, parent);
		paths[go] = PathOf(owner) + "." + f.Name;
		if (f.FieldType == typeof(GameObject))
		{
			f.SetValue(owner, go);
		}
		else
		{
			Component comp = go.AddComponent(f.FieldType);
			f.SetValue(owner, comp);
			Fill(comp, go.transform);
		}
		return go.transform;
	}

	static string PathOf(Component c)
	{
		string p;
		return paths.TryGetValue(c.gameObject, out p) ? p : c.gameObject.name;
	}

	static GameObject Child(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static GameObject Off(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	// A label on a placeholder that the game shows but never writes.
	static void Text(GameObject go, string text)
	{
		tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>() ?? go.AddComponent<tk2dTextMesh>();
		mesh.text = text;
	}

	static void Hide(params object[] objects)
	{
		foreach (object o in objects)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.SetActive(false);
		}
	}

	static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
		{
			SetLayer(child.gameObject, layer);
		}
	}

	static FieldInfo FindField(Type type, string name)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, AllFields);
			if (f != null)
			{
				return f;
			}
		}
		return null;
	}

	/// <summary>
	/// Walks fields by name from the MenuManager, e.g. "gameOver.giftPanel.touchArea" or
	/// "hud.threatStars[2]". Null when a step is missing.
	/// </summary>
	public static object Resolve(string path)
	{
		object o = Manager;
		foreach (string part in path.Split('.'))
		{
			if (o == null)
			{
				return null;
			}
			string name = part;
			int index = -1;
			int open = part.IndexOf('[');
			if (open >= 0 && part.EndsWith("]"))
			{
				name = part.Substring(0, open);
				if (!int.TryParse(part.Substring(open + 1, part.Length - open - 2), out index))
				{
					return null;
				}
			}
			FieldInfo f = FindField(o.GetType(), name);
			if (f == null)
			{
				return null;
			}
			o = f.GetValue(o);
			if (index >= 0)
			{
				IList list = o as IList;
				if (list == null || index >= list.Count)
				{
					return null;
				}
				o = list[index];
			}
		}
		return o;
	}

	// The tk2dUIItem at a field path (on the object itself when the field holds a GameObject or other component).
	public static tk2dUIItem Item(string path)
	{
		object o = Resolve(path);
		if (o is tk2dUIItem)
		{
			return (tk2dUIItem)o;
		}
		GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
		return go != null ? go.GetComponent<tk2dUIItem>() : null;
	}

	/// <summary>
	/// Presses ("down"), releases ("up") or taps ("tap": press, release, click) the button at a path as
	/// the player does. A button that is not on the screen is not pressed: a note says so. False when
	/// there is no button at the path.
	/// </summary>
	public static bool Push(string how, string path)
	{
		tk2dUIItem item = Item(path);
		if (item == null)
		{
			return false;
		}
		if (!Shown(item.gameObject))
		{
			Console.WriteLine("(" + path + " is not shown)");
			return true;
		}
		if (how != "up")
		{
			item.Press();
		}
		if (how != "down")
		{
			item.Release();
		}
		if (how == "tap")
		{
			item.Click();
		}
		return true;
	}

	/// <summary>
	/// The screen as text: the current menu, the monster, the HUD gauges, every shown text as
	/// "path: text", the shown buttons and an open message box.
	/// </summary>
	public static string Describe()
	{
		StringBuilder sb = new StringBuilder();
		Menu current = (Menu)FindField(typeof(MenuManager), "m_CurrentMenu").GetValue(Manager);
		sb.Append("menu: ").Append(current != null ? current.gameObject.name : "none").Append('\n');

		PlayerController pc = (PlayerController)FindField(typeof(GameController), "playerController").GetValue(Controller);
		if (pc != null)
		{
			Vector3 p = pc.transform.position;
			VehicleManager vm = VehicleManager.Instance;
			// The city's look and its cows: "snow" while its materials are on the snow shader.
			int cows = Controller.tiles.Sum(t => t.cows.Count(c => c.activeInHierarchy));
			bool snow = MaterialManager.Instance.gameMaterials.Any(m => m.shader.name == "TorriRo/Mobile/DiffuseSnow");
			sb.AppendFormat("monster: {0} at {1:0},{2:0} heading {3:0}; tiles {4}, cars {5}, hostiles {6}, helicopters {7}{8}{9}\n",
				pc.characterName, p.x, p.z, pc.GetControllerTransform().eulerAngles.y, Controller.tiles.Count,
				vm.activeNonHostileVehicles.Count, vm.activeHostileVehicles.Count, vm.activeHelicopters.Count,
				cows > 0 ? ", cows " + cows : string.Empty, snow ? ", snow" : string.Empty);
		}

		HUD hud = Manager.hud;
		if (hud.gameObject.activeInHierarchy && hud.scoreHolder.activeInHierarchy)
		{
			float hearts = 0;
			int shown = 0;
			foreach (Heart h in hud.heartHolder.hearts)
			{
				if (h.gameObject.activeSelf)
				{
					shown++;
					hearts += (h.left.CurrentSprite == "heart-red" ? 0.5f : 0) + (h.right.CurrentSprite == "heart-red" ? 0.5f : 0);
				}
			}
			int stars = hud.threatStars.Count(s => s.activeSelf);
			float rage = hud.gauge.activeInHierarchy ? hud.rageBar.ClipRect.height : hud.rageBarLeft.ClipRect.height;
			sb.AppendFormat("hud: hearts {0}/{1}, stars {2}, rage {3}%\n", hearts, shown, stars, (int)(rage * 100));
		}

		foreach (tk2dTextMesh t in UIRoot.GetComponentsInChildren<tk2dTextMesh>(true))
		{
			if (Shown(t.gameObject) && !string.IsNullOrEmpty(t.text))
			{
				sb.Append(NameOf(t.gameObject)).Append(": ").Append(t.text).Append('\n');
			}
		}

		// Sprites that show a state (toggles, icons), hearts and stars aside.
		foreach (tk2dSprite sprite in UIRoot.GetComponentsInChildren<tk2dSprite>(true))
		{
			if (Shown(sprite.gameObject) && !string.IsNullOrEmpty(sprite.CurrentSprite)
				&& sprite.GetComponentInParent<HeartHolder>() == null && sprite.CurrentSprite != "star")
			{
				sb.Append(NameOf(sprite.gameObject)).Append(": [").Append(sprite.CurrentSprite).Append("]\n");
			}
		}

		List<string> buttons = new List<string>();
		foreach (tk2dUIItem item in UIRoot.GetComponentsInChildren<tk2dUIItem>(true))
		{
			if (Shown(item.gameObject))
			{
				buttons.Add(NameOf(item.gameObject));
			}
		}
		sb.Append("buttons: ").Append(string.Join(" ", buttons)).Append('\n');

		if (AVMsgBox.IsOpen)
		{
			sb.Append("msgbox: ").Append(AVMsgBox.Title).Append(" - ").Append(AVMsgBox.Message).Append('\n');
		}
		return sb.ToString();
	}

	// Active and on the screen: the game hides slid-out bars and texts 8 or more units aside.
	public static bool Shown(GameObject go)
	{
		return go.activeInHierarchy && Mathf.Abs(go.transform.position.x - UIRoot.transform.position.x) < 7.5f;
	}

	// The field path of a placeholder, else its names below the UI root.
	static string NameOf(GameObject go)
	{
		string p;
		if (paths.TryGetValue(go, out p))
		{
			return p;
		}
		string name = go.name;
		for (Transform t = go.transform.parent; t != null && t != UIRoot.transform; t = t.parent)
		{
			name = t.gameObject.name + "." + name;
		}
		return name;
	}
}
