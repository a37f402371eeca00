using UnityEngine;

/// <summary>
/// A hero pack popup. An automatic pop shows the "next time" button, one opened by hand the close
/// button.
/// </summary>
public abstract class HeroPackageTip : MonoBehaviour
{
    [SerializeField] protected GameObject closeBtnObj;
    [SerializeField] protected GameObject nextTimeBtnObj;

    public void Show(bool _state, bool _autoPop)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            closeBtnObj.SetActive(!_autoPop);
            nextTimeBtnObj.SetActive(_autoPop);
            SoundController.m_pIns.PlaySoundByName("LevelUp");
        }
    }
}
