/*
 * Drives the menu and race scenes through button taps and engine time, then checks the screen
 * text, the logged lines and the saved data. Log, Screen, Scale and Data come from the SceneTest
 * base class.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {

	[Fact]
	public void CharacterSelectionPopsInAndTheChosenRiderRaces () {
		Scene s = Scene.Load ("menu");
		Assert.True (s.Press ("Characters"));
		Assert.Contains ("Analytics: reached Showing_Menu_Page", Log);
		// ScaleFrom starts the page at zero scale. One second of frames brings the Girl button
		// back to full size, to three decimals.
		Assert.Equal (0, Scale (s, "Girl"));
		Engine.Run (1);
		Assert.Equal (1, Scale (s, "Girl"), 3);
		s.Press ("Girl");
		// An index past the two riders must leave the choice at Girl.
		UnityEngine.Object.FindObjectOfType<CharacterSelection> ().SelectCharacter (2);
		Assert.Equal (GameCharacters.Girl, GlobalVariables.SelectedCharacter);
		s.Press ("CharactersClose");
		Assert.DoesNotContain ("CharacterSelection", Screen (s));
		// Loading the race keeps the static choice, so PlayerBoatHandler.Start shows only the Girl
		// rider.
		s = Scene.Load ("race");
		Assert.True (s.Find ("Girl").activeSelf);
		Assert.False (s.Find ("Boy").activeSelf);
	}

	[Fact]
	public void WelcomeGiftOpensInsteadOfTheDailyPageAndPaysOnce () {
		Scene s = Scene.Load ("menu");
		Engine.Run (3.1f);
		string[] screen = Screen (s);
		Assert.Contains ("WelcomeClaim [on]", screen);
		Assert.DoesNotContain ("DailyBonusPage", screen);
		Assert.True (s.Press ("WelcomeClaim"));
		Assert.Contains ("Toast: 1000 Cash Added Successfully", Log);
		Assert.Equal (1000, GlobalVariables.GameCash);
		Assert.Equal (1, Data.WelcomeBonusPopup);
		// After the claim the button is no longer on screen or usable, so Tap refuses it and
		// returns false.
		Assert.False (s.Press ("WelcomeClaim"));
	}

	[Theory]
	[InlineData (0, -1, 0, 1)]  // no saved time: day 1
	[InlineData (2, 25, 2, 3)]  // a day after a claim: button n, and the claim moves the count on
	[InlineData (6, 25, 6, 7)]  // from count 6: day 7+ (the next check sets 6 again)
	[InlineData (3, 5, -1, 3)]  // under a day: the page stays shut
	public void DailyBonusOffersTheDayAndPaysIt (int count, int hoursAgo, int offered, int countAfter) {
		// Menu skips the first frame that Load runs. The data below is therefore changed after
		// GameDataHandler.Awake has read it, but before any Start runs.
		Scene s = Scene.Menu ();
		Data.WelcomeBonusPopup = 1;
		Data.DailyBonusDayCount = count;
		if (hoursAgo >= 0) {
			Data.DailyBonusTime = DateTime.Now.AddHours (-hoursAgo).ToString ();
		}
		Engine.Run (3.1f);
		s = Scene.Load ("menu");  // a launch without a claim offers the same day again
		Engine.Run (3.1f);
		if (offered < 0) {
			Assert.DoesNotContain ("DailyBonusPage", Screen (s));
			Assert.Equal (countAfter, Data.DailyBonusDayCount);
			return;
		}
		for (int i = 0; i < 7; i++) {
			Assert.Contains ("Day" + (i + 1) + (i == offered ? " [on]" : " [off]"), Screen (s));
		}
		Assert.True (s.Press ("Day" + (offered + 1)));
		// Each day pays 500 times its number. For example, offered index 2 is day 3, which pays
		// 1500.
		Assert.Equal (500 * (offered + 1), GlobalVariables.GameCash);
		Assert.Equal (countAfter, Data.DailyBonusDayCount);
		// The claim stores the current time as text.
		Assert.InRange (DateTime.Now - DateTime.Parse (Data.DailyBonusTime), TimeSpan.Zero, TimeSpan.FromMinutes (1));
		Assert.DoesNotContain ("DailyBonusPage", Screen (s));
	}

	[Fact]
	public void DiscountOfferShowsBothPricesBuysUnpaidAndShrinksAway () {
		Scene s = Scene.Load ("menu");
		s.Press ("Offer");
		Engine.Run (1);
		Assert.Contains ("OriginalPrice: $9.99", Screen (s));
		Assert.Contains ("DiscountPrice: $4.99", Screen (s));
		Assert.Equal (1, Scale (s, "DiscountPage"), 3);
		// The JSON snapshot shows that an unpaid purchase leaves every saved field unchanged.
		string saved = JsonUtility.ToJson (Data);
		s.Press ("OfferBuy");
		Assert.Contains ("product 8 was not paid", Log);
		Assert.Equal (saved, JsonUtility.ToJson (Data));
		s.Press ("OfferClose");
		// At 0.6 s the closing shrink is still running. By 0.9 s the page is gone.
		Engine.Run (0.6f);
		Assert.Contains ("DiscountPage", Screen (s));
		Assert.True (Scale (s, "DiscountPage") < 1);
		Engine.Run (0.3f);
		Assert.DoesNotContain ("DiscountPage", Screen (s));
		// A second opening must again reach full size after the shrink.
		s.Press ("Offer");
		Engine.Run (1);
		Assert.Equal (1, Scale (s, "DiscountPage"), 3);
	}

	[Theory]
	[InlineData ("Boats", "UnlockAllBoatsText: $2.99", 10)]
	[InlineData ("Seasons", "UnlockAllSeasonPriceText: $1.99", 11)]
	public void UnlockAllPopupShowsItsPriceAndBuysUnpaid (string page, string price, int product) {
		Scene s = Scene.Load ("menu");
		s.Press (page);
		Assert.Contains (price, Screen (s));
		string saved = JsonUtility.ToJson (Data);
		s.Press (page + "Buy");
		Assert.Contains ("product " + product + " was not paid", Log);
		Assert.Equal (saved, JsonUtility.ToJson (Data));
		s.Press (page + "Close");
		Assert.DoesNotContain (price, Screen (s));
	}

	[Fact]
	public void CashIgnoresZeroAndLessAndRaisesTheEventOnChange () {
		Scene.Load ("menu");
		int raised = 0;
		// The handler is removed in finally so that the static event does not keep it for later
		// tests.
		GlobalVariables.CashUpdate count = () => raised++;
		GlobalVariables.CashUpdateEvent += count;
		try {
			GlobalVariables.AddCoins (0);
			GlobalVariables.AddCoins (-5);
			GlobalVariables.DeductCash (0);
			GlobalVariables.DeductCash (-5);
			// Zero and negative amounts are ignored and raise no event.
			Assert.Equal (0, GlobalVariables.GameCash);
			Assert.Equal (0, raised);
			GlobalVariables.AddCoins (300);
			GlobalVariables.DeductCash (120);
			Assert.Equal (180, Data.GameCash);
			Assert.Equal (2, raised);
		} finally {
			GlobalVariables.CashUpdateEvent -= count;
		}
	}

	[Fact]
	public void SavedDataIsKeptAcrossRuns () {
		Scene.Load ("menu");
		// The GameData defaults hold here: help is on and no daily time is stored.
		Assert.True (Data.HelpPref);
		Assert.Equal (string.Empty, Data.DailyBonusTime);
		GlobalVariables.AddCoins (700);
		Data.perfectShiftCount = 3;
		// Loading the race unloads the menu, which writes the file; the new scene's handler reads
		// it back.
		Scene.Load ("race");
		Assert.Equal (700, GlobalVariables.GameCash);
		Assert.Equal (3, Data.perfectShiftCount);
	}
}
