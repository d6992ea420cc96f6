// Stand-in for the NGUI library: the tweens (TweenAlpha, TweenRotation), the sprites
// (UIBasicSprite, UI2DSprite) and UICamera.mainCamera, with only the members this project calls.
// A tween moves its value over `duration` seconds of simulated time; its end value is applied
// when the time is up.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float factor;
    int direction;

    public void PlayForward() => direction = 1;
    public void PlayReverse() => direction = -1;

    public void ResetToBeginning()
    {
        factor = 0f;
        Apply(0f);
    }

    void Update()
    {
        if (direction == 0) return;
        factor = Math.Clamp(factor + direction * Time.deltaTime / Math.Max(duration, 1e-4f), 0f, 1f);
        Apply(factor);
        if (factor == 0f || factor == 1f) direction = 0;
    }

    protected abstract void Apply(float f);
}

public class TweenAlpha : UITweener
{
    public float from = 0f, to = 1f;

    protected override void Apply(float f)
    {
        var a = from + (to - from) * f;
        var ui = GetComponent<UIBasicSprite>();
        if (ui != null) { var c = ui.color; c.a = a; ui.color = c; }
        var sr = GetComponent<SpriteRenderer>();
        if (sr != null) { var c = sr.color; c.a = a; sr.color = c; }
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void Apply(float f) => transform.localEulerAngles = Vector3.Lerp(from, to, f);
}

public class UIBasicSprite : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
}

public class UI2DSprite : UIBasicSprite { }

public static class UICamera
{
    public static Camera mainCamera => Camera.main;
}
