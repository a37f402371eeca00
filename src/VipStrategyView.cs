/*
 * Sets up the strategy panels and button text of a VIP prompt. It follows rules close to those in
 * SuitStrategyView, but hides every A, B and C panel, the MM panel and the guide finger once the
 * VIP level is at its maximum. It also picks the button text from the current VIP level.
 */
using UnityEngine;

public class VipStrategyView : StrategyView
{
    /// <summary>
    /// This method has extra parameters, so it is an overload and not an override of the base
    /// InitView.
    /// </summary>
    public void InitView(GIFT_STATE_TYPE _strategyState, bool _fingerGuid, bool _autoPop, VipRunningData _vipInfo, bool _isTutorialEnable)
    {
        // The finger shows only when guidance is requested, the level is below maximum and the
        // tutorial is off.
        this.fingerAnim.gameObject.SetActive(_fingerGuid && !_vipInfo.IsMaxVipLevel && !_isTutorialEnable);
        if (GameRunningInfo.Instance.EnableMM)
        {
            this.strategyMM.SetActive(true);
            this.strategyA.SetActive(false);
            this.strategyB.SetActive(false);
            this.strategyC.SetActive(false);
        }
        else
        {
            this.strategyMM.SetActive(false);
            if (_autoPop)
            {
                if (_strategyState == GIFT_STATE_TYPE.None) this.gameObject.SetActive(false);
                else
                {
                    this.strategyA.SetActive(_strategyState == GIFT_STATE_TYPE.A && !_vipInfo.IsMaxVipLevel);
                    this.strategyB.SetActive(_strategyState == GIFT_STATE_TYPE.B && !_vipInfo.IsMaxVipLevel);
                    this.strategyC.SetActive(_strategyState == GIFT_STATE_TYPE.C && !_vipInfo.IsMaxVipLevel);
                }
            }
            else
            {
                // In a manual open, None falls back to the A panel, whereas SuitStrategyView sends
                // X there instead.
                this.strategyA.SetActive((_strategyState == GIFT_STATE_TYPE.A || _strategyState == GIFT_STATE_TYPE.None) && !_vipInfo.IsMaxVipLevel);
                this.strategyB.SetActive(_strategyState == GIFT_STATE_TYPE.B && !_vipInfo.IsMaxVipLevel);
                this.strategyC.SetActive(_strategyState == GIFT_STATE_TYPE.C && !_vipInfo.IsMaxVipLevel);
            }
        }
        string strategyTxt = this.getStrategyTxt(_strategyState, _vipInfo.CurVipLevel);
        this.strategyBCBtnTxt.SetText(strategyTxt);
        // The font size is 19 with EnableMM on and 22 otherwise.
        this.strategyBCBtnTxt.fontSize = GameRunningInfo.Instance.EnableMM ? 19 : 22;
        // This runs after the branches above, so the MM panel is hidden at maximum level even with
        // EnableMM on.
        if (_vipInfo.IsMaxVipLevel) this.strategyMM.SetActive(false);
    }

    private string getStrategyTxt(GIFT_STATE_TYPE _strategyState, int _vipLevel)
    {
        // Levels 0 to 2 get text based on the state. Any other level, including negative ones,
        // gets the fixed text returned last. Example: level 3 in state C still returns that fixed
        // text.
        if (_vipLevel >= 0 && _vipLevel <= 2)
        {
            if(GameRunningInfo.Instance.EnableMM) return "购买";
            if (_strategyState == GIFT_STATE_TYPE.A) return "购买";
            if (_strategyState == GIFT_STATE_TYPE.B) return "确定";
            if (_strategyState == GIFT_STATE_TYPE.C) return "领取";
            return "购买";
        }
        return "顶级";
    }

    public void HideGuidFinger()
    {
        this.fingerAnim.gameObject.SetActive(false);
    }
}
