using System;
using UnityEngine;

/// <summary>
/// One answer button of the quiz panel. The panel fills it with an option's text and whether it
/// is the right one; a click reports the choice back.
/// </summary>
public class QuesOptionsLogic : MonoBehaviour
{
    public UILabel OptionTxt;

    private bool isRight;

    public void SetOption(string _content, bool _isRight)
    {
        isRight = _isRight;
        ExMethod.SetText(OptionTxt, _content);
    }

    public void Invoke_Choose()
    {
        // The button's slot in the panel's QuestionOption list gives its letter: slot 0 is A.
        int _slot = Array.IndexOf(QuestionPanelLogic.m_pIns.QuestionOption, this);
        QuestionPanelLogic.m_pIns.MakeChoice((FourOptions)(_slot + 1), isRight);
    }
}
