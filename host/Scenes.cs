// The host's scenes and prefabs: only the objects, names, tags, colliders, components and public
// fields that the game's scripts look up or that a button needs, and no art. Nearer objects have a
// smaller z, so a view's parts lie in front of the menu and a tap hits what is on top.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Scenes are only stored here and are built when LoadScene names one; prefabs are built now,
	/// out of play, and registered with Resources under their names for Resources.Load and
	/// Instantiate.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("WelcomeScene", Welcome);
		Engine.AddScene("LoadingScene", Loading);
		Engine.AddScene("MenuScene", Menu);
		Engine.AddScene("FightScene", Fight);
		Prefabs();
	}

	/// <summary>
	/// The parent is set first and localPosition after it, because the parent setter keeps the
	/// world position; x, y and z therefore end up relative to the parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
	static GameObject Part<T>(string name, GameObject parent, float x, float y, float z) where T : Component, new()
	{
		GameObject g = Obj(name, parent, x, y, z);
		g.AddComponent<T>();
		return g;
	}
	static GameObject Sprite(string name, GameObject parent, float x, float y, float z) { return Part<tk2dSprite>(name, parent, x, y, z); }
	static GameObject Text(string name, GameObject parent, float x, float y, float z) { return Part<tk2dTextMesh>(name, parent, x, y, z); }
	static GameObject Label(string name, GameObject parent, float x, float y, float z) { return Part<GUIText>(name, parent, x, y, z); }
	/// <summary>
	/// The box is centred on the object and has no depth, since the host's raycast tests only x and
	/// y: a 0.3 by 0.2 box at (0, 0.4) takes taps with |x| up to 0.15 and y from 0.3 to 0.5.
	/// </summary>
	static GameObject Box(GameObject g, float w, float h)
	{
		g.AddComponent<BoxCollider>().size = new Vector3(w, h, 0);
		return g;
	}
	// A tapped button: UIBtnUpdate fires its function; BtnFuction's methods are fired through it
	// where UIBtnUpdate has no method of that name, else by the host's send.
	static GameObject Button(string name, GameObject parent, float x, float y, float z, string function, bool btnFuction)
	{
		GameObject g = Box(Sprite(name, parent, x, y, z), 0.3f, 0.2f);
		// With function null, only BtnFuction is added, as for BtnStart and BtnFunc.
		if (function != null) g.AddComponent<UIBtnUpdate>().FunctionName = function;
		if (btnFuction) g.AddComponent<BtnFuction>();
		return g;
	}
	static void Prefab(string name, Action<GameObject> build)
	{
		// Because it is built inside Offstage, the object and its children never enter play: no
		// Awake or Update runs on them, and they serve only as sources to copy.
		Engine.Offstage(() =>
		{
			GameObject g = new GameObject(name);
			build(g);
			Resources.Register(name, g);
		});
	}
	/// <summary>
	/// Returns the camera so that Fight can add CameraUpdate to it.
	/// </summary>
	static GameObject Common()
	{
		GameObject cam = Obj("Main Camera", null, 0, 0, -10);
		// Shadow starts fully transparent and has no collider, so although it lies nearest, it
		// never takes a tap.
		Sprite("Shadow", null, 0, 0, -5).GetComponent<tk2dSprite>().color = new Color(0, 0, 0, 0);
		return cam;
	}

	static void Welcome()
	{
		Common();
		Obj("Main", null, 0, 0, 0).AddComponent<MainUpdate>();
		GameObject ui = Obj("UI", null, 0, 0, 0);
		Button("BtnStart", ui, 0, 0.4f, 8, null, true);
		Button("BtnPlay", ui, 0, 0.1f, 8, "Menu", false);
		Button("BtnAbout", ui, 0, -0.2f, 8, "About", true);
		Button("BtnExit", ui, 0, -0.5f, 8, "Exit", true);
		Button("BtnDelete", ui, -1, -0.8f, 8, "deleteSave", false);
		Button("BtnGetHero", ui, -0.5f, -0.8f, 8, "getHero", false);
		Button("BtnAd", ui, 0.5f, -0.8f, 8, "openAd", true);
		Button("BtnStore", ui, 1, -0.8f, 8, "openStore", true);
	}

	static void Loading()
	{
		Obj("Main Camera", null, 0, 0, -10);
		for (int i = 1; i < 5; i++) Sprite("Plane" + i, null, 0, 0, 20);
		Obj("Loading", null, 0, 0, 0).AddComponent<LoadingUpdate>();
	}

	static void Menu()
	{
		Common();
		GameObject ui = Obj("UI", null, 0, 0, 0);
		GameObject map = Obj("Map", ui, 0, 0, 10);
		map.AddComponent<MapUpdate>();
		// Ten stages a page; a page's points lie on screen while the map stands at its mapPos.
		Vector3[] mapPos = (Vector3[])typeof(MapUpdate).GetField("mapPos", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		for (int s = 1; s <= 60; s++)
		{
			// For stage 13, page is mapPos[1] and j is 2, so the point sits at x = -page.x - 0.75
			// and, j being even, y = -page.y - 0.35; odd j lie 0.3 higher, so the points zigzag.
			// Sixty stages need at least six entries in mapPos.
			Vector3 page = mapPos[(s - 1) / 10];
			int j = (s - 1) % 10;
			GameObject point = Box(Sprite("Point" + s, map, -page.x - 1.35f + 0.3f * j, -page.y - 0.2f + (j % 2 == 0 ? -0.15f : 0.15f), -0.1f), 0.2f, 0.2f);
			point.AddComponent<MapPointUpdate>().stageId = s;
		}
		// Select lies at z -0.11, just in front of the points at -0.1.
		Sprite("Select", map, 0, 0, -0.11f).AddComponent<SelectUpdate>();
		// Only UI_BtnL sets isL; UI_BtnR keeps the default false.
		Box(Sprite("UI_BtnL", ui, 1.7f, -0.2f, 8), 0.2f, 0.3f).AddComponent<BtnGoUpdate>().isL = true;
		Box(Sprite("UI_BtnR", ui, -1.7f, -0.2f, 8), 0.2f, 0.3f).AddComponent<BtnGoUpdate>();
		Sprite("TurnTable", ui, 1.6f, 1.0f, 9).AddComponent<turnTableUpdate>();
		Label("Title", ui, 0, 1.0f, 9).AddComponent<TextSizeUpdate>();
		Button("BtnHero", ui, -1.2f, 0.6f, 8, "heroBtn", false);
		Button("BtnOpenHero", ui, -0.6f, 0.6f, 8, "openHero", true);
		Button("BtnZM", ui, 0, 0.6f, 8, "openZMView", false);
		Button("BtnFuwen", ui, 0.6f, 0.6f, 8, "openFuwen", false);
		Button("BtnShop", ui, 1.2f, 0.6f, 8, "openShop", true);
		Button("BtnFunc", ui, -1.2f, 0.3f, 8, null, true);
		Button("BtnMenu", ui, -0.6f, 0.3f, 8, "Menu", false);
		Button("BtnStage1", ui, 0, 0.3f, 8, "Loading", false).GetComponent<UIBtnUpdate>().stageId = 1;
		Button("BtnGetHero", ui, 0.6f, 0.3f, 8, "getHero", false);
		Button("BtnDelete", ui, 1.2f, 0.3f, 8, "deleteSave", false);
	}

	static void Fight()
	{
		GameObject cam = Common();
		cam.AddComponent<CameraUpdate>();
		// Panel is a child of the camera and moves with it; Bg's world z is -10 + 10 + 5 = 5, so
		// BtnPause at z -1 lies in front of it and wins a tap where both cover the point.
		GameObject panel = Obj("Panel", cam, 0, 0, 10);
		GameObject bg = Box(Sprite("Bg", panel, 0, 0.5f, 5), 4, 3);
		bg.tag = "Panel";
		Box(Sprite("BtnPause", null, -1.8f, 1.75f, -1), 0.3f, 0.2f).AddComponent<BtnFuction>();
	}

	// A hero's body, as the Hero prefab and the views' displays have it.
	static GameObject HeroBody(GameObject g)
	{
		// Returns g so that calls can chain. It adds no collider: the Hero prefab boxes it, while
		// the views' displays stay untappable. value lies under hp, two levels down.
		g.tag = "Hero";
		g.AddComponent<tk2dAnimatedSprite>();
		g.AddComponent<LineRenderer>();
		g.AddComponent<RoleUpdate>();
		Sprite("tpoint", g, 0, 0, 1);
		Sprite("Ring", g, 0, -0.1f, 0.1f);
		Sprite("value", Sprite("hp", g, 0, 0.2f, 0), 0, 0, 0);
		return g;
	}
	static void EnemyBody(GameObject g)
	{
		// Unlike HeroBody, an enemy body is always boxed, so every Enemy and BuuMini copy can be
		// tapped.
		Box(g, 0.2f, 0.3f).tag = "Enemy";
		g.AddComponent<tk2dAnimatedSprite>();
		g.AddComponent<EnemyUpdate>();
		Sprite("value", Sprite("hp", g, 0, 0.2f, 0), 0, 0, 0);
	}
	// Ten portrait frames, three levels under the view as the portraits' scripts climb.
	static void Frames<T>(GameObject view, Action<T, int> setId) where T : MonoBehaviour, new()
	{
		// The frames form two rows of five: frame 7 sits in column 1, row 1, at x -0.75 and y
		// -0.3, and its Portrait, three levels under the view, gets the box, the frame script with
		// id 7, and Btn.
		GameObject frames = Obj("Frames", view, 0, 0, -1);
		for (int i = 1; i <= 10; i++)
		{
			GameObject frame = Sprite("HeroFrameBtn" + i, frames, -1.2f + 0.45f * ((i - 1) % 5), 0.1f - 0.4f * ((i - 1) / 5), 0);
			GameObject portrait = Box(Sprite("Portrait" + i, frame, 0, 0, -0.1f), 0.3f, 0.3f);
			setId(portrait.AddComponent<T>(), i);
			portrait.AddComponent<Btn>();
			Sprite("teamflag", frame, 0.1f, -0.1f, -0.2f).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		}
	}
	static void Slot(GameObject g, int type, int num)
	{
		// Bag passes type 0, the equip slots pass 1 and the shop slots pass 2; num numbers the
		// slots from 1 within each group.
		Box(g, 0.3f, 0.3f).AddComponent<tk2dSprite>();
		FuwenItemUpdate item = g.AddComponent<FuwenItemUpdate>();
		item.type = type;
		item.num = num;
	}
	static void Bag(GameObject view)
	{
		// The bag is a four by four grid: slot 6 lands in column 1, row 1, at x 0.65 and y 0.05.
		for (int n = 1; n <= 16; n++)
			Slot(Obj("Bag" + n, view, 0.3f + 0.35f * ((n - 1) % 4), 0.4f - 0.35f * ((n - 1) / 4), -1), 0, n);
		// Bg is a 4 by 3 box at z 0.5, behind the slots at -1, so a tap between slots lands on Bg,
		// while a slot wins wherever both cover the point.
		Box(Obj("Bg", view, 0, 0, 0.5f), 4, 3);
	}
	static void Close(GameObject view)
	{
		Button("BtnClose", view, 1.6f, 0.9f, -1, "DestroyParent", true);
	}
	static void TextButton<T>(string name, GameObject parent, float x, float y, float z) where T : MonoBehaviour, new()
	{
		// The box and the script go on the object itself, and the text goes on a child named
		// TextMesh.
		GameObject g = Box(Obj(name, parent, x, y, z), 0.4f, 0.2f);
		g.AddComponent<T>();
		Text("TextMesh", g, 0, 0, -0.01f);
	}

	static void Prefabs()
	{
		Prefab("Hero", g => Box(HeroBody(g), 0.2f, 0.3f));
		Prefab("Enemy", EnemyBody);
		// BuuMini is an Enemy body whose EnemyUpdate gets anima_id 6 and attack_type 1; copies
		// carry these public fields over.
		Prefab("BuuMini", g =>
		{
			EnemyBody(g);
			g.GetComponent<EnemyUpdate>().anima_id = 6;
			g.GetComponent<EnemyUpdate>().attack_type = 1;
		});
		Prefab("SkillBtn", g =>
		{
			Box(g, 0.25f, 0.25f).tag = "SkillBtn";
			g.AddComponent<SkillBtnUpdate>();
			Sprite("shadow", g, 0, 0, -0.01f);
			Sprite("icon", g, 0, 0, -0.02f);
		});
		Prefab("Msg", g => { g.AddComponent<tk2dTextMesh>(); g.AddComponent<MsgUpdate>(); });
		Prefab("TouchIcon", g => g.AddComponent<tk2dSprite>());
		Prefab("Arrow", g => g.AddComponent<arrowUpdate>());
		Prefab("IceArrow", g => g.AddComponent<TriIceUpdate>());
		Prefab("LightningBall", g => g.AddComponent<LightningBallUpdate>());
		Prefab("BlackHole", g => g.AddComponent<BlackHoleUpdate>());
		Prefab("TriIceEffect", g => g.AddComponent<TriIceUpdate>());
		Prefab("TriLightning", g => g.AddComponent<LightningUpdate>());
		Prefab("Bomb", g => g.AddComponent<BombUpdate>());

		Prefab("HeroView", g =>
		{
			g.AddComponent<HeroViewUpdate>();
			Text("Level", g, -0.5f, 0.9f, -1);
			Label("Msg", g, 0.5f, 0.9f, -1);
			HeroBody(Obj("Hero", g, -1.2f, 0.6f, -1));
			Sprite("Sprite", Box(Obj("UI_BtnJoin", g, 1.6f, 0.4f, -1), 0.3f, 0.2f), 0, 0, -0.01f);
			for (int i = 0; i < 4; i++) Sprite("Skill" + i, g, -0.6f + 0.3f * i, 0.6f, -1).AddComponent<HeroViewSkillUpdate>().num = i;
			Frames<HeroFrameBtnUpdate>(g, (f, i) => f.id = i);
			TextButton<TeamBtnUpdate>("TeamBtn", g, 1.6f, -0.1f, -1);
			TextButton<ExitTeamBtnUpdate>("ExitTeamBtn", g, 1.6f, -0.4f, -1);
			Close(g);
		});
		Prefab("HeroInfoBtn", g => { Box(g, 0.4f, 0.2f).AddComponent<HeroInfoBtnUpdate>(); Text("TextMesh", g, 0, 0, -0.01f); });
		Prefab("ZMView_new", g =>
		{
			g.AddComponent<ZMViewUpdate_new>();
			Text("Level", g, -0.5f, 0.9f, -1);
			Text("Price", g, 0, 0.9f, -1);
			Text("Gold", g, 0.5f, 0.9f, -1);
			Label("Msg", g, 0, 0.6f, -1);
			HeroBody(Obj("hero", g, -1.2f, 0.6f, -1));
			Sprite("Sprite", Box(Obj("UI_BtnJoin", g, 1.6f, 0.4f, -1), 0.3f, 0.2f), 0, 0, -0.01f);
			Frames<ZMHeroFrameUpdate>(g, (f, i) => f.id = i);
			Close(g);
		});
		Prefab("ZMView", g =>
		{
			g.AddComponent<ZMViewUpdate>();
			Text("Name", g, -0.5f, 0.9f, -1);
			Text("Level", g, 0, 0.9f, -1);
			Text("Msg", g, 0.5f, 0.9f, -1);
			HeroBody(Obj("Hero", g, -1.2f, 0.5f, -1));
			TextButton<ZMBtnUpdate>("ZMBtn", g, 1.6f, 0.4f, -1);
			Close(g);
		});
		Prefab("ZMInfoBtn", g => { Box(g, 0.4f, 0.2f).AddComponent<ZMHeroInfoBtnUpdate>(); Text("TextMesh", g, 0, 0, -0.01f); });
		Prefab("FuwenView", g =>
		{
			FuwenViewUpdate view = g.AddComponent<FuwenViewUpdate>();
			Label("Msg", g, 0, -0.9f, -1);
			// view.hero points into the prefab's own hierarchy, so in each copy the field is
			// remapped to that copy's hero.
			view.hero = HeroBody(Obj("hero", g, -0.8f, -0.5f, -1));
			GameObject equip = Obj("Equip", g, 0, 0, -1);
			// Equip1 to Equip3 sit at x -1.0, -0.6 and -0.2, and each holds a Fuwen slot of type
			// 1, numbered 1 to 3.
			for (int i = 1; i < 4; i++) Slot(Obj("Fuwen", Obj("Equip" + i, equip, -1.4f + 0.4f * i, 0.1f, 0), 0, 0, 0), 1, i);
			Bag(g);
			Close(g);
		});
		Prefab("FuwenHeroBtn", g => { Box(g, 0.3f, 0.3f).AddComponent<FuwenHeroBtnUpdate>(); Sprite("HeroIcon", g, 0, 0, -0.01f); });
		Prefab("ShopView", g =>
		{
			g.AddComponent<ShopViewUpdate>();
			Text("Gold", g, -0.5f, 0.9f, -1);
			Label("Msg", g, 0, -0.9f, -1);
			for (int n = 1; n < 5; n++)
			{
				// Shop1 to Shop4 are type 2 slots, and each one's ShopFuwenUpdate num matches its
				// FuwenItemUpdate num.
				GameObject slot = Obj("Shop" + n, g, -1.5f + 0.4f * n, 0.4f, -1);
				Slot(slot, 2, n);
				slot.AddComponent<ShopFuwenUpdate>().num = n;
			}
			Bag(g);
			Close(g);
		});
		Prefab("PauseView", g =>
		{
			Button("BtnResume", g, 0, 0.3f, -1, "PauseGame", false);
			Button("BtnBack", g, 0, 0, -1, "BackToMenu", false);
			Button("BtnRetry", g, 0, -0.3f, -1, "retry", false);
		});
		Prefab("HelpView", g => Button("BtnClose", g, 0, -0.5f, -0.1f, "DestroyParent", true));
		Prefab("WinView", g =>
		{
			WinViewUpdate view = g.AddComponent<WinViewUpdate>();
			// GoldTrans and FuwenTrans point into the view's own hierarchy, so an instantiated
			// copy gets its own Gold and Fuwen objects there.
			view.GoldTrans = Text("Gold", g, 0, 0.3f, -1).transform;
			view.FuwenTrans = Obj("Fuwen", g, 0, -0.5f, -1).transform;
			Sprite("FuwenIcon", view.FuwenTrans.gameObject, 0, 0, 0);
			Button("BtnMenu", g, 1.2f, -0.9f, -1, "Menu", false);
		});
		Prefab("WinViewHeroBtn", g =>
		{
			// exp is the transform of this prefab's child, and it is remapped to the copy's child
			// on instantiation.
			g.AddComponent<WinViewHeroBtnUpdate>().exp = Sprite("exp", g, 0, -0.2f, -0.01f).transform;
			Text("lv", g, 0, 0, -0.01f);
			Sprite("HeroIcon", g, 0, 0, -0.01f);
		});
		Prefab("LoseView", g =>
		{
			g.AddComponent<LoseViewUpdate>();
			Button("BtnRetry", g, -0.4f, 0, -1, "Retry", true);
			Button("BtnMenu", g, 0.4f, 0, -1, "Menu", false);
		});
	}
}
