using System;

/// <summary>
/// Shows the timed activity's state that ActivityLogic works out.
/// </summary>
public interface IActivityView
{
    void OnActivityPreStart(TimeSpan _countDown);
    void OnActivityStart(TimeSpan _countDown);
    void OnActivityPreFinish(TimeSpan _countDown);
    void OnActivityFinish();
    void OnActivityChangeEvent(string _content, DateTime _startTime, DateTime _finishTime);
}
