// The scene of Bike Blast, built in code (used by the example program and by the tests): one root per menu with a Panel
// holding widgets made from the menu's public fields, the managers the game finds, and helpers to tap, step and look.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Build resets static game state and builds every root; Hit needs the obstacle and shared
/// GamePlayer it creates.
/// </summary>
public static class BikeBlastScene
{
	// Array sizes the menus index, and the ids their elements need (field → value per element; its length is the size).
	static readonly Dictionary<string, int> Sizes = new Dictionary<string, int> { { "Cards", 3 }, { "Trophies", 4 }, { "Outfits", 2 }, { "OutfitsPadlocks", 2 }, { "FullLevels", 5 } };
	/// <summary>
	/// Keys join an array field's name and an element field's name with a dot, and Fill uses them
	/// only while filling that array. An array missing from Sizes takes the length of the first
	/// matching key, so CharacterDataArray gets 18 elements and the last one has id 18.
	/// </summary>
	static readonly Dictionary<string, int[]> Ids = new Dictionary<string, int[]> {
		{ "CharacterDataArray.CharacterId", new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 18 } },
		{ "BikeDataArray.BikeId", Enumerable.Range(0, 17).ToArray() },
		{ "ConsumableItems.itemType", new[] { 1, 2, 0, 7 } },      // Helmet, BonusBlast, SuperBoost, MysteryCard
		{ "PowerupItems.itemType", new[] { 3, 6, 4, 5 } },         // Magnet, Glider, Double_Jump, Score_Doubler
		{ "InAppItems.inAppArrayPos", Enumerable.Range(0, 9).ToArray() },
		{ "ResourceItems.inAppArrayPos", new[] { 9 } },
		{ "ResourceItems.CharacterId", new[] { 5 } } };
	// Widgets that sit inside another widget the menus show and hide ("children>holder"); a field X also sits in a field XObject.
	static readonly string[] Holders = ("ConsumableItems PowerupItems>PowerupScroll;InAppItems ResourceItems>InAppScroll;CharacterDataArray>CharacterScroll;"
		+ "BikeDataArray>BikeScroll;FreeStuff FreeStuffFront FreeStuffBack>FreeButtonObject;GemsCostTextFront GemsCostTextBack ButtonSaveMe>GemButton;ButtonTutorial>TutorialButton;"
		+ "ButtonVideo>VideoButton;EquipText EquipText2>EquipObject;PriceOrEquipped PriceOrEquipped2 PriceCoin PriceGem>BuyObject;"
		+ "EquipObject EquippedObject BuyObject>EquipButton;LikeFacebook FacebookRewardFront FacebookRewardBack>FacebookHolder;"
		+ "LikeTwitter TwitterRewardFront TwitterRewardBack>TwitterHolder;WatchVideo VideoAdRewardFront VideoAdRewardBack>VideoAdHolder;"
		+ "CardButton0>Cards[0].Card;CardButton1>Cards[1].Card;CardButton2>Cards[2].Card;ScoreText FacebookProfileImage>FriendsPanel").Split(';');
	/// <summary>
	/// A name that finds no MonoBehaviour type in the game assembly is skipped; each name that is
	/// found becomes its own root.
	/// </summary>
	static readonly string[] Managers = { "GameAudioController", "AudioManager", "BMXCharaceBikeManager", "PoolingManager", "AnimationSpeedController",
		"InGameFacebookFriends", "csGranRun", "GamePlayer" };
	/// <summary>
	/// These count as popups, as does any menu whose type name contains Popup.
	/// </summary>
	static readonly string[] Popups = { "MenuPause", "MenuResurrection", "MenuNotEnoughGems", "MenuWeeklyLeaderboardReward", "MenuFreeGemsInfoPanel" };

	static Assembly s_Game = typeof(IMenu).Assembly;
	/// <summary>
	/// Holds one component per type and is written only by Root. Make returns these, so every field
	/// of a manager or menu type refers to the single root instance.
	/// </summary>
	static Dictionary<Type, Component> s_Shared;
	static GameObject s_Obstacle;

	public static void Build(string scoresUrl, string playerId, string[] friendIds, string prefsFile = null)
	{
		StandIn.Reset();
		StandIn.PrefsFile = prefsFile;
		StandInPlayer.Reset();
		MenuMain.ShownMenuBefore = false;
		GameData.GameState = GameState.MainMenu;
		GameData.IsPaused = false;
		AnimationSpeedController.AnimationPauseList.Clear();
		// Drops callbacks that an earlier build attached to the shared products.
		foreach (AVInAppPurchases.InAppProduct product in AVAppConstants.InAppPurchases)
			product.OnBought = null;
		StandInPlayer.Id = StandInPlayer.Name = playerId;
		StandInPlayer.FriendIds = friendIds ?? new string[0];
		DalvaTra.AVScoreboards.Instance.appBackendURL = scoresUrl;
		s_Shared = new Dictionary<Type, Component>();
		var roots = new List<GameObject>();
		// NMenuManager is made first, so its Start (which loads the saved data) runs before the menus' Start, and woken last.
		GameObject manager = Root("NMenuManager", typeof(NMenuManager), roots);
		GameObject ui = Root("UIRoot", typeof(UIRoot), roots);
		ui.AddComponent<NGUIResolutionManager>();
		foreach (string n in Managers)
		{
			Type t = s_Game.GetType(n);
			if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t))
				Root(n, t, roots);
		}
		// Each concrete IMenu subclass becomes a root with a child Panel. Its widgets are filled
		// under that Panel, so Show and Hide switch them all.
		foreach (Type t in s_Game.GetTypes().Where(t => t.IsSubclassOf(typeof(IMenu)) && !t.IsAbstract))
		{
			Root(t.Name, t, roots);
			IMenu menu = (IMenu)s_Shared[t];
			menu.Panel = new GameObject("Panel");
			menu.Panel.transform.parent = menu.transform;
			menu.Panel.AddComponent<UIPanel>();
			// MenuSantaPopup is a popup by its name and MenuPause by the list. Popups, MenuPlay
			// and menus whose names start with MenuMain get no paint splat.
			bool popup = t.Name.Contains("Popup") || Popups.Contains(t.Name);
			menu.RequiresShadowBackground = menu.RequiresAudioFilter = popup;
			menu.RequiresPaintSplat = !popup && t.Name != "MenuPlay" && !t.Name.StartsWith("MenuMain");
			menu.ShouldPlayMusic = t.Name != "MenuPause" && t.Name != "MenuResurrection";
		}
		roots.Remove(manager);
		// The order of roots sets both the filling order and the activation order below.
		roots.Add(manager);
		foreach (GameObject r in roots)
		{
			Component c = s_Shared.Values.First(v => v.gameObject == r);
			Transform p = c is IMenu ? ((IMenu)c).Panel.transform : r.transform;
			Fill(c, p, "", null, 0);
			// True is needed because every object is inactive in the hierarchy while its root is
			// off. The array is taken before any reparenting, so the moves don't change the
			// lookup.
			Transform[] all = p.GetComponentsInChildren<Transform>(true);
			foreach (Transform w in all)
			{
				// The index is cut off, so Cards[0] matches as Cards. By default a widget X moves
				// under a widget named XObject in the same root.
				string key = w.name.Split('[')[0], holder = w.name + "Object";
				// An entry matches the bare or the full name, and the last match wins. CardButton1
				// goes under Cards[1].Card, the Card field of the second Cards element.
				foreach (string[] e in Holders.Select(x => x.Split('>')).Where(e => e[0].Split(' ').Contains(key) || e[0].Split(' ').Contains(w.name)))
					holder = e[1];
				Transform h = all.FirstOrDefault(x => x.name == holder);
				if (h != null)
					w.parent = h;
			}
		}
		((InGameFacebookFriends)s_Shared[typeof(InGameFacebookFriends)]).FriendsPanel.parent = ((IMenu)s_Shared[typeof(MenuPlay)]).Panel.transform;
		s_Obstacle = new GameObject("Obstacle");
		s_Obstacle.SetActive(false);
		s_Obstacle.AddComponent<AGObstacleDefinition>();
		s_Obstacle.AddComponent<BoxCollider>();
		// Every root was built inactive, so no component has woken before this loop.
		foreach (GameObject r in roots)
			r.SetActive(true);
	}

	/// <summary>
	/// The object is made inactive first, so the component's Awake waits until Build activates the
	/// root after filling.
	/// </summary>
	static GameObject Root(string name, Type t, List<GameObject> roots)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		s_Shared[t] = go.AddComponent(t);
		roots.Add(go);
		return go;
	}

	// Every empty public field of the game's types gets a widget named after it (or the shared manager/menu of its type);
	// elements of a listed array get their ids.
	static void Fill(object target, Transform parent, string prefix, string array, int index)
	{
		foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			int[] ids;
			if (f.DeclaringType.Assembly != s_Game)
				continue;
			// Outside an array the key starts with a bare dot and never matches. Filling
			// PowerupItems element 2 sets its itemType to 4, converted to an enum when the field
			// is one.
			if (Ids.TryGetValue(array + "." + f.Name, out ids))
				f.SetValue(target, t.IsEnum ? Enum.ToObject(t, ids[index]) : ids[index]);
			else if (t.IsValueType || f.GetValue(target) != null)
				continue;
			else if (t.IsArray)
			{
				// Sizes wins, then Ids: Trophies gets 4 elements, and an array listed in neither
				// gets an empty one.
				int n = Sizes.ContainsKey(f.Name) ? Sizes[f.Name] : Ids.Where(p => p.Key.StartsWith(f.Name + ".")).Select(p => p.Value.Length).FirstOrDefault();
				Array a = Array.CreateInstance(t.GetElementType(), n);
				for (int i = 0; i < n; i++)
					a.SetValue(Make(t.GetElementType(), parent, prefix + f.Name + "[" + i + "]", f.Name, i), i);
				f.SetValue(target, a);
			}
			else
			{
				object v = Make(t, parent, prefix + f.Name, null, 0);
				if (v != null)
					f.SetValue(target, v);
			}
		}
	}

	/// <summary>
	/// Unhandled types such as string return null, which leaves the field null.
	/// </summary>
	static object Make(Type t, Transform parent, string name, string array, int index)
	{
		if (t == typeof(AudioClip))
			return new AudioClip { name = name };
		if (t == typeof(Material))
			return new Material((Shader)null);
		// Nested means a serializable plain class of the game assembly; it is filled but gets no
		// component.
		bool nested = t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == s_Game && !typeof(UnityEngine.Object).IsAssignableFrom(t);
		if (!nested && t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))
			return null;
		Component shared;
		// A shared root component is returned before any object is created.
		if (s_Shared.TryGetValue(t, out shared))
			return shared;
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		if (nested)
		{
			// go only groups the nested object's widgets. The array name and index pass through so
			// that its fields get ids.
			object o = Activator.CreateInstance(t);
			Fill(o, go.transform, name + ".", array, index);
			return o;
		}
		// GameObject fields and the two named fields get an Animation. ResurrectionWhiteBack also
		// gets a sprite and starts inactive, and FacebookProfileImage gets a MeshRenderer.
		if (t == typeof(GameObject) || name == "ResurrectionWhiteBack" || name == "FacebookProfileImage")
		{
			go.AddComponent<Animation>();
			if (name == "ResurrectionWhiteBack")
			{
				go.AddComponent<tk2dSprite>();
				go.SetActive(false);
			}
			if (name == "FacebookProfileImage")
				go.AddComponent<MeshRenderer>();
			return go;
		}
		if (t == typeof(Transform))
			return go.transform;
		Component c = go.AddComponent(t.IsAbstract ? typeof(tk2dSprite) : t);
		if (c is tk2dUIToggleButton)
			((tk2dUIToggleButton)c).uiItem = go.AddComponent<tk2dUIItem>();
		if (c is tk2dUIScrollableArea)
		{
			((tk2dUIScrollableArea)c).ContentLength = 5f;
			((tk2dUIScrollableArea)c).VisibleAreaLength = 2f;
		}
		if (c is UITweener)
			((UITweener)c).enabled = false;
		if (t.Assembly == s_Game)
			Fill(c, go.transform, name + ".", null, 0);
		// Every tappable widget gets a click sound. The item may come from the toggle above or
		// from a RequireComponent such as ButtonEventHandler's.
		tk2dUIItem item = go.GetComponent<tk2dUIItem>();
		if (item != null)
		{
			ButtonSoundController sound = go.AddComponent<ButtonSoundController>();
			sound.uiItem = item;
			// A widget named FreeStuffBack would get the back sound, and ButtonVideo would get the
			// standard one.
			sound.ButtonType = name.Contains("Back") || name.Contains("Close") ? ButtonSoundController.BUTTON_TYPE.BACK_BUTTON : ButtonSoundController.BUTTON_TYPE.STANDARD_BUTTON;
		}
		return c;
	}

	public static IMenu TopMenu
	{
		get { return NMenuManager.Manager != null && NMenuManager.Manager.MenuStack.Count > 0 ? NMenuManager.Manager.MenuStack.Peek() : null; }
	}

	static bool Under(Transform t, Transform root)
	{
		for (; t != null; t = t.parent)
			if (t == root)
				return true;
		return false;
	}

	// The active object so named, preferring one on the top menu's panel.
	public static GameObject Find(string name)
	{
		// Only objects active in the hierarchy count. If none is on the top menu's panel, the
		// first match anywhere is returned, or null if nothing matches.
		var found = StandIn.AllObjects().Where(g => g != null && g.activeInHierarchy && g.name == name).ToList();
		IMenu top = TopMenu;
		return found.FirstOrDefault(g => top != null && Under(g.transform, top.Panel.transform)) ?? found.FirstOrDefault();
	}

	public static void Tap(string name)
	{
		GameObject go = Find(name);
		tk2dUIItem item = go == null ? null : go.GetComponent<tk2dUIItem>();
		// Fails when nothing active has the name or when the object found can't be tapped.
		if (item == null)
			throw new ArgumentException("no visible button " + name);
		item.Tap();
	}

	public static void Step(float seconds)
	{
		// Runs Round(seconds × 30) frames, at least one: 0.5 gives 15 and 0.01 gives 1.
		for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds * 30)); i < n; i++)
			StandIn.Frame(1f / 30f);
	}

	// An obstacle of the given AGObstacleDefinition.AnimationType hits the rider.
	public static void Hit(string type)
	{
		// Enum.Parse throws on an unknown name. The collider's object carries the
		// AGObstacleDefinition that GamePlayer.OnTriggerEnter takes the death animation from.
		s_Obstacle.GetComponent<AGObstacleDefinition>().animationType = (AGObstacleDefinition.AnimationType)Enum.Parse(typeof(AGObstacleDefinition.AnimationType), type);
		StandIn.SendTrigger(s_Shared[typeof(GamePlayer)].gameObject, s_Obstacle.GetComponent<Collider>());
	}

	// What the screen shows: the top menu, visible texts and buttons, the open dialog.
	public static string Describe()
	{
		var s = new System.Text.StringBuilder("== " + (TopMenu == null ? "(no menu)" : TopMenu.GetType().Name) + "\n");
		var active = StandIn.AllObjects().Where(g => g != null && g.activeInHierarchy).ToList();
		string last = null;
		foreach (GameObject g in active)
		{
			tk2dTextMesh text = g.GetComponent<tk2dTextMesh>();
			// Skips empty texts, and also a text equal to the last printed one when the name ends
			// in Back or 2, so adjacent front/back pairs print once.
			if (text == null || string.IsNullOrEmpty(text.text) || text.text == last && (g.name.EndsWith("Back") || g.name.EndsWith("2")))
				continue;
			s.Append("  " + g.name + ": " + text.text.Replace("\n", " ") + "\n");
			last = text.text;
		}
		s.Append(" ");
		foreach (GameObject g in active)
			if (g.GetComponent<tk2dUIItem>() != null)
				s.Append(" [" + g.name + "]");
		s.Append("\n");
		if (AVMsgBox.IsShowingDialog())
			s.Append("  dialog: " + AVMsgBox.Title + " | " + AVMsgBox.Message.Replace("\n", " ") + "\n");
		return s.ToString();
	}
}
