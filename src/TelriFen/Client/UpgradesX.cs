/*
 * Drives the upgrades store panel. It shows the laddoo total from the profile and the saver counts
 * from PlayerPrefs in labels, fills store item objects with each upgrade's level, cost and
 * description, and handles purchase clicks. OnPostInit must run before the labels exist; until
 * then OnEnable only records the definition and script. Each purchase checks the laddoo balance
 * and opens the store panel when it is too low; otherwise it deducts the price, updates the
 * profile and refreshes the labels. Upgrade levels are kept in MainGameX.Instance.UpgradesInfo and
 * indexed by the upgrade type's integer value.
 */
#define LOG_TRACE
#define ASSERT_ON

using TelriFen.Client;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using KiiGameServices;
using TelriFen;

namespace TelriFen.Client
{
    public class UpgradesX : NetObjX
    {
        public UpgradesScript Script;

        #region Properties
        public UpgradesDef Def { get; private set; }

        public MainMenuX MainMenu;

        private UIPanel panelParent;
        private UILabel lblTotalLaddoos;
        private UILabel lbLifeSaver;
        private UILabel lbLaddooSaver;
        private int maxLifeSaver;
        private int maxLaddooSaver;
        /// <summary>
        /// Cached laddoo balance. Each buy method reloads it from the profile before using it, so
        /// between calls it may be out of date.
        /// </summary>
        private int cLaddoos = 0;

        /// <summary>
        /// Maps each upgrade type to the store item object filled in for it, so BuyStuff can
        /// refresh the same UI after a level-up.
        /// </summary>
        public Dictionary<UpgradeBase.UpgradeType, GameObject> StoreItemUIObjs;

        #endregion
        #region Public API

        /// <summary>
        /// Hook up to unity scriptx
        /// </summary>
        public void OnEnable(UpgradesScript script)
        {
            // Def and Script are captured only on the first call; later calls that pass a
            // different script keep the first one.
            if (Def == null)
            {
                Def = script.UpgradesDef;
                Script = script;
            }

            // lblTotalLaddoos is set only by OnPostInit, so the label refresh is skipped on any
            // enable that comes before it.
            if (MainGameX.Instance != null && lblTotalLaddoos != null)
            {
                cLaddoos = MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall();
                lblTotalLaddoos.text = cLaddoos.ToString();
                lbLaddooSaver.text = PlayerPrefs.GetInt("LaddooSaver").ToString();
                lbLifeSaver.text = PlayerPrefs.GetInt("LifeSaver").ToString();
            }
        }

        public void OnPostInit(UIPanel parent, MainMenuX mainmenu)
        {
            panelParent = parent;
            MainMenu = mainmenu;

            // Each lookup throws if the named label is absent, so the panel must contain all
            // three.
            lblTotalLaddoos = Script.GetComponentInChildrenRequired<UILabel>("TotalLaddoos");
            lbLifeSaver = Script.GetComponentInChildrenRequired<UILabel>("TotalLifeSaver");
            lbLaddooSaver = Script.GetComponentInChildrenRequired<UILabel>("TotalLaddooSaver");

            InitData();
        }

        #endregion

        #region Private Impl

        private void InitData()
        {
            StoreItemUIObjs = new Dictionary<UpgradeBase.UpgradeType, GameObject>(Enum.GetNames(typeof (UpgradeBase.UpgradeType)).Length);

            if (MainGameX.Instance != null && lblTotalLaddoos != null)
            {
                cLaddoos = MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall();
                lblTotalLaddoos.text = cLaddoos.ToString();
                lbLaddooSaver.text = PlayerPrefs.GetInt("LaddooSaver").ToString();
                lbLifeSaver.text = PlayerPrefs.GetInt("LifeSaver").ToString();
            }

            CreateUpgradeItems();
        }

        /// <summary>
        /// Level at which an upgrade counts as fully bought: its cost label is hidden and BuyStuff
        /// refuses further purchases.
        /// </summary>
        public int MaxLevel = 5;

        private void CreateUpgradeItems()
        {
            GameObject goUpgLaddooBlaster = Script.UpgradeBlaster;
            AddItem(goUpgLaddooBlaster, UpgradeBase.UpgradeType.LaddooBlaster);

            GameObject goUpgDubBonus = Script.UpgradeDoublet;
            AddItem(goUpgDubBonus, UpgradeBase.UpgradeType.DoubleBonus);
        }

        private void AddItem(GameObject upgradeItem, UpgradeBase.UpgradeType type)
        {
            string title;
            // Types with no title in MapNameByType are skipped and get no store item entry.
            if (!UpgradeStatus.MapNameByType.TryGetValue(type, out title))
                return;

            UpgradeBase upg = MainGameX.Instance.UpgradesInfo.UpgradeList[(int)type];
            // The entry at the current level holds the price BuyStuff charges to move past that
            // level.
            UpgradeStatus.UpgradeEntry entry = MainGameX.Instance.UpgradesInfo.UpgradeEntries[(int)type, (int)upg.GetLevel()];
            UpdateStoreItem(ref upgradeItem, upg.GetType(), upg.GetLevel(), title, entry.Cost, entry.Description);
            StoreItemUIObjs.Add(upg.GetType(), upgradeItem);
        }

        private void UpdateStoreItem(ref GameObject upgradeItem, UpgradeBase.UpgradeType itemId, UpgradeBase.UpgradeLevel level, string title, int cost, string description)
        {
            UILabel[] labels = upgradeItem.GetComponentsInChildren<UILabel>(true);
            foreach (var label in labels)
            {
                if (label.name == "Description")
                    label.text = description; 
                if (label.name == "Cost")
                {
                    // At MaxLevel the cost label is hidden instead of showing a price; e.g. level
                    // 5 with MaxLevel 5 hides it.
                    if((int)level >= MaxLevel)
                    {
                        label.enabled = false;
                    }
                    else
                    {
                        label.text = cost.ToString();  
                    }
                    
                }
            }
            UISprite[] sprites = upgradeItem.GetComponentsInChildren<UISprite>(true);
            foreach (var sprite in sprites)
            {
                if (sprite.name.Contains("tick"))
                {
                    // Sprites tick1 to tick5 are shown up to the current level: level 3 enables
                    // tick1–tick3 and disables tick4 and tick5. A sprite named, say, tick6 matches
                    // none of these and keeps its state.
                    for (int i = 1; i <= 5; i++)
                    {
                        if (sprite.name.Equals("tick" + i))
                        {
                            if (i <= (int)level)
                                sprite.enabled = true;
                            else
                                sprite.enabled = false;
                        }
                    
                    }
                }
            }
        }

        /// <summary>
        /// The default Unknown closes the upgrades panel. LaddooSaver is routed to BuyLifeSaver,
        /// X10Multiplier to BuyLaddoSaver, and every other type to BuyStuff.
        /// </summary>
        public void OnClick(UpgradeBase.UpgradeType itemId = UpgradeBase.UpgradeType.Unknown)
        {
            if (itemId == UpgradeBase.UpgradeType.Unknown)
            {
                MainMenu.ShowUpgrades(false);
            }
            else
            {
                if (itemId == UpgradeBase.UpgradeType.LaddooSaver)
                {
                    BuyLifeSaver(itemId);                   
                }
                else if (itemId == UpgradeBase.UpgradeType.X10Multiplier)
                {
                    BuyLaddoSaver(itemId);                   
                }
                else
                {
                    BuyStuff(itemId);
                }
            }
        }

        private void BuyLaddoSaver(UpgradeBase.UpgradeType itemId)
        {
            Debug.Log("BuyLaddoSaver" + cLaddoos);
            maxLaddooSaver = PlayerPrefs.GetInt("LaddooSaver");

			cLaddoos = MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall();

            // Both saver purchases cost a fixed 200 laddoos. With fewer, the upgrades panel is
            // disabled, the store panel is opened and nothing is spent.
            if (cLaddoos < 200)
            {
				PaneManagerX.Instance.DisableUpgradesWhenGoesToStore();

				Script.menu.EnableStorePanel();
                return;
            }
            // The profile gets the old balance with false, then the reduced balance with true,
            // then WriteProfileInfo is called; e.g. 350 becomes 150 and the PlayerPrefs saver
            // count rises by one.
            MainGameX.Instance.ProfileInfo.SetLaddooCount(cLaddoos, false);

            cLaddoos -= 200;
            maxLaddooSaver = maxLaddooSaver + 1;
            PlayerPrefs.SetInt("LaddooSaver", maxLaddooSaver);
            lbLaddooSaver.text = maxLaddooSaver.ToString();

            MainGameX.Instance.ProfileInfo.SetLaddooCount(cLaddoos, true);
            MainGameX.Instance.ProfileInfo.WriteProfileInfo();

            lblTotalLaddoos.text = cLaddoos.ToString();
        }

        private void BuyLifeSaver(UpgradeBase.UpgradeType itemId)
        {
            Debug.Log("BuyLifeSaver" + cLaddoos);
            maxLifeSaver = PlayerPrefs.GetInt("LifeSaver");
            cLaddoos = MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall();
            if (cLaddoos < 200)
            {
                PaneManagerX.Instance.DisableUpgradesWhenGoesToStore();
                Script.menu.EnableStorePanel();
                lblTotalLaddoos.text = cLaddoos.ToString();
                return;
            }

            MainGameX.Instance.ProfileInfo.SetLaddooCount(cLaddoos ,false);

            cLaddoos -= 200;
            maxLifeSaver = maxLifeSaver + 1;
            PlayerPrefs.SetInt("LifeSaver", maxLifeSaver);
            lbLifeSaver.text = maxLifeSaver.ToString();

            MainGameX.Instance.ProfileInfo.SetLaddooCount(cLaddoos , true);
            MainGameX.Instance.ProfileInfo.WriteProfileInfo();

            lblTotalLaddoos.text = cLaddoos.ToString();
        }

        private void BuyStuff(UpgradeBase.UpgradeType itemId)
        {
            UpgradeBase upg = MainGameX.Instance.UpgradesInfo.UpgradeList[(int)itemId];
            UpgradeStatus.UpgradeEntry entry = MainGameX.Instance.UpgradesInfo.UpgradeEntries[(int)itemId, (int)upg.GetLevel()];
            int num = (int)upg.GetLevel();
            cLaddoos = MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall();
            // An upgrade already at MaxLevel shows a message and charges nothing.
            if (num >= MaxLevel)
            {
                PaneManagerX.Instance.openMessageBox("You Have Already\nPurchased This Item!");
                return;
            }
            // Player doesn't have enough laddoos
            if (entry.Cost > cLaddoos)
            { 
                Debug.Log(num); 
                PaneManagerX.Instance.DisableUpgradesWhenGoesToStore();
                Script.menu.EnableStorePanel();
                return;
            }
            string title;
            if (!UpgradeStatus.MapNameByType.TryGetValue(itemId, out title)) 
                return;

            // cLaddoos becomes the remaining balance; e.g. 500 with a cost of 120 leaves 380.
            cLaddoos -= entry.Cost;
            
            // SetLaddooCount receives the profile total minus the remaining balance, which equals
            // the cost just paid (120 in the example), with false.
            MainGameX.Instance.ProfileInfo.SetLaddooCount((MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall() - cLaddoos), false);
            MainGameX.Instance.ProfileInfo.WriteProfileInfo();

            // ++num passes the next level, e.g. 2 becomes 3, and the upgrade status is written to
            // file before the UI refresh.
            MainGameX.Instance.UpgradesInfo.OnUpgradeLeveledUp(itemId, (UpgradeBase.UpgradeLevel)(++num));
            MainGameX.Instance.UpgradesInfo.WriteUpgradeStatusToFile();

            lblTotalLaddoos.text = cLaddoos.ToString();

            // The entry is read again at the new level, so the item shows the next price and the
            // extra tick.
            entry = MainGameX.Instance.UpgradesInfo.UpgradeEntries[(int)itemId, (int)upg.GetLevel()];
            GameObject item = StoreItemUIObjs[itemId];
            UpdateStoreItem(ref item, itemId, upg.GetLevel(), title, entry.Cost, entry.Description);
        }
        #endregion
    }
}
