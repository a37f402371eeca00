using UnityEngine;

/// <summary>
/// "Answer once more for a candy?" question of the quiz. With no candy it offers to buy some, which
/// the quiz panel does on yes.
/// </summary>
public class MoreAnswerChanceTip : MonoBehaviour
{
    [SerializeField] private UILabel gemNumTxt;
    [SerializeField] private GameObject gemEnoughObj;
    [SerializeField] private GameObject gemNotEnoughObj;

    public void Show(int _gemNum)
    {
        gemNumTxt.SetText(_gemNum);
        // One more answer costs one candy.
        gemEnoughObj.SetActive(_gemNum >= 1);
        gemNotEnoughObj.SetActive(_gemNum < 1);
        gameObject.SetActive(true);
    }

    public void Invoke_MoreAnswerChanceYes()
    {
        gameObject.SetActive(false);
        QuestionPanelLogic.m_pIns.Invoke_MoreAnswerChanceYes();
    }

    public void Invoke_MoreAnswerChanceNo()
    {
        gameObject.SetActive(false);
        QuestionPanelLogic.m_pIns.Invoke_MoreAnswerChancNo();
    }
}
