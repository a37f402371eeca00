using UnityEngine;

/// <summary>
/// The waiting animation shown while a request is answered; with the mask, the screen behind it
/// takes no touches.
/// </summary>
public class RequestCacheAnim : MonoBehaviour
{
    [SerializeField]
    private GameObject maskObj;

    public void ShowRequestCacheAnim(bool _state, bool _needMask)
    {
        gameObject.SetActive(_state);
        maskObj.SetActive(_state && _needMask);
    }
}
