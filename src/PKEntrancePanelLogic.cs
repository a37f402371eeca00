using LitJson;
using MyTools;
using UnityEngine;

/// <summary>
/// The PK entrance: the four rooms (models 1 to 4) with the free entries left today (by VIP
/// level), and the bracket under way. Choosing a room opens its bracket.
/// </summary>
public class PKEntrancePanelLogic : BaseWin
{
    private static PKEntrancePanelLogic _pIns = null;
    public static PKEntrancePanelLogic m_pIns
    {
        get
        {
            // Registering the panel makes it and runs Awake, which sets _pIns.
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.PKENTERANCEPANEL);
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }

    public UILabel Room1FreeTxt;
    public UILabel Room2FreeTxt;
    public UILabel Room3FreeTxt;
    public UILabel Room4FreeTxt;

    /// <summary>
    /// The bracket under way: its room's cup and its round.
    /// </summary>
    public GameObject ProgressRoot;
    public UISprite ProgressIcon;
    public UILabel ProgressTxt;

    /// <summary>
    /// The PK lottery: the tickets held of each kind, and what the last draw gave or why it was
    /// refused.
    /// </summary>
    public UILabel CuTicketTxt;
    public UILabel AgTicketTxt;
    public UILabel AuTicketTxt;
    public UILabel LotteryResultTxt;

    void Awake()
    {
        m_pIns = this;
    }

    // Also when the panel comes in from elsewhere (registration, back from the bracket).
    void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// Before the panel comes in: PK mode, the free entries, and the bracket under way unless the
    /// iron-face package pops up first (closing it shows the progress).
    /// </summary>
    public void Init()
    {
        Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.PK_MODE;
        VipUpgradeRefreshFreeTimes();
        showTickets();
        if (!PopPackageLogic.m_pIns.IsShowPKIF)
        {
            ShowPKProgress();
        }
    }

    /// <summary>
    /// The free entries of each room, again (a VIP upgrade refills them).
    /// </summary>
    public void VipUpgradeRefreshFreeTimes()
    {
        VipRunningData _vip = Singleton<VipRunningData>.Instance;
        Room1FreeTxt.SetText(_vip.GetcurRoomCount(1));
        Room2FreeTxt.SetText(_vip.GetcurRoomCount(2));
        Room3FreeTxt.SetText(_vip.GetcurRoomCount(3));
        Room4FreeTxt.SetText(_vip.GetcurRoomCount(4));
    }

    /// <summary>
    /// Shows the bracket under way (room cup, "第N轮" counted from the first match); hidden when
    /// there is none.
    /// </summary>
    public void ShowPKProgress()
    {
        PKLogic.ProgressInfo _progress = PKLogic.m_pIns.PKProgressInfoObj;
        ProgressRoot.SetActive(_progress != null);
        if (_progress != null)
        {
            ProgressIcon.spriteName = IconTool.GetChampionIconName(_progress.CurModelID, string.Empty);
            ProgressTxt.SetText("第" + (PKLogic.FIRST_TURN - _progress.TurnID + 1) + "轮");
        }
    }

    /// <summary>
    /// A PK run starts: it uses one free entry of its room when one is left.
    /// </summary>
    public void PKSet()
    {
        Singleton<VipRunningData>.Instance.CanEnterPKRoomFree(PKLogic.m_pIns.PKProgressInfoObj.CurModelID);
        VipUpgradeRefreshFreeTimes();
    }

    /// <summary>
    /// A room is chosen: its bracket under way goes on, or a new one starts.
    /// </summary>
    public void Invoke_EnterRoom(int _modelID)
    {
        PKRoomInfo _room;
        if (PKLogic.m_pIns.PKProgressInfoObj != null && PKLogic.m_pIns.PKProgressInfoObj.CurModelID == _modelID)
        {
            _room = PKLogic.m_pIns.CurRoomInfo;
        }
        else
        {
            _room = PKLogic.m_pIns.EnterRoom(_modelID);
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.PKTREEVIEWPANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKENTERANCEPANEL);
        PKTreeViewPanelLogic.m_pIns.SetAndInit(_room, false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    private void showTickets()
    {
        PKLotteryManager _lottery = Singleton<PKLotteryManager>.Instance;
        CuTicketTxt.SetText(_lottery.GetPKLotteryNumber(TICKET_TYPE.Cu));
        AgTicketTxt.SetText(_lottery.GetPKLotteryNumber(TICKET_TYPE.Ag));
        AuTicketTxt.SetText(_lottery.GetPKLotteryNumber(TICKET_TYPE.Au));
    }

    /// <summary>
    /// Draws the lottery with a ticket of _type: refused without a ticket or with no draw left
    /// today; otherwise the server draws, the ticket and a draw are spent and the award is taken.
    /// </summary>
    public void Invoke_PKLottery(TICKET_TYPE _type)
    {
        PKLotteryManager _lottery = Singleton<PKLotteryManager>.Instance;
        int _can = _lottery.CanPKLotteryOnce(_type);
        if (_can != 1)
        {
            LotteryResultTxt.SetText(_can == -1 ? "奖券不足" : "今日抽奖次数已用完");
            return;
        }
        Singleton<ServerLogic>.Instance.PKSlot(_type, _reply =>
        {
            JsonData _json = JsonMapper.ToObject(_reply.Split('|')[1]);
            ChipType _award = _json["award_type"].ToString().Convert2EnumType<ChipType>();
            int _count = int.Parse(_json["award_count"].ToString());
            _lottery.PKLotteryOnce(_type);
            GameRunningData.m_pIns.AcceptReward(_award, _count);
            LotteryResultTxt.SetText(_award.GetDesc() + "x" + _count);
            showTickets();
        }, _error => LotteryResultTxt.SetText(_error));
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BringLastPanelIn()
    {
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
