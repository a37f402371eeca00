using UnityEngine;

namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// The running effect of an item used in the run: it ends when its condition (the seconds that
    /// pass, plus what AddCondition reports: hits taken, coins drawn, ...) reaches the item's
    /// EffectValue, or when Finish stops it early.
    /// </summary>
    public class ProgressCntrol
    {
        public int ItemType { get; private set; }

        private float effectValue;
        private float condition;
        private bool finished;

        public ProgressCntrol(int _itemType, float _effectValue)
        {
            ItemType = _itemType;
            effectValue = _effectValue;
        }

        /// <summary>
        /// Called every unpaused frame: the frame's seconds, plus _conditionStep, count toward the end.
        /// </summary>
        public void Update(int _conditionStep)
        {
            if (IsFinish())
                return;
            AddCondition(Time.deltaTime + _conditionStep);
        }

        public void AddCondition(float _deltaCondition)
        {
            condition += _deltaCondition;
        }

        public bool IsEnd()
        {
            return condition >= effectValue;
        }

        public bool IsFinish()
        {
            return finished || IsEnd();
        }

        public void Finish()
        {
            finished = true;
        }
    }
}
