using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene script holding the level tutorial of each tutorial stage, each on a child object: LV_1
/// (Level1Tutorial), LV_2 (Level2Tutorial, the forced upgrade steps 4 to 7 on the menus) and LV_5
/// (Level5Tutorial); and the story of level 1 that opens the tutorial (LevelStoryTutorial).
/// </summary>
public class LevelTutorialManager : MonoBehaviour
{
    public static LevelTutorialManager m_pIns = null;

    private IDictionary<TUTORIAL_STAGE, LevelTutorialBase> levelTutorialMap;

    /// <summary>
    /// The story before level 1: steps 0 to 2 on the menu start the level, steps 3 to 5 in it hand
    /// over to LV_1.
    /// </summary>
    public LevelStoryTutorial StoryTutorial { get; private set; }

    void Awake()
    {
        m_pIns = this;
        StoryTutorial = addTutorial<LevelStoryTutorial>();
        levelTutorialMap = new Dictionary<TUTORIAL_STAGE, LevelTutorialBase>()
        {
            { TUTORIAL_STAGE.LV_1, addTutorial<Level1Tutorial>() },
            { TUTORIAL_STAGE.LV_2, addTutorial<Level2Tutorial>() },
            { TUTORIAL_STAGE.LV_5, addTutorial<Level5Tutorial>() },
        };
    }

    private T addTutorial<T>() where T : LevelTutorialBase
    {
        GameObject _obj = new GameObject(typeof(T).Name);
        _obj.transform.parent = this.transform;
        return _obj.AddComponent<T>();
    }

    /// <summary>
    /// The tutorial of the stage; null for FINISH.
    /// </summary>
    public LevelTutorialBase GetCurLevelTutorial(TUTORIAL_STAGE _stage)
    {
        return levelTutorialMap.GetValueByKey(_stage);
    }
}
