/*
 * Runs a popup that shows daily reward counts for three chip types and tells PopPackageLogic when
 * it closes. Init must supply that logic before the popup is closed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VipDailyGetAwardTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;
    public UILabel[] DailyGetAwardNums_Text;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        this.popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
    }

    public void Invoke_CloseDailyGetAwardPanel()
    {
        this.popPackageLogic.Invoke_CloseDailyGetAwardPanel();
        this.gameObject.SetActive(false);
    }

    public void ShowVipAward(IDictionary<ChipType, int> _map)
    {
        // The map must contain all three keys. A missing key throws KeyNotFoundException before
        // the popup is shown.
        ExMethod.SetText(this.DailyGetAwardNums_Text[0], _map[ChipType.IBPlane]);
        ExMethod.SetText(this.DailyGetAwardNums_Text[1], _map[ChipType.IBMoreHP]);
        ExMethod.SetText(this.DailyGetAwardNums_Text[2], _map[ChipType.IBDash]);
        this.gameObject.SetActive(true);
    }
}
