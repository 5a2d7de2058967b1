/*
 * Builds the shop, energy refill, store, gift timer and tutorial-complete scenes in code, calls
 * their button handlers or advances time, then checks PlayerPrefs values, on-screen texts and
 * active flags. Helpers such as Shop, StoreScene, Timer and TutorialDone create each scene's
 * objects and wire their fields before returning the screen component. Tests read saved state
 * through Unlocked and PlayerPrefs keys. Timed behaviour is driven with Host.Run and Host.Step, so
 * assertions land between the moments a countdown or delay is expected to fire. Billing listeners
 * are attached to the static GoogleIAB event only around the calls under test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static LevelScene;

/// <summary>The gun shop, the energy refill, the store, the free gift and the
/// tutorial-complete screen, each a scene loaded by its name.</summary>
public class ScreenTests : Play
{
	/// <summary>
	/// Creates a named object and gives it a Text component, returning the Text so a test can
	/// assign or read the label directly.
	/// </summary>
	static Text Label(string name, GameObject parent = null) { return Obj(name, parent).AddComponent<Text>(); }

	/// <summary>
	/// Adds the gameConfigs and InAppPurchaseManager components to the shop, refill and store
	/// scenes; gameConfigs.mee.lastToast is later read to check toast messages.
	/// </summary>
	static void Ads()
	{
		Obj("gameConfigs").AddComponent<gameConfigs>();
		Obj("Purchases").AddComponent<InAppPurchaseManager>();
	}

	/// <summary>The energy refill popup and the energy bar, as the shop and level selection hold them.</summary>
	static void Refill()
	{
		Ads();
		// Image is added before TotalEnergy so the bar has the fillAmount the refill tests read:
		// 0.4 for 4 energies and 1 for 10.
		Obj("EnergyBar").AddComponent<Image>().gameObject.AddComponent<TotalEnergy>();
		RefillEnergyPopUp popup = Obj("RefillPopUp").AddComponent<RefillEnergyPopUp>();
		// Both panels are children of the popup, so their active flags are checked separately from
		// the popup's own.
		popup.BuyEnergyStuff = Obj("BuyEnergy", popup.gameObject);
		popup.EnergyFilledStuff = Obj("EnergyFull", popup.gameObject);
	}

	static GunSelection Shop()
	{
		Scene("GunSelection", () =>
		{
			Refill();
			GunSelection shop = Obj("Shop").AddComponent<GunSelection>();
			shop.content = Obj("Content", shop.gameObject);
			shop.totalMoneyTxt = Label("TotalMoney");
			shop.euipBtnAnimation = Obj("EquipHint", null, false);
			shop.nextBtnAnimation = Obj("NextHint", null, false);
			// Nine labels, one per gun index 0 to 8, matching the nine entries in allCosts.
			shop.allEquipTexts = Enumerable.Range(0, 9).Select(i => Label("Equip" + i)).ToArray();
			// Price per gun index; guns 0 and 5 cost nothing, so with 1000 coins buying gun 1 and
			// then gun 8 leaves 1000 - 100 - 800 = 100.
			shop.allCosts = new[] { 0, 100, 300, 400, 500, 0, 600, 700, 800 };
		});
		// The shop is built inside the scene callback, so the static instance is returned; a
		// second call rebuilds the scene and this then refers to the new shop.
		return GunSelection._instance;
	}

	/// <summary>
	/// A gun counts as owned only when its "gunUnlocked" key holds exactly "unlocked".
	/// </summary>
	static bool Unlocked(int gun) { return PlayerPrefs.GetString("gunUnlocked" + gun) == "unlocked"; }

	[Fact]
	public void TheGunShopOpensWithGunZeroOwnedTheCoinsAndTheFirstRunHint()
	{
		PlayerPrefs.SetInt("totalMoney", 450);
		PlayerPrefs.SetFloat("CurrentPosition", -250);
		GunSelection shop = Shop();
		Assert.True(Unlocked(0));
		Assert.Equal("450", shop.totalMoneyTxt.text);
		Assert.Equal(-250, shop.content.transform.localPosition.x);
		Assert.Equal("GunSelection", MainMenu.currentSceneLoaded);
		// Before any gun is picked the shop is expected to store 10, outside the 0 to 8 gun range.
		Assert.Equal(10, PlayerPrefs.GetInt("currentGunSelected"));
		Assert.True(shop.euipBtnAnimation.activeSelf);

		shop.Gun0Selection();
		Assert.False(shop.euipBtnAnimation.activeSelf);
		Assert.True(shop.nextBtnAnimation.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("currentGunSelected"));
		Assert.Equal("Equiped", shop.allEquipTexts[0].text);
		Assert.Equal(1, shop.allEquipTexts[0].color.g);
		// Moving the content and stepping one frame checks that the scroll position is written
		// back to CurrentPosition, then restored when the shop reopens.
		shop.content.transform.localPosition = new Vector3(-120, 0, 0);
		Host.Step();
		Assert.Equal(-120, PlayerPrefs.GetFloat("CurrentPosition"));

		// Reopening after gun 0 was picked checks that the equip hint stays hidden once the first
		// run is over.
		Shop();
		Assert.False(GunSelection._instance.euipBtnAnimation.activeSelf);
		Assert.Equal(-120, GunSelection._instance.content.transform.localPosition.x);
	}

	[Fact]
	public void GunsAreBoughtWhenTheCoinsSufficeReequippedFreeOrElseTheStoreOpens()
	{
		PlayerPrefs.SetInt("totalMoney", 1000);
		GunSelection shop = Shop();
		shop.Gun1Selection();
		Assert.True(Unlocked(1));
		Assert.Equal(1, GunSelection.selectedGun);
		shop.Gun8Selection();
		Assert.True(Unlocked(8));
		Assert.Equal(100, PlayerPrefs.GetInt("totalMoney"));
		Assert.Equal("100", shop.totalMoneyTxt.text);
		Assert.Equal("Equiped", shop.allEquipTexts[8].text);
		// Re-equipping owned guns must not charge again, so the balance stays 100.
		shop.Gun1Selection();
		shop.Gun8Selection();
		Assert.Equal(100, PlayerPrefs.GetInt("totalMoney"));
		Assert.Equal(8, PlayerPrefs.GetInt("currentGunSelected"));
		// Gun 2 costs 300 but only 100 coins remain, so the Store scene loads, the gun stays
		// locked and the selection stays on 8.
		shop.Gun2Selection();
		Assert.Equal("Store", Application.loadedLevelName);
		Assert.False(Unlocked(2));
		Assert.Equal(8, GunSelection.selectedGun);
	}

	[Fact]
	public void UnlockAllGunsAsksBillingWhichAnswersUnpaidUnlessATestSaysPaid()
	{
		List<string> failed = new List<string>();
		System.Action<string> listen = sku => failed.Add(sku);
		// The event is static, so the listener is removed right after the call to keep it from
		// collecting purchases made elsewhere.
		GoogleIAB.purchaseFailedEvent += listen;
		GunSelection shop = Shop();
		shop.UnlockAllGunsOnPurchase();
		GoogleIAB.purchaseFailedEvent -= listen;
		Assert.Equal(new[] { InAppPurchaseManager.allSkus[6] }, failed);
		Assert.False(Unlocked(1));

		// Only once billing is told to answer paid does the unlock-all purchase open guns 1
		// through 8.
		GoogleIAB.AnswerPaidForTest(true);
		shop.UnlockAllGunsOnPurchase();
		Assert.All(Enumerable.Range(1, 8), gun => Assert.True(Unlocked(gun)));
	}

	[Fact]
	public void TheRefillPopupOffersEnergyUntilTheCapAndAVideoAddsOne()
	{
		PlayerPrefs.SetInt("NoOfEnergies", 3);
		Shop();
		RefillEnergyPopUp popup = RefillEnergyPopUp._instance;
		Assert.False(popup.gameObject.activeSelf);
		Assert.False(RefillEnergyPopUp.refillPopUpIsShowing);
		popup.gameObject.SetActive(true);
		Assert.True(RefillEnergyPopUp.refillPopUpIsShowing);
		Assert.True(popup.BuyEnergyStuff.activeSelf);
		Assert.False(popup.EnergyFilledStuff.activeSelf);

		popup.WatchVideoToFillEnergy();
		Assert.Equal(4, PlayerPrefs.GetInt("NoOfEnergies"));
		Assert.Equal("Successfully you gained +1 energy", gameConfigs.mee.lastToast);
		// 4 energies out of a cap of 10 give a fill of 0.4, compared to three decimals.
		Assert.Equal(0.4f, GameObject.Find("EnergyBar").GetComponent<Image>().fillAmount, 3);
		// With no video ready the handler changes nothing, so the count stays at 4.
		Advertisement.videoReady = false;
		popup.WatchVideoToFillEnergy();
		Assert.Equal(4, PlayerPrefs.GetInt("NoOfEnergies"));

		popup.ClosePopUp();
		// At 10 energies the reopened popup shows the full panel instead of the buy panel.
		PlayerPrefs.SetInt("NoOfEnergies", 10);
		popup.gameObject.SetActive(true);
		Assert.False(popup.BuyEnergyStuff.activeSelf);
		Assert.True(popup.EnergyFilledStuff.activeSelf);
	}

	[Fact]
	public void CashFillsEnergyWhereTheCoinsShowElseTheStoreOpens()
	{
		PlayerPrefs.SetInt("totalMoney", 1500);
		PlayerPrefs.SetInt("NoOfEnergies", 5);
		GunSelection shop = Shop();
		GameObject button = Obj("RefillButton");
		Label("RefillText", button);
		RefillEnergyPopUp._instance.gameObject.SetActive(true);
		RefillEnergyPopUp._instance.RefillWithCash(button);
		// Filling from 5 to 10 energies takes 1000 coins, turning 1500 into 500, and the popup
		// deactivates itself.
		Assert.Equal(500, PlayerPrefs.GetInt("totalMoney"));
		Assert.Equal(10, PlayerPrefs.GetInt("NoOfEnergies"));
		Assert.Equal("500", shop.totalMoneyTxt.text);
		Assert.Equal("EnergyFull", button.GetComponentInChildren<Text>().text);
		Assert.Equal(1, GameObject.Find("EnergyBar").GetComponent<Image>().fillAmount, 3);
		Assert.False(RefillEnergyPopUp._instance.gameObject.activeSelf);

		PlayerPrefs.SetInt("totalMoney", 2000);
		PlayerPrefs.SetInt("NoOfEnergies", 5);
		// The same popup inside LevelSelection must update that screen's coin label instead of the
		// shop's: 2000 becomes 1000.
		Scene("LevelSelection", () =>
		{
			Refill();
			Obj("Levels").AddComponent<LevelSelection>().totalCoinsTxt = Label("Coins");
		});
		// Label makes RefillText a child of a new RefillButton, and its parent is taken back as
		// the button the handler reads.
		button = Label("RefillText", Obj("RefillButton")).transform.parent.gameObject;
		RefillEnergyPopUp._instance.RefillWithCash(button);
		Assert.Equal("1000", LevelSelection._instance.totalCoinsTxt.text);

		PlayerPrefs.SetInt("NoOfEnergies", 10);
		// With energy already full and 1000 coins, the call loads the Store scene and leaves the
		// coins as they were.
		RefillEnergyPopUp._instance.RefillWithCash(button);
		Assert.Equal("Store", Application.loadedLevelName);
		Assert.Equal(1000, PlayerPrefs.GetInt("totalMoney"));
	}

	static Store StoreScene()
	{
		Store store = null;
		Scene("Store", () =>
		{
			Ads();
			store = Obj("Store").AddComponent<Store>();
			store.BuyPrices = Enumerable.Range(0, 7).Select(i => Label("Price" + i)).ToArray();
			store.totalMoneyTxt = Label("TotalMoney");
			store.set1 = Obj("Set1");
			store.set2 = Obj("Set2");
			store.prevBtn = Obj("Prev");
			store.nextBtn = Obj("Next");
		});
		return store;
	}

	[Fact]
	public void TheStoreShowsItsFirstPagePricesAndCoinsAndTurnsPages()
	{
		PlayerPrefs.SetInt("totalMoney", 250);
		PlayerPrefs.SetString(InAppPurchaseManager.allSkus[1], "$0.99");
		Store store = StoreScene();
		Assert.Equal("250", store.totalMoneyTxt.text);
		// Only the second sku has a stored price, so that slot shows it while its neighbours fall
		// back to "BUY".
		Assert.Equal(new[] { "BUY", "$0.99", "BUY" }, store.BuyPrices.Take(3).Select(p => p.text));
		Assert.True(store.set1.activeSelf && store.nextBtn.activeSelf);
		Assert.False(store.set2.activeSelf || store.prevBtn.activeSelf);
		store.OnNextButton();
		Assert.True(store.set2.activeSelf && store.prevBtn.activeSelf);
		Assert.False(store.set1.activeSelf || store.nextBtn.activeSelf);
		store.OnPrevButton();
		Assert.True(store.set1.activeSelf && store.nextBtn.activeSelf);
	}

	[Fact]
	public void StorePurchasesAskBillingForTheirSkuAndGrantNothingUnpaid()
	{
		PlayerPrefs.SetInt("totalMoney", 250);
		Store store = StoreScene();
		List<string> asked = new List<string>();
		System.Action<string> listen = sku => asked.Add(sku);
		GoogleIAB.purchaseFailedEvent += listen;
		// Eight action names are sent, but only the first seven skus reach the failed-purchase
		// event, in order, so buy8 raises none.
		foreach (string name in new[] { "buy1", "buy2", "buy3", "buy4", "buy5", "buy6", "buy7", "buy8" }) { store.StoreActions(name); }
		GoogleIAB.purchaseFailedEvent -= listen;
		Assert.Equal(InAppPurchaseManager.allSkus.Take(7), asked);
		Assert.Equal(250, PlayerPrefs.GetInt("totalMoney"));
		Assert.False(Unlocked(1));
	}

	[Fact]
	public void TheStoresVideoPaysAHundredCoinsOnceReady()
	{
		PlayerPrefs.SetInt("totalMoney", 250);
		Store store = StoreScene();
		store.ShowVideo1();
		// A ready video adds 100 coins, 250 to 350; when none is ready the balance holds and a
		// waiting toast shows instead.
		Assert.Equal(350, PlayerPrefs.GetInt("totalMoney"));
		Assert.Equal("Successfully you earned 100 coins", gameConfigs.mee.lastToast);
		Advertisement.videoReady = false;
		store.ShowVideo1();
		Assert.Equal(350, PlayerPrefs.GetInt("totalMoney"));
		Assert.Equal("Video is getting ready..", gameConfigs.mee.lastToast);
	}

	static FreeGiftTimer Timer(float minutes, float seconds)
	{
		FreeGiftTimer timer = null;
		Scene("Menu", () =>
		{
			timer = Obj("GiftTimer").AddComponent<FreeGiftTimer>();
			timer.TimerGui = timer.gameObject.AddComponent<Text>();
			timer.Minutes = minutes;
			timer.Seconds = seconds;
		});
		return timer;
	}

	[Fact]
	public void TheGiftTimerCountsDownEachSecondAndShowsPaddedSeconds()
	{
		// Starting at 1:12, one second shows 1:11 and three more show 1:08, with the seconds
		// padded to two digits.
		FreeGiftTimer timer = Timer(1, 12);
		Host.Run(1.05f);
		Assert.Equal("1:11", timer.TimerGui.text);
		Host.Run(3);
		Assert.Equal("1:08", timer.TimerGui.text);
		// A second Menu with its own timer leaves the newcomer gone within a frame, since Unity
		// objects compare false once destroyed, while the first timer keeps counting.
		FreeGiftTimer again = Timer(1, 12);
		Host.Step();
		Assert.False(again);
		// With zero seconds left the next tick borrows a minute, so 1:00 becomes 0:59.
		timer.Seconds = 0;
		Host.Run(1);
		Assert.Equal("0:59", timer.TimerGui.text);
		Assert.False(FreeGiftTimer.FreeGiftWon);
	}

	[Fact]
	public void AtZeroTheGiftIsWonTheTimerRestartsAndTheLevelCompletePopupShows()
	{
		FreeGiftTimer timer = Timer(0, 2);
		// The countdown keeps running across the load of LevelCompleted; at zero it sets
		// FreeGiftWon and restarts at 10:00.
		Load("LevelCompleted");
		Host.Run(2.05f);
		Assert.True(FreeGiftTimer.FreeGiftWon);
		Assert.Equal(10, timer.Minutes);
		Assert.Equal(0, timer.Seconds);
		// The popup appears only after a further delay, within the next 2.5 seconds.
		Assert.False(LevelComplete._instance.freeGiftPopup.activeSelf);
		Host.Run(2.5f);
		Assert.True(LevelComplete._instance.freeGiftPopup.activeSelf);
	}

	[Fact]
	public void AGiftWonEarlierShowsWhenLevelCompletedLoadsAndPaysOnClaim()
	{
		PlayerPrefs.SetInt("totalMoney", 100);
		Timer(5, 0);
		FreeGiftTimer.FreeGiftWon = true;
		Load("GamePlay");
		// GameObject.Find returns null when nothing matches, so GamePlay must show no gift popup
		// even with a gift won.
		Assert.False(GameObject.Find("FreeGiftPopup"));
		Load("LevelCompleted");
		Assert.Equal("100", LevelComplete._instance.totalMoneyTxt.text);
		Host.Run(2.6f);
		GiftPage gift = LevelComplete._instance.freeGiftPopup.GetComponent<GiftPage>();
		Host.Run(1);
		// One second after the popup shows, the gift page has slid to y = 0.
		Assert.Equal(0, gift.transform.localPosition.y, 1);

		gift.ClaimReward();
		int coins = PlayerPrefs.GetInt("totalMoney") - 100;
		// Claimed coins fall between 50 and 195 in steps of 5, are added to the shown total and
		// clear FreeGiftWon, and the page then slides out to y = 700.
		Assert.InRange(coins, 50, 195);
		Assert.Equal(0, coins % 5);
		Assert.Equal((100 + coins).ToString(), LevelComplete._instance.totalMoneyTxt.text);
		Assert.Contains(coins + " Free Coins", gift.giftText.text);
		Assert.False(FreeGiftTimer.FreeGiftWon);
		Host.Run(1);
		Assert.Equal(700, gift.transform.localPosition.y, 1);
	}

	static TutorialComplete TutorialDone()
	{
		TutorialComplete done = null;
		Scene("TutorialLevelComplete", () =>
		{
			Obj("gameConfigs").AddComponent<gameConfigs>();
			Obj("PlusButtons").AddComponent<PlusButtonsAPIExample>();
			Obj("BgFadeObj").AddComponent<Image>().gameObject.AddComponent<BgFade>();
			done = Obj("TutorialComplete").AddComponent<TutorialComplete>();
			done.tutorial1Text = Label("FirstTime");
			done.tutorial2Text = Label("Again");
			done.stars = Enumerable.Range(0, 3).Select(i => Obj("Star" + i)).ToArray();
			done.particles = Enumerable.Range(0, 3).Select(i => Obj("Particles" + i, null, false)).ToArray();
		});
		return done;
	}

	[Fact]
	public void TutorialCompleteShowsThreeStarsThenGoesOnToTheSecondTutorial()
	{
		TutorialComplete done = TutorialDone();
		// Without playedTutorial set, the first text is enabled and the second is not.
		Assert.True(done.tutorial1Text.enabled);
		Assert.False(done.tutorial2Text.enabled);
		Assert.True(PlusButtonsAPIExample.mee.buttonsHidden);
		Assert.DoesNotContain(done.stars, s => s.activeSelf);
		// Timeline from load: star 0 by 1.05 s, its particles by 1.25 s, star 1 by 1.65 s, star 2
		// by 2.25 s and its particles by 2.45 s.
		Host.Run(1.05f);
		Assert.True(done.stars[0].activeSelf);
		Assert.False(done.particles[0].activeSelf);
		Host.Run(0.2f);
		Assert.True(done.particles[0].activeSelf);
		Assert.False(done.stars[1].activeSelf);
		Host.Run(0.4f);
		Assert.True(done.stars[1].activeSelf);
		Assert.False(done.stars[2].activeSelf);
		Host.Run(0.6f);
		Assert.True(done.stars[2].activeSelf);
		Assert.False(done.particles[2].activeSelf);
		Host.Run(0.2f);
		Assert.True(done.particles[2].activeSelf);

		Image fade = GameObject.Find("BgFadeObj").GetComponent<Image>();
		Assert.Equal(0, fade.alpha);
		// OnNext raises the fade alpha from 0 to 1 at once, and the next scene loads between 0.25
		// and 0.35 seconds later.
		done.OnNext();
		Assert.Equal(1, fade.alpha);
		Host.Run(0.25f);
		Assert.Equal("TutorialLevelComplete", Application.loadedLevelName);
		Host.Run(0.1f);
		Assert.Equal("TutorialHelp2", Application.loadedLevelName);
	}

	[Fact]
	public void APlayerWhoPlayedTheTutorialGoesOnToLevelSelection()
	{
		// With playedTutorial set to 1 the second text shows, and OnNext leads to LevelSelection
		// instead of TutorialHelp2.
		PlayerPrefs.SetInt("playedTutorial", 1);
		TutorialComplete done = TutorialDone();
		Assert.False(done.tutorial1Text.enabled);
		Assert.True(done.tutorial2Text.enabled);
		done.OnNext();
		Host.Run(0.35f);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}
}
