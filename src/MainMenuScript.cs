/*
 * Binds a MainMenuDef to a runtime MainMenuX. CreateGameComponent builds the MainMenuX, stores it
 * in MainMenu and returns it, and the GameComponent property later hands back that same instance.
 */
using TelriFen;
using TelriFen.Client;

public class MainMenuScript : GameComponentScriptBase
{
    public MainMenuDef MainMenuDef;
    public MainMenuX MainMenu;
    public override GameComponentDef GameComponentDef
    {
        get { return MainMenuDef; }
    }

    public override GameComponentX CreateGameComponent(EntityX entity)
    {
        // The assignment and the return share one instance. GameComponent stays null until this
        // has run.
        return MainMenu = new MainMenuX(this);
    }

    public override GameComponentParams CreateComponentParams(EntityParams parentParams)
    {
        return CreateComponentParams<MainMenuParams>(parentParams);
    }

    public override GameComponentX GameComponent
    {
        get { return MainMenu; }
    }
}
