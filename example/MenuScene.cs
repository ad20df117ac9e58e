/*
 * Builds the MENU scene in one pass with the SceneKit helpers. Build makes the preview ships, the
 * pools and both controllers first, so every later Button and Bind call has its target script. It
 * then lays out the wallet, the tab bar and the scroll buttons. HomePanel, DronePanel, ShopPanel
 * and ConfigPanel each build their panel, store objects into the controllers' fields and return
 * the panel root. Build closes by creating the popups, the drone draw panel and the audio and
 * preview references. MenuController and PurchaseController share several objects, including the
 * wallet labels, the draw panel and the particles.
 */
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>
/// The MENU scene as its scene file holds it: MenuController and PurchaseController with every object
/// their fields point at, the four menu panels (home, drone, shop, config), the popups, the preview
/// ships, the drone and particle pools, and the buttons and sliders bound to the scripts' handlers.
/// </summary>
public static class MenuScene
{
	/// <summary>
	/// Indexed by grade − 1, so grade 1 is "B" and grade 5 is "SSS". Used both for the draw-panel
	/// labels and for the grade sprite names.
	/// </summary>
	static readonly string[] GradeNames = { "B", "A", "S", "SS", "SSS" };
	/// <summary>
	/// Each currency gets four packs in ShopPanel. Handler names such as "purchaseGold" and the
	/// field names are built from these strings, so their spelling must match the controllers.
	/// </summary>
	static readonly string[] Currencies = { "Gold", "Enerstone", "Energy" };

	public static void Build()
	{
		Scenes.MainCamera();

		// Preview: the six ships (the saved one shown firing), the dummy squad they fire at, drone spots.
		Transform preview = Obj("Preview").transform;
		GameObject[] ships = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// Ships are named Player_Ship_1..6, and index i here matches the ship buttons and lock
			// arrays that HomePanel builds.
			ships[i] = Obj("Player_Ship_" + (i + 1), preview, new Vector3(0f, -3f, 0f));
			ships[i].AddComponent<SpriteRenderer>();
			// Integer division sets the gun's way count: ships 1–2 fire 1 way, ships 3–4 fire 2
			// ways and ships 5–6 fire 3 ways, with a 0.25 s delay between shots.
			GameObject gun = Prefabs.Gun(Obj("ShotSpawn", ships[i].transform),
				Prefabs.PlayerBullet("Bullet_Player_Ship_" + (i + 1), Header.FIRED_BY_PLAYER, 1f), 1 + i / 2, 0.25f);
			PlayerUbhShotController shots = ships[i].AddComponent<PlayerUbhShotController>();
			shots.shotSpawns = new GameObject[] { gun };
			// The same gun serves both the normal and the super shot.
			shots.shotSpawnSuperShot = gun;
		}
		GameObject dummy = Obj("Enemy_dummy_Squad", preview, new Vector3(0f, 6f, 0f));
		dummy.AddComponent<SpriteRenderer>();
		GameObject shopDummy = Obj("Enemy_dummy_Shop", preview, new Vector3(0f, 6f, 0f));
		shopDummy.AddComponent<SpriteRenderer>();
		// The squad dummy starts active and the shop dummy starts inactive.
		shopDummy.SetActive(false);
		GameObject[] dronePos = { Obj("DronePos_0", preview, Header.DRONE_MENU_POSITION_0), Obj("DronePos_1", preview, Header.DRONE_MENU_POSITION_1) };

		// Pools: every drone for the hangar and the shop, the random-drone effects.
		List<GameObject> drones = new List<GameObject>();
		foreach (int number in Prefabs.DroneNumbers()) drones.Add(Prefabs.Drone(number));
		// The drone pool holds one prefab per drone number, in the order DroneNumbers gives.
		Pool(Header.POOL_DRONE, null, drones.ToArray());
		// These four particles go into the pool and also into PurchaseController's fields. The
		// summon button uses only the first three.
		GameObject[] particles = { Prefabs.Particle("SpawnDrone_Particle_1"), Prefabs.Particle("SpawnDrone_Particle_2"),
			Prefabs.Particle("SpawnDrone_Particle_3"), Prefabs.Particle("SpawnDrone_Particle_4") };
		Pool(Header.POOL_PARTICLE, null, particles);

		// The controllers are created before any UI so that the buttons can bind to their methods.
		GameObject menuObj = Obj("MenuController");
		MenuController menu = menuObj.AddComponent<MenuController>();
		GameObject purchaseObj = Obj("PurchaseController");
		PurchaseController shop = purchaseObj.AddComponent<PurchaseController>();

		// UI: camera, wallet, navigation.
		Transform ui = Obj("UI Root").transform;
		GameObject uiCamera = Obj("Camera_UI", ui, new Vector3(0f, 0f, -500f));
		// The UI camera sits at z −500 and is orthographic.
		uiCamera.AddComponent<Camera>().orthographic = true;
		MoveCamera moveCamera = uiCamera.AddComponent<MoveCamera>();
		// The five stops are equal steps of 1081: 0, 1081, 2162, 3243 and 4324, that is k × 1081
		// for k from 0 to 4.
		moveCamera.cameraPosition1 = 0f;
		moveCamera.cameraPosition2 = 1081f;
		moveCamera.cameraPosition3 = 2162f;
		moveCamera.cameraPosition4 = 3243f;
		moveCamera.cameraPosition5 = 4324f;

		Transform wallet = Obj("Wallet", ui).transform;
		GameObject gold = Label("goldAmountLbl", wallet).gameObject;
		GameObject enerstone = Label("enerstoneAmountLbl", wallet).gameObject;
		GameObject energy = Label("energyAmountLbl", wallet).gameObject;
		GameObject energyBoss = Label("energyBossAmountLbl", wallet).gameObject;
		menu.energyTimerLabel = Label("energyTimerLabel", wallet, "00:00").gameObject;
		menu.energyBossTimerLabel = Label("energyBossTimerLabel", wallet, "00:00").gameObject;
		Button("openGoldPurchasePopup", wallet, menu, "openGoldPurchasePopup");
		Button("openEnerstonePurchasePopup", wallet, menu, "openEnerstonePurchasePopup");
		// Both controllers hold the same label objects, so an update from either one shows in the
		// one wallet. Only the menu holds the boss-energy label.
		menu.goldAmountLbl = shop.goldAmountLbl = gold;
		menu.enerstoneAmountLbl = shop.enerstoneAmountLbl = enerstone;
		menu.energyAmountLbl = shop.energyAmountLbl = energy;
		menu.energyBossAmountLbl = energyBoss;

		// The menu bar: each tab is a toggle that switches the panel and slides the view and camera.
		Transform scroll = Obj("ScrollView_Menu", ui, new Vector3(0f, 539f, 0f)).transform;
		MenuScrollViewCtrl scrollView = scroll.gameObject.AddComponent<MenuScrollViewCtrl>();
		// tabs, scrollTo and cameraTo are parallel arrays, and index i of each belongs to the same
		// tab.
		string[] tabs = { "Btn_Home", "Btn_Drone", "Btn_Shop", "Btn_Config" };
		string[] scrollTo = { "setPositionMain", "setPositionCharSetting", "setPositionShop", "setPositionConfig" };
		string[] cameraTo = { "moveCameraToMain", "moveCameraToSetting", "moveCameraToShop", "moveCameraToConfig" };
		Transform bar = Obj("MenuBar", ui).transform;
		menu.menuCheckBox = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			UIButton tab = Button(tabs[i], bar, menu, "changeMenu", Self);
			// NGUI toggles that share a non-zero group act as radio buttons, so only one tab stays
			// checked.
			tab.gameObject.AddComponent<UIToggle>().group = 1;
			// These binds are appended after the changeMenu handler, so a tap runs changeMenu,
			// then the scroll move, then the camera move.
			Bind(tab.onClick, tab.gameObject, scrollView, scrollTo[i]);
			Bind(tab.onClick, tab.gameObject, moveCamera, cameraTo[i]);
			// menuCheckBox follows tab order, so index 0 is Home and index 3 is Config.
			menu.menuCheckBox[i] = tab.gameObject;
		}
		// The scroll view's own buttons, chosen by name (setCameraPostion), with the camera moves.
		string[] scrollButtons = { "BTN_Main", "BTN_CHARSETTING", "BTN_SHOP", "BTN_RANKING", "BTN_CONFIG" };
		string[] scrollCamera = { "moveCameraToMain", "moveCameraToSetting", "moveCameraToShop", "moveCameraToRanking", "moveCameraToConfig" };
		// There are five scroll buttons, including a ranking one that has no tab. scrollButtons
		// and scrollCamera pair up by index.
		for (int i = 0; i < scrollButtons.Length; i++)
		{
			UIButton b = Button(scrollButtons[i], scroll, scrollView, "setCameraPostion", Self);
			Bind(b.onClick, b.gameObject, moveCamera, scrollCamera[i]);
		}

		Transform panels = Obj("Menus", ui).transform;
		Transform popups = Obj("Dialogs", ui).transform;
		// The array initializer runs the builders left to right, so the panel order is Home,
		// Drone, Shop and Config. Indexing with Header.MenuPanel.Shop later relies on that order
		// matching the enum.
		menu.menuUIPanel = new GameObject[] { HomePanel(menu, panels, popups), DronePanel(menu, panels), ShopPanel(shop, panels, popups, particles), ConfigPanel(menu, shop, panels, ui) };

		// Menu popups.
		// The ship popup is looked into by name while open (openShipPurchasePopup), so it must stay
		// active: purchaseShip and its cancel button only scale it away (UIScaleAnimation).
		GameObject shipPopup = Obj("shipPurchasePopup", popups);
		Label("Label_Message", shipPopup.transform, "Unlock this ship with enerstone?");
		// The cancel button calls close on this UIScaleAnimation instead of deactivating the
		// popup.
		UIScaleAnimation shipPopupScale = shipPopup.AddComponent<UIScaleAnimation>();
		Label("shipPrice", shipPopup.transform);
		Button("purchaseShip", shipPopup.transform, menu, "purchaseShip");
		Button("Btn_Cancel", shipPopup.transform, shipPopupScale, "close");
		menu.shipPurchasePopup = shipPopup;
		// Each ShopOffer popup gets a button that opens the shop. The \r\n in these messages
		// prints as " | " in the show command.
		menu.goldPurchasePopup = ShopOffer("goldPurchasePopup", popups, menu, scrollView, moveCamera, "Insufficient gold.\r\nWould purchase gold?");
		menu.enerstonePurchasePopup = ShopOffer("enerstonePurchasePopup", popups, menu, scrollView, moveCamera, "Would purchase enerstone?");
		menu.insufficientFundPopup = ShopOffer("insufficientFundPopup", popups, menu, scrollView, moveCamera, "Insufficient enerstone.");
		menu.insufficientEnergyPopup = ShopOffer("insufficientEnergyPopup", popups, menu, scrollView, moveCamera, "Insufficient energy.\r\nWould purchase energy?");
		menu.insufficientEnergyBossPopup = ShopOffer("insufficientEnergyBossPopup", popups, menu, scrollView, moveCamera, "Insufficient boss energy.\r\nWait for it to recover.");
		GameObject quitPanel = Popup("quitGamePanel", popups, "Quit the game?");
		Button("quitGame", quitPanel.transform, menu, "quitGame");
		menu.quitGamePanel = quitPanel;
		GameObject quitHandler = Obj("ApplicationQuitHandler");
		// The quit handler and the menu share one quit panel.
		quitHandler.AddComponent<ApplicationQuitHandler>().quitGamePanel = quitPanel;

		// The random drone: the draw panel (outside the shop, which the draw hides) and a screen blocker.
		GameObject drawPanel = Obj("getRandomDronePanel", popups);
		shop.lblDroneGradeTit = Label("lblDroneGradeTit", drawPanel.transform, "GRADE").gameObject;
		GameObject[] grades = new GameObject[5];
		// grades[g] is named by GradeNames[g], so the fields below go in order from B to SSS.
		for (int g = 0; g < 5; g++) grades[g] = Label("lblDroneGrade_" + GradeNames[g], drawPanel.transform, GradeNames[g]).gameObject;
		shop.lblDroneGrade_B = grades[0];
		shop.lblDroneGrade_A = grades[1];
		shop.lblDroneGrade_S = grades[2];
		shop.lblDroneGrade_SS = grades[3];
		shop.lblDroneGrade_SSS = grades[4];
		UIButton ok = Button("btnDroneGotOk", drawPanel.transform, shop, "endRandomDroneGet");
		Label("Label", ok.transform, "OK");
		// The OK button is created and then deactivated, and the shop keeps a reference to turn it
		// on later.
		ok.gameObject.SetActive(false);
		shop.btnDroneGotOk = ok.gameObject;
		// The draw panel sits under the dialogs, not the shop panel, and both controllers
		// reference it.
		menu.getRandomDronePanel = shop.getRandomDronePanel = drawPanel;
		shop.blockAllScreen = Obj("blockAllScreen", ui, null, false);

		menu.bgmList = new AudioClip[] { Clip("BGM_Menu") };
		menu.spawnFx = Clip("SpawnDrone");
		menu.playMusic = true;
		menu.playFx = true;
		menu.demoPlayerShipObj = ships;
		menu.dronePos = dronePos;
		menu.demoEnemyDummyObj = dummy;
		menu.purchseControllerObj = purchaseObj;

		shop.menuControlObj = menuObj;
		// Both shop fields point at the same panel root, picked by its enum index.
		shop.menuShopObj = menu.menuUIPanel[(int)Header.MenuPanel.Shop];
		shop.shopPanel = menu.menuUIPanel[(int)Header.MenuPanel.Shop];
		shop.enemyDummy = shopDummy;
		shop.uiCamera = uiCamera;
		shop.spawnFx = Clip("SpawnDrone");
		shop.spawnFxAfter = Clip("SpawnDroneAfter");
		shop.spawnDroneParticle_1 = particles[0];
		shop.spawnDroneParticle_2 = particles[1];
		shop.spawnDroneParticle_3 = particles[2];
		// The four particle fields follow the pool order.
		shop.spawnDroneParticle_4 = particles[3];
	}

	/// <summary>A popup offering the shop: its message, a button to the shop panel, a close button.</summary>
	static GameObject ShopOffer(string name, Transform parent, MenuController menu, MenuScrollViewCtrl scrollView, MoveCamera moveCamera, string message)
	{
		GameObject popup = Popup(name, parent, message);
		// The go button passes the Shop enum index to changeMenuPanel, then scrolls and moves the
		// camera to the shop, just as the Shop tab does.
		UIButton go = Button("Btn_Go_Shop", popup.transform, menu, "changeMenuPanel", (int)Header.MenuPanel.Shop);
		Bind(go.onClick, go.gameObject, scrollView, "setPositionShop");
		Bind(go.onClick, go.gameObject, moveCamera, "moveCameraToShop");
		ClosesPopup(go);
		return popup;
	}

	/// <summary>Home: ship choice, unlock, equip and level up, game mode and start.</summary>
	static GameObject HomePanel(MenuController menu, Transform panels, Transform popups)
	{
		GameObject panel = Obj("Panel_Home", panels);
		Transform t = panel.transform;
		menu.shipLockObj = new GameObject[6];
		// Both arrays have six slots, indexed by ship i and matching the ships array in Build.
		menu.shipCheckBox = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			UIButton ship = Button("Ship_" + (i + 1), t, menu, "changeShip", Self);
			// Every ship's checkbox is named "Checkbox", so show prints them with their parent's
			// name, for example Ship_1/Checkbox.
			menu.shipCheckBox[i] = Obj("Checkbox", ship.transform);
			// Group 2 keeps one ship checked at a time, apart from the tab toggles in group 1.
			menu.shipCheckBox[i].AddComponent<UIToggle>().group = 2;
			menu.shipLockObj[i] = Label("Lock_Ship_" + (i + 1), ship.transform, "LOCKED").gameObject;
		}
		UIButton unlock = Button("shipUnlockButton", t, menu, "openShipPurchasePopup");
		menu.shipPriceLabel = Label("shipPriceLabel", unlock.transform).gameObject;
		menu.shipUnlockButton = unlock.gameObject;
		menu.shipEquipButton = Button("shipEquipButton", t, menu, "saveSelectedShip").gameObject;
		Label("Label", menu.shipEquipButton.transform, "EQUIP");
		UILabel equipped = Label("equippedLabel", t, "EQUIPPED");
		// The equipped label gets its own UIScaleAnimation.
		equipped.gameObject.AddComponent<UIScaleAnimation>();
		menu.equippedLabel = equipped.gameObject;
		menu.playerShipDamageLbl = Label("playerShipDamageLbl", t).gameObject;
		menu.playerShipLevelLbl = Label("playerShipLevelLbl", t).gameObject;
		UIButton levelUp = Button("levelUpPlayerShip", t, menu, "levelUpPlayerShip");
		menu.playerShipLevelUpBtnLabel = Label("playerShipLevelUpBtnLabel", levelUp.transform).gameObject;

		// Game mode: the tapped box is saved, then both boxes show the saved mode.
		menu.gameModeCheckBoxNormal = GameModeBox("CheckboxNormal", "NORMAL", t, menu);
		menu.gameModeCheckBoxBoss = GameModeBox("CheckboxBoss", "BOSS", t, menu);
		Button("startGame", t, menu, "startGame");
		return panel;
	}

	static GameObject GameModeBox(string name, string text, Transform parent, MenuController menu)
	{
		UIButton box = Button(name, parent, menu, "changeGameMode", Self);
		// Group 3 makes Normal and Boss exclusive. The second bind runs after changeGameMode on
		// the same click.
		box.gameObject.AddComponent<UIToggle>().group = 3;
		Bind(box.onClick, box.gameObject, menu, "setGameModeToButton");
		Label("Label", box.transform, text);
		return box.gameObject;
	}

	/// <summary>Drone hangar: two slots, fifty drone entries (Drone_011..Drone_105), the selected-drone panel.</summary>
	static GameObject DronePanel(MenuController menu, Transform panels)
	{
		GameObject panel = Obj("Panel_Drone", panels);
		Transform t = panel.transform;
		GameObject[] slots = new GameObject[2];
		for (int s = 0; s < 2; s++)
		{
			GameObject slot = Obj("Drone_Slot_" + s, t);
			// The slot's button is added directly so its click can bind selectDroneSlot with the
			// slot's label and checkbox as extra arguments.
			UIButton button = slot.AddComponent<UIButton>();
			UILabel label = Label("Label_Slot", slot.transform, "SLOT " + (s + 1));
			GameObject checkbox = Obj("Checkbox", slot.transform);
			// Group 4 makes the two slots exclusive.
			checkbox.AddComponent<UIToggle>().group = 4;
			Bind(button.onClick, slot, menu, "selectDroneSlot", Self, label, checkbox);
			Button("Button_Equip_Drone", slot.transform, menu, "equipSeletedDrone");
			// The per-slot "EQUIPPED" label starts inactive.
			Label("Label_Drone_Selected", slot.transform, "SLOT " + (s + 1) + " EQUIPPED").gameObject.SetActive(false);
			slots[s] = slot;
		}
		// Slot 0 starts as the selected slot.
		menu.DroneSlotObj1 = menu.selectedDroneSlotObj = slots[0];
		menu.DroneSlotObj2 = slots[1];

		GameObject info = Obj("SelectedDroneInfo", t, "SelectedDroneInfo");
		SelectedDroneInfo selected = info.AddComponent<SelectedDroneInfo>();
		selected.droneImg = Obj("Sprite_Drone", info.transform).AddComponent<UISprite>();
		selected.droneRatingImg = Obj("Sprite_Grade", info.transform).AddComponent<UISprite>();
		selected.droneLevel = Label("Label_Drone_Level", info.transform);

		GameObject list = Obj("DroneList", t);
		foreach (int number in Prefabs.DroneNumbers())
		{
			// The last digit is the grade. For drone 23, the grade is 3, the grade sprite is
			// grade_S, the damage comes from DRONE_GRADE_DAMAGE_VAL[2] and the sprite is
			// drone_023.
			int grade = number % 10;
			UIButton entry = Button(Prefabs.DroneName(number), list.transform, menu, "changeDrone", Self);
			Label("Label_OwnCount", entry.transform, "OWN : 0");
			Obj("Lock1", entry.transform).AddComponent<UISprite>().spriteName = "lock";
			// Group 5 keeps one drone entry checked.
			Obj("Checkbox", entry.transform).AddComponent<UIToggle>().group = 5;
			DroneInfoClass droneInfo = entry.gameObject.AddComponent<DroneInfoClass>();
			droneInfo.atlasName = "DroneAtlas";
			droneInfo.spriteName = "drone_" + string.Format("{0:D3}", number);
			droneInfo.gradeSpriteName = "grade_" + GradeNames[grade - 1];
			droneInfo.grade = grade;
			droneInfo.level = 1;
			droneInfo.attackPower = Header.DRONE_GRADE_DAMAGE_VAL[grade - 1];
			droneInfo.droneNum = number;
		}
		menu.droneList = list;

		GameObject notEnough = Obj("droneNotAvailablePanel", t, null, false);
		Label("Label_Message", notEnough.transform, "Not enough drones of this kind.");
		Button("hideInsufficientDroneCount", notEnough.transform, menu, "hideInsufficientDroneCount");
		menu.droneNotAvailablePanel = notEnough;
		return panel;
	}

	/// <summary>Shop: gold, enerstone and energy packs through billing, random drones for gold or enerstone.</summary>
	static GameObject ShopPanel(PurchaseController shop, Transform panels, Transform popups, GameObject[] particles)
	{
		GameObject panel = Obj("Panel_Shop", panels);
		Transform t = panel.transform;
		// Each key is the exact name of a public PurchaseController field. In total there are 45
		// currency objects (15 per currency) and 4 drone objects.
		Dictionary<string, GameObject> fields = new Dictionary<string, GameObject>();
		foreach (string kind in Currencies)
		{
			for (int n = 1; n <= 4; n++)
			{
				UIButton buy = Button("Sprite_Buy_" + kind + "_" + n, t, shop, "purchase" + kind, Self);
				fields["shop_label_" + kind + "_Amount_" + n] = Label("shop_label_" + kind + "_Amount_" + n, buy.transform).gameObject;
				// Pack 1 has no bonus label; only packs 2 to 4 do.
				if (n > 1) fields["shop_label_" + kind + "_Bonus_" + n] = Label("shop_label_" + kind + "_Bonus_" + n, buy.transform).gameObject;
				fields["price_label_" + kind + "_" + n] = Label("price_label_" + kind + "_" + n, buy.transform).gameObject;

				// The popup name uses the lowercase currency, for example purchase_gold_2_popup.
				string popupName = "purchase_" + kind.ToLowerInvariant() + "_" + n + "_popup";
				GameObject popup = Popup(popupName, popups, "Buy " + kind.ToLowerInvariant() + " pack " + n + "?");
				ClosesPopup(Button("Btn_Purchase_" + kind + "_" + n, popup.transform, shop, "sendTrasactionToGoogle", Self));
				fields[popupName] = popup;
			}
		}
		foreach (string fund in new[] { "Gold", "Enerstone" })
		{
			UIButton buy = Button("Sprite_Buy_Drone_By_" + fund, t, shop, "purchaseRandomDroneBy" + fund, Self);
			// The upper-case currency gives names such as price_label_DRONE_GOLD.
			fields["price_label_DRONE_" + fund.ToUpperInvariant()] = Label("price_label_DRONE_" + fund.ToUpperInvariant(), buy.transform).gameObject;
			string popupName = "purchase_drone_by_" + fund.ToLowerInvariant() + "_popup";
			// The price in the message comes from the Header price constant for that currency.
			GameObject popup = Popup(popupName, popups, "Get a random drone for " + (fund == "Gold" ? Header.SHOP_PRICE_DRONE_GOLD : Header.SHOP_PRICE_DRONE_ENERSTONE) + " " + fund.ToLowerInvariant() + "?");
			ClosesPopup(Button("Btn_Get_Random_Drone_By_" + fund, popup.transform, shop, "droneRandomGetter", Self));
			fields[popupName] = popup;
		}
		// Fields are set by reflection. A key with no matching public field makes GetField return
		// null, and the SetValue call then throws.
		foreach (var field in fields)
			typeof(PurchaseController).GetField(field.Key).SetValue(shop, field.Value);

		// The drone-summon effect on its own button.
		GameObject summon = Obj("SpawnRandomDrone", t);
		// The summon spawner gets the first three shared particles.
		SpawnRandomDrone spawner = summon.AddComponent<SpawnRandomDrone>();
		spawner.spawnParticle1 = particles[0];
		spawner.spawnParticle2 = particles[1];
		spawner.spawnParticle3 = particles[2];
		Button("startSpawn", t, spawner, "startSpawn");

		shop.insufficientGoldPopup = Popup("insufficientGoldPopup", popups, "Insufficient gold.");
		shop.insufficientEnerstonePopup = Popup("insufficientEnerstonePopup", popups, "Insufficient enerstone.");
		shop.transactionProgressPopup = Obj("transactionProgressPopup", popups);
		Label("Label_Message", shop.transactionProgressPopup.transform, "Processing...");
		shop.transactionProgressPopup.AddComponent<UIScaleAnimation>();
		shop.purchase_complete_popup = Popup("purchase_complete_popup", popups, "Purchase complete.");
		shop.purchase_connection_fail_popup = Popup("purchase_connection_fail_popup", popups, "Cannot connect to the store.");
		// Takes child 0 of the popup as its label object, which relies on the child order under
		// the popup.
		shop.purchase_connection_fail_popup_uiLabel = shop.purchase_connection_fail_popup.transform.GetChild(0).gameObject;
		shop.purchase_fail_popup = Popup("purchase_fail_popup", popups, "Purchase failed.");
		shop.purchase_fail_popup_uiLabel = shop.purchase_fail_popup.transform.GetChild(0).gameObject;
		return panel;
	}

	/// <summary>Config: BGM and FX sliders, the device logger and the data buttons.</summary>
	static GameObject ConfigPanel(MenuController menu, PurchaseController shop, Transform panels, Transform ui)
	{
		GameObject panel = Obj("Panel_Config", panels);
		Transform t = panel.transform;
		// Both sliders start at 1, and their onChange handlers send the new value to the menu.
		UISlider bgm = Slider("BGM", t, 1f);
		Bind(bgm.onChange, bgm.gameObject, menu, "changeBGMVolume", Self);
		UISlider fx = Slider("FX", t, 1f);
		Bind(fx.onChange, fx.gameObject, menu, "changeFXVolume", Self);
		menu.bgmVolumeObj = bgm.gameObject;
		menu.fxVolumeObj = fx.gameObject;
		Button("setZeroFund", t, menu, "setZeroFund");
		Button("loadAllPrefData", t, menu, "loadAllPrefData");
		Button("updatePlayerShipLevel", t, menu, "updatePlayerShipLevel");

		// The logger and its panel sit under the UI root, outside the config panel. Only the
		// showLogger button is on the panel.
		GameObject logger = Obj("DeviceLogger", ui);
		DeviceLogger deviceLogger = logger.AddComponent<DeviceLogger>();
		GameObject loggerPanel = Obj("deviceLoggerPanel", ui);
		deviceLogger.deviceLoggerPanel = loggerPanel;
		GameObject log = Label("Label_Log", loggerPanel.transform).gameObject;
		Button("hideLogger", loggerPanel.transform, deviceLogger, "hideLogger");
		Button("showLogger", t, deviceLogger, "showLogger");
		// The log label goes to the shop controller; DeviceLogger gets only the panel.
		shop.logLabelObj = log;
		return panel;
	}
}
