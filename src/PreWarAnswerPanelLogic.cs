using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene script: the one-question quiz. With a revive answer chance, the dead hero gets one
/// question and the right answer revives (the chance is spent on entering); before a run the magic
/// box asks one, and the right answer draws its items. A wrong answer closes the quiz.
/// </summary>
public class PreWarAnswerPanelLogic : MonoBehaviour
{
    public static PreWarAnswerPanelLogic m_pInstance = null;

    [SerializeField]
    private GameObject panelRoot;
    [SerializeField]
    private UILabel questionTxt;
    /// <summary>
    /// The options, one a line, numbered from 1.
    /// </summary>
    [SerializeField]
    private UILabel optionsTxt;

    private Question curQuestion;
    // What the right answer does.
    private System.Action onRight;

    void Awake()
    {
        m_pInstance = this;
        panelRoot.SetActive(false);
    }

    public void ReviveOnEnter()
    {
        GamePlayerPrefsData.Instance.SetReviveAnswerChanceValue(0);
        Ask(MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn);
    }

    /// <summary>
    /// Shows one random question; _onRight runs on the right answer.
    /// </summary>
    public void Ask(System.Action _onRight)
    {
        onRight = _onRight;
        curQuestion = QuestionManager.m_pIns.Config.RandomQuestions(1, 1)[0][0];
        questionTxt.SetText(curQuestion.QContent);
        string _options = string.Empty;
        for (int i = 0; i < curQuestion.QOptionInfo.GetCount(); i++)
        {
            _options += (i > 0 ? "\n" : string.Empty) + (i + 1) + ". " + curQuestion.QOptionInfo[i];
        }
        optionsTxt.SetText(_options);
        panelRoot.SetActive(true);
    }

    /// <summary>
    /// The option chosen, counted from 0 as QAnswerIndex.
    /// </summary>
    public void Invoke_Answer(int _option)
    {
        panelRoot.SetActive(false);
        if (_option == curQuestion.QAnswerIndex)
        {
            SoundController.m_pIns.PlaySoundByName("Crecct");
            onRight();
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName("Wrong");
        }
    }
}
