using UnityEngine;

/// <summary>The garage scenes as the editor holds them: three cars, the six tiles with their boards, the notice.</summary>
public class Garage
{
	/// <summary>
	/// Reassigned by the build action on every load of either garage scene.
	/// </summary>
	public CarSelectCtrl ctrl;
	public NeedMoreCash notice;
	public GasUpLevelSprite gas;
	public GearboxUpLevelSprite gearbox;
	public WheelUpLevelSprite wheel;
	public GunUpLevelSprite gun;
	public NosUpLevelSprite nos;
	public SawUpLevelSprite saw;
	/// <summary>
	/// Static, so every sprite made here shares one collection across tests and loads. The names it
	/// has been asked for stay in it.
	/// </summary>
	public static readonly tk2dSpriteCollectionData art = new tk2dSpriteCollectionData();

	public static CarData Car(string name, int price, bool unlocked)
	{
		// Only the tank has its gun unlocked and equipped. Gearbox and wheel have their first
		// level free and unlocked, and both weapon levels start locked.
		return new CarData
		{
			carName = name, money = price, isUnlock = unlocked,
			gasName = "gas", gasLevelMoney = new[] { 0, 1000, 2000 },
			gearboxLevelName = new[] { "g1", "g2", "g3" }, gearboxLevelMoney = new[] { 0, 3000, 6000 }, gearboxLevelUnlock = new[] { true, false, false },
			wheelLevelName = new[] { "w1", "w2", "w3" }, wheelLevelMoney = new[] { 0, 2000, 5000 }, wheelLevelUnlock = new[] { true, false, false },
			gunName = "gun", gunLevelMoney = new[] { 5000, 2000, 3000 }, gunUnlock = name == "tank", gunEquip = name == "tank",
			boostName = "nos", boostLevelMoney = new[] { 4000, 1000, 2000 },
			weaponLevelName = new[] { "saw1", "saw2" }, weaponLevelMoney = new[] { 3000, 8000 }, weaponUnlock = new[] { false, false },
		};
	}

	static tk2dSprite Sprite(string name, Transform parent)
	{
		// Setting Collection lets later SetSprite calls by name resolve through the shared art.
		tk2dSprite s = Content.Make<tk2dSprite>(name, parent);
		s.Collection = art;
		return s;
	}

	static T Tile<T>(string name, Transform parent, int entries) where T : UpLevelSpriteCtrl
	{
		T tile = Content.Make<T>(name, parent);
		Look(tile);
		tile.gameObject.AddComponent<tk2dButton>();
		ModuleBroad broad = Content.Make<ModuleBroad>("broad", tile.transform);
		broad.closeButton = Content.Button("close", broad.transform);
		// entries sets how many ModuleSprite rows the board holds, for example three for gearbox
		// and wheel, and one for gas, gun and nos.
		broad.list = new ModuleSprite[entries];
		for (int i = 0; i < entries; i++)
		{
			ModuleSprite m = Content.Make<ModuleSprite>("module" + i, broad.transform);
			Look(m);
			m.gameObject.AddComponent<tk2dButton>();
			m.cancelButton = Content.Button("cancel", m.transform);
			m.infoText = Content.Make<EasyFontTextMesh>("info", m.transform);
			m.lockMoneyText = Content.Make<EasyFontTextMesh>("lockmoney", m.transform);
			m.titleText = Content.Make<EasyFontTextMesh>("title", m.transform);
			m.needMoneyText = Content.Make<EasyFontTextMesh>("needmoney", m.transform);
			m.uptran = Content.Make("up", m.transform).transform;
			m.lockTran = Content.Make("lock", m.transform).transform;
			m.outline = Content.Make<tk2dSlicedSprite>("outline", m.transform);
			broad.list[i] = m;
		}
		// The broad field is looked up by name on the concrete tile type. A type without a public
		// field of that name makes GetField return null, and SetValue then throws.
		typeof(T).GetField("broad").SetValue(tile, broad);
		return tile;
	}

	static void Look(UpLevelSpriteCtrl tile)
	{
		tile.levelSprites = new tk2dSprite[3];
		for (int i = 0; i < 3; i++) tile.levelSprites[i] = Sprite("level" + i, tile.transform);
		tile.moneyText = Content.Make<EasyFontTextMesh>("money", tile.transform);
		tile.image = Sprite("image", tile.transform);
		tile.imageShadow = Sprite("shadow", tile.transform);
		tile.bg = Content.Make<tk2dSlicedSprite>("bg", tile.transform);
	}

	/// <summary>Gives "carselect", "carselectendless" and the "carlock" prefab; the garage is read back after each load.</summary>
	public static Garage Give()
	{
		Garage g = new Garage();
		Player.Prefab("carlock", () =>
		{
			CarLock l = Content.Make<CarLock>("carlock");
			l.button = Content.Button("button", l.transform);
			l.moneyText = Content.Make<EasyFontTextMesh>("money", l.transform);
			return l.gameObject;
		});
		System.Action build = () =>
		{
			Content.MakeCamera();
			CarSelectCtrl c = g.ctrl = Content.Make<CarSelectCtrl>("carselect");
			foreach (string b in new[] { "right", "left", "map", "go", "shop" })
				typeof(CarSelectCtrl).GetField(b + "Button").SetValue(c, Content.Button(b + "Button", c.transform));
			c.mainView = Content.Make("mainview", c.transform).transform;
			c.carsTransform = Content.Make("cars", c.mainView).transform;
			c.moneyText = Content.Make<EasyFontTextMesh>("money", c.transform);
			c.championcaridlist = new[] { 0, 2, 1 };
			c.championmoneylise = new[] { 10000, 20000, 30000 };
			string[] names = { "mini", "truck", "tank" };
			int[] prices = { 0, 50000, 200000 };
			c.cars = new CarSelectSprite[3];
			for (int i = 0; i < 3; i++)
			{
				CarSelectSprite car = c.cars[i] = Content.Make<CarSelectSprite>(names[i], c.carsTransform);
				// Only the first car, the mini at price 0, starts unlocked.
				car.cardata = Car(names[i], prices[i], i == 0);
				car.wheels = new[] { Sprite("wheel0", car.transform), Sprite("wheel1", car.transform) };
				car.saws = new[] { Content.Make("saw0", car.transform).transform, Content.Make("saw1", car.transform).transform };
				car.nos = Content.Make("nos", car.transform).transform;
				car.gun = Content.Make("gun", car.transform).transform;
			}
			g.gas = Tile<GasUpLevelSprite>("gas", c.mainView, 1);
			g.gearbox = Tile<GearboxUpLevelSprite>("gearbox", c.mainView, 3);
			g.wheel = Tile<WheelUpLevelSprite>("wheel", c.mainView, 3);
			g.gun = Tile<GunUpLevelSprite>("gun", c.mainView, 1);
			g.nos = Tile<NosUpLevelSprite>("nos", c.mainView, 1);
			g.saw = Tile<SawUpLevelSprite>("saw", c.mainView, 2);
			g.saw.data = art;
			c.upList = new UpLevelSpriteCtrl[] { g.gas, g.gearbox, g.wheel, g.gun, g.nos, g.saw };
			// Each tile's selectpage points back to the controller. It is looked up on the runtime
			// type for the same reason as broad.
			foreach (UpLevelSpriteCtrl t in c.upList) t.GetType().GetField("selectpage").SetValue(t, c);
			g.notice = Content.Make<NeedMoreCash>("needmorecash");
			g.notice.okButton = Content.Button("ok", g.notice.transform);
		};
		Player.Scene("carselect", build);
		// The endless garage is built exactly like the normal one.
		Player.Scene("carselectendless", build);
		return g;
	}

	/// <summary>Opens the garage in a mode, as the title or the map leaves Main.</summary>
	public static Garage Open(string mode, int money)
	{
		Garage g = Give();
		Main.GetSingle().mode = mode;
		// Championship keeps Main as it stands, while other modes first reload the saved data.
		// Money is set afterwards, so the given amount wins over any saved one.
		if (mode != Main.CHAMPIONSHIP) Main.GetSingle().Load();
		Main.GetSingle().money = money;
		Player.Load(mode == Main.ENDLESS ? "carselectendless" : "carselect");
		Player.Frame();
		return g;
	}

	public CarLock Lock(int car)
	{
		// Enumerating a Transform yields only its direct children, so only a CarLock placed
		// straight under the car is found. Otherwise the result is null.
		foreach (Transform t in ctrl.cars[car].transform)
			if (t.GetComponent<CarLock>() != null) return t.GetComponent<CarLock>();
		return null;
	}

	public CarData Now { get { return ctrl.nowCar; } }

	public static void Tap(UpLevelSpriteCtrl tile, int entry)
	{
		((ModuleBroad)tile.GetType().GetField("broad").GetValue(tile)).list[entry].GetComponent<tk2dButton>().Press();
	}

	public static void Cancel(UpLevelSpriteCtrl tile, int entry)
	{
		((ModuleBroad)tile.GetType().GetField("broad").GetValue(tile)).list[entry].cancelButton.Press();
	}
}
