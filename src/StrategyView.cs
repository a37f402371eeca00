using UnityEngine;

/// <summary>
/// The offer parts of a purchase window, one per gift strategy (A, B, C, and the MM carrier's),
/// with the finger hint and the text of the B/C button.
/// </summary>
public class StrategyView : MonoBehaviour
{
    [SerializeField]
    protected Animation fingerAnim;
    [SerializeField]
    protected GameObject strategyA;
    [SerializeField]
    protected GameObject strategyB;
    [SerializeField]
    protected GameObject strategyC;
    [SerializeField]
    protected GameObject strategyMM;
    [SerializeField]
    protected UILabel strategyBCBtnTxt;

    /// <summary>
    /// Shows the part of the strategy (the MM part on the MM carrier). An automatic pop-up with no
    /// offer hides the whole view; opened by hand, no offer (None or X) shows part A.
    /// </summary>
    public virtual void InitView(GIFT_STATE_TYPE _strategyState, bool _fingerGuid, bool _autoPop)
    {
        fingerAnim.gameObject.SetActive(_fingerGuid);
        bool _mm = Singleton<GameRunningInfo>.Instance.EnableMM;
        strategyMM.SetActive(_mm);
        if (_mm)
        {
            strategyA.SetActive(false);
            strategyB.SetActive(false);
            strategyC.SetActive(false);
        }
        else if (_autoPop && _strategyState == GIFT_STATE_TYPE.None)
        {
            gameObject.SetActive(false);
        }
        else
        {
            bool _noOffer = _strategyState == GIFT_STATE_TYPE.None || _strategyState == GIFT_STATE_TYPE.X;
            strategyA.SetActive(_strategyState == GIFT_STATE_TYPE.A || (!_autoPop && _noOffer));
            strategyB.SetActive(_strategyState == GIFT_STATE_TYPE.B);
            strategyC.SetActive(_strategyState == GIFT_STATE_TYPE.C);
        }
        strategyBCBtnTxt.SetText(_strategyState == GIFT_STATE_TYPE.B ? "确  定" : _strategyState == GIFT_STATE_TYPE.C ? "立即领取" : "立即购买");
    }
}
