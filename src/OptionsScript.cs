/*
 * Binds an OptionsDef to a runtime OptionsX created through the base-class hooks. Button clicks
 * and slider changes on this object are forwarded unchanged to that OptionsX.
 */
using TelriFen;
using TelriFen.Client;
using UnityEngine;

public class OptionsScript : GameComponentScriptBase
{
    public OptionsDef OptionsDef;
    public OptionsX Options;
    private float val;
    public override GameComponentDef GameComponentDef
    {
        get { return OptionsDef; }
    }

    public override GameComponentX CreateGameComponent(EntityX entity)
    {
        return Options = new OptionsX(this);
    }

    public override GameComponentParams CreateComponentParams(EntityParams parentParams)
    {
        return CreateComponentParams<OptionsParams>(parentParams);
    }

    public override GameComponentX GameComponent
    {
        get { return Options; }
    }

    /// <summary>
    /// Options is assigned only in CreateGameComponent, so this and OnSliderChange need that call
    /// to have happened first.
    /// </summary>
    public void OnClick()
    {
        Options.OnClick();
    }

    public void OnSliderChange()
    {
        Options.OnSliderChange();
    }
}
