// The scenes, as the Unity project would hold them: for each scene the blank placeholder objects
// the scripts look up by name, the buttons with their message targets, and the scene's scripts
// (the scene script last). Tables of names, no game logic.
using UnityEngine;

/// <summary>
/// Each Build method creates a scene in a fixed order: cameras and UIRoot first, then the panels
/// under UIRoot, then stage objects and templates, and the scripts last, after every object they
/// look up by name already exists.
/// </summary>
public static class Builders
{
	/// <summary>
	/// UIRoot gets this layer before its children are made, so Obj copies it to every UI object;
	/// the UI cameras' eventReceiverMask is 1 &lt;&lt; 8 = 256, which selects the same layer.
	/// </summary>
	public const int LAYER_UI = 8;
	public const int LAYER_WALL = 13;

	public static void Register()
	{
		Engine.RegisterScene("SceneMenu", BuildMenu);
		Engine.RegisterScene("SceneGame", BuildGame);
		// Stops collisions between the enemy layer (10) and the wall layer (13), so StageWall's
		// collider does not block enemy machines; pairs with other layers are left as they were.
		Physics.IgnoreLayerCollision((int)GameParam.LAYER.L10_ENEMY, LAYER_WALL);
	}

	/// <summary>
	/// A child copies its parent's layer only when it is created, so a later change to the parent's
	/// layer does not reach children made earlier. The position is local to the parent, or a world
	/// position when there is no parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject obj = new GameObject(name);
		if (parent != null) { obj.layer = parent.layer; obj.transform.parent = parent.transform; }
		obj.transform.localPosition = new Vector3(x, y, z);
		return obj;
	}

	static GameObject Label(string name, GameObject parent, string text)
	{
		GameObject obj = Obj(name, parent);
		obj.AddComponent<UILabel>().text = text;
		return obj;
	}

	static GameObject Sprite(string name, GameObject parent)
	{
		GameObject obj = Obj(name, parent);
		obj.AddComponent<UISprite>();
		return obj;
	}

	/// <summary>
	/// The click is passed on as a message named functionName to target, so the string must match a
	/// method of a script added to target later in the same Build method.
	/// </summary>
	static GameObject Button(string name, GameObject parent, GameObject target, string functionName)
	{
		GameObject obj = Sprite(name, parent);
		obj.AddComponent<UIButton>();
		UIButtonMessage message = obj.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return obj;
	}

	static void Letterbox(GameObject root)
	{
		Sprite("LeftLetterbox", root);
		Sprite("RightLetterbox", root);
		Obj("Letterbox", root).AddComponent<LetterboxUtility>();
	}

	/// <summary>
	/// The scene and store objects are made empty before the buttons so the buttons can point at
	/// them; their scripts are added only at the end.
	/// </summary>
	public static void BuildMenu()
	{
		GameObject camera = Obj("MainCamera");
		camera.AddComponent<Camera>().orthographicSize = 320;
		camera.AddComponent<UICamera>().eventReceiverMask = 1 << LAYER_UI;
		GameObject root = Obj("UIRoot");
		root.layer = LAYER_UI;
		GameObject scene = Obj("SceneMenu");
		// Target of the four category buttons; StoreManager itself is added near the end of this
		// method.
		GameObject store = Obj("StoreManager");
		Letterbox(root);

		GameObject title = Obj("PanelTitle", root);
		Label("TitleLabel", title, "ROBOT ACTION");
		Button("TitleButtonStart", title, scene, "OnNguiButtonStart");
		Button("TitleButtonSurvival", title, scene, "OnNguiButtonSurvival");
		Button("TitleButtonShop", title, scene, "OnNguiButtonShop");

		GameObject shop = Obj("PanelShop", root);
		Label("ShopLabelCoin", shop, "0");
		Button("ShopButtonBack", shop, scene, "OnNguiButtonShopBack");
		Button("ButtonCategoryMachine", shop, store, "OnNguiButtonCategoryMachine");
		Button("ButtonCategoryWeapon", shop, store, "OnNguiButtonCategoryWeapon");
		Button("ButtonCategoryItem", shop, store, "OnNguiButtonCategoryItem");
		Button("ButtonCategoryCoin", shop, store, "OnNguiButtonCategoryCoin");
		Sprite("SpriteTitleCategory", shop).GetComponent<UISprite>().spriteName = "category_machine";
		// These two corners, local to PanelShop, become the viewport's corners below, so the
		// scroll area spans 960 by 480 units: x from -480 to 480, y from 240 to -240.
		GameObject topLeft = Obj("ScrollTopLeft", shop, -480, 240);
		GameObject bottomRight = Obj("ScrollBottomRight", shop, 480, -240);
		Obj("PanelShopItem", shop);

		GameObject scroll = Obj("CameraScroll", root);
		scroll.AddComponent<Camera>();
		scroll.AddComponent<UIDraggableCamera>();
		UIViewport viewport = scroll.AddComponent<UIViewport>();
		viewport.topLeft = topLeft.transform;
		viewport.bottomRight = bottomRight.transform;

		// These objects have no parent, so they stay on the default layer, not the UI layer.
		Obj("AtlasShop").AddComponent<UIAtlas>();
		Obj("FontMoneyShop").AddComponent<UIFont>();
		Obj("FontDroidSansShop").AddComponent<UIFont>();
		Obj("FontStock").AddComponent<UIFont>();

		Obj("SoundManager").AddComponent<SoundManager>();
		store.AddComponent<StoreManager>();
		scene.AddComponent<SceneMenu>();
	}

	/// <summary>
	/// The trigger box reaches from y 0 to y 2 above the machine's origin (centre 1, height 2), so
	/// it stands on the ground. Templates can change its centre and size afterwards.
	/// </summary>
	static GameObject Machine(string name, GameObject parent)
	{
		GameObject obj = Obj(name, parent);
		BoxCollider body = obj.AddComponent<BoxCollider>();
		body.isTrigger = true;
		body.center = new Vector3(0, 1, 0);
		body.size = new Vector3(1, 2, 1);
		Obj("Body", obj).AddComponent<SkinnedMeshRenderer>();
		return obj;
	}

	public static void BuildGame()
	{
		GameObject camera3D = Obj("Camera3D");
		camera3D.AddComponent<Camera>();
		Obj("LightMain").AddComponent<Light>();
		GameObject cameraUI = Obj("CameraUI");
		cameraUI.AddComponent<Camera>().orthographicSize = 320;
		cameraUI.AddComponent<UICamera>().eventReceiverMask = 1 << LAYER_UI;
		GameObject root = Obj("UIRoot");
		root.layer = LAYER_UI;
		GameObject scene = Obj("SceneGame");
		// Made early so that TutorialButtonOK can target it; TutorialManager is added only at the
		// end.
		GameObject tutorial = Obj("TutorialManager");
		Letterbox(root);

		// HUD and pad
		GameObject hud = Obj("PanelHud", root);
		Label("HudLabelArmor", hud, "");
		Label("HudLabelAmmo", hud, "");
		Label("HudLabelScore", hud, "0");
		Label("HudLabelKillCount", hud, "0");
		Label("HudLabelScoreRateUp", hud, "SCORE x2");
		Label("HudLabelItemDropRateUp", hud, "ITEM DROP UP");
		// HudManager.LifeEnemy reads the UISprite from HudLifeEnemy itself and the UILabel from
		// its children, so the label has to stay nested inside the sprite.
		Label("HudLabelLifeEnemy", Sprite("HudLifeEnemy", hud), "");
		GameObject arrow = Obj("HudGuideArrow", hud);
		Label("HudLabelGuideArrow", arrow, "GO >>");
		// ControllGuideArrow.Wake hides the arrow's first child, which here is HudLabelGuideArrow.
		arrow.AddComponent<ControllGuideArrow>();
		// The position in this array becomes the GamePad.ID through the cast: index 0 is ButtonL
		// and becomes L, index 3 is ButtonD and becomes D. Reordering the names changes what each
		// button does. These buttons have no UIButtonMessage, because GamePad handles their
		// presses itself.
		string[] pad = { "ButtonL", "ButtonR", "ButtonG", "ButtonD" };
		for (int i = 0; i < pad.Length; i++)
		{
			GameObject button = Sprite(pad[i], hud);
			button.AddComponent<UIButton>();
			button.AddComponent<GamePad>().mId = (GamePad.ID)i;
		}
		GameObject stick = Sprite("Joystick", hud);
		stick.transform.localPosition = new Vector3(-380, -200, 0);
		stick.AddComponent<SphereCollider>();
		JoystickNGUI joystick = stick.AddComponent<JoystickNGUI>();
		joystick.MovableDistance = 100;
		joystick.IgnoreLengthInside = 5;
		// Program.Stick projects the joystick's position through this camera to find its centre on
		// screen.
		joystick.cam = cameraUI.GetComponent<Camera>();

		GameObject pause = Obj("PanelPause", root);
		Label("PauseLabel", pause, "PAUSE");
		Button("PauseButtonResume", pause, scene, "OnNguiButtonPauseResume");
		Button("PauseButtonTitle", pause, scene, "OnNguiButtonPauseTitle");
		Button("PauseButtonRestart", pause, scene, "OnNguiButtonPauseRestart");
		Obj("PanelContinue", root);
		Label("GameoverLabel", Obj("PanelGameover", root), "GAME OVER");

		GameObject result = Obj("PanelResult", root);
		Label("ResultLabelScoreText", result, "");
		// This object carries both a label and a sprite.
		Label("ResultSpriteScoreRecord", result, "NEW RECORD").AddComponent<UISprite>();
		Label("ResultLabelScoreTotalText", result, "");
		Label("ResultLabelKillCountText", result, "");
		Button("ResultButtonShop", result, scene, "OnNguiButtonResultShop");
		Button("ResultButtonTitle", result, scene, "OnNguiButtonResultTitle");
		Button("ResultButtonRestart", result, scene, "OnNguiButtonResultRestart");

		GameObject panelTutorial = Obj("PanelTutorial", root);
		GameObject frame = Obj("TutorialFrameBase", panelTutorial);
		// Makes five frame sprites, TutorialSpriteFrameC, L, R, U and D.
		foreach (string side in new[] { "C", "L", "R", "U", "D" }) Sprite("TutorialSpriteFrame" + side, frame);
		Label("TutorialLabelText", panelTutorial, "");
		Button("TutorialButtonOK", panelTutorial, tutorial, "OnNguiButtonTutorialOK");

		// stage
		GameObject back = Obj("StageBack");
		// "BackChip0" + i gives BackChip00, BackChip01 and BackChip02.
		for (int i = 0; i < 3; i++) Obj("BackChip0" + i, back);
		Obj("StageGround");
		GameObject wall = Obj("StageWall");
		// StageWall has no parent, so its layer is set directly. It is the layer excluded from
		// enemy collisions in Register.
		wall.layer = LAYER_WALL;
		wall.AddComponent<BoxCollider>().size = new Vector3(1, 10, 10);

		// templates
		GameObject templates = Obj("Templates");
		foreach (string name in new[] { "Enemy00", "Enemy01" })
		{
			GameObject bit = Machine(name, templates);
			bit.layer = (int)GameParam.LAYER.L10_ENEMY;
			// Replaces Machine's default box (centre 0,1,0, size 1,2,1) with a box centred on the
			// origin, 1.5 wide and 3 tall.
			bit.GetComponent<BoxCollider>().center = Vector3.zero;
			bit.GetComponent<BoxCollider>().size = new Vector3(1.5f, 3, 1.5f);
		}
		foreach (string name in new[] { "Enemy05", "Enemy06", "Enemy07" })
		{
			GameObject tank = Machine(name, templates);
			tank.layer = (int)GameParam.LAYER.L10_ENEMY;
			// Keeps Machine's centre of y 1, so the box spans y 0 to 2 with a width of 1.5.
			tank.GetComponent<BoxCollider>().size = new Vector3(1.5f, 2, 1.5f);
			Obj("Muzzle", tank, 0, 1.2f, 0.8f);
		}
		foreach (string name in MachineManager.mMachineObjectNames)
		{
			GameObject machine = Machine(name, templates);
			// These child names match AnimationManager.BONEID, which GetBone looks up by name. A
			// child that is missing makes GetBone return the machine's own transform instead.
			Obj("SPINE", machine, 0, 1.2f, 0);
			Obj("HAND_R", machine, 0, 1.2f, 0.6f);
			Obj("HAND_L", machine, 0, 1.2f, 0.6f);
		}
		for (int i = 0; i < 5; i++)
		{
			// Makes Sword00 to Sword04, each with a 2-unit trigger cube, and Weapon00 to Weapon04,
			// each with a WeaponPointFire child 0.5 ahead on z.
			BoxCollider blade = Obj("Sword0" + i, templates).AddComponent<BoxCollider>();
			blade.isTrigger = true;
			blade.size = new Vector3(2, 2, 2);
			Obj("WeaponPointFire", Obj("Weapon0" + i, templates), 0, 0, 0.5f);
		}

		// All the game managers share one object. BulletManager and ItemManager clear their static
		// lists in Awake, so each build of this scene starts without bullets or items from an
		// earlier run.
		GameObject managers = Obj("GameManagers");
		managers.AddComponent<SoundManager>();
		managers.AddComponent<BgmManager>();
		managers.AddComponent<MachineManager>();
		managers.AddComponent<EnemyManager>();
		managers.AddComponent<SwordManager>();
		managers.AddComponent<WeaponManager>();
		managers.AddComponent<WeatherManager>();
		managers.AddComponent<BulletManager>();
		managers.AddComponent<ShadowManager>();
		managers.AddComponent<ItemManager>();
		managers.AddComponent<HudManager>();
		managers.AddComponent<FieldManager>();
		tutorial.AddComponent<TutorialManager>();
		scene.AddComponent<SceneGame>();
	}
}
