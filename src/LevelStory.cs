using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class LevelStory : LevelStoryBase
{
    #region 接口方法
    /// <summary>
    /// 初始化关卡剧情对话
    /// </summary>
    /// <param name="_levelId"></param>
    public void Init(int _levelId)
    {
        // Must run before ContentLst is first read. For example, level 3 loads CSV/StoryLv3.
        this.contentFileName = "StoryLv" + _levelId;
    }
    public override List<Content> ContentLst
    {
        get
        {
            if (null == contentLst)
            {
                IList<TutorialDialogContent> lst = CSVTools.LoadAndAnalyse<TutorialDialogContent>("CSV/" + contentFileName);
                contentLst = new List<Content>();
                int i = 0;
                // Adds every row but the last, each showing the next, then the last one after the
                // loop, which ends the story. The file needs at least one row, because lst[0] is
                // read either way.
                for (i = 0; i < lst.Count - 1; i++)
                {
                    int next = i + 1;
                    contentLst.Add(new Content(lst[i], () => ShowStep(next)));
                }
                contentLst.Add(new Content(lst[i], EndStory));
            }
            return contentLst;
        }
    }
    #endregion
}
