/*
 * Binds a MenuButtonDef to a runtime MenuButtonX created through the base-class hooks. A click on
 * the object hides the UI through LadduCollectionTests.Instance and then forwards the click to
 * MenuButton.
 */
using TelriFen;
using TelriFen.Client;
using UnityEngine;

public class MenuButtonScript : GameComponentScriptBase
{
    public MenuButtonDef MenuButtonDef;
    public MenuButtonX MenuButton;
    public override GameComponentDef GameComponentDef
    {
        get { return MenuButtonDef; }
    }

    public override GameComponentX CreateGameComponent(EntityX entity)
    {
        return MenuButton = new MenuButtonX(this);
    }

    public override GameComponentParams CreateComponentParams(EntityParams parentParams)
    {
        return CreateComponentParams<MenuButtonParams>(parentParams);
    }

    public override GameComponentX GameComponent
    {
        get { return MenuButton; }
    }

    /// <summary>
    /// MenuButton is assigned only in CreateGameComponent, so a click that arrives before that call
    /// dereferences null. HideUI runs before the forwarded click.
    /// </summary>
    void OnClick()
    {
        LadduCollectionTests.Instance.HideUI();
        MenuButton.OnClick();
    }
}
