/*
 * Runs a popup with a scale-in tween that reports to PopPackageLogic when the tween ends. Init
 * must run before Show or either Invoke_ method, because it stores the logic reference and
 * registers the tween callback.
 */
using UnityEngine;

public class SuperPackageTip : MonoBehaviour 
{
    private PopPackageLogic popPackageLogic;
    [SerializeField] private TweenScale superPackageTween;
    //包裹已经使用过的显示
    public GameObject[] SuperPackageGet;

    public UILabel RMBNumber;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        // EventDelegate.Set replaces any earlier onFinished handlers, so calling Init more than
        // once still leaves a single callback.
        EventDelegate.Set(superPackageTween.onFinished, delegate {
            popPackageLogic.CallBack_RefreshUI(this.gameObject);
        });
    }
    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
        if (_state)
        {
            // Rewinding before playing lets each Show replay the scale-in from the start.
            superPackageTween.ResetToBeginning();
            superPackageTween.PlayForward();
        }
        
    }

    /// <summary>
    /// The array needs at least two entries, and its first two are always set to opposite states.
    /// </summary>
    public void ShowPackageGet(bool _state)
    {
        //已经领取状态
        SuperPackageGet[0].SetActive(_state);
        //未领取状态
        SuperPackageGet[1].SetActive(!_state);
    }

    public void Invoke_CloseSuperPackage()
    { 
        popPackageLogic.Invoke_CloseSuperPackage();
    }
    public void Invoke_BuySuperPackage()
    {
        PayManager.m_pIns.Invoke_BuySuperPackage();
    }

    private void Start()
    {
        judgmentSystemAndUpdateShow();
    }

    private void judgmentSystemAndUpdateShow()
    {
       
    }
}
