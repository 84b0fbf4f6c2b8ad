// Stand-in for NGUI (global namespace): widgets keep their values; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of text lines, oldest first.
/// </summary>
public class UITextList : MonoBehaviour
{
    readonly List<string> lines = new List<string>();

    public void Add(string text)
    {
        lines.Add(text);
    }

    public void Clear()
    {
        lines.Clear();
    }
}

public class UIWidget : MonoBehaviour
{
}

public class UISprite : UIWidget
{
}

public class UIGrid : MonoBehaviour
{
}

public class UITable : MonoBehaviour
{
}
