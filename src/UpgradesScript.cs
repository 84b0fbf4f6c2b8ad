/*
 * Unity behaviour that holds the upgrades definition, menu references and store item objects, and
 * passes itself to an UpgradesX each time it is enabled.
 */
using TelriFen;
using TelriFen.Client;
using UnityEngine;

public class UpgradesScript : MonoBehaviour
{
    public UpgradesDef UpgradesDef;
    public UpgradesX Upgrades;
    public MainMenuNew menu;
    public MainMenuCenterPoint state;
    public GameObject LaddooSaver;
    public GameObject LifeSaver;
    public GameObject UpgradeBlaster;
    public GameObject UpgradeDoublet;

    private void Awake()
    {
        Upgrades = new UpgradesX();
    }

    private void OnEnable()
    {
        // A missing definition is replaced with an empty one, so UpgradesX.OnEnable always has a
        // non-null Def to capture.
        if (UpgradesDef == null)
        {
            UpgradesDef = new UpgradesDef();
        }

        if (Upgrades == null)
        {
            Upgrades = new UpgradesX();
        }

        Upgrades.OnEnable(this);
    }
}
