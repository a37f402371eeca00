using UnityEngine;

/// <summary>
/// On the parent-child result panel: after EffectInterval seconds it shows the fireworks for the
/// upper player's win, or the fail effect.
/// </summary>
public class FireworkEffectBase : MonoBehaviour
{
    public float EffectInterval = 1f;

    public GameObject WinEffect;
    public GameObject FailEffect;

    private bool showWin;

    public virtual void ShowEffect(bool _win)
    {
        showWin = _win;
        WinEffect.SetActive(false);
        FailEffect.SetActive(false);
        CancelInvoke("playEffect");
        Invoke("playEffect", EffectInterval);
    }

    private void playEffect()
    {
        WinEffect.SetActive(showWin);
        FailEffect.SetActive(!showWin);
    }
}
