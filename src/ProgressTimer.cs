using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// Counts a duration down frame by frame (game time): OnProgressChange gets the share done, 0 to
    /// 1, every frame it runs; at the end the callback runs (ONCE: and the timer stops).
    /// </summary>
    public class ProgressTimer
    {
        public Action<float> OnProgressChange;

        private DRIVE_TYPE driveType;
        private float duration;
        private Action callback;
        private float elapsed;
        private bool counting;
        private bool paused;

        public ProgressTimer(DRIVE_TYPE _driveType, float _duration, Action _callback)
        {
            Reset(_driveType, _duration, _callback);
        }

        /// <summary>
        /// Takes the new settings and stops; StartCount starts again from 0.
        /// </summary>
        public void Reset(DRIVE_TYPE _driveType, float _duration, Action _callback)
        {
            driveType = _driveType;
            duration = _duration;
            callback = _callback;
            elapsed = 0;
            counting = false;
            paused = false;
        }

        public void StartCount()
        {
            elapsed = 0;
            counting = true;
            paused = false;
            ProgressTimerDriver.Add(this);
        }

        /// <summary>
        /// true holds the count where it is; false lets it run on.
        /// </summary>
        public void PauseCount(bool _pause)
        {
            paused = _pause;
        }

        private bool tick(float _deltaTime)
        {
            if (!counting)
                return false;
            if (paused)
                return true;
            elapsed += _deltaTime;
            float progress = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
            if (OnProgressChange != null)
                OnProgressChange(progress);
            if (progress >= 1f)
            {
                if (driveType == DRIVE_TYPE.ONCE)
                    counting = false;
                else
                    elapsed = 0;
                if (callback != null)
                    callback();
            }
            return counting;
        }

        /// <summary>
        /// The scene object whose Update ticks every running timer.
        /// </summary>
        private class ProgressTimerDriver : MonoBehaviour
        {
            private static ProgressTimerDriver driver;
            private readonly List<ProgressTimer> timerLst = new List<ProgressTimer>();

            public static void Add(ProgressTimer _timer)
            {
                if (driver == null)
                    driver = new GameObject("ProgressTimerDriver").AddComponent<ProgressTimerDriver>();
                if (!driver.timerLst.Contains(_timer))
                    driver.timerLst.Add(_timer);
            }

            void Update()
            {
                ProgressTimer[] timers = timerLst.ToArray();
                for (int i = 0; i < timers.Length; i++)
                {
                    if (!timers[i].tick(Time.deltaTime))
                        timerLst.Remove(timers[i]);
                }
            }
        }
    }
}
