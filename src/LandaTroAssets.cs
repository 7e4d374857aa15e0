using System;
using System.Collections.Generic;
using Soomla.Store;


//----------------------------------------------------------------------------
//File description: Class to define all items within game
//----------------------------------------------------------------------------

/// <summary>
/// This is a pre-defined store's assets. Contains:
/// 
/// 2 virtual currencies - coins and golden boots, both obtainable through packs bought with real money
/// 102 virtual goods - 20 upgradable attributes with 4 levels each, one lifetime good and one single use good
/// 12 virtual currency packs - purchasable with real money, each set gives the player
/// virtual currency
/// 0 Virtual Categories - not used in game
/// </summary>

public class LandaTroAssets : IStoreAssets {

    /// <summary>
    /// see parent.
    /// </summary>
    public int GetVersion() {
        // Store-asset version number. Raise it whenever any item, price, id or chain below
        // changes, so that stored asset data on a device that already has this catalogue is
        // treated as outdated and replaced.
        return 2;
    }

    // currency item ids
    public const string COIN_CURRENCY_ITEM_ID = "currency_coin";
    /// <summary>
    /// Item ids are the keys Soomla uses to store balances. Changing one after release orphans
    /// every balance already saved under the old id. Every PurchaseWithVirtualItem and
    /// VirtualCurrencyPack below refers to a currency by these constants, so they must match the
    /// ids in COIN_CURRENCY and BOOT_CURRENCY exactly.
    /// </summary>
    public const string BOOT_CURRENCY_ITEM_ID = "currency_boot";

    // pack product ids
    public const string FIFTYCOIN_PACK_PRODUCT_ID = "50_coin_pack";
    /// <summary>
    /// Product ids are passed to PurchaseWithMarket and must equal the product ids registered with
    /// the app store, or the market purchase cannot be found. The prices given next to them only
    /// show locally; the store's own listing sets the real charge.
    /// </summary>
    public const string ONEFIFTYCOIN_PACK_PRODUCT_ID = "150_coin_pack";
    /// <summary>
    /// Coin pack value rises with size: 50 coins for 0.99 is about 50.5 coins per unit of money,
    /// and 500 coins for 2.99 is about 167.
    /// </summary>
    public const string FIVEHUNCOIN_PACK_PRODUCT_ID = "500_coin_pack";
    /// <summary>
    /// 2500 coins for 4.99 works out to about 501 coins per unit of money, roughly ten times the
    /// rate of the 50 pack.
    /// </summary>
    public const string TWOTHOUFIVEHUNCOIN_PACK_PRODUCT_ID = "2500_coin_pack";
    /// <summary>
    /// 10000 coins for 9.99 works out to about 1001 coins per unit of money.
    /// </summary>
    public const string TENTHOUCOIN_PACK_PRODUCT_ID = "10000_coin_pack";
    /// <summary>
    /// The largest coin pack, 25000 for 19.99, is about 1251 coins per unit of money. It covers
    /// three full attribute chains of 7810 coins each (23430 in total).
    /// </summary>
    public const string TWENTYFIVETHOUCOIN_PACK_PRODUCT_ID = "25000_coin_pack";
    /// <summary>
    /// Boot pack product ids follow the same "&lt;amount&gt;_boot_pack" pattern as the coin packs.
    /// Each must be unique across all market products in this catalogue.
    /// </summary>
    public const string ONEBOOT_PACK_PRODUCT_ID = "1_boot_pack";
    /// <summary>
    /// 3 boots for 1.99; per boot this is cheaper than the 1-boot pack at 0.99.
    /// </summary>
    public const string THREEBOOT_PACK_PRODUCT_ID = "3_boot_pack";
    /// <summary>
    /// 10 boots for 2.99, about 0.30 per boot.
    /// </summary>
    public const string TENBOOT_PACK_PRODUCT_ID = "10_boot_pack";
    /// <summary>
    /// 50 boots for 4.99, about 0.10 per boot.
    /// </summary>
    public const string FIFTYBOOT_PACK_PRODUCT_ID = "50_boot_pack";
    /// <summary>
    /// 200 boots for 9.99, about 0.05 per boot.
    /// </summary>
    public const string TWOHUNBOOT_PACK_PRODUCT_ID = "200_boot_pack";
    /// <summary>
    /// Largest boot pack: 500 boots for 19.99, about 0.04 per boot.
    /// </summary>
    public const string FIVEHUNBOOT_PACK_PRODUCT_ID = "500_boot_pack";

    /// <summary>
    /// Coin currency. Every upgradable attribute and every upgrade level in this catalogue is
    /// priced in it through COIN_CURRENCY_ITEM_ID. The description is empty rather than null.
    /// </summary>
    public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
        "Alvatec Coins",							// name
        string.Empty,								// description
        COIN_CURRENCY_ITEM_ID					// item id
        );

    /// <summary>
    /// Boot currency. No virtual good in this catalogue is priced in boots, so the boot packs are
    /// its only source here.
    /// </summary>
    public static VirtualCurrency BOOT_CURRENCY = new VirtualCurrency(
        "Golden boot",                            // name
        string.Empty,                             // description
        BOOT_CURRENCY_ITEM_ID                   // item id
        );



    //packs

    public static VirtualCurrencyPack FIFTYCOIN_PACK = new VirtualCurrencyPack(
        "50 Coins",                                // name
        "50 alvatec coins to train your team",                       // description
        "coins_50",                                // item id
        50,                                        // number of currencies in the pack
        COIN_CURRENCY_ITEM_ID,                    // the currency associated with this pack
        new PurchaseWithMarket(FIFTYCOIN_PACK_PRODUCT_ID, 0.99)
        );

    /// <summary>
    /// Each pack's item id (for example "coins_150") is its Soomla item id. It is separate from its
    /// market product id ("150_coin_pack"), and both must stay unique within the catalogue.
    /// </summary>
    public static VirtualCurrencyPack ONEFIFTYCOIN_PACK = new VirtualCurrencyPack(
        "150 Coins",                                // name
        "150 alvatec coins to train your team",                       // description
        "coins_150",                                // item id
        150,                                        // number of currencies in the pack
        COIN_CURRENCY_ITEM_ID,                    // the currency associated with this pack
        new PurchaseWithMarket(ONEFIFTYCOIN_PACK_PRODUCT_ID, 1.99)
        );

    /// <summary>
    /// The amount given to the player is the integer field (500), not the number inside the display
    /// name. Keep the two in agreement when editing.
    /// </summary>
    public static VirtualCurrencyPack FIVEHUNCOIN_PACK = new VirtualCurrencyPack(
        "500 Coins",                                // name
        "500 alvatec coins to train your team",                       // description
        "coins_500",                                // item id
        500,                                        // number of currencies in the pack
        COIN_CURRENCY_ITEM_ID,                    // the currency associated with this pack
        new PurchaseWithMarket(FIVEHUNCOIN_PACK_PRODUCT_ID, 2.99)
        );

    /// <summary>
    /// The display name uses a thousands separator ("2,500"); the amount field is the plain integer
    /// 2500.
    /// </summary>
    public static VirtualCurrencyPack TWOTHOUFIVEHUNCOIN_PACK = new VirtualCurrencyPack(
        "2,500 Coins",                                // name
        "2,500 alvatec coins to train your team",                       // description
        "coins_2500",                                // item id
        2500,                                        // number of currencies in the pack
        COIN_CURRENCY_ITEM_ID,                    // the currency associated with this pack
        new PurchaseWithMarket(TWOTHOUFIVEHUNCOIN_PACK_PRODUCT_ID, 4.99)
        );

    /// <summary>
    /// 10000 coins buy one attribute's full chain (7810 coins) with 2190 coins left over.
    /// </summary>
    public static VirtualCurrencyPack TENTHOUCOIN_PACK = new VirtualCurrencyPack(
        "10,000 Coins",                                // name
        "10,000 alvatec coins to train your team",                       // description
        "coins_10000",                                // item id
        10000,                                        // number of currencies in the pack
        COIN_CURRENCY_ITEM_ID,                    // the currency associated with this pack
        new PurchaseWithMarket(TENTHOUCOIN_PACK_PRODUCT_ID, 9.99)
        );

    /// <summary>
    /// Largest coin pack. The description writes 25000 without a separator, while the name uses
    /// "25,000"; both refer to the same 25000 amount.
    /// </summary>
    public static VirtualCurrencyPack TWENTYFIVETHOUCOIN_PACK = new VirtualCurrencyPack(
    "25,000 Coins",                                // name
        "25000 alvatec coins to train your team",                       // description
        "coins_25000",                                // item id
        25000,                                        // number of currencies in the pack
        COIN_CURRENCY_ITEM_ID,                    // the currency associated with this pack
        new PurchaseWithMarket(TWENTYFIVETHOUCOIN_PACK_PRODUCT_ID, 19.99)
        );

    /// <summary>
    /// Boot packs credit BOOT_CURRENCY_ITEM_ID. Pointing one at the coin id would credit coins
    /// instead.
    /// </summary>
    public static VirtualCurrencyPack ONEBOOT_PACK = new VirtualCurrencyPack(
    "1 Golden Boot",                                // name
        "1 boot to help speed up training sessions",                       // description
        "boots_1",                                // item id
        1,                                        // number of currencies in the pack
        BOOT_CURRENCY_ITEM_ID,                    // the currency associated with this pack
        new PurchaseWithMarket(ONEBOOT_PACK_PRODUCT_ID, 0.99)
        );
    /// <summary>
    /// Amount field 3 must match the "3" in the name and description.
    /// </summary>
    public static VirtualCurrencyPack THREEBOOT_PACK = new VirtualCurrencyPack(
    "3 Golden Boots",                                // name
        "3 boots to help speed up training sessions",                       // description
        "boots_3",                                // item id
        3,                                        // number of currencies in the pack
        BOOT_CURRENCY_ITEM_ID,                    // the currency associated with this pack
        new PurchaseWithMarket(THREEBOOT_PACK_PRODUCT_ID, 1.99)
        );
    /// <summary>
    /// Amount field 10 must match the "10" in the name and description.
    /// </summary>
    public static VirtualCurrencyPack TENBOOT_PACK = new VirtualCurrencyPack(
    "10 Golden Boots",                                // name
        "10 boots to help speed up training sessions",                       // description
        "boots_10",                                // item id
        10,                                        // number of currencies in the pack
        BOOT_CURRENCY_ITEM_ID,                    // the currency associated with this pack
        new PurchaseWithMarket(TENBOOT_PACK_PRODUCT_ID, 2.99)
        );
    /// <summary>
    /// Amount field 50 must match the "50" in the name and description.
    /// </summary>
    public static VirtualCurrencyPack FIFTYBOOT_PACK = new VirtualCurrencyPack(
    "50 Golden Boots",                                // name
        "50 boots to help speed up training sessions",                       // description
        "boots_50",                                // item id
        50,                                        // number of currencies in the pack
        BOOT_CURRENCY_ITEM_ID,                    // the currency associated with this pack
        new PurchaseWithMarket(FIFTYBOOT_PACK_PRODUCT_ID, 4.99)
        );
    /// <summary>
    /// Amount field 200 must match the "200" in the name and description.
    /// </summary>
    public static VirtualCurrencyPack TWOHUNBOOT_PACK = new VirtualCurrencyPack(
    "200 Golden Boots",                                // name
        "200 boots to help speed up training sessions",                       // description
        "boots_200",                                // item id
        200,                                        // number of currencies in the pack
        BOOT_CURRENCY_ITEM_ID,                    // the currency associated with this pack
        new PurchaseWithMarket(TWOHUNBOOT_PACK_PRODUCT_ID, 9.99)
        );
    /// <summary>
    /// Amount field 500 must match the "500" in the name and description.
    /// </summary>
    public static VirtualCurrencyPack FIVEHUNBOOT_PACK = new VirtualCurrencyPack(
    "500  Golden Boots",                                // name
        "500 boots to help speed up training sessions",                       // description
        "boots_500",                                // item id
        500,                                        // number of currencies in the pack
        BOOT_CURRENCY_ITEM_ID,                    // the currency associated with this pack
        new PurchaseWithMarket(FIVEHUNBOOT_PACK_PRODUCT_ID, 19.99)
        );


    //Attribute Virtual Goods - these are upgradable size 4

    //striker types

    //base item - with an equipping model of local. This means that  the equipped state of this good
    //is local to the game and not carried over to other games
    public static VirtualGood STRIKER_STAMINA_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Striker Stamina",                               // name
        "Make your striker stronger so that he can keep up the pace on the field",     // description
        "striker_stamina",                          // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)     // the way this virtual good is purchased
        );

    //upgrade items

    //upgrade 1 - priced at first level
    public static VirtualGood STRIKER_STAMINA_UPGRADE_1 = new UpgradeVG(
    "striker_stamina",                                 // related good id
        "striker_stamina_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Striker Stamina Upgrade Level 1",                               // name
        "Your striker will be able to maintain the pace for longer", // description
        "striker_stamina_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood STRIKER_STAMINA_UPGRADE_2 = new UpgradeVG(
    "striker_stamina",                                 // related good id
        "striker_stamina_upgrade_3",                                    // next good id
        "striker_stamina_upgrade_1",                              // previous recipe good id     
        "Striker Stamina Upgrade Level 2",                               // name
        "Your striker will be able to maintain the pace for longer!",   // description
        "striker_stamina_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood STRIKER_STAMINA_UPGRADE_3 = new UpgradeVG(
    "striker_stamina",                                 // related good id
        "striker_stamina_upgrade_4",                                // next good id
        "striker_stamina_upgrade_2",                              // previous recipe good id     
        "Striker Stamina Upgrade Level 3",                               // name
        "Your striker will be able to maintain the pace for longer!",   // description
        "striker_stamina_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood STRIKER_STAMINA_UPGRADE_4 = new UpgradeVG(
    "striker_stamina",                                 // related good id
        null,                                    // next good id
        "striker_stamina_upgrade_3",                              // previous recipe good id     
        "Striker Stamina Upgrade Level 4",                               // name
        "Your striker will be able to maintain the pace for longer!",   // description
        "striker_stamina_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );
    //Speed Attribute
    public static VirtualGood STRIKER_SPEED_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Striker Speed",                               // name
        "Boost your striker's speed so he leaves the defense in the dust", // description
        "striker_speed",                            // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );
    //upgrade 1 - priced at first level
    public static VirtualGood STRIKER_SPEED_UPGRADE_1 = new UpgradeVG(
    "striker_speed",                                 // related good id
        "striker_speed_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Striker Speed Upgrade Level 1",                               // name
        "Your striker will be able to outrun the competition",     // description
        "striker_speed_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood STRIKER_SPEED_UPGRADE_2 = new UpgradeVG(
    "striker_speed",                                 // related good id
        "striker_speed_upgrade_3",                                    // next good id
        "striker_speed_upgrade_1",                              // previous recipe good id      
        "Striker Speed Upgrade Level 2",                               // name
        "Your striker will be able to outrun the competition",     // description
        "striker_speed_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood STRIKER_SPEED_UPGRADE_3 = new UpgradeVG(
    "striker_speed",                                 // related good id
        "striker_speed_upgrade_4",                                // next good id
        "striker_speed_upgrade_2",                              // previous recipe good id     
        "Striker Stamina Upgrade Level 3",                               // name
        "Your striker will be able to maintain the pace for longer!",   // description
        "striker_speed_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood STRIKER_SPEED_UPGRADE_4 = new UpgradeVG(
    "striker_speed",                                 // related good id
        null,                                    // next good id
        "striker_speed_upgrade_3",                              // previous recipe good id     
        "Striker Stamina Upgrade Level 4",                               // name
        "Your striker will be able to maintain the pace for longer!",   // description
        "striker_speed_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );
    //Attack Attribute
    public static VirtualGood STRIKER_ATTACK_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Striker Attack Skills",                               // name
        "Make your striker's shots as strong as they come!!!", // description
        "striker_attack",                           // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );
    //upgrade 1 - priced at first level
    public static VirtualGood STRIKER_ATTACK_UPGRADE_1 = new UpgradeVG(
    "striker_attack",                                 // related good id
        "striker_attack_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Striker Attack Upgrade Level 1",                               // name
        "Your striker's shot will get a big boost",     // description
        "striker_attack_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood STRIKER_ATTACK_UPGRADE_2 = new UpgradeVG(
    "striker_attack",                                 // related good id
        "striker_attack_upgrade_3",                                    // next good id
        "striker_attack_upgrade_1",                              // previous recipe good id       
        "Striker Attack Upgrade Level 2",                               // name
        "Your striker's shot will get a big boost",     // description
        "striker_attack_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood STRIKER_ATTACK_UPGRADE_3 = new UpgradeVG(
    "striker_attack",                                 // related good id
        "striker_attack_upgrade_4",                                // next good id
        "striker_attack_upgrade_2",                              // previous recipe good id     
        "Striker Attack Upgrade Level 3",                               // name
        "Your striker's shot will get a big boost",   // description
        "striker_attack_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood STRIKER_ATTACK_UPGRADE_4 = new UpgradeVG(
    "striker_attack",                                 // related good id
        null,                                    // next good id
        "striker_attack_upgrade_3",                              // previous recipe good id     
        "Striker Attack Upgrade Level 4",                               // name
        "Your striker's shot will get a big boost",   // description
        "striker_attack_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );

    //Defensive Attribute
    public static VirtualGood STRIKER_DEFENSE_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Striker Defensive Skills",                               // name
        "Boost your striker's defensive skills", // description
        "striker_defense",                          // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade 1 - priced at first level
    public static VirtualGood STRIKER_DEFENSE_UPGRADE_1 = new UpgradeVG(
    "striker_defense",                                 // related good id
        "striker_defense_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Striker Defense Upgrade Level 1",                               // name
        "Your striker will be able to tackle better",     // description
        "striker_defense_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood STRIKER_DEFENSE_UPGRADE_2 = new UpgradeVG(
    "striker_defense",                                 // related good id
        "striker_defense_upgrade_3",                                    // next good id
        "striker_defense_upgrade_1",                              // previous recipe good id       
        "Striker Defense Upgrade Level 2",                               // name
        "Your striker will be able to tackle better",     // description
        "striker_defense_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood STRIKER_DEFENSE_UPGRADE_3 = new UpgradeVG(
    "striker_defense",                                 // related good id
        "striker_defense_upgrade_4",                                // next good id
        "striker_defense_upgrade_2",                              // previous recipe good id     
        "Striker Defense Upgrade Level 3",                               // name
        "Your striker will be able to tackle better",   // description
        "striker_defense_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood STRIKER_DEFENSE_UPGRADE_4 = new UpgradeVG(
    "striker_defense",                                 // related good id
        null,                                    // next good id
        "striker_defense_upgrade_3",                              // previous recipe good id     
        "Striker Defense Upgrade Level 4",                               // name
        "Your striker will be able to tackle better",   // description
        "striker_defense_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );

    //Mid-fielder types

    //base item - with an equipping model of local. This means that  the equipped state of this good
    //is local to the game and not carried over to other games
    public static VirtualGood MIDFIELDER1_STAMINA_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Mid-Fielder 1 Stamina",                               // name
        "Make your mid-fielder stronger so that he can keep up the pace on the field",     // description
        "midfielder1_stamina",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade items

    //upgrade 1 - priced at first level
    public static VirtualGood MIDFIELDER1_STAMINA_UPGRADE_1 = new UpgradeVG(
    "midfielder1_stamina",                                 // related good id
        "midfielder1_stamina_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Mid-Fielder One Stamina Upgrade Level 1",                               // name
        "Your mid-fielder will be able to maintain the pace for longer", // description
        "midfielder1_stamina_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood MIDFIELDER1_STAMINA_UPGRADE_2 = new UpgradeVG(
    "midfielder1_stamina",                                 // related good id
        "midfielder1_stamina_upgrade_3",                                    // next good id
        "midfielder1_stamina_upgrade_1",                              // previous recipe good id       
        "Mid-Fielder One Stamina Upgrade Level 2",                               // name
        "Your mid-fielder will be able to maintain the pace for longer", // description
        "midfielder1_stamina_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood MIDFIELDER1_STAMINA_UPGRADE_3 = new UpgradeVG(
    "midfielder1_stamina",                                 // related good id
        "midfielder1_stamina_upgrade_4",                                // next good id
        "midfielder1_stamina_upgrade_2",                              // previous recipe good id     
        "Mid-Fielder One Stamina Upgrade Level 3",                               // name
        "Your mid-fielder will be able to maintain the pace for longer", // description
        "midfielder1_stamina_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );

    //upgrade 4 - priced at fourth level
    public static VirtualGood MIDFIELDER1_STAMINA_UPGRADE_4 = new UpgradeVG(
    "midfielder1_stamina",                                 // related good id
        null,                                    // next good id
        "midfielder1_stamina_upgrade_3",                              // previous recipe good id     
        "Mid-Fielder One Upgrade Level 4",                               // name
        "Your mid-fielder will be able to maintain the pace for longer", // description
        "midfielder1_stamina_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );

    /// <summary>
    /// Speed chain for the first mid-fielder. Like every attribute here it costs 10, 50, 250, 1250
    /// and 6250 coins: each level is five times the one before, 7810 coins for the base item plus
    /// all four upgrades. Each upgrade's related good id must equal this item id
    /// "midfielder1_speed". Each next and previous id must name an upgrade item id in the same
    /// chain: level 1 has no previous and level 4 has no next.
    /// </summary>
    public static VirtualGood MIDFIELDER1_SPEED_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Mid-Fielder 1 Speed",                               // name
        "Boost your mid-fielder's speed so he leaves the defense in the dust",     // description
        "midfielder1_speed",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade 1 - priced at first level
    public static VirtualGood MIDFIELDER1_SPEED_UPGRADE_1 = new UpgradeVG(
    "midfielder1_speed",                                 // related good id
        "midfielder1_speed_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Mid-Fielder One Speed Upgrade Level 1",                               // name
        "Your mid-fielder will be able to outrun the competition",     // description
        "midfielder1_speed_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood MIDFIELDER1_SPEED_UPGRADE_2 = new UpgradeVG(
    "midfielder1_speed",                                 // related good id
        "midfielder1_speed_upgrade_3",                                    // next good id
        "midfielder1_speed_upgrade_1",                              // previous recipe good id       
        "Mid-Fielder One Speed Upgrade Level 2",                               // name
        "Your mid-fielder will be able to outrun the competition",     // description
        "midfielder1_speed_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood MIDFIELDER1_SPEED_UPGRADE_3 = new UpgradeVG(
    "midfielder1_speed",                                 // related good id
        "midfielder1_speed_upgrade_4",                                // next good id
        "midfielder1_speed_upgrade_2",                              // previous recipe good id     
        "Mid-Fielder One Stamina Upgrade Level 3",                               // name
        "Your mid-fielder will be able to maintain the pace for longer!",   // description
        "midfielder1_speed_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood MIDFIELDER1_SPEED_UPGRADE_4 = new UpgradeVG(
    "midfielder1_speed",                                 // related good id
        null,                                    // next good id
        "midfielder1_speed_upgrade_3",                              // previous recipe good id     
        "Mid-Fielder One Stamina Upgrade Level 4",                               // name
        "Your mid-fielder will be able to maintain the pace for longer!",   // description
        "midfielder1_speed_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );
    //Attack Attribute
    public static VirtualGood MIDFIELDER1_ATTACK_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Mid-Fielder 1 Attack Skills",                               // name
        "Make your mid-fielder's shots as strong as they come!!!",     // description
        "midfielder1_attack",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade 1 - priced at first level
    public static VirtualGood MIDFIELDER1_ATTACK_UPGRADE_1 = new UpgradeVG(
    "midfielder1_attack",                                 // related good id
        "midfielder1_attack_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Mid-Fielder One Attack Upgrade Level 1",                               // name
        "Your mid-fielder's shot will get a big boost",     // description
        "midfielder1_attack_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );
    //upgrade 2 - priced at second level
    public static VirtualGood MIDFIELDER1_ATTACK_UPGRADE_2 = new UpgradeVG(
    "midfielder1_attack",                                 // related good id
        "midfielder1_attack_upgrade_3",                                    // next good id
        "midfielder1_attack_upgrade_1",                              // previous recipe good id       
        "Mid-Fielder One Attack Upgrade Level 2",                               // name
        "Your mid-fielder's shot will get a big boost",     // description
        "midfielder1_attack_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood MIDFIELDER1_ATTACK_UPGRADE_3 = new UpgradeVG(
    "midfielder1_attack",                                 // related good id
        "midfielder1_attack_upgrade_4",                                // next good id
        "midfielder1_attack_upgrade_2",                              // previous recipe good id     
        "Mid-Fielder One Attack Upgrade Level 3",                               // name
        "Your mid-fielder's shot will get a big boost",   // description
        "midfielder1_attack_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood MIDFIELDER1_ATTACK_UPGRADE_4 = new UpgradeVG(
    "midfielder1_attack",                                 // related good id
        null,                                    // next good id
        "midfielder1_attack_upgrade_3",                              // previous recipe good id     
        "Mid-Fielder One Attack Upgrade Level 4",                               // name
        "Your mid-fielder's shot will get a big boost",   // description
        "midfielder1_attack_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );

    //Defensive Attribute
    public static VirtualGood MIDFIELDER1_DEFENSE_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Mid-Fielder 1 Defensive Skills",                               // name
        "Boost your mid-fielder's defensive skills", // description
        "midfielder1_defense",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade 1 - priced at first level
    public static VirtualGood MIDFIELDER1_DEFENSE_UPGRADE_1 = new UpgradeVG(
    "midfielder1_defense",                                 // related good id
        "midfielder1_defense_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Mid-Fielder One Defense Upgrade Level 1",                               // name
        "Your mid-fielder will be able to tackle better",     // description
        "midfielder1_defense_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood MIDFIELDER1_DEFENSE_UPGRADE_2 = new UpgradeVG(
    "midfielder1_defense",                                 // related good id
        "midfielder1_defense_upgrade_3",                                    // next good id
        "midfielder1_defense_upgrade_1",                              // previous recipe good id       
        "Mid-Fielder One Defense Upgrade Level 2",                               // name
        "Your mid-fielder will be able to tackle better",     // description
        "midfielder1_defense_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood MIDFIELDER1_DEFENSE_UPGRADE_3 = new UpgradeVG(
    "midfielder1_defense",                                 // related good id
        "midfielder1_defense_upgrade_4",                                // next good id
        "midfielder1_defense_upgrade_2",                              // previous recipe good id     
        "Mid-Fielder One Defense Upgrade Level 3",                               // name
        "Your mid-fielder will be able to tackle better",   // description
        "midfielder1_defense_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood MIDFIELDER1_DEFENSE_UPGRADE_4 = new UpgradeVG(
    "midfielder1_defense",                                 // related good id
        null,                                    // next good id
        "midfielder1_defense_upgrade_3",                              // previous recipe good id     
        "Mid-Fielder One Defense Upgrade Level 4",                               // name
        "Your mid-fielder will be able to tackle better",   // description
        "midfielder1_defense_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );

    //mid-fielder 2


    public static VirtualGood MIDFIELDER2_STAMINA_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Mid-Fielder 2 Stamina",                               // name
        "Make your mid-fielder stronger so that he can keep up the pace on the field",     // description
        "midfielder2_stamina",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade items

    //upgrade 1 - priced at first level
    public static VirtualGood MIDFIELDER2_STAMINA_UPGRADE_1 = new UpgradeVG(
    "midfielder2_stamina",                                 // related good id
        "midfielder2_stamina_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Mid-Fielder Two Stamina Upgrade Level 1",                               // name
        "Your mid-fielder will be able to maintain the pace for longer", // description
        "midfielder2_stamina_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood MIDFIELDER2_STAMINA_UPGRADE_2 = new UpgradeVG(
    "midfielder2_stamina",                                 // related good id
        "midfielder2_stamina_upgrade_3",                                    // next good id
        "midfielder2_stamina_upgrade_1",                              // previous recipe good id       
        "Mid-Fielder Two Stamina Upgrade Level 2",                               // name
        "Your mid-fielder will be able to maintain the pace for longer", // description
        "midfielder2_stamina_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood MIDFIELDER2_STAMINA_UPGRADE_3 = new UpgradeVG(
    "midfielder2_stamina",                                 // related good id
        "midfielder2_stamina_upgrade_4",                                // next good id
        "midfielder2_stamina_upgrade_2",                              // previous recipe good id     
        "Mid-Fielder Two Stamina Upgrade Level 3",                               // name
        "Your mid-fielder will be able to maintain the pace for longer", // description
        "midfielder2_stamina_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );

    //upgrade 4 - priced at fourth level
    public static VirtualGood MIDFIELDER2_STAMINA_UPGRADE_4 = new UpgradeVG(
    "midfielder2_stamina",                                 // related good id
        null,                                    // next good id
        "midfielder2_stamina_upgrade_3",                              // previous recipe good id     
        "Mid-Fielder Two Upgrade Level 4",                               // name
        "Your mid-fielder will be able to maintain the pace for longer", // description
        "midfielder2_stamina_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );

    /// <summary>
    /// Same five-item pattern for the second mid-fielder. The ids carry the "midfielder2_" prefix
    /// so they never collide with the first mid-fielder's items; a duplicate item id would make two
    /// goods share one stored balance.
    /// </summary>
    public static VirtualGood MIDFIELDER2_SPEED_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Mid-Fielder 2 Speed",                               // name
        "Boost your mid-fielder's speed so he leaves the defense in the dust",     // description
        "midfielder2_speed",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade 1 - priced at first level
    public static VirtualGood MIDFIELDER2_SPEED_UPGRADE_1 = new UpgradeVG(
    "midfielder2_speed",                                 // related good id
        "midfielder2_speed_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Mid-Fielder Two Speed Upgrade Level 1",                               // name
        "Your mid-fielder will be able to outrun the competition",     // description
        "midfielder2_speed_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood MIDFIELDER2_SPEED_UPGRADE_2 = new UpgradeVG(
    "midfielder2_speed",                                 // related good id
        "midfielder2_speed_upgrade_3",                                    // next good id
        "midfielder2_speed_upgrade_1",                              // previous recipe good id       
        "Mid-Fielder One Speed Upgrade Level 2",                               // name
        "Your mid-fielder will be able to outrun the competition",     // description
        "midfielder2_speed_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood MIDFIELDER2_SPEED_UPGRADE_3 = new UpgradeVG(
    "midfielder2_speed",                                 // related good id
        "midfielder2_speed_upgrade_4",                                // next good id
        "midfielder2_speed_upgrade_2",                              // previous recipe good id     
        "Mid-Fielder Two Stamina Upgrade Level 3",                               // name
        "Your mid-fielder will be able to maintain the pace for longer!",   // description
        "midfielder2_speed_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood MIDFIELDER2_SPEED_UPGRADE_4 = new UpgradeVG(
    "midfielder2_speed",                                 // related good id
        null,                                    // next good id
        "midfielder2_speed_upgrade_3",                              // previous recipe good id     
        "Mid-Fielder Two Stamina Upgrade Level 4",                               // name
        "Your mid-fielder will be able to maintain the pace for longer!",   // description
        "midfielder2_speed_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );
    //Attack Attribute
    public static VirtualGood MIDFIELDER2_ATTACK_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Mid-Fielder 2 Attack Skills",                               // name
        "Make your mid-fielder's shots as strong as they come!!!",     // description
        "midfielder2_attack",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade 1 - priced at first level
    public static VirtualGood MIDFIELDER2_ATTACK_UPGRADE_1 = new UpgradeVG(
    "midfielder2_attack",                                 // related good id
        "midfielder2_attack_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Mid-Fielder Two Attack Upgrade Level 1",                               // name
        "Your mid-fielder's shot will get a big boost",     // description
        "midfielder2_attack_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );
    //upgrade 2 - priced at second level
    public static VirtualGood MIDFIELDER2_ATTACK_UPGRADE_2 = new UpgradeVG(
    "midfielder2_attack",                                 // related good id
        "midfielder2_attack_upgrade_3",                                    // next good id
        "midfielder2_attack_upgrade_1",                              // previous recipe good id       
        "Mid-Fielder Two Attack Upgrade Level 2",                               // name
        "Your mid-fielder's shot will get a big boost",     // description
        "midfielder2_attack_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood MIDFIELDER2_ATTACK_UPGRADE_3 = new UpgradeVG(
    "midfielder2_attack",                                 // related good id
        "midfielder2_attack_upgrade_4",                                // next good id
        "midfielder2_attack_upgrade_2",                              // previous recipe good id     
        "Mid-Fielder Two Attack Upgrade Level 3",                               // name
        "Your mid-fielder's shot will get a big boost",   // description
        "midfielder2_attack_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood MIDFIELDER2_ATTACK_UPGRADE_4 = new UpgradeVG(
    "midfielder2_attack",                                 // related good id
        null,                                    // next good id
        "midfielder2_attack_upgrade_3",                              // previous recipe good id     
        "Mid-Fielder Two Attack Upgrade Level 4",                               // name
        "Your mid-fielder's shot will get a big boost",   // description
        "midfielder2_attack_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );

    //Defensive Attribute
    public static VirtualGood MIDFIELDER2_DEFENSE_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Mid-Fielder 2 Defensive Skills",                               // name
        "Boost your mid-fielder's defensive skills", // description
        "midfielder2_defense",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade 1 - priced at first level
    public static VirtualGood MIDFIELDER2_DEFENSE_UPGRADE_1 = new UpgradeVG(
    "midfielder2_defense",                                 // related good id
        "midfielder2_defense_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Mid-Fielder Two Defense Upgrade Level 1",                               // name
        "Your mid-fielder will be able to tackle better",     // description
        "midfielder2_defense_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood MIDFIELDER2_DEFENSE_UPGRADE_2 = new UpgradeVG(
    "midfielder2_defense",                                 // related good id
        "midfielder2_defense_upgrade_3",                                    // next good id
        "midfielder2_defense_upgrade_1",                              // previous recipe good id       
        "Mid-Fielder Two Defense Upgrade Level 2",                               // name
        "Your mid-fielder will be able to tackle better",     // description
        "midfielder2_defense_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood MIDFIELDER2_DEFENSE_UPGRADE_3 = new UpgradeVG(
    "midfielder2_defense",                                 // related good id
        "midfielder2_defense_upgrade_4",                                // next good id
        "midfielder2_defense_upgrade_2",                              // previous recipe good id     
        "Mid-Fielder One Defense Upgrade Level 3",                               // name
        "Your mid-fielder will be able to tackle better",   // description
        "midfielder2_defense_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood MIDFIELDER2_DEFENSE_UPGRADE_4 = new UpgradeVG(
    "midfielder2_defense",                                 // related good id
        null,                                    // next good id
        "midfielder2_defense_upgrade_3",                              // previous recipe good id     
        "Mid-Fielder Two Defense Upgrade Level 4",                               // name
        "Your mid-fielder will be able to tackle better",   // description
        "midfielder2_defense_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );

    //Defender Types

    public static VirtualGood DEFENDER_STAMINA_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Defender Stamina",                               // name
        "Make your defender stronger so that he can keep up the pace on the field",     // description
        "defender_stamina",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade items

    //upgrade 1 - priced at first level
    public static VirtualGood DEFENDER_STAMINA_UPGRADE_1 = new UpgradeVG(
    "defender_stamina",                                 // related good id
        "defender_stamina_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Defender Stamina Upgrade Level 1",                               // name
        "Your defender will be able to maintain the pace for longer", // description
        "defender_stamina_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood DEFENDER_STAMINA_UPGRADE_2 = new UpgradeVG(
    "defender_stamina",                                 // related good id
        "defender_stamina_upgrade_3",                                    // next good id
        "defender_stamina_upgrade_1",                              // previous recipe good id       
        "Defender Stamina Upgrade Level 2",                               // name
        "Your defender will be able to maintain the pace for longer!",   // description
        "defender_stamina_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood DEFENDER_STAMINA_UPGRADE_3 = new UpgradeVG(
    "defender_stamina",                                 // related good id
        "defender_stamina_upgrade_4",                                // next good id
        "defender_stamina_upgrade_2",                              // previous recipe good id     
        "Defender Stamina Upgrade Level 3",                               // name
        "Your defender will be able to maintain the pace for longer!",   // description
        "defender_stamina_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood DEFENDER_STAMINA_UPGRADE_4 = new UpgradeVG(
    "defender_stamina",                                 // related good id
        null,                                    // next good id
        "defender_stamina_upgrade_3",                              // previous recipe good id     
        "Defender Stamina Upgrade Level 4",                               // name
        "Your defender will be able to maintain the pace for longer!",   // description
        "defender_stamina_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );
    //Speed Attribute
    public static VirtualGood DEFENDER_SPEED_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Defender Speed",                               // name
        "Boost your defender's speed so he leaves the defense in the dust", // description
        "defender_speed",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade 1 - priced at first level
    public static VirtualGood DEFENDER_SPEED_UPGRADE_1 = new UpgradeVG(
    "defender_speed",                                 // related good id
        "defender_speed_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Defender Speed Upgrade Level 1",                               // name
        "Your defender will be able to outrun the competition",     // description
        "defender_speed_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood DEFENDER_SPEED_UPGRADE_2 = new UpgradeVG(
    "defender_speed",                                 // related good id
        "defender_speed_upgrade_3",                                    // next good id
        "defender_speed_upgrade_1",                              // previous recipe good id       
        "Defender Speed Upgrade Level 2",                               // name
        "Your defender will be able to outrun the competition",     // description
        "defender_speed_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood DEFENDER_SPEED_UPGRADE_3 = new UpgradeVG(
    "defender_speed",                                 // related good id
        "defender_speed_upgrade_4",                                // next good id
        "defender_speed_upgrade_2",                              // previous recipe good id     
        "Defender Stamina Upgrade Level 3",                               // name
        "Your defender will be able to maintain the pace for longer!",   // description
        "defender_speed_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood DEFENDER_SPEED_UPGRADE_4 = new UpgradeVG(
    "defender_speed",                                 // related good id
        null,                                    // next good id
        "defender_speed_upgrade_3",                              // previous recipe good id     
        "Defender Stamina Upgrade Level 4",                               // name
        "Your defender will be able to maintain the pace for longer!",   // description
        "defender_speed_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );
    //Attack Attribute
    public static VirtualGood DEFENDER_ATTACK_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Defender Attack Skills",                               // name
        "Make your defender's shots as strong as they come!!!",     // description
        "defender_attack",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade 1 - priced at first level
    public static VirtualGood DEFENDER_ATTACK_UPGRADE_1 = new UpgradeVG(
    "defender_attack",                                 // related good id
        "defender_attack_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Defender Attack Upgrade Level 1",                               // name
        "Your defender's shot will get a big boost",     // description
        "defender_attack_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood DEFENDER_ATTACK_UPGRADE_2 = new UpgradeVG(
    "defender_attack",                                 // related good id
        "defender_attack_upgrade_3",                                    // next good id
        "defender_attack_upgrade_1",                              // previous recipe good id       
        "Defender Attack Upgrade Level 2",                               // name
        "Your defender's shot will get a big boost",     // description
        "defender_attack_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood DEFENDER_ATTACK_UPGRADE_3 = new UpgradeVG(
    "defender_attack",                                 // related good id
        "defender_attack_upgrade_4",                                // next good id
        "defender_attack_upgrade_2",                              // previous recipe good id     
        "Defender Attack Upgrade Level 3",                               // name
        "Your defender's shot will get a big boost",   // description
        "defender_attack_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood DEFENDER_ATTACK_UPGRADE_4 = new UpgradeVG(
    "defender_attack",                                 // related good id
        null,                                    // next good id
        "defender_attack_upgrade_3",                              // previous recipe good id     
        "Defender Attack Upgrade Level 4",                               // name
        "Your defender's shot will get a big boost",   // description
        "defender_attack_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );

    //Defensive Attribute
    public static VirtualGood DEFENDER_DEFENSE_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Defender Defensive Skills",                               // name
        "Boost your defender's defensive skills", // description
        "defender_defense",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade 1 - priced at first level
    public static VirtualGood DEFENDER_DEFENSE_UPGRADE_1 = new UpgradeVG(
    "defender_defense",                                 // related good id
        "defender_defense_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Defender Defense Upgrade Level 1",                               // name
        "Your defender will be able to tackle better",     // description
        "defender_defense_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood DEFENDER_DEFENSE_UPGRADE_2 = new UpgradeVG(
    "defender_defense",                                 // related good id
        "defender_defense_upgrade_3",                                    // next good id
        "defender_defense_upgrade_1",                              // previous recipe good id       
        "Defender Defense Upgrade Level 2",                               // name
        "Your defender will be able to tackle better",     // description
        "defender_defense_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood DEFENDER_DEFENSE_UPGRADE_3 = new UpgradeVG(
    "defender_defense",                                 // related good id
        "defender_defense_upgrade_4",                                // next good id
        "defender_defense_upgrade_2",                              // previous recipe good id     
        "Defender Defense Upgrade Level 3",                               // name
        "Your defender will be able to tackle better",   // description
        "defender_defense_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood DEFENDER_DEFENSE_UPGRADE_4 = new UpgradeVG(
    "defender_defense",                                 // related good id
        null,                                    // next good id
        "defender_defense_upgrade_3",                              // previous recipe good id     
        "Defender Defense Upgrade Level 4",                               // name
        "Your defender will be able to tackle better",   // description
        "defender_defense_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );
    //start of last man types
    public static VirtualGood LASTMAN_STAMINA_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Last-Man Stamina",                               // name
        "Make your last man stronger so that he can keep up the pace on the field",     // description
        "lastman_stamina",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade items

    //upgrade 1 - priced at first level
    public static VirtualGood LASTMAN_STAMINA_UPGRADE_1 = new UpgradeVG(
    "lastman_stamina",                                 // related good id
        "lastman_stamina_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Last Man Stamina Upgrade Level 1",                               // name
        "Your last-man will be able to maintain the pace for longer", // description
        "lastman_stamina_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood LASTMAN_STAMINA_UPGRADE_2 = new UpgradeVG(
    "lastman_stamina",                                 // related good id
        "lastman_stamina_upgrade_3",                                    // next good id
        "lastman_stamina_upgrade_1",                              // previous recipe good id       
        "Last Man Stamina Upgrade Level 2",                               // name
        "Your last-man will be able to maintain the pace for longer", // description
        "lastman_stamina_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood LASTMAN_STAMINA_UPGRADE_3 = new UpgradeVG(
    "lastman_stamina",                                 // related good id
        "lastman_stamina_upgrade_4",                                // next good id
        "lastman_stamina_upgrade_2",                              // previous recipe good id     
        "Last Man Stamina Upgrade Level 3",                               // name
        "Your last-man will be able to maintain the pace for longer", // description
        "lastman_stamina_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood LASTMAN_STAMINA_UPGRADE_4 = new UpgradeVG(
    "lastman_stamina",                                 // related good id
        null,                                    // next good id
        "lastman_stamina_upgrade_3",                              // previous recipe good id     
        "Last-Man Upgrade Level 4",                               // name
        "Your last-man will be able to maintain the pace for longer", // description
        "lastman_stamina_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );
    //Speed Attribute
    public static VirtualGood LASTMAN_SPEED_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Last-Man Speed",                               // name
        "Boost your last-man's speed so he leaves the defense in the dust", // description
        "lastman_speed",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade 1 - priced at first level
    public static VirtualGood LASTMAN_SPEED_UPGRADE_1 = new UpgradeVG(
    "lastman_speed",                                 // related good id
        "lastman_speed_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Last Man Speed Upgrade Level 1",                               // name
        "Your last-man will be able to outrun the competition",     // description
        "lastman_speed_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood LASTMAN_SPEED_UPGRADE_2 = new UpgradeVG(
    "lastman_speed",                                 // related good id
        "lastman_speed_upgrade_3",                                    // next good id
        "lastman_speed_upgrade_1",                              // previous recipe good id       
        "Last Man Speed Upgrade Level 2",                               // name
        "Your last-man will be able to outrun the competition",     // description
        "lastman_speed_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood LASTMAN_SPEED_UPGRADE_3 = new UpgradeVG(
    "lastman_speed",                                 // related good id
        "lastman_speed_upgrade_4",                                // next good id
        "lastman_speed_upgrade_2",                              // previous recipe good id     
        "Last Man Stamina Upgrade Level 3",                               // name
        "Your last-man will be able to maintain the pace for longer!",   // description
        "lastman_speed_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood LASTMAN_SPEED_UPGRADE_4 = new UpgradeVG(
    "lastman_speed",                                 // related good id
        null,                                    // next good id
        "lastman_speed_upgrade_3",                              // previous recipe good id     
        "Last Man Stamina Upgrade Level 4",                               // name
        "Your last-man will be able to maintain the pace for longer!",   // description
        "lastman_speed_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );
    //Attack Attribute
    public static VirtualGood LASTMAN_ATTACK_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Last-Man Attack Skills",                               // name
        "Make your last-man's shots as strong as they come!!!",     // description
        "lastman_attack",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade 1 - priced at first level
    public static VirtualGood LASTMAN_ATTACK_UPGRADE_1 = new UpgradeVG(
    "lastman_attack",                                 // related good id
        "lastman_attack_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Last Man Attack Upgrade Level 1",                               // name
        "Your last-man's shot will get a big boost",     // description
        "lastman_attack_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );
    //upgrade 2 - priced at second level
    public static VirtualGood LASTMAN_ATTACK_UPGRADE_2 = new UpgradeVG(
    "lastman_attack",                                 // related good id
        "lastman_attack_upgrade_3",                                    // next good id
        "lastman_attack_upgrade_1",                              // previous recipe good id       
        "Last Man Attack Upgrade Level 2",                               // name
        "Your last-man's shot will get a big boost",     // description
        "lastman_attack_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood LASTMAN_ATTACK_UPGRADE_3 = new UpgradeVG(
    "lastman_attack",                                 // related good id
        "lastman_attack_upgrade_4",                                // next good id
        "lastman_attack_upgrade_2",                              // previous recipe good id     
        "Last Man Attack Upgrade Level 3",                               // name
        "Your last-man's shot will get a big boost",   // description
        "lastman_attack_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood LASTMAN_ATTACK_UPGRADE_4 = new UpgradeVG(
    "lastman_attack",                                 // related good id
        null,                                    // next good id
        "lastman_attack_upgrade_3",                              // previous recipe good id     
        "Last Man Attack Upgrade Level 4",                               // name
        "Your last-man's shot will get a big boost",   // description
        "lastman_attack_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );

    //Defensive Attribute
    public static VirtualGood LASTMAN_DEFENSE_ATTR = new EquippableVG(
    EquippableVG.EquippingModel.LOCAL,          // equipping model
        "Last-man Defensive Skills",                               // name
        "Boost your last-man's defensive skills", // description
        "lastman_defense",                                  // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 10)      // the way this virtual good is purchased
        );

    //upgrade 1 - priced at first level
    public static VirtualGood LASTMAN_DEFENSE_UPGRADE_1 = new UpgradeVG(
    "lastman_defense",                                 // related good id
        "lastman_defense_upgrade_2",                                // next good id
        null,                                 // previous recipe good id
        "Last-man Defense Upgrade Level 1",                               // name
        "Your last-man will be able to tackle better",     // description
        "lastman_defense_upgrade_1",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)      // the way this virtual good is purchased
        );

    //upgrade 2 - priced at second level
    public static VirtualGood LASTMAN_DEFENSE_UPGRADE_2 = new UpgradeVG(
    "lastman_defense",                                 // related good id
        "lastman_defense_upgrade_3",                                    // next good id
        "lastman_defense_upgrade_1",                              // previous recipe good id       
        "Last-Man Defense Upgrade Level 2",                               // name
        "Your lastman will be able to tackle better",     // description
        "lastman_defense_upgrade_2",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)      // the way this virtual good is purchased
        );
    //upgrade 3 - priced at third level
    public static VirtualGood LASTMAN_DEFENSE_UPGRADE_3 = new UpgradeVG(
    "lastman_defense",                                 // related good id
        "lastman_defense_upgrade_4",                                // next good id
        "lastman_defense_upgrade_2",                              // previous recipe good id     
        "Last-Man Defense Upgrade Level 3",                               // name
        "Your last-man will be able to tackle better",   // description
        "lastman_defense_upgrade_3",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1250)      // the way this virtual good is purchased
        );
    //upgrade 4 - priced at fourth level
    public static VirtualGood LASTMAN_DEFENSE_UPGRADE_4 = new UpgradeVG(
    "lastman_defense",                                 // related good id
        null,                                    // next good id
        "lastman_defense_upgrade_3",                              // previous recipe good id     
        "Last-man Defense Upgrade Level 4",                               // name
        "Your last-man will be able to tackle better",   // description
        "lastman_defense_upgrade_4",                                // item id
        new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 6250)      // the way this virtual good is purchased
        );
    // Categories
    public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
        "General", new List<string>(new string[]{
		                                                                        }));	
    //LifeTime Virtual Goods


    // lifetime product bought with real money
    public const string GO_PRO_LIFETIME_PRODUCT_ID = "go_pro";

    /// <summary>
    /// Lifetime good bought once with real money. Its item id and its market product id are the
    /// same string, so renaming GO_PRO_LIFETIME_PRODUCT_ID changes both the stored ownership key
    /// and the store product being looked up.
    /// </summary>
    public static VirtualGood GO_PRO_LTVG = new LifetimeVG(
        "Go Pro!!!",                                                            // name
        "No More Ads and Customize your Team and Player names",                                         // description
        GO_PRO_LIFETIME_PRODUCT_ID,                       // item id
        new PurchaseWithMarket(GO_PRO_LIFETIME_PRODUCT_ID, 0.99)        // the way this virtual good is purchased
        );

    /// <summary>
    /// Market product id for the energy refill. Unlike Go Pro, its item id ("energy_refill")
    /// differs from this product id.
    /// </summary>
    public const string BUY_ENERGY_PRODUCT_ID = "buy_energy";

    /// <summary>
    /// Single-use good: each market purchase adds one unit that the game consumes, instead of
    /// granting permanent ownership.
    /// </summary>
    public static VirtualGood BUY_ENERGY_SINVG = new SingleUseVG(
        "Energy Refill",                                                            // name
        "Refresh your team to continue playing",                                         // description
        "energy_refill",                       // item id
        new PurchaseWithMarket(BUY_ENERGY_PRODUCT_ID, 0.99)        // the way this virtual good is purchased
        );

    /// <summary>
    /// see parent
    /// </summary>
    public VirtualCurrency[] GetCurrencies() {
        // Must list every currency that any pack or price refers to. A pack or price naming a
        // currency id left out of this array would point at an item the store does not know.
        return new VirtualCurrency[]{COIN_CURRENCY, BOOT_CURRENCY
	                                                    };
    }

    /// <summary>
    /// see parent
    /// </summary>
    public VirtualGood[] GetGoods() {
        // Must list every good defined above, 102 in all: 20 attributes times 5 items (base plus
        // four upgrades), then Go Pro and the energy refill. Every id named as a related, next or
        // previous good in an upgrade chain must appear here too, or that chain refers to an
        // unknown item. Each new attribute needs all five of its items added.
        return new VirtualGood[]{STRIKER_STAMINA_ATTR, STRIKER_STAMINA_UPGRADE_1, STRIKER_STAMINA_UPGRADE_2,STRIKER_STAMINA_UPGRADE_3,STRIKER_STAMINA_UPGRADE_4,
	                                 STRIKER_SPEED_ATTR, STRIKER_SPEED_UPGRADE_1, STRIKER_SPEED_UPGRADE_2,STRIKER_SPEED_UPGRADE_3,STRIKER_SPEED_UPGRADE_4,
	                                                    STRIKER_ATTACK_ATTR,STRIKER_ATTACK_UPGRADE_1, STRIKER_ATTACK_UPGRADE_2,STRIKER_ATTACK_UPGRADE_3,STRIKER_ATTACK_UPGRADE_4,
	                                                    STRIKER_DEFENSE_ATTR, STRIKER_DEFENSE_UPGRADE_1, STRIKER_DEFENSE_UPGRADE_2,STRIKER_DEFENSE_UPGRADE_3,STRIKER_DEFENSE_UPGRADE_4,
	                                                    MIDFIELDER1_STAMINA_ATTR, MIDFIELDER1_STAMINA_UPGRADE_1, MIDFIELDER1_STAMINA_UPGRADE_2,MIDFIELDER1_STAMINA_UPGRADE_3,MIDFIELDER1_STAMINA_UPGRADE_4,
	                                                    MIDFIELDER1_SPEED_ATTR, MIDFIELDER1_SPEED_UPGRADE_1, MIDFIELDER1_SPEED_UPGRADE_2,MIDFIELDER1_SPEED_UPGRADE_3,MIDFIELDER1_SPEED_UPGRADE_4,
	                                                    MIDFIELDER1_ATTACK_ATTR,MIDFIELDER1_ATTACK_UPGRADE_1, MIDFIELDER1_ATTACK_UPGRADE_2,MIDFIELDER1_ATTACK_UPGRADE_3,MIDFIELDER1_ATTACK_UPGRADE_4,
	                                                    MIDFIELDER1_DEFENSE_ATTR, MIDFIELDER1_DEFENSE_UPGRADE_1, MIDFIELDER1_DEFENSE_UPGRADE_2,MIDFIELDER1_DEFENSE_UPGRADE_3,MIDFIELDER1_DEFENSE_UPGRADE_4,
	                                 MIDFIELDER2_STAMINA_ATTR, MIDFIELDER2_STAMINA_UPGRADE_1, MIDFIELDER2_STAMINA_UPGRADE_2,MIDFIELDER2_STAMINA_UPGRADE_3,MIDFIELDER2_STAMINA_UPGRADE_4,
	                                                    MIDFIELDER2_SPEED_ATTR, MIDFIELDER2_SPEED_UPGRADE_1, MIDFIELDER2_SPEED_UPGRADE_2,MIDFIELDER2_SPEED_UPGRADE_3,MIDFIELDER2_SPEED_UPGRADE_4,
	                                                    MIDFIELDER2_ATTACK_ATTR,MIDFIELDER2_ATTACK_UPGRADE_1, MIDFIELDER2_ATTACK_UPGRADE_2,MIDFIELDER2_ATTACK_UPGRADE_3,MIDFIELDER2_ATTACK_UPGRADE_4,
	                                                    MIDFIELDER2_DEFENSE_ATTR, MIDFIELDER2_DEFENSE_UPGRADE_1, MIDFIELDER2_DEFENSE_UPGRADE_2,MIDFIELDER2_DEFENSE_UPGRADE_3,MIDFIELDER2_DEFENSE_UPGRADE_4,
	                                 DEFENDER_STAMINA_ATTR, DEFENDER_STAMINA_UPGRADE_1, DEFENDER_STAMINA_UPGRADE_2,DEFENDER_STAMINA_UPGRADE_3,DEFENDER_STAMINA_UPGRADE_4,
	                                 DEFENDER_SPEED_ATTR, DEFENDER_SPEED_UPGRADE_1, DEFENDER_SPEED_UPGRADE_2,DEFENDER_SPEED_UPGRADE_3,DEFENDER_SPEED_UPGRADE_4,
	                                                    DEFENDER_ATTACK_ATTR,DEFENDER_ATTACK_UPGRADE_1, DEFENDER_ATTACK_UPGRADE_2,DEFENDER_ATTACK_UPGRADE_3,DEFENDER_ATTACK_UPGRADE_4,
	                                                    DEFENDER_DEFENSE_ATTR, DEFENDER_DEFENSE_UPGRADE_1, DEFENDER_DEFENSE_UPGRADE_2,DEFENDER_DEFENSE_UPGRADE_3,DEFENDER_DEFENSE_UPGRADE_4,
	                                 LASTMAN_STAMINA_ATTR, LASTMAN_STAMINA_UPGRADE_1, LASTMAN_STAMINA_UPGRADE_2,LASTMAN_STAMINA_UPGRADE_3,LASTMAN_STAMINA_UPGRADE_4,
	                                 LASTMAN_SPEED_ATTR, LASTMAN_SPEED_UPGRADE_1, LASTMAN_SPEED_UPGRADE_2,LASTMAN_SPEED_UPGRADE_3,LASTMAN_SPEED_UPGRADE_4,
	                                                    LASTMAN_ATTACK_ATTR,LASTMAN_ATTACK_UPGRADE_1, LASTMAN_ATTACK_UPGRADE_2,LASTMAN_ATTACK_UPGRADE_3,LASTMAN_ATTACK_UPGRADE_4,
	                                                    LASTMAN_DEFENSE_ATTR, LASTMAN_DEFENSE_UPGRADE_1, LASTMAN_DEFENSE_UPGRADE_2,LASTMAN_DEFENSE_UPGRADE_3,LASTMAN_DEFENSE_UPGRADE_4,
	                                 GO_PRO_LTVG, 
	                                 BUY_ENERGY_SINVG
	                                 };
    }

    /// <summary>
    /// see parent
    /// </summary>
    public VirtualCurrencyPack[] GetCurrencyPacks() {
        // Must list all twelve packs; a pack left out cannot be bought even though its field
        // exists. Each entry's currency id must be one returned by GetCurrencies.
        return new VirtualCurrencyPack[]{FIFTYCOIN_PACK,ONEFIFTYCOIN_PACK,FIVEHUNCOIN_PACK,TWOTHOUFIVEHUNCOIN_PACK,TENTHOUCOIN_PACK,TWENTYFIVETHOUCOIN_PACK,
	ONEBOOT_PACK,THREEBOOT_PACK,TENBOOT_PACK,FIFTYBOOT_PACK,TWOHUNBOOT_PACK,FIVEHUNBOOT_PACK
	};
    }

    /// <summary>
    /// see parent
    /// </summary>
    public VirtualCategory[] GetCategories() {
        // Returns an empty array rather than null, so the store gets a category list with no
        // entries.
        return new VirtualCategory[] {
        };
    }
}
