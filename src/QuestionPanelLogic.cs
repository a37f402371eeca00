/*
 * Runs a five-question timed quiz round on a UI panel and pays out its rewards. Update drives
 * three timers: a 20-second answer countdown, a pause before each question's options appear, and a
 * 2-second pause before the next question. answerNextQuestion, answerQuestion, MakeChoice and
 * showRightAnswer pass control around that loop. The field number counts questions from 1 and
 * rightNumber counts correct answers. After the fifth question, three or more correct answers open
 * a random reward box, and finishShow totals the round. Daily answer chances come from player
 * prefs, and extra rounds can be bought for one gem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class QuestionPanelLogic : BaseWin
{
	 /// <summary>
	 /// Set in Awake to the latest instance, which gives other scripts static access to the panel.
	 /// </summary>
	 public static QuestionPanelLogic m_pIns = null;
	
	[SerializeField]private UISprite bg;
	[SerializeField]private GameObject gemObj;
	[SerializeField]private GameObject coinObj;

	/// <summary>
	/// Indexed by QuestionState value minus one in ChangeQuestionStateShow, which leaves exactly
	/// one entry active.
	/// </summary>
	public GameObject[] QuestionThreeState;
	/// <summary>
	/// Indexed by AnswerState value minus one in changeAnswerStateShow.
	/// </summary>
	public GameObject[] AnswerTwoState;
	/// <summary>
	/// Slot i here lines up with QuestionOption[i], FourRight[i] and FourWrong[i], and init caches
	/// the sprites and buttons in this same order.
	/// </summary>
	public GameObject[] OptionsObj;
	public GameObject[] FourRight;
	public GameObject[] FourWrong;

	public UIProgressBar TimerCountDownPro;
	public UILabel TimerCountDownTxt;

	public Animation QuestionAnim_1;
	public Animation QuestionAnim_2;
	public Animation QuestionAnim_3;
	public Animation QuestionAnim_4;

	public QuesOptionsLogic[] QuestionOption;

	/// <summary>
	/// Kept in step with the shown view by ChangeQuestionStateShow. Invoke_Return asks for
	/// confirmation only while this is ANSWER.
	/// </summary>
	public QuestionState CurQuestionState = QuestionState.REGULATION;

	/// <summary>
	/// Reward of the current question, copied from questionMap by showThisQuestionAbout for
	/// display.
	/// </summary>
	private int thisQuestionScore;
	private int thisQuestionCoin;
	/// <summary>
	/// Round totals, zeroed by startAnswerReset and raised only on a correct answer. finishShow
	/// pays out totalCoin.
	/// </summary>
	private int totalScore = 0;
	private int totalCoin = 0;
	
	/// <summary>
	/// Set by showRightAnswer. Update then waits two seconds before it calls answerNextQuestion.
	/// </summary>
	private bool readyShowNextAnswer = false;
	private float currentWaitingNextAnswerTime = 0;

	/// <summary>
	/// Set by answerNextQuestion. Update waits 3 seconds before the first question and 1.5 seconds
	/// before later ones, then calls answerQuestion.
	/// </summary>
	private bool readyAnserQuestion = false;
	private float currentWaitingAnserTime = 0;
	/// <summary>
	/// Sprites and buttons of OptionsObj in matching order, filled by init and always written
	/// together by setSprite.
	/// </summary>
	private IList<UISprite> SpriteLst=null;
	private IList<UIButton> BtnLst=null;
	/// <summary>
	/// The countdown's length: answerQuestion resets timer to it, and the countdown text and bar
	/// divide by it.
	/// </summary>
	private  static int TIMECOUNT = 20;

	public UILabel RemainChance;
	//还丢失10次答题的提示窗口
	private NoAnswerChanceTip _noAnswerChanceTipObj; 
	//超出当前答题次数的提示窗口
	private MoreAnswerChanceTip _moreAnswerChanceTipObj;

	/// <summary>
	/// Reward box view, shown by GetBoxItem and hidden by Invoke_CloseOpenBox and OnDisable.
	/// </summary>
	public GameObject ItemBoxAnim;
	public GameObject RandomItemObj;
	public UISprite AddRandomItem;
	public UISprite RandomItem;
	public UILabel RandomItemName;
	public UILabel RandomItemNumber;
	public UILabel addRandomItemName;
	public UILabel addRandomItemNumber;
	public GameObject finishItemObj_Candy;
	public GameObject finishItemObj_RanItem;

	public bool BuyQuesChance=false;

	public UILabel QuestionLabel;
	/// <summary>
	/// Filled by RandomQuestions when question 1 starts. updateNextQuestion reads only its first
	/// inner list, at index number minus one.
	/// </summary>
	private IList<IList<Question>>  tQuestionLst = new List<IList<Question>>(); 
	
	private struct QuestionInfo
	{
		public int QID;
		public int Score;
		public int Coin;
		public string Title;
		public QuestionInfo(int _id, int _score, int _coin, string _title)
		{
			QID = _id;
			Score = _score;
			Coin = _coin;
			Title = _title;
		}
	}
	/// <summary>
	/// Keys are the question numbers 1 to 5 as counted by number. Lookups pass
	/// default(QuestionInfo) as the fallback, whose Score and Coin are 0 and whose Title is null.
	/// </summary>
	static readonly IDictionary<int, QuestionPanelLogic.QuestionInfo> questionMap = new Dictionary<int, QuestionPanelLogic.QuestionInfo>
	{
		{1, new QuestionPanelLogic.QuestionInfo(1, 100, 10, "第一题")},
		{2, new QuestionPanelLogic.QuestionInfo(2, 200, 30,  "第二题")},
		{3, new QuestionPanelLogic.QuestionInfo(3, 300, 50,  "第三题")},
		{4, new QuestionPanelLogic.QuestionInfo(4, 400, 100, "第四题")},
		{5, new QuestionPanelLogic.QuestionInfo(5, 1000, 200, "最后一题")}
	};
	
	/// <summary>
	/// Box pools chosen in GetBoxItem by which of the two hero types below are unlocked: index 0
	/// when both are, 1 when only RoleChipType1 is, 2 when only RoleChipType2 is, and 3 when
	/// neither is.
	/// </summary>
	public static readonly BoxType[] BTypeArr = new BoxType[]{ BoxType.G, BoxType.H, BoxType.I, BoxType.J };
	public static readonly int RoleChipType1 = GameLogicNew.RoleLogicNew.HeroType.Sugar;
	public static readonly int RoleChipType2 = GameLogicNew.RoleLogicNew.HeroType.MeiXian;
	public static readonly int AllCorrectGemCount = 10;

	private bool startCountDown = false;
	/// <summary>
	/// Seconds left on the answer countdown. Update lowers it by frame time and times out at
	/// timeOut.
	/// </summary>
	private float timer = TIMECOUNT;
	/// <summary>
	/// The question times out once timer drops to this value or below.
	/// </summary>
	private static float timeOut=0;
	/// <summary>
	/// Seconds since the last tick sound. A tick plays each time this reaches 0.48.
	/// </summary>
	private float soundTimer=0.48f;
	
	/// <summary>
	/// Gate for MakeChoice. It is set by answerNextQuestion and cleared by a choice or by
	/// showRightAnswer, so only one answer counts per question.
	/// </summary>
	private bool couldMakeChoice = false;
	/// <summary>
	/// Slot of the correct option after shuffling. updateNextQuestion converts it from the
	/// question's own option index.
	/// </summary>
	private int rightOptionIndex=-1;
	
	public UILabel GetScore;
	public UILabel GetCoin;

	public UILabel GetScore_2;
	public UILabel GetCoin_2;
	
	public GameObject CandyObj;
	public GameObject ItemBoxObj;
	public UILabel QuestionNumber;

	/// <summary>
	/// Zero after a reset. showThisQuestionAbout raises it to 1..5 before each question.
	/// </summary>
	private int number;
	/// <summary>
	/// Decides the reward box, the hint icons and the finish screen.
	/// </summary>
	private int rightNumber;

	private void Awake()
	{
		m_pIns = this;
	}
	
	//题目:关于抽奖物品的图片
	public IDictionary<ChipType, string> ChipTypeMapForQues = new Dictionary<ChipType, string>
		{
			{ChipType.Gem, "new_Icon_Candy"},
			{ChipType.Coin, "ICON_Gold"},
			{ChipType.SugarChip, "new_Fragment_Mianhuatang"},
			{ChipType.MeiXianChip, "new_Fragment_Meixian"},
			{ChipType.IPShield, "new_ICON_Protection cover"},
			{ChipType.IPHealHP, "new_ICON_Bottle"},
			{ChipType.IPDash, "new_ICON_Jet rocket"}
		};

	/// <summary>
	/// Moved by GetBoxItem so that it follows the width of the reward name label.
	/// </summary>
	public Transform textItem;
	public Transform textAddItem;
	/// <summary>
	/// Set by GetBoxItem when the box reward is a gem. finishShow reads it for an all-correct
	/// round.
	/// </summary>
	public bool RandomGemItem;
	/// <summary>
	/// Blocks Invoke_CloseOpenBox until PlayGetAnim has finished showing the reward.
	/// </summary>
	public bool buttomMaskClick;
	/// <summary>
	/// Indexed by rightNumber minus one. finishShow activates only that entry.
	/// </summary>
	public GameObject[] RightNumberObj;
	public UILabel FinishIntroduce;

	void Start()
	{
		// Must run before setSprite or resetOptions, because both index the cached lists.
		init();

		UIBackgroundFit.AdaptiveBG(bg);
		UIBackgroundFit.AdaptiveCoinGem(gemObj);
		UIBackgroundFit.AdaptiveCoinGem(coinObj);
	}


	void init()
	{
		// Builds the lists only when they are missing or empty, so repeated calls keep the
		// existing cache.
		if(null == SpriteLst || 0 == SpriteLst.Count)
		{
			SpriteLst = new List<UISprite>();
			BtnLst = new List<UIButton>();
			for(int i=0;i<OptionsObj.Length;++i)
			{
				SpriteLst.Add(OptionsObj[i].GetComponent<UISprite>());	
				BtnLst.Add(OptionsObj[i].GetComponent<UIButton>());
			}
		}	
	}
	void setSprite(int _index,string _spriteName)
	{
		// Both are set so the button's normal state shows the same sprite as the widget.
		SpriteLst[_index].spriteName = _spriteName;
		BtnLst[_index].normalSprite = _spriteName;
	}
	//改变答题状态的显示：1规则，2回答，3完成
	public void ChangeQuestionStateShow(QuestionState _state)
	{
		for(int i=0;i<QuestionThreeState.Length;i++)
		{
			QuestionThreeState[i].SetActive(false);
		}
		
		CurQuestionState = _state;
		// The state's numeric value minus one picks the view, so state values start at 1 and
		// follow the array order.
		QuestionThreeState[(int)(_state)-1].SetActive(true);
	}

	//把答题状态显示都隐藏（即状态1，2，3都隐藏）
	private void hideAllStateShow()
	{
		for(int i=0;i<QuestionThreeState.Length;i++)
		{
			QuestionThreeState[i].SetActive(false);
		}
	}
	//改变回答状态的显示：开始题目之规则(Before)，开始回答2(Start)
	private void changeAnswerStateShow(AnswerState _state)
	{
		for(int i=0;i<AnswerTwoState.Length;i++)
		{
			AnswerTwoState[i].SetActive(false);
		}
		
		// Same rule: AnswerState values start at 1 and follow the order of AnswerTwoState.
		AnswerTwoState[(int)(_state)-1].SetActive(true);
	}
	//更新剩余答题次数
	public void UpdateRemainChance()
	{
		int tVal=GamePlayerPrefsData.Instance.TodayAnswerChance;
		// Only chances above 7 are shown. For example, 10 stored chances display 3, and 7 or fewer
		// display 0.
		tVal-=7;
		if(tVal > 0)
		{
			ExMethod.SetText(RemainChance,tVal);
		}
		else 
		{
			ExMethod.SetText(RemainChance,0);	
		}
	}

	/// <summary>
	/// Registered through PopPackageLogic on first use and reused afterwards.
	/// </summary>
	private NoAnswerChanceTip noAnswerChanceTipObj
	{
		get
		{
			if(null == _noAnswerChanceTipObj)
			{
				_noAnswerChanceTipObj = PopPackageLogic.m_pIns.RegistTip<NoAnswerChanceTip>("NoAnswerChanceTip");
			}

			return _noAnswerChanceTipObj;
		}
	}

	/// <summary>
	/// Registered lazily in the same way as noAnswerChanceTipObj.
	/// </summary>
	private MoreAnswerChanceTip moreAnswerChanceTipObj
	{
		get
		{
			if(null == _moreAnswerChanceTipObj)
			{
				_moreAnswerChanceTipObj = PopPackageLogic.m_pIns.RegistTip<MoreAnswerChanceTip>("MoreAnswerChanceTip");
			}
			
			return _moreAnswerChanceTipObj;
		}
	}
	
	/// <summary>
	/// For example, 8 stored chances start a round and leave 7 stored. With exactly 7, the gem
	/// offer opens instead, and 0 or fewer shows the no-chance tip.
	/// </summary>
	public void Invoke_StartAnswerBtn()
	{
		int tVal = GamePlayerPrefsData.Instance.TodayAnswerChance;
		//如果剩余答题次数小于或等于0，即弹出失去10次答题次数的show
		if(tVal <= 0)
		{
			noAnswerChanceTipObj.Show();
		}
		//如果答题的次数小于或等于7
		else if(tVal <= (6+1))
		{
			BuyQuesChance = false;

			//读取宝石的个数
			int tGemNum = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;

			moreAnswerChanceTipObj.Show(tGemNum);

			// With no gems BuyQuesChance stays true. It is cleared again by the No and Return
			// buttons.
			if(0 >= tGemNum)
				BuyQuesChance = true;

			Singleton<CollectManager>.Instance.OnSelfItem("25", string.Empty);
			Singleton<CollectManager>.Instance.QuestionClick();
		}
		//如果答题次数足够
		else
		{
			// Spends one chance before the round starts, then refreshes the remaining-chance
			// label.
			tVal--;
			GamePlayerPrefsData.Instance.SetTodayAnswerChanceValue(tVal);
			UpdateRemainChance();
			// Counters must be zero before answerNextQuestion, which relies on number to detect
			// the first question.
			startAnswerReset();
			ChangeQuestionStateShow(QuestionState.ANSWER);
			answerNextQuestion();

			Singleton<CollectManager>.Instance.QuestionClick();
			Singleton<CollectManager>.Instance.OnSelfItem("25", string.Empty);
		}
		SoundController.m_pIns.PlaySoundByName("Button");
	}
	
	void startAnswerReset()
	{
		// Clears the round counters and pending waits so that the next answerNextQuestion starts
		// at question 1.
		number = 0;
		rightNumber = 0;
		totalScore = 0;
		totalCoin = 0;
		readyShowNextAnswer = false;
		currentWaitingNextAnswerTime = 0;
		readyAnserQuestion = false;
		currentWaitingAnserTime = 0;
		
		resetRightWrong();
	}
	
	private void answerNextQuestion()
	{
		// Cleared at every step. GetBoxItem sets it again when the round ends with a reward box.
		Singleton<QuestionLogic>.Instance.BoxAnimPlaying = false;
		
		// Runs after the fifth question. For example, 3 of 5 correct opens the box before the
		// finish screen, while 2 correct goes straight to finishShow.
		if(number >= (5+1-1))
		{
			if(rightNumber >= (0+1+1+1))
				GetBoxItem();
			
			number = 0;
			finishShow();
			return;
		}
		
		// Choices are allowed from here, and the timer display is reset to full before the
		// countdown starts.
		couldMakeChoice=true;
		ExMethod.SetValue(TimerCountDownPro,1);
		ExMethod.SetText(TimerCountDownTxt,TIMECOUNT);
		
		// Advances number, so the checks below see the new question's number.
		showThisQuestionAbout();

		// Questions are drawn only once per round, when question 1 begins.
		if (number == (0 + 1))
			tQuestionLst = QuestionManager.m_pIns.Config.RandomQuestions((0 + 1), (1 + 1 + 1 + 1 + 1));
		
		// The BEFORE view shows while Update waits. answerQuestion then switches to START.
		changeAnswerStateShow(AnswerState.BEFORE);
		currentWaitingAnserTime = 0;
		readyAnserQuestion = true;
		
		if(number == (0+1))
			QuestionAnim_1.Play();
		else
			QuestionAnim_4.Play();
	}
	
	void updateNextQuestion()
	{
		// Question n of the round is element n minus one of the first drawn list.
		Question tQues = tQuestionLst[ (0 + 1 - 1) ][number -1 ];
		
		string tContent = tQues.QContent;
		
		ExMethod.SetText(QuestionLabel,tContent);
		
		rightOptionIndex = tQues.QAnswerIndex;
		IList<int> tOptionIndexList = new List<int>();	   
		int tRightOptionIndex = rightOptionIndex;
		
		// QuestionOption needs at least this many entries, because every option gets a slot.
		int count = tQues.QOptionInfo.GetCount();
		
		for ( int i=0; i<count; ++i)
			tOptionIndexList.Add(i);
		
		// Fills the slots from last to first, each with a random remaining option, and moves
		// rightOptionIndex to the slot that receives the correct one. For example, with 4 options
		// and correct index 2, if slot 3 draws 2 then rightOptionIndex becomes 3.
		for (int i=tOptionIndexList.Count-1; i>=0; --i)
		{
			int tRnd = tOptionIndexList[ UnityEngine.Random.Range(0,tOptionIndexList.Count) ];
			QuestionOption[i].SetOption(tQues.QOptionInfo[tRnd],tRightOptionIndex==tRnd);
			
			if(tRightOptionIndex == tRnd)
				rightOptionIndex = i;
			
			// Removing the drawn index puts each option in exactly one slot.
			tOptionIndexList.Remove(tRnd);
		}
	}
	
	//开始回答问题
	private void answerQuestion()
	{
		changeAnswerStateShow(AnswerState.START);
		
		resetOptions();
		timer = TIMECOUNT;
		// 0.48*3+0.05 = 1.49, which is already past 0.48, so the first Update tick plays at once.
		soundTimer = 0.48f * 3 + 0.05f;
		startCountDown = true;
		updateNextQuestion();
		
		// Reactivates the question label 0.1 seconds after its text changes.
		Singleton<InvokeManager>.Instance.Invoke(0.1f , refreshShow);
	}
	
	void refreshShow()
	{
		QuestionLabel.gameObject.SetActive(false);
		QuestionLabel.gameObject.SetActive(true);
	}
	
	//隐藏所有对错标记
	private void resetRightWrong()
	{
		// Loops over the length of FourRight, so FourWrong needs at least as many entries.
		for(int i=0;i < FourRight.Length;++i)
		{
			FourRight[i].SetActive(false);
			FourWrong[i].SetActive(false);
		}
	}
	
	private void Update()
	{
		if(startCountDown)
		{
			timer -= Time.deltaTime;
			soundTimer += Time.deltaTime;
			
			// The bar shows timer/20. The label rounds up, so 19.3 seconds shows 20 and 0.4
			// seconds shows 1.
			ExMethod.SetValue(TimerCountDownPro,(timer)/TIMECOUNT);
			ExMethod.SetText(TimerCountDownTxt,(int)(timer) + 1);
			
			if(soundTimer >= 0.48f)
			{
				SoundController.m_pIns.PlaySoundByName("Time");
				soundTimer = 0;
			}
			
			// A timeout counts as no answer: the correct option is revealed and no score is added.
			if(timer <= timeOut)
			{
				showRightAnswer();
				startCountDown = false;
				ExMethod.SetValue(TimerCountDownPro,(1));
				ExMethod.SetText(TimerCountDownTxt,TIMECOUNT);
			}
		}
		//是否准备显示下一个邀请
		if(readyShowNextAnswer)
		{
			currentWaitingNextAnswerTime += Time.deltaTime;
			// Waits two seconds after the answer is revealed.
			if(currentWaitingNextAnswerTime >= ((0+1)+(0+1)))
			{
				currentWaitingNextAnswerTime = 0;
				readyShowNextAnswer = false;
				answerNextQuestion();
			}
		}
		//是否准备回答问题
		if(readyAnserQuestion)
		{
			currentWaitingAnserTime += Time.deltaTime;
			// Question 1 waits 3 seconds before its options appear; later questions wait 1.5
			// seconds.
			if(number != (0+1) && currentWaitingAnserTime >= 1.5f && currentWaitingAnserTime < 3f)
			{			
				answerQuestion();
				currentWaitingAnserTime = 0;
				readyAnserQuestion = false;
			}
			else if(number == (0+1) && currentWaitingAnserTime >= 3f)
			{				
				answerQuestion();
				currentWaitingAnserTime = 0;
				readyAnserQuestion = false;		
			}
		}
	}

	public void MakeChoice(FourOptions _option,bool _isRight)
	{
		// Ignores clicks once this question's answer is taken or revealed, and after the round has
		// ended.
		if(!couldMakeChoice)
			return;
		
		playRightOrWrong(_isRight,_option);
		
		couldMakeChoice = false;
	}
	
	private void playRightOrWrong(bool _isRight,FourOptions _option)
	{	
		// Stopping the countdown first keeps Update from also timing out this question.
		startCountDown = false;
		
		if(_isRight)
		{
			rightNumber ++;
			// Uses the current question's reward. For example, a right answer to question 3 adds
			// 300 score and 50 coins.
			QuestionPanelLogic.QuestionInfo info = questionMap.GetValueByKey(number,default(QuestionPanelLogic.QuestionInfo));
			totalScore += info.Score;
			totalCoin += info.Coin;
			
			// FourOptions values are used as 1-based slot numbers, so the first option is slot 0.
			setSprite((int)_option - 1,"Panel_Correct Options");
			FourRight[(int)_option - 1].SetActive(true);

			SoundController.m_pIns.PlaySoundByName("Crecct");

			Singleton<CollectManager>.Instance.OnSelfItem("26", string.Empty);
			//答题收集
			Singleton<CollectManager>.Instance.CommonEvent(CollectType.QuestionDone, null);

			//发送完成答题的通知
			Singleton<FunnyRankData>.Instance.AnswerQuestion();
		}
		else
		{
			setSprite((int)_option - 1,"Panel_Error Options");
			FourWrong[(int)_option - 1].SetActive(true);
			QuestionAnim_3.Play();
			
			SoundController.m_pIns.PlaySoundByName("Wrong");

			Singleton<CollectManager>.Instance.OnSelfItem("27", string.Empty);
			//答题收集
			Singleton<CollectManager>.Instance.CommonEvent(CollectType.QuestionWrong, null);
		}
		// After (1+1)*0.5 = 1 second the correct option is revealed, which in turn queues the next
		// question.
		Singleton<InvokeManager>.Instance.Invoke(((0+1)+(0+1))* 0.5f, showRightAnswer);
	}
	
	private void resetOptions()
	{
		// Shows every option slot again with the neutral sprite at scale 1, after showRightAnswer
		// hid the others.
		for( int i=0; i < OptionsObj.Length; ++i)
		{
			setSprite(i,"Panel_Options");
			OptionsObj[i].SetActive(true);
			OptionsObj[i].transform.localScale = new Vector3((0+1), (0+1), (0+1));
		}
		
		QuestionAnim_2.Play();
	}
	
	private void showRightAnswer()
	{
		// Also reached on timeout, so choices are closed here as well.
		couldMakeChoice = false;
		
		resetRightWrong();
		
		// Only the correct slot stays visible, with the correct sprite. Markers were cleared just
		// above.
		for(int i=(0+1-1);i < OptionsObj.Length; ++i)
		{
			if(rightOptionIndex != i)
				OptionsObj[i].SetActive(false);
			else
				setSprite(i,"Panel_Correct Options");
		}
		
		currentWaitingNextAnswerTime = 0;
		readyShowNextAnswer = true;
	}

	public void GetBoxItem()
	{
		// Cleared first so that finishShow sees a gem only if this box gives one.
		RandomGemItem = false;
		Singleton<QuestionLogic>.Instance.BoxAnimPlaying = true;

		// Placeholder text is set first so the widths measured below serve as a baseline for
		// placing textItem.
		ExMethod.SetText(RandomItemName, "棒棒糖");
		ExMethod.SetText(RandomItemNumber, "X2");
		ExMethod.SetText(addRandomItemName, "棒棒糖");
		float tRandomItemName_X = RandomItemName.localSize.x;
		float tAddCandyName_X = addRandomItemName.localSize.x;

		buttomMaskClick = false;
		KeyValuePair<ChipType,int> pair = new KeyValuePair<ChipType, int>();
		BoxType useType = BoxType.A;	
		
		// The unlock state of the two hero types selects the pool from BTypeArr.
		var role1UnLock = GameRunningData.m_pIns.LoadedHeroInfoMap[RoleChipType1].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK;
		var role2UnLock = GameRunningData.m_pIns.LoadedHeroInfoMap[RoleChipType2].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK;

		if(role1UnLock && role2UnLock)
		{
			pair = BoxManager.m_pIns.Rnd(BTypeArr[0]);
			useType = BTypeArr[0];
		}
		else if(role1UnLock)
		{
			pair = BoxManager.m_pIns.Rnd(BTypeArr[1]);
			useType = BTypeArr[1];
		}
		else if(role2UnLock)
		{
			pair = BoxManager.m_pIns.Rnd(BTypeArr[2]);
			useType = BTypeArr[2];
		}
		else
		{
			pair = BoxManager.m_pIns.Rnd(BTypeArr[(0+1)*4-1]);
			useType = BTypeArr[(0+1)*4-1];
		}

		ItemBoxAnim.SetActive(true);
		
		SoundController.m_pIns.PlaySoundByName("OpenBox");

		// The coroutine shows the item after 3.2 seconds and allows closing 1.2 seconds after
		// that.
		StartCoroutine("PlayGetAnim");

		if(pair.Key == ChipType.Gem)
		{
			RandomGemItem = true;
		}

		AddRandomItem.MakePixelPerfect();
		AddRandomItem.spriteName = ChipTypeMapForQues[pair.Key];
		RandomItem.spriteName = ChipTypeMapForQues[pair.Key];
		// The displayed name comes from the chosen box's config entry for the drawn chip type.
		ExMethod.SetText(RandomItemName, BoxManager.m_pIns.ConfigInfo.ConfigInfoMap[useType].BoxInfoMap[pair.Key].Name);
		
		ExMethod.SetText(RandomItemNumber, "x" + pair.Value);
		ExMethod.SetText(addRandomItemName, BoxManager.m_pIns.ConfigInfo.ConfigInfoMap[useType].BoxInfoMap[pair.Key].Name);
		// Places the name 10 units along x per character.
		addRandomItemName.gameObject.transform.localPosition = new Vector3(addRandomItemName.text.Length*10,addRandomItemName.gameObject.transform.localPosition.y,0);

		addRandomItemNumber.text = "x" + pair.Value;
		
		// Shifts textItem by half of the name's width change from the placeholder, plus 25.07. For
		// example, a name 20 wider than the placeholder gives x = 10 + 43 - 17.93 = 35.07.
		textItem.localPosition = new Vector3((RandomItemName.localSize.x - tRandomItemName_X)/2+43-17.93f,textItem.localPosition.y,textItem.localPosition.z);

		// The reward is granted at once, before the animation shows it.
		GameRunningData.m_pIns.AcceptReward(pair);
		
		// All state views stay hidden until Invoke_CloseOpenBox shows FINISH.
		hideAllStateShow();
	}

	//获取一个随机奖励
	IEnumerator PlayGetAnim()
	{
		yield return new WaitForSeconds(3.2f);
		RandomItem.MakePixelPerfect();
		RandomItemObj.SetActive(true);
		yield return new WaitForSeconds(1.2f);
		buttomMaskClick = true;
		SoundController.m_pIns.StopSound("OpenBox");
	}

	public void Invoke_CloseOpenBox()
	{
		// Closing is ignored until PlayGetAnim has fully run.
		if (!buttomMaskClick)
			return;

		RandomItemObj.SetActive(false);
		ItemBoxAnim.SetActive(false);
		SoundController.m_pIns.StopSound("OpenBox");
		Singleton<QuestionLogic>.Instance.BoxAnimPlaying = false;
		ChangeQuestionStateShow(QuestionState.FINISH);
	}


	//问答：显示本题的相关问题
	void showThisQuestionAbout()
	{
		// Advances to the next question number before its reward is looked up.
		number ++;
		QuestionPanelLogic.QuestionInfo info = questionMap.GetValueByKey(number,default(QuestionPanelLogic.QuestionInfo));
		
		thisQuestionScore = info.Score;
		ExMethod.SetText(GetScore,thisQuestionScore);
		ExMethod.SetText(GetScore_2,thisQuestionScore);
		thisQuestionCoin = info.Coin;
		ExMethod.SetText(GetCoin,"x"+thisQuestionCoin);
		ExMethod.SetText(GetCoin_2,thisQuestionCoin);

		ExMethod.SetText(QuestionNumber,info.Title);

		CandyObj.SetActive(false);
		ItemBoxObj.SetActive(false);

		// With 2 right, the box icon shows because a third right answer earns it. With 4 right,
		// the candy icon shows because five right answers earn the finish bonus.
		if (rightNumber == 2)
		{
			ItemBoxObj.SetActive(true);
		} 
		else if (rightNumber == 4)
		{
			CandyObj.SetActive(true);
		}
	}

	//最后一个问答结束后，显示结束界面（即显示有些问题，击中了几个，获得了多少金币和能量）
	void finishShow()
	{
		
		// Both reward items start visible at their default positions. The branches below hide or
		// move one of them.
		finishItemObj_RanItem.SetActive(true);
		finishItemObj_Candy.SetActive(true);
		finishItemObj_Candy.transform.localPosition = new Vector3(-76.96741f,-303.833f,0);
		finishItemObj_RanItem.transform.localPosition = new Vector3(88.9f,-212.3f,0);

		if(rightNumber > 0)
		{
			FinishTitle.SetActive(true);
			for(int i=0;i<RightNumberObj.Length;i++)
			{
				// For example, 3 right answers show RightNumberObj[2].
				if(i == rightNumber-1)
				{
					RightNumberObj[i].SetActive(true);
				}
				else
				{
					RightNumberObj[i].SetActive(false);
				}
			}
			ExMethod.SetText(FinishIntroduce, "恭喜您答对"+rightNumber+"题");
		}
		else
		{
			FinishTitle.SetActive(false);
			for(int i=0;i<RightNumberObj.Length;i++)
			{
				RightNumberObj[i].SetActive(false);
			}
			ExMethod.SetText(FinishIntroduce, "很遗憾，再接再厉！");
		}

		// All five right: if the box gave a gem, x3 is shown and the box item hidden; otherwise
		// one gem is granted here and x1 is shown.
		if(rightNumber == 5)
		{
			if(RandomGemItem)
			{
				ExMethod.SetText(GetAwardTxt [0], "x3");
				finishItemObj_RanItem.SetActive(false);
				finishItemObj_Candy.transform.localPosition = new Vector3(15,-303.833f,0);
			}
			else
			{
				ExMethod.SetText(GetAwardTxt [0], "x1");

				GameRunningData.m_pIns.UpdateGem(1);
			}
		}
		else if(rightNumber >= 3)
		{
			// With 3 or 4 right, only the box item shows, centred, and the FINISH view waits for
			// Invoke_CloseOpenBox.
			ExMethod.SetText(GetAwardTxt [0], "x0");
			finishItemObj_Candy.SetActive(false);

			finishItemObj_RanItem.transform.localPosition = new Vector3(11.2406f,-207.1533f,0);
		}
		else
		{
			// With 0 to 2 right, no box was opened, so FINISH is shown here directly.
			ExMethod.SetText(GetAwardTxt [0], "x0");
			finishItemObj_RanItem.SetActive(false);
			finishItemObj_Candy.transform.localPosition = new Vector3(15,-303.833f,0);
			ChangeQuestionStateShow(QuestionState.FINISH);
		}
		
		ExMethod.SetText(TotalCoinTxt,totalCoin);

		// Round coins are credited on every finish, even when the total is zero.
		GameRunningData.m_pIns.UpdateGold(totalCoin);
	}
	
	public void Invoke_ContinueAnswer()
	{
		ChangeQuestionStateShow(QuestionState.REGULATION);
		SoundController.m_pIns.PlaySoundByName("Button");
	}


	public UILabel[] GetAwardTxt;
	public UILabel ScoreAddTxt;
	public UILabel CoinAddTxt;
	
	public UILabel TotalScoreTxt;
	public UILabel TotalCoinTxt;
	
	public GameObject FinishTitle;
	public GameObject ExitObj;
	public TweenScale ExitTween;
	
	//退出回答页面按钮
	public void Invoke_Return()
	{
		// Mid-round exits ask for confirmation. In other states the panel closes at once.
		if(CurQuestionState == QuestionState.ANSWER)
		{
			ExitObj.SetActive(true);
			ExitTween.PlayForward();
		}
		else
			Invoke_ReturnYes();
		
		SoundController.m_pIns.PlaySoundByName("Button");

		BuyQuesChance=false;
	}


	//点击确认退出回答页面按钮
	public void Invoke_ReturnYes()
	{
		// Stops all three waits so that nothing fires after the panel is left.
		startCountDown = false;
		readyShowNextAnswer = false;
		readyAnserQuestion = false;
		
		ExitObj.SetActive(false);
		SoundController.m_pIns.StopSound("Time");

		// When the panel was entered from the fun rank list, it returns there through
		// EnterFunnyRankLogic instead of to the previous panel.
		if (UILogic.m_pIns.LastPanelName == PANEL_NAME.FUNNYRANKLST_PANEL)
		{
			UILogic.m_pIns.ExitLastPanelName();
			curFunnuyRankLogic.EnterFunnyRankLstPanel(PANEL_NAME.INIT_PANEL, true);
		}
		else
		{
			UILogic.m_pIns.BringLastPanelIn();
		}

		SoundController.m_pIns.PlaySoundByName("Button");
	}

	//二层幸运伙伴面板逻辑
	IFunnyRank _curFunnuyRankLogic;
	/// <summary>
	/// Created on first use and reused afterwards.
	/// </summary>
	IFunnyRank curFunnuyRankLogic
	{
		get
		{
			if(null == _curFunnuyRankLogic)
			{
				_curFunnuyRankLogic = new EnterFunnyRankLogic();
			}	

			return _curFunnuyRankLogic;
		}
	}

	/// <summary>
	/// Same stop as Invoke_ReturnYes, without changing panels.
	/// </summary>
	public void Invoke_ReturnYesForUILogic()
	{
		startCountDown = false;
		readyShowNextAnswer = false;
		readyAnserQuestion = false;
		
		ExitObj.SetActive(false);
		SoundController.m_pIns.StopSound("Time");


		SoundController.m_pIns.PlaySoundByName("Button");
	}
	public void Invoke_ReturnNo()
	{
		ExitObj.SetActive(false);
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	public void Invoke_MoreAnswerChancNo()
	{
		SoundController.m_pIns.PlaySoundByName("Button");
		BuyQuesChance=false;
	}

	public void Invoke_MoreAnswerChanceYes()
	{
		//如果购买成功
		if(couldBuyAnswer())
		{
			// After one gem is spent, one stored chance is also used and the round starts with the
			// same reset and state steps as a free round.
			int tVal=GamePlayerPrefsData.Instance.TodayAnswerChance;
			
			tVal--;
			GamePlayerPrefsData.Instance.SetTodayAnswerChanceValue(tVal);

			startAnswerReset();
			ChangeQuestionStateShow(QuestionState.ANSWER);
			answerNextQuestion();
		}
		//如果购买不成功，就有弹出钱不足的show
		else
		{
			// Without enough gems, the Item9 purchase flow opens.
			PayManager.m_pIns.callPluginPurchase(PayType.Item9,null,null);
		}
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	int tNeedCurrency=0;
	bool couldBuyAnswer() 
	{
		// One round costs 1 gem.
		CurrencyTypeValuePair[] needCurreyArr = new CurrencyTypeValuePair[]
		{
			new CurrencyTypeValuePair(CURRENCY_TYPE.GEM,  1)
		};

		//如果不够钱的话
		if(!ExMethod.IsCurrencyEnoughForDT(GameRunningData.m_pIns.CurrencyInfoMap,needCurreyArr))
		{
			// Returns without spending anything when the check fails.
			MyDebug.LogError("Currency Not Enough To Buy Answer");
			return false;
		}

		//**如果够钱的话
		ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, needCurreyArr);

		// Leaves the last entry's amount, here 1, in tNeedCurrency for the CollectManager events.
		for (int i=0; i<needCurreyArr.Length; ++i)
		{
			tNeedCurrency = needCurreyArr[i].CurrencyValue;
		} 

		Singleton<CollectManager>.Instance.OnUseItem("棒棒糖", tNeedCurrency.ToString(), "答题次数", 1 + string.Empty);

		//**买答题次数
		Singleton<CollectManager>.Instance.CommonEvent(CollectType.QuestionTime, new string[]{tNeedCurrency.ToString()});

		SoundController.m_pIns.PlaySoundByName("GetProp");
		return true;
	}

	public void Invoke_HaveNoChanceOK()
	{
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	public UILabel TotalCoinsTxt,TotalGemsTxt;
	public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE,CurrencyTypeValuePair> _currencyInfoMap)
	{
		ExMethod.SetText(TotalCoinsTxt, _currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
		ExMethod.SetText(TotalGemsTxt, _currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
		// The handlers keep the labels current after later changes. Each call adds another pair of
		// handlers.
		_currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (_currencyValue)=> 
		{
			ExMethod.SetText(TotalCoinsTxt, _currencyValue);
		};
		_currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (_currencyValue)=> 
		{
			ExMethod.SetText(TotalGemsTxt, _currencyValue);
		};
	}

	public void Invoke_AddCoin()
	{
		// Opens the powerups panel at its gold option and pushes the character panel.
		UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
		PowerupsPanelLogic.m_pIns.InitShow ();
		PowerupsPanelLogic.m_pIns.ShowOneOptionItem (OptionItem.Gold);
	}
	
	public void Invoke_AddCandy()
	{
		UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
		PowerupsPanelLogic.m_pIns.InitShow ();
		PowerupsPanelLogic.m_pIns.ShowOneOptionItem (OptionItem.Candy);
	}
	
	void OnDisable()
	{
		// Leaving the panel in the middle of a box animation hides the box view.
		ItemBoxAnim.SetActive (false);
	}
}
