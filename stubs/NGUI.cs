// Stand-in for the NGUI 3 widgets, tweens and layout that the game's panels use: each keeps the
// state the game sets and reads; nothing is drawn or animated.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100, height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = Math.Clamp(value, 0f, 1f); }
    }

    // Native size comes from the art, which is missing here: the size stays as it is.
    public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UI2DSprite : UIWidget
{
    private float fill = 1;

    public float fillAmount
    {
        get { return fill; }
        set { fill = Math.Clamp(value, 0f, 1f); }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIProgressBar : MonoBehaviour
{
    private float progress;

    public float value
    {
        get { return progress; }
        set { progress = Math.Clamp(value, 0f, 1f); }
    }
}

public class UITweener : MonoBehaviour
{
    public void PlayForward() { enabled = true; }

    // Rewinds to the start; with nothing animated there is no state to rewind.
    public void ResetToBeginning() { }
}

public class TweenScale : UITweener { }
public class TweenPosition : UITweener { }
public class TweenRotation : UITweener { }

public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
}

public class UIDragObject : MonoBehaviour { }
public class UI2DSpriteAnimation : MonoBehaviour { }

public class UITable : MonoBehaviour
{
    public float cellWidth = 100;

    // Lays the children out in one row, left to right.
    public void Reposition()
    {
        for (int i = 0; i < transform.children.Count; i++)
            transform.GetChild(i).position = transform.position + Vector3.right * (i * cellWidth);
    }
}
