/*
 * Keeps one LevelStory component per level id, each on its own new GameObject, and records which
 * stories have been played in local storage. GetCurLeveStory creates a story on first request and
 * after that reuses and resets the stored one. Ids and components live in two parallel lists that
 * share indexes. The StoryLvConfig CSV is loaded once and read by ContainStory.
 */
using System.Collections.Generic;
using UnityEngine;



public class LevelStoryManager
{
    #region 保护和私有成员

    /// <summary>
    /// 关卡剧情
    /// </summary>
    private IList<StoryLvConfig> storyLvConfigLst;

    /// <summary>
    /// 当前关卡
    /// </summary>
    private LevelStory curLevelStory;

    /// <summary>
    /// 关卡剧情id list
    /// </summary>
    private IList<int> levelStoryIdLst;

    /// <summary>
    /// 关卡剧情list
    /// </summary>
    private IList<LevelStory> levelStoryLst;

    /// <summary>
    /// 是否允许同时记录多个关卡状态
    /// </summary>
    private bool allowMultiLevelStoryState = true;
    #endregion

    /// <summary>
    /// 构造方法
    /// </summary>
    private LevelStoryManager()
    {
        // Both lists start empty and are only ever appended to together, keeping their indexes in
        // step.
        this.levelStoryLst = new List<LevelStory>();
        this.levelStoryIdLst = new List<int>();
    }

    /// <summary>
    /// 关卡剧情list
    /// </summary>
    public IList<StoryLvConfig> StoryLvConfigLst
    {
        get
        {
            if (null == storyLvConfigLst)
            {
                storyLvConfigLst = CSVTools.LoadAndAnalyse<StoryLvConfig>("CSV/StoryLvConfig");
            }
            return storyLvConfigLst;
        }
    }

    /// <summary>
    /// 当前levelIndex上是否有StoryLevel
    /// </summary>
    /// <param name="_levelIndex"></param>
    /// <returns></returns>
    public bool ContainStory(int _levelIndex)
    {
        // _levelIndex indexes the config rows; a story exists there only when the row's HasStory
        // is 1.
        return StoryLvConfigLst.Count > _levelIndex && StoryLvConfigLst[_levelIndex].HasStory == 1;
    }

    /// <summary>
    /// 获取StroyLevel对象
    /// </summary>
    /// <param name="_levelId"></param>
    /// <returns></returns>
    public LevelStory GetCurLeveStory(int _levelId)
    {
        // On the first request the id and the component are appended at the same index, and the
        // new story is returned without calling Reset.
        if (!levelStoryIdLst.Contains(_levelId))
        {
            levelStoryIdLst.Add(_levelId);
            GameObject obj = new GameObject("StoryLv" + _levelId);
            LevelStory levelStory = obj.AddComponent<LevelStory>();
            levelStory.Init(_levelId);
            curLevelStory = levelStory;
            levelStoryLst.Add(levelStory);
            return curLevelStory;
        }

        // Finds the id's position to pick the matching component. The Contains check above
        // guarantees a match, so the default of 0 is never used.
        int levelIndex = 0;
        for (int i = 0; i < levelStoryIdLst.Count; i++)
        {
            if (levelStoryIdLst[i] == _levelId)
            {
                levelIndex = i;
                break;
            }
        }

        curLevelStory = levelStoryLst[levelIndex];
        curLevelStory.Reset();//如果此LEVEL之前有特殊重置, 在LEVEL开始游戏时调用

        return curLevelStory;
    }

    /// <summary>
    /// 记录游戏
    /// </summary>
    /// <param name="_levelId"></param>
    public void RecordPlay(int _levelId)
    {
        if (!allowMultiLevelStoryState)
        {
            return;
        }
        // Both methods use the key "LevelPaly" plus the id, for example "LevelPaly3" for id 3.
        // allowMultiLevelStoryState is never changed in this class, so the flag is always read and
        // written.
        LocalInfoLogic.m_pIns.SetInt("LevelPaly" + _levelId, 1);
    }

    /// <summary>
    /// 查询关卡剧情是否播放过
    /// </summary>
    /// <param name="_levelId"></param>
    /// <returns></returns>
    public bool IsLevelPlayed(int _levelId)
    {
        if (!allowMultiLevelStoryState)
        {
            return false;
        }
        return LocalInfoLogic.m_pIns.GetInt("LevelPaly" + _levelId, 0) == 1;
    }
}
