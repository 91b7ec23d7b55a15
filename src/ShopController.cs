/*
 * Runs the shop screen: buying mana with gold and buying characteristic upgrades whose price
 * depends on the current level. Prices come from three parallel inspector lists per
 * characteristic, base price, per-level increment and multiplier, read at index level by
 * GetGoldForUpgrade. An upgrade is a two-step flow: Upgrade or UpgradeByButton fills the
 * confirmation dialog and stores the chosen characteristic, then TryToByItem charges for that
 * stored characteristic, so TryToByItem relies on an earlier Upgrade call. Gold, mana and levels
 * live in PrefabController; after a change the shop refreshes its gold text and pushes updates to
 * MenuManager, GameManager and every ButtonShowParametrs in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Assets.Scripts.Core.InternalControllers;

public class ShopController : MonoBehaviour {

	//Public or synhr variables:
	public static ShopController Singleton;
    /// <summary>
    /// Written by Upgrade and read by TryToByItem; before the first Upgrade call it holds the
    /// enum's default value.
    /// </summary>
    private CONSTANTS.CHARACTERISTICS _currentCharacteristic;
	//Visible objects:
    [Header("Visible objects")]
    public Button ButtonOkForBuyItem;
    /// <summary>
    /// Dialog texts filled by Upgrade, plus the bank balance written by UpdateGoldBank.
    /// </summary>
    public Text TextViewItemName, TextViewItemContent, TextViewGoldBank, TextViewItemCost;
    /// <summary>
    /// Moved by Upgrade: x = -350 when the confirm button is shown beside it, x = 0 when it is
    /// alone.
    /// </summary>
    public RectTransform buttonBack;

    /// <summary>
    /// A price pair, Mana received for Gold paid; TryToBuyMana looks potions up by their Gold
    /// value.
    /// </summary>
    [System.Serializable]
    public class ManaPotion
    {
        /// <summary>
        /// Range only limits the inspector slider; code can still assign any int.
        /// </summary>
        [Range(0, 1000)]
        public int Mana = 200;
        public int Gold = 100;

        public ManaPotion(int mana, int gold)
        {
            Mana = mana;
            Gold = gold;
        }

        /// <summary>
        /// Per-potion list reached through ManaPotions; the purchase code reads the controller's
        /// own ManaPotions list, not this one.
        /// </summary>
        private List<ManaPotion> _manaPotions;

        public List<ManaPotion> ManaPotions
        {
            get
            {
                return _manaPotions;
            }
            set
            {
                _manaPotions = value;
            }
        }
    }



    /// <summary>
    /// Each characteristic uses three lists indexed by upgrade level: base gold, extra gold per
    /// level and a multiplier; GetGoldForUpgrade shows how they combine and what happens past their
    /// ends.
    /// </summary>
    [Header("Items in shop", order = 0)]
    [Header("Health", order = 2)]
    public List<int> GoldForUpgradeHealth, IncreaseGoldForUpgradeHealth, MultyPlyForUpgradeHealth;

    [Space(5)]
    [Header("Simple Shell")]
    public List<int> GoldForUpgradeSimpleShell, IncreaseGoldForUpgradeSimpleShell, MultyPlyForUpgradeSimpleShell;
    

    [Header("Freeze Shell")]
    [Space(5)]
    public List<int> GoldForUpgradeFreezeShell, IncreaseGoldForUpgradeFreezeShell, MultyPlyForUpgradeFreezeShell;

    [Space(5)]
    [Header("Poison Shell")]
    public List<int> GoldForUpgradePoisonShell, IncreaseGoldForUpgradePoisonShell, MultyPlyForUpgradePoisonShell;


    [Space(5)]
    [Header("Light Shell")]
    public List<int> GoldForUpgradeLightShell, IncreaseGoldForUpgradeLightShell, MultyPlyForUpgradeLightShell;


    [Space(5)]
    [Header("Fireball Shell")]
    public List<int> GoldForUpgradeFireballShell, IncreaseGoldForUpgradeFireballShell, MultyPlyForUpgradeFireballShell;

    [Header("Mana settings")]
    [Space(5)]
    public List<ManaPotion> ManaPotions = new List<ManaPotion>() {new ManaPotion(100, 200), new ManaPotion(200, 500)};
    /// <summary>
    /// Cap that AddMana clamps to; TryToBuyMana and AddMana do nothing when mana equals it exactly.
    /// </summary>
    public int ManaMaximum = 1000;
	//Functions:
	public void Awake()
	{
		// Keeps the first instance and lets a duplicate remove its own component; nothing here
		// marks the object to survive scene loads.
		if(Singleton == null)
		{
			Singleton = this;
		}
		else if (!Singleton.Equals(this))
		{
			Destroy(this);
		}
	}

    /// <summary>
    /// The gold argument is a price key, not an amount to spend: it selects the first potion whose
    /// Gold equals it. With the default list, gold 500 finds 200 mana, and with 600 in the bank the
    /// purchase pays 500 and adds 200 mana; gold 300 matches nothing, leaves mana at 0 and buys
    /// nothing.
    /// </summary>
    public void TryToBuyMana(int gold)
    {
        // Checked before paying so no gold is spent when mana is exactly full.
        if(PrefabController.GetCurrentMana() == ManaMaximum)
        {
            return;
        }

        int mana = 0;
        foreach (var item in ManaPotions)
        {
            if(item.Gold == gold)
            {
                mana = item.Mana;
                break;
            }
        }

        // Short-circuit: PayForItem is only reached for a known potion whose price the balance
        // already covers.
        if(mana > 0 && PrefabController.GetGold() >= gold && PrefabController.PayForItem(gold))
        {
            // AddMana clamps to ManaMaximum: at 950 mana with a cap of 1000, buying the 200-mana
            // potion still charges its full price and ends at 1000.
            AddMana(mana);

            if(MenuManager.Singleton != null)
            {
                MenuManager.Singleton.UpdateMana();
            }

            if (GameManager.singleton != null)
            {
                GameManager.singleton.UpdateMana();
                GameManager.singleton.CloseManaMessage();
            }

            // Shows the reduced balance after payment.
            UpdateGoldBank();
        }
    }

	public void Start () {
        UpdateGoldBank();
	}

    /// <summary>
    /// Adds mana without charging gold. With ManaMaximum 1000: at 500 mana, value 300 increments to
    /// 800; at 900, 900 + 300 exceeds the cap so mana is set to 1000; at exactly 1000 it returns
    /// without refreshing any view.
    /// </summary>
    public void AddMana(int value = 300)
    {
        if (PrefabController.GetCurrentMana() == ManaMaximum)
        {
            return;
        }


        if (PrefabController.GetCurrentMana() + value > ManaMaximum)
        {
            PrefabController.SetCurrentMana(ManaMaximum);
        }
        else
        {
            PrefabController.IncrementCurrentMana(value);
        }

        // Refreshes whichever of the menu and in-game views is loaded; GameManager also closes its
        // mana message.
        if(MenuManager.Singleton != null)
        {
            MenuManager.Singleton.UpdateMana();
        }

        if (GameManager.singleton != null)
        {
            GameManager.singleton.UpdateMana();
            GameManager.singleton.CloseManaMessage();
        }
    }

    public void UpdateGoldBank()
    {
        // Concatenating with string.Empty turns the gold int into its decimal text.
        TextViewGoldBank.text = string.Empty + PrefabController.GetGold();
    }

    /// <summary>
    /// Charges for the characteristic stored by the last Upgrade call.
    /// PrefabController.PayForProduct decides whether the purchase goes through; when it returns
    /// false the empty else leaves the dialog and balance as they were.
    /// </summary>
    public void TryToByItem()
    {
        int goldForBuyItem = GetGoldForUpgrade(_currentCharacteristic);

        if (PrefabController.PayForProduct(goldForBuyItem, _currentCharacteristic))
        {
            UpdateGoldBank();

            // A health upgrade changes the starting HP, so the in-game manager, if loaded,
            // recalculates it.
            if (_currentCharacteristic.Equals(CONSTANTS.CHARACTERISTICS.HEALTH))
            {
                if (GameManager.singleton != null)
                {
                    GameManager.singleton.SetStartHp();
                }
            }

            // The new level changes the next price, so every ButtonShowParametrs in the scene
            // recomputes its displayed cost.
            foreach (var item in FindObjectsOfType<ButtonShowParametrs>())
            {
                item.UpdateGoldForUpgrade();
            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Button hook: takes the characteristic the clicked button carries and opens the same dialog
    /// as Upgrade.
    /// </summary>
    public void UpgradeByButton(ButtonShowParametrs buttonShowParametrs)
    {
        Upgrade(buttonShowParametrs.Characteristic);
    }

    /// <summary>
    /// Price = (base + increment × level) × multiplier, each picked at index level from the
    /// characteristic's lists. Past the end of the base list the base becomes 1000000 (100000 for
    /// health); past the increment list the increment is 0; past the multiplier list it is 1.
    /// Example: level 2 with base [100,150,200], increment [10,20,30], multiplier [1,1,2] gives
    /// (200 + 30×2)×2 = 520. A characteristic the switch does not list keeps
    /// CONSTANTS.GoldForUpgrade, 30 and 1.
    /// </summary>
    public int GetGoldForUpgrade(CONSTANTS.CHARACTERISTICS characteristic)
    {
        int gold = CONSTANTS.GoldForUpgrade;
        int increaseGold = 30;
        int multyplyGold = 1;

        // The current level is the index, so index 0 prices the first upgrade.
        int level = PrefabController.GetCharacteristicsLevel(characteristic);

        switch (characteristic)
        {
            case CONSTANTS.CHARACTERISTICS.FIREBALL:
                {
                    if(GoldForUpgradeFireballShell.Count <= level)
                    {
                        gold = 1000000;
                    }
                    else
                    {
                        gold = GoldForUpgradeFireballShell[level];
                    }

                    if (IncreaseGoldForUpgradeFireballShell.Count <= level)
                    {
                        increaseGold = 0;
                    }
                    else
                    {
                        increaseGold = IncreaseGoldForUpgradeFireballShell[level];
                    }

                    if (MultyPlyForUpgradeFireballShell.Count <= level)
                    {
                        multyplyGold = 1;
                    }
                    else
                    {
                        multyplyGold = MultyPlyForUpgradeFireballShell[level];
                    }
                }
                break;
            case CONSTANTS.CHARACTERISTICS.FREEZE:
                {
                    if (GoldForUpgradeFreezeShell.Count <= level)
                    {
                        gold = 1000000;
                    }
                    else
                    {
                        gold = GoldForUpgradeFreezeShell[level];
                    }

                    if (IncreaseGoldForUpgradeFreezeShell.Count <= level)
                    {
                        increaseGold = 0;
                    }
                    else
                    {
                        increaseGold = IncreaseGoldForUpgradeFreezeShell[level];
                    }

                    if (MultyPlyForUpgradeFreezeShell.Count <= level)
                    {
                        multyplyGold = 1;
                    }
                    else
                    {
                        multyplyGold = MultyPlyForUpgradeFreezeShell[level];
                    }
                }
                break;
            case CONSTANTS.CHARACTERISTICS.POISON:
                {
                    if (GoldForUpgradePoisonShell.Count <= level)
                    {
                        gold = 1000000;
                    }
                    else
                    {
                        gold = GoldForUpgradePoisonShell[level];
                    }

                    if (IncreaseGoldForUpgradePoisonShell.Count <= level)
                    {
                        increaseGold = 0;
                    }
                    else
                    {
                        increaseGold = IncreaseGoldForUpgradePoisonShell[level];
                    }

                    if (MultyPlyForUpgradePoisonShell.Count <= level)
                    {
                        multyplyGold = 1;
                    }
                    else
                    {
                        multyplyGold = MultyPlyForUpgradePoisonShell[level];
                    }
                }
                break;
            case CONSTANTS.CHARACTERISTICS.LIGHT:
                {
                    if (GoldForUpgradeLightShell.Count <= level)
                    {
                        gold = 1000000;
                    }
                    else
                    {
                        gold = GoldForUpgradeLightShell[level];
                    }

                    if (IncreaseGoldForUpgradeLightShell.Count <= level)
                    {
                        increaseGold = 0;
                    }
                    else
                    {
                        increaseGold = IncreaseGoldForUpgradeLightShell[level];
                    }

                    if (MultyPlyForUpgradeLightShell.Count <= level)
                    {
                        multyplyGold = 1;
                    }
                    else
                    {
                        multyplyGold = MultyPlyForUpgradeLightShell[level];
                    }
                }
                break;
            case CONSTANTS.CHARACTERISTICS.SHELL:
                {
                    if (GoldForUpgradeSimpleShell.Count <= level)
                    {
                        gold = 1000000;
                    }
                    else
                    {
                        gold = GoldForUpgradeSimpleShell[level];
                    }

                    if (IncreaseGoldForUpgradeSimpleShell.Count <= level)
                    {
                        increaseGold = 0;
                    }
                    else
                    {
                        increaseGold = IncreaseGoldForUpgradeSimpleShell[level];
                    }

                    if (MultyPlyForUpgradeSimpleShell.Count <= level)
                    {
                        multyplyGold = 1;
                    }
                    else
                    {
                        multyplyGold = MultyPlyForUpgradeSimpleShell[level];
                    }
                }
                break;
            case CONSTANTS.CHARACTERISTICS.HEALTH:
                {

                    if (GoldForUpgradeHealth.Count <= level)
                    {
                        gold = 100000;
                    }
                    else
                    {
                        gold = GoldForUpgradeHealth[level];
                    }

                    if (IncreaseGoldForUpgradeHealth.Count <= level)
                    {
                        increaseGold = 0;
                    }
                    else
                    {
                        increaseGold = IncreaseGoldForUpgradeHealth[level];
                    }

                    if (MultyPlyForUpgradeHealth.Count <= level)
                    {
                        multyplyGold = 1;
                    }
                    else
                    {
                        multyplyGold = MultyPlyForUpgradeHealth[level];
                    }
                }
                break;
        }

        // Level is both the list index and the increment factor: with flat lists base
        // [100,100,100], increment [10,10,10] and multiplier 1, levels 0, 1 and 2 cost 100, 110
        // and 120.
        return (gold + increaseGold * level) * multyplyGold;
    }

	/// <summary>
	/// Fills the confirmation dialog for one characteristic and stores it for TryToByItem. Two
	/// separate checks shape the dialog: EnoughGold sets whether the confirm button can be clicked,
	/// and a plain balance-versus-price comparison chooses between the cost layout and the
	/// not-enough-gold layout.
	/// </summary>
	public void Upgrade(CONSTANTS.CHARACTERISTICS characteristic)
	{
        int goldForBuyItem = GetGoldForUpgrade(characteristic);

        if (PrefabController.EnoughGold(goldForBuyItem, characteristic))
        {
            ButtonOkForBuyItem.interactable = true;
        }
        else
        {
            ButtonOkForBuyItem.interactable = false;
        }

        // Stored in both branches, so the next TryToByItem uses this characteristic.
        _currentCharacteristic = characteristic;
        TextViewItemName.text =  characteristic.ToString();

        if (PrefabController.GetGold() >= goldForBuyItem)
        {
            TextViewItemCost.text = goldForBuyItem+" gold";
            TextViewItemContent.text = "Update "+characteristic.ToString() + " ?";

            ButtonOkForBuyItem.gameObject.SetActive(true);
            // Shifts the back button left to make room for the visible confirm button.
            buttonBack.anchoredPosition = new Vector2(-350, -629);
        }
        else
        {
            TextViewItemCost.text = string.Empty;
            TextViewItemContent.text = "Not enough gold";
            ButtonOkForBuyItem.gameObject.SetActive(false);

            // Centers the back button, since it is the only button left.
            buttonBack.anchoredPosition = new Vector2(0, -629);

        }
	}
}
