/*
 * Binds a PaneManagerDef to a runtime PaneManagerX and exposes the scene objects set in the
 * Inspector: the game-screen and main-menu panels, a message-box prefab and four audio clips.
 * PaneManagerX receives this script in its constructor.
 */
using TelriFen;
using TelriFen.Client;
using UnityEngine;

public class PaneManagerScript : GameComponentScriptBase
{
    public PaneManagerDef PaneManagerDef;
    public PaneManagerX PaneManager;
    public UIPanel PanelGameScreen;
    public UIPanel PanelMainMenu;
    public GameObject PrefabMessageBox;
    public AudioClip ClipButtonClick;
    public AudioClip ClipPanelBouncing;
    public AudioClip ClipOpenMenu;
    public AudioClip ClipCloseMenu;
    public override GameComponentDef GameComponentDef
    {
        get { return PaneManagerDef; }
    }

    public override GameComponentX CreateGameComponent(EntityX entity)
    {
        // The created PaneManagerX is kept in PaneManager, so the GameComponent property returns
        // this same instance, or null before this call.
        return PaneManager = new PaneManagerX(this);
    }

    public override GameComponentParams CreateComponentParams(EntityParams parentParams)
    {
        return CreateComponentParams<PaneManagerParams>(parentParams);
    }

    public override GameComponentX GameComponent
    {
        get { return PaneManager; }
    }
}
