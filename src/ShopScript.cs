/*
 * Handles shop buttons. Six methods start an in-app purchase of gold bars through Unibiller by
 * product ID, and six trade gold bars for in-game Money at rising rates. A successful trade plays
 * a sound, changes both balances on GM, saves through GM.SAVE and refreshes the money label. A
 * failed trade offers the shop in a popup and closes this shop. GM must be assigned before any
 * button is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopScript : MonoBehaviour {
		public GameManager GM;

		public GameObject Tab1;
		public GameObject Tab2;
	
		// Use this for initialization
		void Start () {
		
		}

		public void BuyGoldBars_1()
		{
			// Only starts the purchase with this product ID and an empty second argument; nothing
			// in this method adds gold bars.
			Unibiller.initiatePurchase("vce_goldbars1", string.Empty);
		}

		public void BuyGoldBars_2()
		{
			Unibiller.initiatePurchase("vce_goldbars2", string.Empty);
		}

		public void BuyGoldBars_3()
		{
			Unibiller.initiatePurchase("vce_goldbars3", string.Empty);
		}

		public void BuyGoldBars_4()
		{
			Unibiller.initiatePurchase("vce_goldbars4", string.Empty);
		}

		public void BuyGoldBars_5()
		{
			Unibiller.initiatePurchase("vce_goldbars5", string.Empty);
		}

		public void BuyGoldBars_6()
		{
			Unibiller.initiatePurchase("vce_goldbars6", string.Empty);
		}
		
		public void BuyMoney_1()
		{
				// The check uses >=, so exactly 3 bars is enough and leaves 0. The rate rises with
				// the bundle: here it is 90/3, or 30 Money per bar, then 32, 34, 36, 38 and 40 for
				// the larger bundles.
				if (GM.GoldBars >= 3) {
						// The label text repeats the amounts by hand and must be edited along with
						// them.
						Analytics.gua.sendEventHit ("Shop", "Money for goldbars", "Money: +90 / Goldbars: -3", 0);
						GM.SM.PlayBuyItem ();
						GM.GoldBars -= 3;
						GM.Money += 90;
						// The balances change before saving, so the write stores the new totals.
						// With a save already on disk, SaveGame copies GM's live values.
						GM.SAVE.SaveGame (false);
						GM.UpdateMoneyLabel ();
				} else {
						GM.SM.PlayClick ();
						// No balance changes on this path. The popup asks about going to the shop,
						// and the shop is closed right after the popup opens.
						GM.POPM.NewPopMenu (2, false, 19, "You do not have enough gold bars.\n" +
				"Would you like to go to the shop?", null, false, "", "");
						GM.CloseShop ();
				}
		}
	
		public void BuyMoney_2()
		{
				if (GM.GoldBars >= 30) {
						Analytics.gua.sendEventHit ("Shop", "Money for goldbars", "Money: +960 / Goldbars: -30", 0);
						GM.SM.PlayBuyItem ();
						GM.GoldBars -= 30;
						GM.Money += 960;
						GM.SAVE.SaveGame (false);
						GM.UpdateMoneyLabel ();
				} else {
						GM.SM.PlayClick ();
						GM.POPM.NewPopMenu (2, false, 19, "You do not have enough gold bars.\n" +
				"Would you like to go to the shop?", null, false, "", "");
						GM.CloseShop ();
				}
		}
	
		public void BuyMoney_3()
		{
				if (GM.GoldBars >= 100) {
						Analytics.gua.sendEventHit ("Shop", "Money for goldbars", "Money: +3400 / Goldbars: -100", 0);
						GM.SM.PlayBuyItem ();
						GM.GoldBars -= 100;
						GM.Money += 3400;
						GM.SAVE.SaveGame (false);
						GM.UpdateMoneyLabel ();
				} else {
						GM.SM.PlayClick ();
						GM.POPM.NewPopMenu (2, false, 19, "You do not have enough gold bars.\n" +
				"Would you like to go to the shop?", null, false, "", "");
						GM.CloseShop ();
				}
		}
	
		public void BuyMoney_4()
		{
				if (GM.GoldBars >= 180) {
						Analytics.gua.sendEventHit ("Shop", "Money for goldbars", "Money: +6480 / Goldbars: -180", 0);
						GM.SM.PlayBuyItem ();
						GM.GoldBars -= 180;
						GM.Money += 6480;
						GM.SAVE.SaveGame (false);
						GM.UpdateMoneyLabel ();
				} else {
						GM.SM.PlayClick ();
						GM.POPM.NewPopMenu (2, false, 19, "You do not have enough gold bars.\n" +
				"Would you like to go to the shop?", null, false, "", "");
						GM.CloseShop ();
				}
		}
	
		public void BuyMoney_5()
		{
				if (GM.GoldBars >= 300) {
						Analytics.gua.sendEventHit ("Shop", "Money for goldbars", "Money: +11400 / Goldbars: -300", 0);
						GM.SM.PlayBuyItem ();
						GM.GoldBars -= 300;
						GM.Money += 11400;
						GM.SAVE.SaveGame (false);
						GM.UpdateMoneyLabel ();
				} else {
						GM.SM.PlayClick ();
						GM.POPM.NewPopMenu (2, false, 19, "You do not have enough gold bars.\n" +
				"Would you like to go to the shop?", null, false, "", "");
						GM.CloseShop ();
				}
		}
	
		public void BuyMoney_6()
		{
				if (GM.GoldBars >= 600) {
						Analytics.gua.sendEventHit ("Shop", "Money for goldbars", "Money: +24000 / Goldbars: -600", 0);
						GM.SM.PlayBuyItem ();
						GM.GoldBars -= 600;
						GM.Money += 24000;
						GM.SAVE.SaveGame (false);
						GM.UpdateMoneyLabel ();
				} else {
						GM.SM.PlayClick ();
						GM.POPM.NewPopMenu (2, false, 19, "You do not have enough gold bars.\n" +
				"Would you like to go to the shop?", null, false, "", "");
						GM.CloseShop ();
				}
		}
}
