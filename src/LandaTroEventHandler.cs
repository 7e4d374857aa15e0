/*
 * Connects Soomla store callbacks to the game's own Events bus. The constructor subscribes one
 * handler to every StoreEvents callback. Only four handlers do anything: a market purchase of
 * "energy_refill", a good upgrade, a change in the balance of one of two known currencies, and
 * store initialization. Each of these raises a matching game event that listeners elsewhere
 * receive through Events.instance. All the other handlers are empty, so those store callbacks are
 * accepted and dropped. Nothing in the class keeps state, and every handler runs on the store's
 * callback.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Soomla;
using Soomla.Store;
using System.Collections.Generic;

public class LandaTroEventHandler
{
	/// <summary>
	/// Initializes a new instance of the <see cref="LandaTroEventHandler"/> class.
	/// </summary>
	public LandaTroEventHandler()
	{
		// Handlers are never removed. Each instance that is built adds another full set, so after
		// two constructions every store callback would raise its game event twice.
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnMarketRefund += onMarketRefund;
		StoreEvents.OnItemPurchased += onItemPurchased;
		StoreEvents.OnGoodEquipped += onGoodEquipped;
		StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
		StoreEvents.OnGoodUpgrade += onGoodUpgrade;
		StoreEvents.OnBillingSupported += onBillingSupported;
		StoreEvents.OnBillingNotSupported += onBillingNotSupported;
		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
		StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
		StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;
		StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		StoreEvents.OnIabServiceStarted += onIabServiceStarted;
		StoreEvents.OnIabServiceStopped += onIabServiceStopped;
	}

	/// <summary>
	/// Raises the market purchase event.
	/// </summary>
	/// <param name="pvi">Pvi.</param>
	/// <param name="payload">Payload.</param>
	/// <param name="extra">Extra.</param>
	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
	{
		// The constant comes first in Equals, so a null ItemId gives false instead of throwing.
		// Purchases of any other item raise nothing.
		if ("energy_refill".Equals(pvi.ItemId)) {
			Events.instance.Raise (new EnergyUpdatedEvent (true));
		}
	}

	/// <summary>
	/// Raises the market refund event.
	/// </summary>
	/// <param name="pvi">Pvi.</param>
	public void onMarketRefund(PurchasableVirtualItem pvi){
	}

	/// <summary>
	/// Raises the item purchased event.
	/// </summary>
	/// <param name="pvi">Pvi.</param>
	/// <param name="payload">Payload.</param>
	public void onItemPurchased(PurchasableVirtualItem pvi, string payload){
	}

	/// <summary>
	/// Raises the good equipped event.
	/// </summary>
	/// <param name="good">Good.</param>
	public void onGoodEquipped(EquippableVG good){
	}

	/// <summary>
	/// Raises the good unequipped event.
	/// </summary>
	/// <param name="good">Good.</param>
	public void onGoodUnequipped(EquippableVG good){
	}
	

	/// <summary>
	/// Raises the good upgrade event.
	/// </summary>
	/// <param name="good">Good.</param>
	/// <param name="currentUpgrade">Current upgrade.</param>
	public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade){
		// The upgraded good and its current upgrade are passed on unchanged inside
		// SkillUpgradedEvent.
		Events.instance.Raise (new SkillUpgradedEvent (good, currentUpgrade));
	}

	/// <summary>
	/// Raises the billing supported event.
	/// </summary>
	public void onBillingSupported(){
	}

	/// <summary>
	/// Raises the billing not supported event.
	/// </summary>
	public void onBillingNotSupported(){
	}
	
	/// <summary>
	/// Raises the market purchase started event.
	/// </summary>
	/// <param name="pvi">Pvi.</param>
	public void onMarketPurchaseStarted(PurchasableVirtualItem pvi){
	}
	
	/// <summary>
	/// Raises the item purchase started event.
	/// </summary>
	/// <param name="pvi">Pvi.</param>
	public void onItemPurchaseStarted(PurchasableVirtualItem pvi){
	}

	/// <summary>
	/// Raises the market purchase cancelled event.
	/// </summary>
	/// <param name="pvi">Pvi.</param>
	public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi){
	}

	/// <summary>
	/// Raises the unexpected store error event.
	/// </summary>
	/// <param name="errorCode">Error code.</param>
	public void onUnexpectedStoreError(int errorCode){
	}

	/// <summary>
	/// Raises the currency balance changed event.
	/// </summary>
	/// <param name="virtualCurrency">Virtual currency.</param>
	/// <param name="balance">Balance.</param>
	/// <param name="amountAdded">Amount added.</param>
	public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded){
		// Every currency change is logged, but only two item ids raise an event.
		Debug.Log("item updated... " + virtualCurrency.ItemId);
		// "currency_boot" maps to GBUpdatedEvent and "currency_coin" maps to CoinsUpdatedEvent.
		// Each event carries the new balance and the delta, so going from 40 to 50 coins sends
		// (50, 10). Any other currency id is logged and ignored.
		if ("currency_boot".Equals(virtualCurrency.ItemId)) {
			Debug.Log("firing gb updated event...");
			Events.instance.Raise (new GBUpdatedEvent (balance, amountAdded));
		} else if ("currency_coin".Equals(virtualCurrency.ItemId)) {
			Debug.Log("firing coins updated event...");
			Events.instance.Raise (new CoinsUpdatedEvent (balance, amountAdded));
		}
	}
	
	/// <summary>
	/// Raises the good balance changed event.
	/// </summary>
	/// <param name="good">Good.</param>
	/// <param name="balance">Balance.</param>
	/// <param name="amountAdded">Amount added.</param>
	public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded){
	}

	/// <summary>
	/// Raises the restore transactions started event.
	/// </summary>
	public void onRestoreTransactionsStarted(){
	}
	
	/// <summary>
	/// Raises the restore transactions finished event.
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	public void onRestoreTransactionsFinished(bool success){
	}
	
	/// <summary>
	/// Raises the soomla store initialized event.
	/// </summary>
	public void onSoomlaStoreInitialized(){
		// Lets game code wait for the store to be ready before it queries or grants items.
		Events.instance.Raise (new IAPStoreInitialized ());
	}

	/// <summary>
	/// Raises the iab service started event.
	/// </summary>
	public void onIabServiceStarted(){
	}

	/// <summary>
	/// Raises the iab service stopped event.
	/// </summary>
	public void onIabServiceStopped(){
	}
}
