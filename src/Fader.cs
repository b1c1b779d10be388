using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Full-screen fade. Each call queues a fade and returns the Fader, so calls chain; a queued fade
/// starts when the one before it ends.
/// </summary>
public class Fader : MonoBehaviour
{
    public static Fader Instance;

    [Header("UI Elements")]
    public CanvasGroup Fade_Screen;

    readonly Queue<(float alpha, float time)> fades = new Queue<(float alpha, float time)>();

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if(fades.Count == 0)
        {
            return;
        }
        var fade = fades.Peek();
        Fade_Screen.alpha = Mathf.MoveTowards(Fade_Screen.alpha, fade.alpha, Time.deltaTime / fade.time);
        if(Fade_Screen.alpha == fade.alpha)
        {
            fades.Dequeue();
        }
    }

    /// <summary>Brings the screen to black over time seconds.</summary>
    public Fader FadeIn(float time)
    {
        fades.Enqueue((1, time));
        return this;
    }

    /// <summary>Brings the view back over time seconds.</summary>
    public Fader FadeOut(float time)
    {
        fades.Enqueue((0, time));
        return this;
    }
}
