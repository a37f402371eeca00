/*
 * Sets up a strategy view: it chooses which of the MM, A, B and C panels is visible and what the
 * shared button says. InitView decides from the global EnableMM flag, the gift state and whether
 * the prompt opened automatically, then gets the button text from getStrategyTxt. Subclasses can
 * override getStrategyTxt to change the wording without touching the panel rules.
 */
using UnityEngine;

public class SuitStrategyView : StrategyView
{
    [SerializeField]
    protected UILabel strategyEnoughBtnTxt;
    [SerializeField]
    protected Animation fingerEnoughAnim;

    /// <summary>
    /// EnableMM takes priority over the gift state. With it on, only the MM panel shows, whatever
    /// _strategyState is.
    /// </summary>
    public override void InitView(GIFT_STATE_TYPE _strategyState, bool _fingerGuid, bool _autoPop)
    {        
        this.fingerAnim.gameObject.SetActive(_fingerGuid);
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
                // An auto-opened prompt with no gift state hides the whole view. The button text
                // below is still written.
                if (_strategyState == GIFT_STATE_TYPE.None) this.gameObject.SetActive(false);
                else
                {
                    this.strategyA.SetActive(_strategyState == GIFT_STATE_TYPE.A);
                    this.strategyB.SetActive(_strategyState == GIFT_STATE_TYPE.B);
                    this.strategyC.SetActive(_strategyState == GIFT_STATE_TYPE.C);
                }
            }
            else
            {
                // When opened manually, state X falls back to the A panel, and None shows no
                // panel.
                this.strategyA.SetActive(_strategyState == GIFT_STATE_TYPE.A || _strategyState == GIFT_STATE_TYPE.X);
                this.strategyB.SetActive(_strategyState == GIFT_STATE_TYPE.B);
                this.strategyC.SetActive(_strategyState == GIFT_STATE_TYPE.C);
            }
        }
        string strategyTxt = this.getStrategyTxt(_strategyState);
        this.strategyBCBtnTxt.SetText(strategyTxt);
        // The font size is 30 with EnableMM on and 38 otherwise.
        this.strategyBCBtnTxt.fontSize = GameRunningInfo.Instance.EnableMM ? 30 : 38;
        this.strategyEnoughBtnTxt.SetText("立即购买");
        this.fingerEnoughAnim.gameObject.SetActive(false);
    }

    protected virtual string getStrategyTxt(GIFT_STATE_TYPE _strategyState)
    {
        // EnableMM overrides the state. Any state other than B or C, including None and X, gets
        // the same text as A.
        if(GameRunningInfo.Instance.EnableMM) return "立即购买";
        if(_strategyState == GIFT_STATE_TYPE.A) return "立即购买";
        if (_strategyState == GIFT_STATE_TYPE.B) return "确  定";
        if (_strategyState == GIFT_STATE_TYPE.C) return "立即领取";

        return "立即购买";
    }
}
