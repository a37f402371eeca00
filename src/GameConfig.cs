/*
 * Stores the language choice beside the base sound and tutorial settings, raising a callback and
 * saving its name locally on each real change.
 */
using System;
using System.Xml.Schema;
using UnityEngine;

public class GameConfig : SimpleGameConfigBase
{
    LANGUAGE_TYPE languageType;
    public LANGUAGE_TYPE LanguageType
    {
        get => languageType;
        private set
        {
            // Equal values skip both the callback and the save.
            if(languageType != value)
            {
                languageType = value;
                OnLanguageTypeChange(value);
                LocalInfoLogic.m_pIns.SetString("LanguageType", value.ToString());
            }
        }
    }
    public void SetLanguageType(LANGUAGE_TYPE _lenguageType)
    {
        LanguageType = _lenguageType;
    }
    public Action<LANGUAGE_TYPE> OnLanguageTypeChange = (a) => { };

    public GameConfig(LANGUAGE_TYPE _languageType = LANGUAGE_TYPE.CHINESE,
        bool _musicState = false, bool _soundState = false, bool _tutorialState = false) :
        base(_musicState, _soundState, _tutorialState)
    {
        // Only the no-op callback exists yet; a value equal to the field's default saves nothing.
        LanguageType = _languageType;
    }
}
