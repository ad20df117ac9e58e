/*
 * Runs the in-game shop: it fills the shop labels from the Header constants, opens a confirm popup
 * for each pack, and buys gold, enerstone and energy packs through UM_InAppPurchaseManager, then
 * credits the amount to ObscuredPrefs. The purchase flow is a chain of one-shot event handlers:
 * sendTrasactionToGoogle stores productId and connects, OnBillingConnectFinishedAction starts the
 * purchase, and OnPurchaseFlowFinishedAction credits the pack and consumes it. The productId field
 * carries the chosen pack from the button handler to those later callbacks. It also runs the
 * random drone draw: droneRandomGetter checks and deducts the price, rolls a type and a grade, and
 * increments the saved counts. A coroutine then plays the reveal effect and spawns a preview
 * drone, which endRandomDroneGet returns to its pool.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;


using PathologicalGames;	// path_pooling
using DarkTonic.MasterAudio; // master audio

using System;

public class PurchaseController : MonoBehaviour {

	/// <summary>
	/// Each billing connection attempt appends a trace line to this label's text.
	/// </summary>
	public GameObject logLabelObj;
	
	[Space(20)]
	public GameObject menuControlObj;
	
	private MenuControl menuControl;


	public GameObject menuShopObj;

	/// <summary>
	/// The preview drone spawned by spawnDrone; despawnDrone stops its shooting and returns it to
	/// the drone pool. It is null until the first draw.
	/// </summary>
	private Transform droneTransform;
	
	/// <summary>
	/// The first three effects play together at the start of the reveal; the fourth plays after the
	/// two-second wait.
	/// </summary>
	public GameObject spawnDroneParticle_1;
	public GameObject spawnDroneParticle_2;
	public GameObject spawnDroneParticle_3;
	public GameObject spawnDroneParticle_4;

	/// <summary>
	/// Active from the moment a drone is rolled until the reveal coroutine ends, covering the
	/// screen while the effect plays.
	/// </summary>
	public GameObject blockAllScreen;

	/// <summary>
	/// Switched on with the preview drone and off again in despawnDrone.
	/// </summary>
	public GameObject enemyDummy;


	/// <summary>
	/// Both clips are played through MasterAudio by clip name: spawnFx when the draw starts,
	/// spawnFxAfter after the two-second wait.
	/// </summary>
	public AudioClip spawnFx;
	public AudioClip spawnFxAfter;
	

	/// <summary>
	/// Shown instead of the draw when the saved balance is below the drone price.
	/// </summary>
	public GameObject insufficientGoldPopup;
	public GameObject insufficientEnerstonePopup;

	
	[Space(10)]
	public GameObject shopPanel;
	public GameObject getRandomDronePanel;
	
	/// <summary>
	/// Grade labels; showGradeLabel hides all five and shows the one for grades 1 to 5 (B up to
	/// SSS).
	/// </summary>
	public GameObject lblDroneGradeTit;
	public GameObject lblDroneGrade_B;
	public GameObject lblDroneGrade_A;
	public GameObject lblDroneGrade_S;
	public GameObject lblDroneGrade_SS;
	public GameObject lblDroneGrade_SSS;
	
	
	public GameObject btnDroneGotOk;
	
	
	public GameObject uiCamera;
	
	[Space(10)]
	public GameObject energyAmountLbl;
	public GameObject enerstoneAmountLbl;
	public GameObject goldAmountLbl;	
	
	
	/// <summary>
	/// Shop labels for the four tiers of each currency, written once in Start. Only tiers 2 to 4
	/// have a bonus label, matching the apply methods, where tier 1 gets no bonus.
	/// </summary>
	[Space(10)]
	public GameObject shop_label_Gold_Amount_1;
	public GameObject shop_label_Gold_Amount_2;
	public GameObject shop_label_Gold_Amount_3;
	public GameObject shop_label_Gold_Amount_4;
	
	[Space(10)]
	public GameObject shop_label_Gold_Bonus_2;
	public GameObject shop_label_Gold_Bonus_3;
	public GameObject shop_label_Gold_Bonus_4;
	
	[Space(10)]
	public GameObject price_label_Gold_1;
	public GameObject price_label_Gold_2;
	public GameObject price_label_Gold_3;
	public GameObject price_label_Gold_4;	
	
	
	[Space(10)]	
	public GameObject shop_label_Enerstone_Amount_1;
	public GameObject shop_label_Enerstone_Amount_2;
	public GameObject shop_label_Enerstone_Amount_3;
	public GameObject shop_label_Enerstone_Amount_4;
	
	[Space(10)]
	public GameObject shop_label_Enerstone_Bonus_2;
	public GameObject shop_label_Enerstone_Bonus_3;
	public GameObject shop_label_Enerstone_Bonus_4;	
	
	[Space(10)]
	public GameObject price_label_Enerstone_1;
	public GameObject price_label_Enerstone_2;
	public GameObject price_label_Enerstone_3;
	public GameObject price_label_Enerstone_4;
	
	
	[Space(10)]
	public GameObject shop_label_Energy_Amount_1;
	public GameObject shop_label_Energy_Amount_2;
	public GameObject shop_label_Energy_Amount_3;
	public GameObject shop_label_Energy_Amount_4;	
	
	[Space(10)]
	public GameObject shop_label_Energy_Bonus_2;
	public GameObject shop_label_Energy_Bonus_3;
	public GameObject shop_label_Energy_Bonus_4;	
	
	[Space(10)]
	public GameObject price_label_Energy_1;
	public GameObject price_label_Energy_2;
	public GameObject price_label_Energy_3;
	public GameObject price_label_Energy_4;



	[Space(10)]
	public GameObject price_label_DRONE_GOLD;
	public GameObject price_label_DRONE_ENERSTONE;



	/// <summary>
	/// Confirm popups opened by purchaseGold, purchaseEnerstone and purchaseEnergy; each is
	/// activated, then its UIScaleAnimation is started.
	/// </summary>
	public GameObject purchase_gold_1_popup;
	public GameObject purchase_gold_2_popup;
	public GameObject purchase_gold_3_popup;
	public GameObject purchase_gold_4_popup;


	public GameObject purchase_enerstone_1_popup;
	public GameObject purchase_enerstone_2_popup;
	public GameObject purchase_enerstone_3_popup;
	public GameObject purchase_enerstone_4_popup;


	public GameObject purchase_energy_1_popup;
	public GameObject purchase_energy_2_popup;
	public GameObject purchase_energy_3_popup;
	public GameObject purchase_energy_4_popup;


	public GameObject purchase_drone_by_gold_popup;
	public GameObject purchase_drone_by_enerstone_popup;

	/// <summary>
	/// Shown for the whole billing round trip, from sendTrasactionToGoogle until a result handler
	/// closes it.
	/// </summary>
	public GameObject transactionProgressPopup;
	public GameObject purchase_complete_popup;
	public GameObject purchase_connection_fail_popup;
	public GameObject purchase_connection_fail_popup_uiLabel;
	
	public GameObject purchase_fail_popup;
	public GameObject purchase_fail_popup_uiLabel;


	/// <summary>
	/// Set by sendTrasactionToGoogle before connecting and read later in processPurchaseProduct, so
	/// it ties the billing callbacks to the pack that was chosen.
	/// </summary>
	string productId;

	void  Start () 
	{
		// The "{0:#,###}" format groups thousands, so 12000 shows as "12,000". Energy amounts and
		// enerstone bonuses are concatenated without grouping.
		menuControl = menuControlObj.GetComponent<MenuControl>();
		
		
		/** initialize Shop Panel Attributes **/
		shop_label_Gold_Amount_1.GetComponent<UILabel>().text		= string.Format("{0:#,###}", Header.PURCHASED_GOLD_AMOUNT_1);
		shop_label_Gold_Amount_2.GetComponent<UILabel>().text		= string.Format("{0:#,###}", Header.PURCHASED_GOLD_AMOUNT_2);
		shop_label_Gold_Amount_3.GetComponent<UILabel>().text		= string.Format("{0:#,###}", Header.PURCHASED_GOLD_AMOUNT_3);
		shop_label_Gold_Amount_4.GetComponent<UILabel>().text		= string.Format("{0:#,###}", Header.PURCHASED_GOLD_AMOUNT_4);		

		shop_label_Gold_Bonus_2.GetComponent<UILabel>().text		= "+" + string.Format("{0:#,###}", Header.PURCHASED_GOLD_BONUS_2);
		shop_label_Gold_Bonus_3.GetComponent<UILabel>().text		= "+" + string.Format("{0:#,###}", Header.PURCHASED_GOLD_BONUS_3);
		shop_label_Gold_Bonus_4.GetComponent<UILabel>().text		= "+" + string.Format("{0:#,###}", Header.PURCHASED_GOLD_BONUS_4);		
		
		
		shop_label_Enerstone_Amount_1.GetComponent<UILabel>().text	= string.Format("{0:#,###}", Header.PURCHASED_ENERSTONE_AMOUNT_1);
		shop_label_Enerstone_Amount_2.GetComponent<UILabel>().text	= string.Format("{0:#,###}", Header.PURCHASED_ENERSTONE_AMOUNT_2);
		shop_label_Enerstone_Amount_3.GetComponent<UILabel>().text	= string.Format("{0:#,###}", Header.PURCHASED_ENERSTONE_AMOUNT_3);
		shop_label_Enerstone_Amount_4.GetComponent<UILabel>().text	= string.Format("{0:#,###}", Header.PURCHASED_ENERSTONE_AMOUNT_4);		

		shop_label_Enerstone_Bonus_2.GetComponent<UILabel>().text	= "+" + Header.PURCHASED_ENERSTONE_BONUS_2;
		shop_label_Enerstone_Bonus_3.GetComponent<UILabel>().text	= "+" + Header.PURCHASED_ENERSTONE_BONUS_3;
		shop_label_Enerstone_Bonus_4.GetComponent<UILabel>().text	= "+" + Header.PURCHASED_ENERSTONE_BONUS_4;	
		

		shop_label_Energy_Amount_1.GetComponent<UILabel>().text		= "" + Header.PURCHASED_ENERGY_AMOUNT_1;
		shop_label_Energy_Amount_2.GetComponent<UILabel>().text		= "" + Header.PURCHASED_ENERGY_AMOUNT_2;
		shop_label_Energy_Amount_3.GetComponent<UILabel>().text		= "" + Header.PURCHASED_ENERGY_AMOUNT_3;
		shop_label_Energy_Amount_4.GetComponent<UILabel>().text		= "" + Header.PURCHASED_ENERGY_AMOUNT_4;
		
		shop_label_Energy_Bonus_2.GetComponent<UILabel>().text		= "+" + Header.PURCHASED_ENERGY_BONUS_2;
		shop_label_Energy_Bonus_3.GetComponent<UILabel>().text		= "+" + Header.PURCHASED_ENERGY_BONUS_3;
		shop_label_Energy_Bonus_4.GetComponent<UILabel>().text		= "+" + Header.PURCHASED_ENERGY_BONUS_4;
		

		price_label_Gold_1.GetComponent<UILabel>().text				= Header.SHOP_PRICE_GOLD_1 + Header.SHOP_PRICE_CURRENCY;
		price_label_Gold_2.GetComponent<UILabel>().text				= Header.SHOP_PRICE_GOLD_2 + Header.SHOP_PRICE_CURRENCY;
		price_label_Gold_3.GetComponent<UILabel>().text				= Header.SHOP_PRICE_GOLD_3 + Header.SHOP_PRICE_CURRENCY;
		price_label_Gold_4.GetComponent<UILabel>().text				= Header.SHOP_PRICE_GOLD_4 + Header.SHOP_PRICE_CURRENCY;
		
		price_label_Enerstone_1.GetComponent<UILabel>().text		= Header.SHOP_PRICE_ENERSTONE_1 + Header.SHOP_PRICE_CURRENCY;
		price_label_Enerstone_2.GetComponent<UILabel>().text		= Header.SHOP_PRICE_ENERSTONE_2 + Header.SHOP_PRICE_CURRENCY;
		price_label_Enerstone_3.GetComponent<UILabel>().text		= Header.SHOP_PRICE_ENERSTONE_3 + Header.SHOP_PRICE_CURRENCY;
		price_label_Enerstone_4.GetComponent<UILabel>().text		= Header.SHOP_PRICE_ENERSTONE_4 + Header.SHOP_PRICE_CURRENCY;		

		price_label_Energy_1.GetComponent<UILabel>().text			= Header.SHOP_PRICE_ENERGY_1 + Header.SHOP_PRICE_CURRENCY;
		price_label_Energy_2.GetComponent<UILabel>().text			= Header.SHOP_PRICE_ENERGY_2 + Header.SHOP_PRICE_CURRENCY;
		price_label_Energy_3.GetComponent<UILabel>().text			= Header.SHOP_PRICE_ENERGY_3 + Header.SHOP_PRICE_CURRENCY;
		price_label_Energy_4.GetComponent<UILabel>().text			= Header.SHOP_PRICE_ENERGY_4 + Header.SHOP_PRICE_CURRENCY;
		
		
		// Adding string.Empty turns the numeric drone price into label text.
		price_label_DRONE_GOLD.GetComponent<UILabel>().text			= Header.SHOP_PRICE_DRONE_GOLD + string.Empty;
		price_label_DRONE_ENERSTONE.GetComponent<UILabel>().text	= Header.SHOP_PRICE_DRONE_ENERSTONE + string.Empty;
		
		// The draw result panel starts hidden; droneRandomGetter's coroutine shows it.
		NGUITools.SetActive(getRandomDronePanel, false);
	}
		

	/// <summary>
	/// Opens the confirm popup whose tier matches the pressed button's name. A name that matches no
	/// case does nothing. purchaseEnerstone and purchaseEnergy work the same way for their
	/// currencies.
	/// </summary>
	public void purchaseGold (GameObject btn)
	{
		switch(btn.name)
		{
			case "Sprite_Buy_Gold_1":
				
				NGUITools.SetActive(purchase_gold_1_popup, true);
				purchase_gold_1_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
				break;
			
			case "Sprite_Buy_Gold_2":
				
				NGUITools.SetActive(purchase_gold_2_popup, true);
				purchase_gold_2_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
				break;
			
			case "Sprite_Buy_Gold_3":
				
				NGUITools.SetActive(purchase_gold_3_popup, true);
				purchase_gold_3_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
				break;
			
			case "Sprite_Buy_Gold_4":
				
				NGUITools.SetActive(purchase_gold_4_popup, true);
				purchase_gold_4_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
				break;
		}		
	}

	public void purchaseEnerstone (GameObject btn)
	{
		switch(btn.name)
		{
			case "Sprite_Buy_Enerstone_1":
		
				NGUITools.SetActive(purchase_enerstone_1_popup, true);
				purchase_enerstone_1_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
				break;
				
			case "Sprite_Buy_Enerstone_2":
				
				NGUITools.SetActive(purchase_enerstone_2_popup, true);
				purchase_enerstone_2_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
				break;
			
			case "Sprite_Buy_Enerstone_3":
				
				NGUITools.SetActive(purchase_enerstone_3_popup, true);
				purchase_enerstone_3_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
				break;
			
			case "Sprite_Buy_Enerstone_4":
				
				NGUITools.SetActive(purchase_enerstone_4_popup, true);
				purchase_enerstone_4_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
				break;
		}
	}
			

	public void purchaseEnergy (GameObject btn)
	{
		switch(btn.name)
		{
			case "Sprite_Buy_Energy_1":
			
				NGUITools.SetActive(purchase_energy_1_popup, true);
				purchase_energy_1_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
				break;
				
			case "Sprite_Buy_Energy_2":
				
				NGUITools.SetActive(purchase_energy_2_popup, true);
				purchase_energy_2_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
				break;
					
			case "Sprite_Buy_Energy_3":
				
				NGUITools.SetActive(purchase_energy_3_popup, true);
				purchase_energy_3_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
				break;
					
			case "Sprite_Buy_Energy_4":
				
				NGUITools.SetActive(purchase_energy_4_popup, true);
				purchase_energy_4_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
				break;
		}
	}
	
	
	/// <summary>
	/// Both drone entry points only open a confirm popup; the balance check and payment happen in
	/// droneRandomGetter.
	/// </summary>
	public void purchaseRandomDroneByGold (GameObject btn)
	{
		NGUITools.SetActive(purchase_drone_by_gold_popup, true);
		purchase_drone_by_gold_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
	}

	public void purchaseRandomDroneByEnerstone (GameObject btn)
	{
		NGUITools.SetActive(purchase_drone_by_enerstone_popup, true);
		purchase_drone_by_enerstone_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
	}
	
	
	/// <summary>
	/// The progress popup opens first, then the button name is mapped to a product id, for example
	/// "Btn_Purchase_Gold_2" to "gold_2". A name that matches no case leaves productId as it was.
	/// </summary>
	public void sendTrasactionToGoogle (GameObject btn)
	{
		openTransactionProgressPopUp();
		switch(btn.name)
		{
			case "Btn_Purchase_Gold_1":
				productId = "gold_1";
				break;		
			case "Btn_Purchase_Gold_2":
				productId = "gold_2";
				break;		
			case "Btn_Purchase_Gold_3":
				productId = "gold_3";
				break;		
			case "Btn_Purchase_Gold_4":
				productId = "gold_4";
				break;
				
				
			case "Btn_Purchase_Enerstone_1":
				productId = "enerstone_1";
				break;		
			case "Btn_Purchase_Enerstone_2":
				productId = "enerstone_2";
				break;		
			case "Btn_Purchase_Enerstone_3":
				productId = "enerstone_3";
				break;		
			case "Btn_Purchase_Enerstone_4":
				productId = "enerstone_4";
				break;
				
				
			case "Btn_Purchase_Energy_1":
				productId = "energy_1";
				break;		
			case "Btn_Purchase_Energy_2":
				productId = "energy_2";
				break;		
			case "Btn_Purchase_Energy_3":
				productId = "energy_3";
				break;		
			case "Btn_Purchase_Energy_4":
				productId = "energy_4";
				break;
		}	
		

		logLabelObj.GetComponent<UILabel>().text += "\r\n" + "===> UM_InAppPurchaseManager.Client.Connect();";
		
		// The handler is attached before Connect, and it detaches itself on its first call, so
		// each tap handles one connection result.
		UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
		UM_InAppPurchaseManager.Client.Connect();
	}

	/// <summary>
	/// On a successful connection it subscribes to the purchase result and starts the purchase of
	/// productId. On failure it closes the progress popup and shows the connection-failure popup.
	/// </summary>
	void OnBillingConnectFinishedAction (UM_BillingConnectionResult result) {
		UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
		
		if(result.isSuccess) {
			if(productId != null || productId != "prodictIdError") 
			{
				UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
				UM_InAppPurchaseManager.Client.Purchase(productId);
			}
		} else {
			closeTransactionProgressPopUp();
			popUpPurchaseConnectionFail(result.message);
		}
	}


	/// <summary>
	/// On success the pack is credited before the consume request is sent, and the success popup
	/// appears right away without waiting for OnProductConsumed. On failure the response code is
	/// passed to the failure popup.
	/// </summary>
	void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
			
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
		
		if(result.isSuccess) {
			processPurchaseProduct ();
			// The consume result arrives on AndroidInAppPurchaseManager's event rather than the UM
			// client's; OnProductConsumed detaches itself.
			AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
			UM_InAppPurchaseManager.Client.Consume(result.product.id);
			closeTransactionProgressPopUp();
			popUpPurchaseSuccess();	// popup to notify a purchase is done successfully
		} else {
			closeTransactionProgressPopUp();
			popUpPurchaseFail(result.ResponceCode.ToString());	// popup to notify a purchase is fail
		}
	}
	
	/// <summary>
	/// Closes the progress popup whatever the consume result is; both branches do the same thing.
	/// </summary>
	void OnProductConsumed(BillingResult result) {
		AndroidInAppPurchaseManager.ActionProductConsumed -= OnProductConsumed;
		if(result.IsSuccess) {
			closeTransactionProgressPopUp();
		} else {
			closeTransactionProgressPopUp();
		}
	}


	/// <summary>
	/// Converts productId into the numeric code the apply methods expect: gold tiers 1 to 4 map to
	/// 1 to 4, enerstone tiers to 5 to 8, and energy tiers to 9 to 12. An id that matches no case
	/// credits nothing.
	/// </summary>
	public void processPurchaseProduct()
	{
		switch(productId)
		{
			case "gold_1":
				applyPurchasedGold(1);
				break;
			case "gold_2":
				applyPurchasedGold(2);
				break;
			case "gold_3":
				applyPurchasedGold(3);
				break;
			case "gold_4":
				applyPurchasedGold(4);
				break;
				
				
			case "enerstone_1":
				applyPurchasedEnerstone(5);
				break;
			case "enerstone_2":
				applyPurchasedEnerstone(6);
				break;
			case "enerstone_3":
				applyPurchasedEnerstone(7);
				break;
			case "enerstone_4":
				applyPurchasedEnerstone(8);
				break;
				
				
			case "energy_1":
				applyPurchasedEnergy(9);
				break;
			case "energy_2":
				applyPurchasedEnergy(10);
				break;
			case "energy_3":
				applyPurchasedEnergy(11);
				break;
			case "energy_4":
				applyPurchasedEnergy(12);
				break;
		}
	}


	
	/// <summary>
	/// Adds the tier's amount, plus its bonus for tiers 2 to 4, to the saved gold, saves, and
	/// refreshes the label. Callers here pass only 1 to 4; any other number would leave goldAmount
	/// at 0 and save that as the balance. For example, tier 2 gives stored +
	/// PURCHASED_GOLD_AMOUNT_2 + PURCHASED_GOLD_BONUS_2.
	/// </summary>
	private void applyPurchasedGold(int purchaseNum)
	{
		int goldAmount = 0;
		
		if(purchaseNum == 1)
			goldAmount = ObscuredPrefs.GetInt(Header.GOLD_AMOUNT) + Header.PURCHASED_GOLD_AMOUNT_1;
		else if(purchaseNum == 2)
			goldAmount = ObscuredPrefs.GetInt(Header.GOLD_AMOUNT) + Header.PURCHASED_GOLD_AMOUNT_2 + Header.PURCHASED_GOLD_BONUS_2;
		else if(purchaseNum == 3)
			goldAmount = ObscuredPrefs.GetInt(Header.GOLD_AMOUNT) + Header.PURCHASED_GOLD_AMOUNT_3 + Header.PURCHASED_GOLD_BONUS_3;
		else if(purchaseNum == 4)
			goldAmount = ObscuredPrefs.GetInt(Header.GOLD_AMOUNT) + Header.PURCHASED_GOLD_AMOUNT_4 + Header.PURCHASED_GOLD_BONUS_4;		
		
		ObscuredPrefs.SetInt(Header.GOLD_AMOUNT, goldAmount);
		// Save writes the new balance to storage at once, so the credit persists even if the app
		// stops right after the purchase.
		ObscuredPrefs.Save();
		goldAmountLbl.GetComponent<UILabel>().text = string.Format("{0:#,###}", goldAmount);
	}
	
	
	/// <summary>
	/// Same pattern as applyPurchasedGold for enerstone, using codes 5 to 8. Code 5 gets no bonus,
	/// and any other code would save 0.
	/// </summary>
	private void applyPurchasedEnerstone(int purchaseNum)
	{
		int enerstoneAmount = 0;		
		
		if(purchaseNum == 5)
			enerstoneAmount = ObscuredPrefs.GetInt(Header.ENERSTONE_AMOUNT) + Header.PURCHASED_ENERSTONE_AMOUNT_1;
		else if(purchaseNum == 6)
			enerstoneAmount = ObscuredPrefs.GetInt(Header.ENERSTONE_AMOUNT) + Header.PURCHASED_ENERSTONE_AMOUNT_2 + Header.PURCHASED_ENERSTONE_BONUS_2;
		else if(purchaseNum == 7)
			enerstoneAmount = ObscuredPrefs.GetInt(Header.ENERSTONE_AMOUNT) + Header.PURCHASED_ENERSTONE_AMOUNT_3 + Header.PURCHASED_ENERSTONE_BONUS_3;
		else if(purchaseNum == 8)
			enerstoneAmount = ObscuredPrefs.GetInt(Header.ENERSTONE_AMOUNT) + Header.PURCHASED_ENERSTONE_AMOUNT_4 + Header.PURCHASED_ENERSTONE_BONUS_4;
				
		
		ObscuredPrefs.SetInt(Header.ENERSTONE_AMOUNT, enerstoneAmount);
		ObscuredPrefs.Save();
		enerstoneAmountLbl.GetComponent<UILabel>().text = string.Format("{0:#,###}", enerstoneAmount);
	}
	
	/// <summary>
	/// Same pattern for energy, using codes 9 to 12. Code 9 gets no bonus, and any other code would
	/// save 0.
	/// </summary>
	private void applyPurchasedEnergy(int purchaseNum)
	{
		int energyAmount = 0;					
		
		if(purchaseNum == 9)
		{
			energyAmount = ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT) + Header.PURCHASED_ENERGY_AMOUNT_1;
		}
		else if(purchaseNum == 10)
		{			
			energyAmount = ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT) + Header.PURCHASED_ENERGY_AMOUNT_2 + Header.PURCHASED_ENERGY_BONUS_2;
		}
		else if(purchaseNum == 11)
		{			
			energyAmount = ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT) + Header.PURCHASED_ENERGY_AMOUNT_3 + Header.PURCHASED_ENERGY_BONUS_3;
		}
		else if(purchaseNum == 12)
		{			
			energyAmount = ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT) + Header.PURCHASED_ENERGY_AMOUNT_4 + Header.PURCHASED_ENERGY_BONUS_4;
		}
				
		
		ObscuredPrefs.SetInt(Header.ENERGY_AMOUNT, energyAmount);
		ObscuredPrefs.Save();
		energyAmountLbl.GetComponent<UILabel>().text = string.Format("{0:#,###}", energyAmount);
	}	
	
	
		
	/// <summary>
	/// Activates the popup and starts its scale animation; closeTransactionProgressPopUp reverses
	/// both.
	/// </summary>
	void openTransactionProgressPopUp () 
	{

		NGUITools.SetActive(transactionProgressPopup, true);
		transactionProgressPopup.transform.GetComponent<UIScaleAnimation>().setEnable();
	}
	
	/// <summary>
	/// Can run more than once per purchase, after the purchase result and again after the consume
	/// result.
	/// </summary>
	void closeTransactionProgressPopUp () 
	{
		transactionProgressPopup.transform.GetComponent<UIScaleAnimation>().close();
		NGUITools.SetActive(transactionProgressPopup, false);
	}
	
	
	void popUpPurchaseConnectionFail (string message)
	{
		NGUITools.SetActive(purchase_connection_fail_popup, true);
		purchase_connection_fail_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
	}
	
	void popUpPurchaseFail (string message)
	{		
		NGUITools.SetActive(purchase_fail_popup, true);
		purchase_fail_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
	}
	
	void popUpPurchaseSuccess ()
	{
		NGUITools.SetActive(purchase_complete_popup, true);
		purchase_complete_popup.transform.GetComponent<UIScaleAnimation>().setEnable();
	}
	
	/// <summary>
	/// These three credit the tier-1 amount of each currency directly, with no billing call.
	/// </summary>
	public void IAP_Test_gold()
	{
		applyPurchasedGold (1);
	}
	
	public void IAP_Test_enerstone()
	{
		applyPurchasedEnerstone (5);
	}
	
	public void IAP_Test_energy()
	{
		applyPurchasedEnergy (9);
	}

	

	/// <summary>
	/// Spawns the drone prefab for the draw result. Since droneNum is already a string, the D3
	/// specifier leaves it unchanged, so "034" becomes DRONE_NAME_PREFIX + "034". The drone is
	/// spawned at this object's transform, then reset to unit scale, moved to the world origin, and
	/// set shooting.
	/// </summary>
	void spawnDrone(string droneNum)
	{
		Util.Msg("======================== spawnDrone() =======================");
		Util.Msg("--- spawnDrone num : " + droneNum);

		droneTransform = PoolManager.Pools[Header.POOL_DRONE].Spawn(Header.DRONE_NAME_PREFIX + string.Format("{0:D3}", droneNum), transform.position, transform.rotation);

		droneTransform.localScale = new Vector3(1f, 1f, 1f);
		droneTransform.position = Vector3.zero;

		droneTransform.gameObject.GetComponent<PlayerUbhShotController>().StartShot();
	}
	
	/// <summary>
	/// Closes the draw result: the preview drone and dummy are removed, and the shop panel comes
	/// back.
	/// </summary>
	public void endRandomDroneGet()
	{
		despawnDrone();
		
		NGUITools.SetActive(getRandomDronePanel, false);
		NGUITools.SetActive(shopPanel, true);
	}
	
	/// <summary>
	/// Any button not named "Btn_Get_Random_Drone_By_Gold" is treated as an enerstone draw. If the
	/// balance is below the price, the matching popup is shown and the method returns before
	/// anything is spent or saved.
	/// </summary>
	public void droneRandomGetter(GameObject btn)
	{
		if(btn.name == "Btn_Get_Random_Drone_By_Gold")
		{
			int goldAmount;
			
			goldAmount = ObscuredPrefs.GetInt(Header.GOLD_AMOUNT);
			if(goldAmount < Header.SHOP_PRICE_DRONE_GOLD) 
			{
				NGUITools.SetActive(insufficientGoldPopup, true);
				insufficientGoldPopup.transform.GetComponent<UIScaleAnimation>().setEnable();
				return ;
			}
		}
		else
		{
			int enerstoneAmount;
			
			enerstoneAmount = ObscuredPrefs.GetInt(Header.ENERSTONE_AMOUNT);
			if(enerstoneAmount < Header.SHOP_PRICE_DRONE_ENERSTONE) 
			{
				NGUITools.SetActive(insufficientEnerstonePopup, true);
				insufficientEnerstonePopup.transform.GetComponent<UIScaleAnimation>().setEnable();
				return ;
			}
		}



		MasterAudio.PlaySound(spawnFx.name);

		NGUITools.SetActive(shopPanel, false);
		// The shop is hidden and the screen blocked until startDroneGetEffect finishes.
		NGUITools.SetActive(blockAllScreen, true);
				
		int randomNum;
		int randomGrade = 0;

		// Unity's integer Range excludes its maximum, so the drone type is 1 to 9.
		randomNum = UnityEngine.Random.Range(1,10);
		
		int fundType;
		
		if(btn.name == "Btn_Get_Random_Drone_By_Gold")
		{
			fundType = 1;
			randomGrade = pickRandomDroneGrade(fundType);

			// The price is taken from the freshly read balance; the draw was already allowed by
			// the check above.
			ObscuredPrefs.SetInt(Header.GOLD_AMOUNT, ObscuredPrefs.GetInt(Header.GOLD_AMOUNT) - Header.SHOP_PRICE_DRONE_GOLD);
			String goldAmountStr = string.Format("{0:#,###}", ObscuredPrefs.GetInt(Header.GOLD_AMOUNT));
			// With "#,###", a balance of exactly 0 formats as an empty string, so it is replaced
			// with "0" for the label.
			if(goldAmountStr == string.Empty || goldAmountStr == null)
				goldAmountStr = "0";
			
			goldAmountLbl.GetComponent<UILabel>().text = goldAmountStr;
		}
		else
		{
			fundType = 2;
			randomGrade = pickRandomDroneGrade(fundType);
			
			ObscuredPrefs.SetInt(Header.ENERSTONE_AMOUNT, ObscuredPrefs.GetInt(Header.ENERSTONE_AMOUNT) - Header.SHOP_PRICE_DRONE_ENERSTONE);
			String enerstoneAmountStr = string.Format("{0:#,###}", ObscuredPrefs.GetInt(Header.ENERSTONE_AMOUNT));
			if(enerstoneAmountStr == string.Empty || enerstoneAmountStr == null)
				enerstoneAmountStr = "0";
			
			enerstoneAmountLbl.GetComponent<UILabel>().text = enerstoneAmountStr;
		}
				
		
		showGradeLabel(randomGrade);
		
		// The drone key is the two-digit type followed by the grade digit, so type 3 and grade 4
		// give "034". That key is appended to both count prefixes.
		string droneNum = string.Format("{0:D2}", randomNum) + randomGrade;
		int ownedDroneNum = ObscuredPrefs.GetInt(Header.DRONE_OWN_NUM_KEY + droneNum);
		int usableDroneNum = ObscuredPrefs.GetInt(Header.DRONE_USABLE_KEY + droneNum);
		
		Util.Msg("---droneType : " + randomNum + " / droneGrade : " + randomGrade);
		Util.Msg("---Drone num : " + droneNum + " / ownedDroneNum : " + ownedDroneNum + " / usableDroneNum :" + usableDroneNum);
		
		// The owned count and the usable count each go up by one for the drawn drone, and one Save
		// persists them together with the deducted price.
		ObscuredPrefs.SetInt(Header.DRONE_OWN_NUM_KEY + droneNum, ownedDroneNum + 1);
		ObscuredPrefs.SetInt(Header.DRONE_USABLE_KEY + droneNum, usableDroneNum + 1);
		
		ObscuredPrefs.Save();

		// The reward is already saved before the reveal effect starts.
		StartCoroutine(startDroneGetEffect(droneNum));
		
	}
	
	
	
	/// <summary>
	/// A grade outside 1 to 5 leaves all five labels hidden.
	/// </summary>
	void showGradeLabel(int grade)
	{
		NGUITools.SetActive(lblDroneGrade_B, false);
		NGUITools.SetActive(lblDroneGrade_A, false);
		NGUITools.SetActive(lblDroneGrade_S, false);
		NGUITools.SetActive(lblDroneGrade_SS, false);
		NGUITools.SetActive(lblDroneGrade_SSS, false);
		
		switch(grade)
		{
			case 1: NGUITools.SetActive(lblDroneGrade_B, true);	break;
			case 2: NGUITools.SetActive(lblDroneGrade_A, true);	break;
			case 3: NGUITools.SetActive(lblDroneGrade_S, true);	break;
			case 4: NGUITools.SetActive(lblDroneGrade_SS, true);	break;
			case 5: NGUITools.SetActive(lblDroneGrade_SSS, true);	break;
		}		
	}
	
	/// <summary>
	/// The first three particles are scheduled to despawn after 2 seconds, matching the wait. The
	/// fourth particle, the second sound, the result panel, the dummy and the drone follow after
	/// it. The blocker is lifted last, once the OK button is visible.
	/// </summary>
	IEnumerator startDroneGetEffect(string droneNum)
	{
		Transform particle_1 = PoolManager.Pools[Header.POOL_PARTICLE].Spawn(spawnDroneParticle_1, Vector3.zero, this.transform.rotation);
		Transform particle_2 = PoolManager.Pools[Header.POOL_PARTICLE].Spawn(spawnDroneParticle_2, Vector3.zero, this.transform.rotation);
		Transform particle_3 = PoolManager.Pools[Header.POOL_PARTICLE].Spawn(spawnDroneParticle_3, Vector3.zero, this.transform.rotation);
		
		PoolManager.Pools[Header.POOL_PARTICLE].Despawn(particle_1, 2);
		PoolManager.Pools[Header.POOL_PARTICLE].Despawn(particle_2, 2);
		PoolManager.Pools[Header.POOL_PARTICLE].Despawn(particle_3, 2);
		yield return new WaitForSeconds(2);

		Transform particle_4 = PoolManager.Pools[Header.POOL_PARTICLE].Spawn(spawnDroneParticle_4, Vector3.zero, this.transform.rotation);
		PoolManager.Pools[Header.POOL_PARTICLE].Despawn(particle_4, 2);

		MasterAudio.PlaySound(spawnFxAfter.name);

		NGUITools.SetActive(getRandomDronePanel, true);

		enemyDummy.SetActive(true);
		spawnDrone(droneNum);
		NGUITools.SetActive(btnDroneGotOk, true);
		NGUITools.SetActive(blockAllScreen, false);
	}

	/// <summary>
	/// The null check covers a call before any drone has been spawned. Shooting is stopped before
	/// the drone goes back to its pool, undoing StartShot in spawnDrone.
	/// </summary>
	void despawnDrone()
	{
		enemyDummy.SetActive(false);

		if(droneTransform != null)
		{
			droneTransform.gameObject.GetComponent<PlayerUbhShotController>().StopShot();
			PoolManager.Pools[Header.POOL_DRONE].Despawn(droneTransform);
		}
	}

	#region NEW GRADE AGORIGM
	/// <summary>
	/// Draws a value between the Header min and max and tests grades from 5 downward. Grade 5 has
	/// only a lower bound, grades 4 to 2 need the value inside their inclusive range, and anything
	/// else, including a value in a gap between ranges, gives grade 1. Because grade 5 is tested
	/// first, a value at or above its minimum returns 5 even if a lower range also contains it.
	/// fundType 1 uses the gold thresholds and 2 the enerstone ones; any other value returns 0.
	/// </summary>
	public int pickRandomDroneGrade(int fundType)
	{
		var returnDroneGrade = 0;
		
		var min		= Header.DRONE_GRADE_RAND_MIN;
		var max		= Header.DRONE_GRADE_RAND_MAX;
		
		var probability	= UnityEngine.Random.Range(min, max);
		
		
		if(fundType == 1) 			// use gold fund
		{
			if(probability >= Header.DRONE_GRADE_5_GOLD_MIN)
				returnDroneGrade = 5;
			else if(probability >= Header.DRONE_GRADE_4_GOLD_MIN && probability <= Header.DRONE_GRADE_4_GOLD_MAX)
				returnDroneGrade = 4;
			else if(probability >= Header.DRONE_GRADE_3_GOLD_MIN && probability <= Header.DRONE_GRADE_3_GOLD_MAX)
				returnDroneGrade = 3;
			else if(probability >= Header.DRONE_GRADE_2_GOLD_MIN && probability <= Header.DRONE_GRADE_2_GOLD_MAX)
				returnDroneGrade = 2;
			else
				returnDroneGrade = 1;
				
		}
		else if(fundType == 2)		// use enerstone fund
		{
			if(probability >= Header.DRONE_GRADE_5_ENERSTONE_MIN)
				returnDroneGrade = 5;
			else if(probability >= Header.DRONE_GRADE_4_ENERSTONE_MIN && probability <= Header.DRONE_GRADE_4_ENERSTONE_MAX)
				returnDroneGrade = 4;
			else if(probability >= Header.DRONE_GRADE_3_ENERSTONE_MIN && probability <= Header.DRONE_GRADE_3_ENERSTONE_MAX)
				returnDroneGrade = 3;
			else if(probability >= Header.DRONE_GRADE_2_ENERSTONE_MIN && probability <= Header.DRONE_GRADE_2_ENERSTONE_MAX)
				returnDroneGrade = 2;
			else
				returnDroneGrade = 1;
			
		}
		
		return returnDroneGrade;
		
	}
	#endregion
}
