/*
 * Each test clears state with Fresh, may seed ObscuredPrefs, then loads MENU and drives it with
 * Click, console commands and Engine.RunGameSeconds. It asserts on label text, saved prefs and
 * which objects are on screen. Prefs outlive a Load within one test, so a second Load shows
 * whether a value was saved. Played and MinutesAgo seed a returning player and past recovery times
 * before the scene starts. The last tests call Util and PurchaseController directly to check the
 * mappings and odds the menu depends on.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;
using static TestKit;

/// <summary>
/// The menu jobs as a player does them from the start: one test each, through the scene builders and
/// clicks, reading labels, prefs and objects; then the rules they rest on.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Finds a child by its name and its parent's name, because hangar entries share child names
	/// such as Lock1 and Label_OwnCount; First throws when there is no match.
	/// </summary>
	static GameObject Child(string parent, string name)
	{
		return Engine.SceneObjects.First(o => o.name == name && o.transform.parent != null && o.transform.parent.name == parent);
	}

	/// <summary>On screen: active and not hidden at scale 0 (popups stay active while closed).</summary>
	static bool Active(string name)
	{
		// A missing object counts as not on screen.
		GameObject o = Find(name);
		return o != null && Commands.Visible(o.transform);
	}

	/// <summary>Saved data of a player who has played before (no first-launch defaults).</summary>
	static void Played(int energy, int bossEnergy)
	{
		ObscuredPrefs.SetInt(Header.GAME_DATA_INITIALIZED, 1);
		ObscuredPrefs.SetInt(Header.ENERGY_AMOUNT, energy);
		ObscuredPrefs.SetInt(Header.ENERGY_BOSS_AMOUNT, bossEnergy);
		ObscuredPrefs.SetInt(Header.DRONE_SET_KEY + 0, -1);
		ObscuredPrefs.SetInt(Header.DRONE_SET_KEY + 1, -1);
	}

	static string MinutesAgo(double minutes)
	{
		// Local time with a four-digit year and a 24-hour clock. Called at 10:30:00 with 12, it
		// gives a string ending in 10:18:00, which the tests store under a recover-time key.
		return DateTime.Now.AddMinutes(-minutes).ToString("yyyy/MM/dd HH:mm:ss");
	}

	[Fact]
	public void FirstLaunchFillsTheWalletAndEquipsShipOne()
	{
		Fresh();
		Load("MENU");
		Assert.Equal("1,000", Text("goldAmountLbl"));
		Assert.Equal("200", Text("enerstoneAmountLbl"));
		Assert.Equal("10", Text("energyAmountLbl"));
		Assert.Equal("5", Text("energyBossAmountLbl"));
		// A fresh player owns ships 1 and 2, so only the locks on ships 3 to 6 show.
		Assert.Equal(new[] { false, false, true, true, true, true }, Enumerable.Range(1, 6).Select(i => Active("Lock_Ship_" + i)));
		Assert.True(Active("equippedLabel"));
		Assert.True(Active("Player_Ship_1"));
		Assert.Equal("LEVEL 1", Text("playerShipLevelLbl"));
		Assert.Equal("DMG+3%", Text("playerShipDamageLbl"));
		// The first-launch labels use this layout; after a level-up the labels are rewritten in
		// another layout (see the level-up test).
		Assert.Equal("LEVELUP\r\n100G", Text("playerShipLevelUpBtnLabel"));
	}

	[Fact]
	public void ShipSelectAndEquipSavesItAndThePreviewFires()
	{
		Fresh();
		Load("MENU");
		Click("Ship_2");
		Assert.True(Active("shipEquipButton"));
		Click("shipEquipButton");
		// SELECTED_SHIP is zero-based, so Ship_2 is saved as 1.
		Assert.Equal(1, ObscuredPrefs.GetInt(Header.SELECTED_SHIP));
		Assert.True(Active("equippedLabel"));
		Assert.True(Active("Player_Ship_2"));
		Assert.False(Active("Player_Ship_1"));
		// Half a second lets the preview ship fire; each bullet's shot hangs under the ship that
		// fired it.
		Engine.RunGameSeconds(0.5f);
		Assert.Contains(UbhObjectPool.instance.ActiveBullets, b => b.parentShot.transform.parent.name == "Player_Ship_2");
	}

	[Fact]
	public void ShipUnlockSpendsEnerstoneUntilTheFundPopup()
	{
		Fresh();
		Load("MENU");
		Click("Ship_3");
		Assert.Equal("100", Text("shipPriceLabel"));
		Click("shipUnlockButton");
		Click("purchaseShip");
		// Each unlock costs 100 enerstone: 200 gives 100, then 0, so the third purchase brings up
		// the fund popup and is not saved.
		Assert.Equal("100", Text("enerstoneAmountLbl"));
		Assert.False(Active("Lock_Ship_3"));
		Assert.True(Active("shipEquipButton"));
		Click("Ship_4");
		Click("shipUnlockButton");
		Click("purchaseShip");
		Assert.Equal("0", Text("enerstoneAmountLbl"));
		Click("Ship_5");
		Click("shipUnlockButton");
		Click("purchaseShip");
		Assert.True(Active("insufficientFundPopup"));
		Assert.Equal(1, ObscuredPrefs.GetInt("SHIP_4_PURCHASED"));
		Assert.Equal(0, ObscuredPrefs.GetInt("SHIP_5_PURCHASED"));
	}

	[Fact]
	public void ShipLevelUpSpendsGoldUntilTheGoldPopup()
	{
		Fresh();
		Load("MENU");
		Click("levelUpPlayerShip");
		// 1,000 gold minus the 100 price leaves 900. The level key is zero-based, so ship 1 uses
		// +0. Damage grows 3% per level, so level 2 shows +6%.
		Assert.Equal("900", Text("goldAmountLbl"));
		Assert.Equal(2, ObscuredPrefs.GetInt(Header.PLAYER_SHIP_LEVEL_KEY + 0));
		Assert.Equal("LEVEL\r\n2", Text("playerShipLevelLbl"));
		Assert.Equal("DAMAGE\r\n+6%", Text("playerShipDamageLbl"));
		Assert.Equal("LEVEL UP : 100G", Text("playerShipLevelUpBtnLabel"));
		// Gold set below the 100 price makes the next level-up fail, and the level stays 2.
		ObscuredPrefs.SetInt(Header.GOLD_AMOUNT, 50);
		Click("levelUpPlayerShip");
		Assert.True(Active("goldPurchasePopup"));
		Assert.Equal(2, ObscuredPrefs.GetInt(Header.PLAYER_SHIP_LEVEL_KEY + 0));
	}

	[Fact]
	public void DroneHangarEquipsOwnedDronesAndRefunds()
	{
		Fresh();
		Load("MENU");
		// Own counts are written after Load; the hangar reads them when Btn_Drone opens it. Drone
		// keys use three-digit strings.
		ObscuredPrefs.SetInt(Header.DRONE_OWN_NUM_KEY + "012", 2);
		ObscuredPrefs.SetInt(Header.DRONE_OWN_NUM_KEY + "104", 1);
		Click("Btn_Drone");
		Assert.Equal("OWN : 2", Child("Drone_012", "Label_OwnCount").GetComponent<UILabel>().text);
		Assert.False(Child("Drone_012", "Lock1").activeSelf);
		Assert.True(Child("Drone_011", "Lock1").activeSelf);

		Click("Drone_Slot_1");
		Click("Drone_012");
		Assert.Equal("drone_012", Find("Sprite_Drone").GetComponent<UISprite>().spriteName);
		Assert.Equal("grade_A", Find("Sprite_Grade").GetComponent<UISprite>().spriteName);
		// Equipping moves one drone from owned to usable: own count 2 becomes 1, usable becomes 1,
		// and slot 1 stores the number 12.
		Click("Button_Equip_Drone");
		Assert.Equal(12, ObscuredPrefs.GetInt(Header.DRONE_SET_KEY + 1));
		Assert.Equal(1, ObscuredPrefs.GetInt(Header.DRONE_USABLE_KEY + "012"));
		Assert.Equal("OWN : 1", Child("Drone_012", "Label_OwnCount").GetComponent<UILabel>().text);
		Assert.True(Child("Drone_Slot_1", "Label_Drone_Selected").activeSelf);

		// Putting 104 in slot 1 returns 012: its own count goes back to 2 and its usable count
		// reads 2.
		Click("Drone_104");
		Click("Button_Equip_Drone");
		Assert.Equal(104, ObscuredPrefs.GetInt(Header.DRONE_SET_KEY + 1));
		Assert.Equal(2, ObscuredPrefs.GetInt(Header.DRONE_USABLE_KEY + "012"));
		Assert.Equal("OWN : 2", Child("Drone_012", "Label_OwnCount").GetComponent<UILabel>().text);

		// Drone_011 is still locked (none owned), so equipping it opens droneNotAvailablePanel and
		// slot 1 keeps 104.
		Click("Drone_011");
		Click("Button_Equip_Drone");
		Assert.True(Active("droneNotAvailablePanel"));
		Assert.Equal(104, ObscuredPrefs.GetInt(Header.DRONE_SET_KEY + 1));
	}

	[Fact]
	public void RandomDroneTakesThePriceAndShowsTheDrone()
	{
		Fresh();
		Load("MENU");
		Click("Btn_Shop");
		Click("Sprite_Buy_Drone_By_Gold");
		// 1,000 gold is too little for a gold draw, so the popup shows and nothing is spent.
		Click("Btn_Get_Random_Drone_By_Gold");
		Assert.True(Active("insufficientGoldPopup"));
		Assert.Equal("1,000", Text("goldAmountLbl"));

		Click("Sprite_Buy_Drone_By_Enerstone");
		Click("Btn_Get_Random_Drone_By_Enerstone");
		// An enerstone draw costs 50 (200 gives 150) and grants exactly one drone, counted as
		// owned and usable.
		Assert.Equal("150", Text("enerstoneAmountLbl"));
		string[] owned = Enumerable.Range(0, Header.DRONE_TYPE_NUM).Select(Util.getDroneNumStrByI)
			.Where(n => ObscuredPrefs.GetInt(Header.DRONE_OWN_NUM_KEY + n) == 1).ToArray();
		string drone = Assert.Single(owned);
		Assert.Equal(1, ObscuredPrefs.GetInt(Header.DRONE_USABLE_KEY + drone));
		Assert.NotEqual('1', drone[2]);
		// Exactly one grade label is active for the drawn drone.
		Assert.Single(new[] { "B", "A", "S", "SS", "SSS" }, g => Engine.SceneObjects.First(o => o.name == "lblDroneGrade_" + g).activeSelf);
		Assert.False(Active("Panel_Shop"));

		Func<bool> shown = () => Engine.SceneObjects.Any(o => o.activeInHierarchy
			&& o.name.StartsWith("Drone_" + drone) && o.GetComponent<PlayerUbhShotController>() != null);
		Assert.False(shown());
		// The drawn drone appears only after a delay: not at first, but by 2.1 seconds. OK hides
		// it and returns to the shop.
		Engine.RunGameSeconds(2.1f);
		Assert.True(shown());
		Click("btnDroneGotOk");
		Assert.True(Active("Panel_Shop"));
		Assert.False(Active("getRandomDronePanel"));
		Assert.False(shown());

		ObscuredPrefs.SetInt(Header.GOLD_AMOUNT, 6000);
		Click("Sprite_Buy_Drone_By_Gold");
		Click("Btn_Get_Random_Drone_By_Gold");
		// 6,000 minus the gold price leaves 1,000, so a gold draw costs 5,000.
		Assert.Equal("1,000", Text("goldAmountLbl"));
	}

	[Fact]
	public void UnpaidPackShowsTheFailPopupAndCreditsNothing()
	{
		Fresh();
		Load("MENU");
		Click("Btn_Shop");
		Click("Sprite_Buy_Gold_2");
		Assert.True(Active("purchase_gold_2_popup"));
		// Test purchases are unpaid by default, so buying fails and gold stays at 1,000, both in
		// prefs and on the label.
		Click("Btn_Purchase_Gold_2");
		Assert.True(Active("purchase_fail_popup"));
		Assert.False(Active("purchase_gold_2_popup"));
		Assert.Equal(1000, ObscuredPrefs.GetInt(Header.GOLD_AMOUNT));
		Assert.Equal("1,000", Text("goldAmountLbl"));
	}

	[Fact]
	public void PaidPackCreditsAmountAndBonus()
	{
		Fresh();
		Load("MENU");
		// This flag is static and outlives the test, so finally resets it to unpaid even if a
		// click throws.
		UM_InAppPurchaseManager.SetTestPurchasesPaid(true);
		try
		{
			Click("Btn_Shop");
			Click("Sprite_Buy_Enerstone_3");
			Click("Btn_Purchase_Enerstone_3");
		}
		finally
		{
			UM_InAppPurchaseManager.SetTestPurchasesPaid(false);
		}
		// 200 starting enerstone, plus the 500 pack, plus a 50 bonus.
		Assert.Equal(200 + 500 + 50, ObscuredPrefs.GetInt(Header.ENERSTONE_AMOUNT));
		Assert.Equal("750", Text("enerstoneAmountLbl"));
		Assert.True(Active("purchase_complete_popup"));
		Assert.False(Active("transactionProgressPopup"));
	}

	[Fact]
	public void VolumeSlidersSetTheBusesAndAreKept()
	{
		Fresh();
		Load("MENU");
		Click("Btn_Config");
		Assert.True(Commands.Run("set BGM 0.3"));
		Assert.True(Commands.Run("set FX 0.6"));
		Assert.Equal(0.3f, MasterAudio.GetBusVolume("BGM"));
		Assert.Equal(0.6f, MasterAudio.GetBusVolume("FX"));
		// Reloading the menu shows that the slider values and the FX bus volume were saved.
		Load("MENU");
		Click("Btn_Config");
		Assert.Equal(0.3f, Find("BGM").GetComponent<UISlider>().value);
		Assert.Equal(0.6f, Find("FX").GetComponent<UISlider>().value);
		Assert.Equal(0.6f, MasterAudio.GetBusVolume("FX"));
	}

	[Fact]
	public void GameModeBoxesSaveTheModeAndShowIt()
	{
		Fresh();
		Load("MENU");
		Click("CheckboxBoss");
		// Boss mode saves 1 and normal mode saves 0. The two checkboxes stay exclusive, and the
		// choice survives a reload.
		Assert.Equal(1, ObscuredPrefs.GetInt(Header.GAME_MODE));
		Assert.True(Find("CheckboxBoss").GetComponent<UIToggle>().value);
		Assert.False(Find("CheckboxNormal").GetComponent<UIToggle>().value);
		Load("MENU");
		Assert.True(Find("CheckboxBoss").GetComponent<UIToggle>().value);
		Click("CheckboxNormal");
		Assert.Equal(0, ObscuredPrefs.GetInt(Header.GAME_MODE));
		Assert.False(Find("CheckboxBoss").GetComponent<UIToggle>().value);
	}

	[Fact]
	public void MenuBarSwitchesPanelsAndSlidesViewAndCamera()
	{
		Fresh();
		Load("MENU");
		string[] tabs = { "Btn_Home", "Btn_Drone", "Btn_Shop", "Btn_Config" };
		string[] panels = { "Panel_Home", "Panel_Drone", "Panel_Shop", "Panel_Config" };
		// Pages are 1,081 apart: the scroll view moves by -x and the camera by +x. Ranking sits at
		// 3 × 1,081 = 3,243, between shop and config. The visit order ends on Home, so the way
		// back is checked as well.
		float[] x = { 0f, 1081f, 2162f, 4324f };
		foreach (int i in new[] { 1, 2, 3, 0 })
		{
			Click(tabs[i]);
			Assert.Equal(new[] { panels[i] }, panels.Where(Active));
			Assert.Equal(-x[i], Find("ScrollView_Menu").transform.localPosition.x);
			Assert.Equal(x[i], Find("Camera_UI").transform.localPosition.x);
			Assert.True(Find(tabs[i]).GetComponent<UIToggle>().value);
		}
		Click("BTN_RANKING");
		Assert.Equal(-3243f, Find("ScrollView_Menu").transform.localPosition.x);
		Assert.Equal(3243f, Find("Camera_UI").transform.localPosition.x);
	}

	[Fact]
	public void EnergyRecoversFromTheSavedTimeAndCountsDown()
	{
		Fresh();
		// Energy recovers one unit per 10 minutes. Starting at 2, 12 minutes gives 3, with 2
		// minutes spent toward the next unit, so the timer shows 08:00, or 07:59 if a second has
		// ticked. Boss energy is full, so its timer reads 00:00.
		Played(2, Header.ENERGY_BOSS_RECOVERED_MAX);
		ObscuredPrefs.SetString(Header.ENERGY_RECOVER_TIME_SAVED_KEY, MinutesAgo(12));
		Load("MENU");
		Assert.Equal("3", Text("energyAmountLbl"));
		Engine.RunGameSeconds(1.05f);
		string first = Text("energyTimerLabel");
		Assert.Contains(first, new[] { "08:00", "07:59" });
		Engine.RunGameSeconds(1f);
		Assert.Equal(first == "08:00" ? "07:59" : "07:58", Text("energyTimerLabel"));
		Assert.Equal("00:00", Text("energyBossTimerLabel"));
	}

	[Fact]
	public void BossEnergyRecoversOnItsOwnPeriod()
	{
		Fresh();
		Played(Header.ENERGY_RECOVERED_MAX, 1);
		// Boss energy recovers one unit per 30 minutes. 40 minutes gives one unit, and 10 minutes
		// toward the next leaves 20:00.
		ObscuredPrefs.SetString(Header.ENERGY_BOSS_RECOVER_TIME_SAVED_KEY, MinutesAgo(40));
		Load("MENU");
		Assert.Equal("2", Text("energyBossAmountLbl"));
		Engine.RunGameSeconds(1.05f);
		Assert.Contains(Text("energyBossTimerLabel"), new[] { "20:00", "19:59" });
		Assert.Equal("00:00", Text("energyTimerLabel"));
	}

	[Fact]
	public void StartGameSpendsEnergyAndLoadsTheStage()
	{
		Fresh();
		Load("MENU");
		Click("startGame");
		Assert.Equal(9, ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT));
		Assert.Equal("STAGE_NORMAL", Engine.ActiveSceneName);

		Load("MENU");
		Click("CheckboxBoss");
		Click("startGame");
		Assert.Equal(4, ObscuredPrefs.GetInt(Header.ENERGY_BOSS_AMOUNT));
		Assert.Equal(9, ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT));
		Assert.Equal("STAGE_NORMAL", Engine.ActiveSceneName);
	}

	[Fact]
	public void StartGameWithoutEnergyShowsThePopup()
	{
		Fresh();
		Played(0, Header.ENERGY_BOSS_RECOVERED_MAX);
		// The save time is now, so nothing has recovered and the start is refused.
		ObscuredPrefs.SetString(Header.ENERGY_RECOVER_TIME_SAVED_KEY, MinutesAgo(0));
		Load("MENU");
		Click("startGame");
		Assert.True(Active("insufficientEnergyPopup"));
		Assert.Equal("MENU", Engine.ActiveSceneName);
		Assert.Equal(0, ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT));
	}

	[Fact]
	public void EscapeOpensTheQuitPanelAndQuitEndsTheStart()
	{
		Fresh();
		Load("MENU");
		Assert.True(Commands.Run("key Escape"));
		Assert.True(Active("quitGamePanel"));
		Click("Btn_Close");
		Assert.False(Active("quitGamePanel"));
		// Escape again reopens the panel before quitGame is clicked.
		Commands.Run("key Escape");
		Click("quitGame");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void DroneListOrderMatchesTheDroneNumberMapping()
	{
		Fresh();
		Load("MENU");
		// The direct children of DroneList must follow getDroneNumStrByI order, and
		// getDroneArrayNumByDroneNum must map each number back to its index.
		GameObject[] entries = Util.getFirstDepthChildObj(Engine.SceneObjects.First(o => o.name == "DroneList"));
		Assert.Equal(Header.DRONE_TYPE_NUM, entries.Length);
		for (int i = 0; i < entries.Length; i++)
		{
			int number = int.Parse(Util.getDroneNumStrByI(i));
			Assert.Equal("Drone_" + Util.getDroneNumStrByI(i), entries[i].name);
			Assert.Equal(i, Util.getDroneArrayNumByDroneNum(number));
		}
	}

	[Fact]
	public void DroneGradeOddsFollowHeader()
	{
		Fresh();
		// The component is created outside any scene. 20,000 draws per currency keep the sampled
		// odds inside the tolerance ranges.
		PurchaseController shop = new GameObject("shop").AddComponent<PurchaseController>();
		int[] gold = new int[6], enerstone = new int[6];
		for (int i = 0; i < 20000; i++)
		{
			gold[shop.pickRandomDroneGrade(1)]++;
			enerstone[shop.pickRandomDroneGrade(2)]++;
		}
		// Gold draws never give grade 0, and enerstone draws never give grade 0 or 1.
		Assert.Equal(0, gold[0] + enerstone[0] + enerstone[1]);
		Assert.InRange(gold[1] / 20000f, 0.36f, 0.42f);
		Assert.InRange(gold[2] / 20000f, 0.27f, 0.33f);
		Assert.InRange(enerstone[2] / 20000f, 0.42f, 0.48f);
		Assert.InRange(enerstone[5] / 20000f, 0.07f, 0.12f);
	}

	[Fact]
	public void RecoveredEnergyIsNotCountedAgainOnTheNextStart()
	{
		Fresh();
		Played(2, 1);
		ObscuredPrefs.SetString(Header.ENERGY_RECOVER_TIME_SAVED_KEY, MinutesAgo(12));
		ObscuredPrefs.SetString(Header.ENERGY_BOSS_RECOVER_TIME_SAVED_KEY, MinutesAgo(40));
		Load("MENU");
		// A second load must not add the same elapsed minutes again: values and timers match a
		// single load.
		Load("MENU");
		Assert.Equal("3", Text("energyAmountLbl"));
		Assert.Equal("2", Text("energyBossAmountLbl"));
		Engine.RunGameSeconds(1.05f);
		Assert.Contains(Text("energyTimerLabel"), new[] { "08:00", "07:59" });
		Assert.Contains(Text("energyBossTimerLabel"), new[] { "20:00", "19:59" });
	}

	[Fact]
	public void BossEnergyCountsWholeHours()
	{
		Fresh();
		Played(Header.ENERGY_RECOVERED_MAX, 0);
		// 130 minutes at one unit per 30 gives 4 units, with 10 minutes toward the next, so the
		// timer shows 20:00.
		ObscuredPrefs.SetString(Header.ENERGY_BOSS_RECOVER_TIME_SAVED_KEY, MinutesAgo(130));
		Load("MENU");
		Assert.Equal("4", Text("energyBossAmountLbl"));
		Engine.RunGameSeconds(1.05f);
		Assert.Contains(Text("energyBossTimerLabel"), new[] { "20:00", "19:59" });
	}

	[Fact]
	public void EnergySpentAfterStayingFullIsNotRefilledAtOnce()
	{
		Fresh();
		Played(Header.ENERGY_RECOVERED_MAX, Header.ENERGY_BOSS_RECOVERED_MAX);
		ObscuredPrefs.SetString(Header.ENERGY_RECOVER_TIME_SAVED_KEY, MinutesAgo(90));
		Load("MENU");
		Click("startGame");
		Load("MENU");
		// The 90 minutes spent at the cap do not refill the unit spent by starting.
		Assert.Equal("4", Text("energyAmountLbl"));

		// Boss energy stays full while the menu is open for hours.
		ObscuredPrefs.SetString(Header.ENERGY_BOSS_RECOVER_TIME_SAVED_KEY, MinutesAgo(300));
		Click("CheckboxBoss");
		Click("startGame");
		Load("MENU");
		Assert.Equal("4", Text("energyBossAmountLbl"));
	}

	[Fact]
	public void HomePanelShowsOnlyTheEquippedDrones()
	{
		Fresh();
		Load("MENU");
		// One owned 012. Selecting it in the hangar shows its firing preview, and the Home panel
		// shows only equipped drones, so leaving for Home hides it.
		ObscuredPrefs.SetInt(Header.DRONE_OWN_NUM_KEY + "012", 1);
		Click("Btn_Drone");
		Click("Drone_012");
		Func<bool> shown = () => Engine.SceneObjects.Any(o => o.activeInHierarchy
			&& o.name.StartsWith("Drone_012") && o.GetComponent<PlayerUbhShotController>() != null);
		Assert.True(shown());
		Click("Btn_Home");
		Assert.False(shown());
	}
}
