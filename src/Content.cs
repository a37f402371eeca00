using System;



/// <summary>
/// One dialogue step: the speaker, the screen side, the text, the action run when the player
/// advances, and the panel's target Y.
/// </summary>
public struct Content
{
    /// <summary>
    /// 角色类型
    /// </summary>
	public Role RoleType;

    /// <summary>
    /// 对话方向， true-左，false-右
    /// </summary>
	public bool Direction;

    /// <summary>
    /// 对话内容
    /// </summary>
	public string TalkStr;

    /// <summary>
    /// 委托事件
    /// </summary>
	public Action NextAction;

    /// <summary>
    /// y坐标
    /// </summary>
    public float PosY;
    /// <summary>
    /// 构造符
    /// </summary>
    /// <param name="_type">对话角色</param>
    /// <param name="_dir">对话方向</param>
    /// <param name="_str">对话内容</param>
    /// <param name="_action">引导之后的操作</param>
    /// <param name="_posY">y坐标</param>
    public Content(Role _type, bool _dir, string _str, Action _action = null, float _posY = 322)
    {
        RoleType = _type;
        Direction = _dir;
        TalkStr = _str;
        PosY = _posY;
        NextAction = _action;
    }

    /// <summary>
    /// 构造符
    /// </summary>
    /// <param name="_content">对话内容类型</param>
    /// <param name="_action">引导之后的操作</param>
    /// <param name="_posY">y坐标</param>
    public Content(TutroailDialogContnet _content, Action _action = null, float _posY = 322)
    {
        RoleType = _content.DialogRoleType;
        // Direction is true for the left side, so a right-side line gives false.
        Direction = !_content.IsRight;
        TalkStr = _content.DialogContent;
        PosY = _posY;
        NextAction = _action;
    }


    /// <summary>
    /// 构造符
    /// </summary>
    /// <param name="_content">对话内容类型</param>
    /// <param name="_action">引导之后的操作</param>
    public Content(TutorialDialogContent _content, Action _action = null)
    {
        RoleType = _content.DialogRoleType;
        // An IsRight of 0 becomes Direction true. Any other value gives false.
        Direction = _content.IsRight == 0 ? true : false;
        TalkStr = _content.DialogContent;
        // Y comes from the data row here, instead of the 322 default used by the other
        // constructors.
        PosY = _content.DialogPosY;
        NextAction = _action;
    }
}
