using System.Collections.Generic;

/// <summary>
/// One quiz question from CSV/Question: its text, its options in table order, and the 0-based
/// index of the right option.
/// </summary>
public class Question
{
    public string QContent;
    public int QAnswerIndex;
    public OptionInfo QOptionInfo;

    public Question(string _content, IList<string> _options, int _answerIndex)
    {
        QContent = _content;
        QOptionInfo = new OptionInfo(_options);
        QAnswerIndex = _answerIndex;
    }

    /// <summary>
    /// The options' texts, read by index.
    /// </summary>
    public class OptionInfo
    {
        private readonly IList<string> options;

        public OptionInfo(IList<string> _options)
        {
            options = _options;
        }

        public int GetCount()
        {
            return options.Count;
        }

        public string this[int _index]
        {
            get { return options[_index]; }
        }
    }
}
