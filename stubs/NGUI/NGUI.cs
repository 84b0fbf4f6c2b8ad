// Stand-in for NGUI (global namespace): widgets keep their values and nothing is drawn. Tweens
// move their values over real (unscaled) time, UICamera.Click delivers a click as NGUI does, and a
// slider tells its eventReceiver of a new value as NGUI does.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    public int depth { get; set; }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
}

public class UISprite : UIWidget
{
    float fill = 1;

    public string spriteName { get; set; } = "";

    /// <summary>
    /// Clamped to 0..1.
    /// </summary>
    public float fillAmount
    {
        get { return fill; }
        set { fill = value < 0 ? 0 : (value > 1 ? 1 : value); }
    }
}

public class UIPanel : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
}

public class UIAnchor : MonoBehaviour
{
}

public class UIGrid : MonoBehaviour
{
}

public class UITable : MonoBehaviour
{
}

public class UISlider : MonoBehaviour
{
    float rawValue = 1;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";

    /// <summary>
    /// A change of value is sent to functionName on the scripts of eventReceiver, when set.
    /// </summary>
    public float sliderValue
    {
        get { return rawValue; }
        set
        {
            if (value == rawValue)
                return;
            rawValue = value;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                Engine.SendToObject(eventReceiver, functionName, value);
        }
    }
}

/// <summary>
/// A list of text lines, oldest first.
/// </summary>
public class UITextList : MonoBehaviour
{
    readonly List<string> lines = new List<string>();

    /// <summary>
    /// What the list shows, for the host to print.
    /// </summary>
    public IEnumerable<string> Lines { get { return lines; } }

    public void Add(string text)
    {
        lines.Add(text);
    }

    public void Clear()
    {
        lines.Clear();
    }
}

public static class NGUITools
{
    public static void SetActiveSelf(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}

/// <summary>
/// Moves a value from "from" to "to" over duration seconds of real time while enabled, then
/// disables itself.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    float factor;
    bool forward = true;

    /// <summary>
    /// Plays forward (from to to) or backward from where the tween is now.
    /// </summary>
    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    internal void Restart()
    {
        factor = 0;
        forward = true;
        enabled = true;
        if (duration <= 0)
            Update();
    }

    void Update()
    {
        factor += duration > 0 ? Time.realDeltaTime / duration : 1;
        if (factor > 1)
            factor = 1;
        Sample(forward ? factor : 1 - factor);
        if (factor >= 1)
        {
            factor = 0;
            enabled = false;
        }
    }

    protected abstract void Sample(float t);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    /// <summary>
    /// Moves the object's local position from where it is to pos over duration seconds.
    /// </summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.duration = duration;
        tween.Restart();
        return tween;
    }

    protected override void Sample(float t)
    {
        transform.localPosition = Vector3.Lerp(from, to, t);
    }
}

/// <summary>
/// Turns between two sets of Euler angles, in degrees.
/// </summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float t)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, t));
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float t)
    {
        transform.localScale = Vector3.Lerp(from, to, t);
    }
}

/// <summary>
/// The host's touch on the user interface: a click sends OnClick to the scripts of the object
/// under it, as NGUI's camera does.
/// </summary>
public static class UICamera
{
    public static void Click(GameObject target)
    {
        Engine.SendToObject(target, "OnClick", null);
    }
}
