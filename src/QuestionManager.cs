using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene script holding the quiz questions from CSV/Question.
/// </summary>
public class QuestionManager : MonoBehaviour
{
    public static QuestionManager m_pIns = null;

    public QuestionConfig Config { get; private set; }

    void Awake()
    {
        m_pIns = this;
        IList<QuestionRow> _rows = CSVTools.LoadAndAnalyse<QuestionRow>("CSV/Question");
        IList<Question> _questions = new List<Question>();
        for (int i = 0; i < _rows.Count; i++)
        {
            _questions.Add(new Question(_rows[i].QContent.Trim(), _rows[i].Options.Trim().Split('|'), _rows[i].QAnswerIndex));
        }
        Config = new QuestionConfig(_questions);
    }

    /// <summary>
    /// A row of CSV/Question; Options holds the option texts separated by '|'.
    /// </summary>
    private class QuestionRow
    {
        public string QContent;
        public string Options;
        public int QAnswerIndex;
    }

    /// <summary>
    /// All questions, and the random draws of a quiz round.
    /// </summary>
    public class QuestionConfig
    {
        private readonly IList<Question> questionLst;

        public QuestionConfig(IList<Question> _questions)
        {
            questionLst = _questions;
        }

        /// <summary>
        /// _groupCount sets of _questionCount questions each, drawn at random; no question comes
        /// twice in one set. A table with fewer questions gives all of them, in random order.
        /// </summary>
        public IList<IList<Question>> RandomQuestions(int _groupCount, int _questionCount)
        {
            IList<IList<Question>> _groups = new List<IList<Question>>();
            for (int g = 0; g < _groupCount; g++)
            {
                List<Question> _left = new List<Question>(questionLst);
                IList<Question> _group = new List<Question>();
                while (_group.Count < _questionCount && _left.Count > 0)
                {
                    int _rnd = Random.Range(0, _left.Count);
                    _group.Add(_left[_rnd]);
                    _left.RemoveAt(_rnd);
                }
                _groups.Add(_group);
            }
            return _groups;
        }
    }
}
