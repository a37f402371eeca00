using UnityEngine;

/// <summary>
/// "No answers left today" notice of the quiz.
/// </summary>
public class NoAnswerChanceTip : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Invoke_HaveNoChanceOK()
    {
        gameObject.SetActive(false);
        QuestionPanelLogic.m_pIns.Invoke_HaveNoChanceOK();
    }
}
