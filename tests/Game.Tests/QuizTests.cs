/*
 * Drives the daily quiz through scripted taps and checks its chances, pay and result screen. The
 * answer helpers read the shown question text, look up its right option in the question config and
 * tap an option by matching text, so each round can choose how many answers come out right. The
 * chance counts live in GamePlayerPrefsData and are filled once the day's server time arrives,
 * which is why both tests let frames pass before asking for them.
 */
using System;
using System.Linq;
using MyTools;
using UnityEngine;
using Xunit;

public class QuizTests : ServerTest
{
    /// <summary>
    /// Current gold balance, read fresh on each use so values before and after a round can be
    /// compared.
    /// </summary>
    static int Coins => GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;

    // The shown question's right option text.
    static string RightOption(string question)
    {
        // The pool is searched by exact question text; if the shown text matches none, First
        // throws and the test fails there.
        Question q = QuestionManager.m_pIns.Config.RandomQuestions(1, 100)[0].First(x => x.QContent == question);
        return q.QOptionInfo[q.QAnswerIndex];
    }

    // Taps the right or a wrong option of the quiz's current question.
    static void Answer(bool right)
    {
        QuestionPanelLogic quiz = QuestionPanelLogic.m_pIns;
        string answer = RightOption(quiz.QuestionLabel.text);
        // With right true this taps the option whose text equals the right one; with false it taps
        // the first option whose text differs, so exactly one wrong option is chosen.
        quiz.QuestionOption.First(o => (o.OptionTxt.text == answer) == right).Invoke_Choose();
    }

    [Fact]
    public void AQuizRoundPaysItsRightAnswersAndSpendsADailyChance()
    {
        FinishTutorial();
        Engine.Frames(2); // the day's first server time fills the chances
        Assert.Contains("QuestionPanel/RemainChance label: 3", Play("call InitPanelLogic.Invoke_QuestionButton\nframes 3\nshow"));
        int coins = Coins;
        Time.timeScale = 6; // fast-forward: a frame is 0.2 s
        // Sixteen frames at 0.2 s give 3.2 s of game time for the round to open its first
        // question; each later 24 frames give 4.8 s for the next one.
        Play("call QuestionPanelLogic.Invoke_StartAnswerBtn\nframes 16");
        for (int i = 0; i < 5; i++)
        {
            // The first two of the five answers are right and the last three wrong.
            Answer(i < 2);
            Engine.Frames(24);
        }
        string screen = Play("show");
        Assert.Contains("QuestionPanel/RemainChance label: 2", screen);
        Assert.Contains("QuestionPanel/FinishIntroduce label: 恭喜您答对2题", screen);
        // Two right answers show 40 coins, 20 each, and the gold balance grows by the same 40.
        Assert.Contains("QuestionPanel/TotalCoinTxt label: 40", screen);
        Assert.Equal(coins + 40, Coins);

        // A round with none right hides the title and the count; the next, one right, shows both.
        QuestionPanelLogic quiz = QuestionPanelLogic.m_pIns;
        // The speed stays at six times from the first round, so the same frame counts apply to
        // both of these rounds.
        for (int round = 0; round < 2; round++)
        {
            Play("call QuestionPanelLogic.Invoke_StartAnswerBtn\nframes 16");
            for (int i = 0; i < 5; i++)
            {
                Answer(round == 1 && i == 0);
                Engine.Frames(24);
            }
            // The title shows only in round 1, where one answer is right, and exactly one count
            // object is active then; round 0 shows neither.
            Assert.Equal(round == 1, quiz.FinishTitle.activeSelf);
            Assert.Equal(round == 1 ? 1 : 0, quiz.RightNumberObj.Count(o => o.activeSelf));
        }
    }

    [Fact]
    public void PreRunQuestionsAndExtraQuizChancesAreLimitedAndComeAgainTheNextDay()
    {
        FinishTutorial();
        Engine.Frames(2);
        GamePlayerPrefsData chances = GamePlayerPrefsData.Instance;
        // Stock of the two pre-run items summed, so a prize of either kind shows as one more.
        Func<int> items = () => ItemClassManager.m_pIns.GetItemSurplusNumber((int)ChipType.IBDash) + ItemClassManager.m_pIns.GetItemSurplusNumber((int)ChipType.IBPlane);
        // Starting the game from endless mode reaches the pre-run item panel, where the pre-run
        // questions are asked.
        Play("call InitPanelLogic.Invoke_EnterEndlessMode\nframes 5\ncall CharacterPanelLogic.Invoke_StartGame\nframes 5");
        int before = items();
        for (int i = 0; i < 3; i++)
        {
            // Finds the question's line in the screen dump; the question is then matched by the
            // content that line ends with.
            string shown = Play("call ItemBeginPanelLogic.Invoke_PrewarAnswer\nshow").Split('\n').First(l => l.StartsWith("PreWarAnswerPanelLogic/questionTxt"));
            Question q = QuestionManager.m_pIns.Config.RandomQuestions(1, 100)[0].First(x => shown.EndsWith(x.QContent));
            // Index (answer + 1) % 4 is always another of the four options, e.g. answer 3 gives 0,
            // so only the first question is answered right.
            Play("call PreWarAnswerPanelLogic.Invoke_Answer " + (i == 0 ? q.QAnswerIndex : (q.QAnswerIndex + 1) % 4));
        }
        Assert.DoesNotContain("PreWarAnswerPanelLogic/", Play("call ItemBeginPanelLogic.Invoke_PrewarAnswer\nshow")); // no fourth question
        Assert.Equal(before + 1, items()); // one right answer of the day's three questions
        Assert.Equal(0, chances.PreWarAnswerChance);

        // After the three free rounds: one more costs a gem, or goes to the store without one.
        Play("call ItemBeginPanelLogic.Invoke_BringLastPanelIn\nframes 3\ncall CharacterPanelLogic.Invoke_QuestionButton\nframes 3");
        // Sets the gems to exactly one: the change is minus the current count plus one, e.g. 25
        // gems change by -24.
        GameRunningData.m_pIns.UpdateGem(-GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue + 1);
        // Seven chances is past the three free rounds, so starting asks for a gem instead of
        // starting at once.
        chances.SetTodayAnswerChanceValue(7);
        Play("call QuestionPanelLogic.Invoke_StartAnswerBtn\ncall MoreAnswerChanceTip.Invoke_MoreAnswerChanceYes\nframes 2");
        // Saying yes with the one gem spends a chance, 7 to 6, and starts answering.
        Assert.Equal(6, chances.TodayAnswerChance);
        Assert.Equal(QuestionState.ANSWER, QuestionPanelLogic.m_pIns.CurQuestionState);
        // Reopened with no gems left, yes asks the store for a purchase and spends no chance.
        Play("call QuestionPanelLogic.Invoke_Return\ncall QuestionPanelLogic.Invoke_ReturnYes\ncall CharacterPanelLogic.Invoke_QuestionButton\nframes 3\n"
            + "call QuestionPanelLogic.Invoke_StartAnswerBtn\ncall MoreAnswerChanceTip.Invoke_MoreAnswerChanceYes");
        // [^1] is the last requested item, the one this yes asked for.
        Assert.Equal((int)PayType.Item9, PGIAPManager.sharedInstance.RequestedItems[^1]);
        Assert.Equal(6, chances.TodayAnswerChance);
        // With no chances left, starting opens the no-chance tip.
        chances.SetTodayAnswerChanceValue(0);
        Play("call QuestionPanelLogic.Invoke_StartAnswerBtn");
        Assert.NotNull(GameObject.Find("NoAnswerChanceTip(Clone)"));

        // Moving the server clock a day ahead and fetching its time brings the next day's counts:
        // ten quiz chances and three pre-run questions.
        Server.ClockOffset = TimeSpan.FromDays(1);
        ServerTime.GetServerTime();
        Engine.Frames(1);
        Assert.Equal(10, chances.TodayAnswerChance);
        Assert.Equal(3, chances.PreWarAnswerChance);
    }
}
