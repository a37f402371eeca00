/*
 * Holds the titan transition flags and tuning values, which TitanLogicClient reads through
 * Singleton<TitanRunningData>.Instance; the constructor is private.
 */
using UnityEngine;

public class TitanRunningData
{
    public bool BeInTitanState;
    public bool BeTitaning = false;
    public bool BeDeTitaning = false;
    public bool ActiveRunAnimDelta = false;
    public float TitaningRate = 5;
    public float RunSpeedInTitan = 0.5f;
    public float RunAnimDeltaSpeed = 10;
    public float TitanRate = 3.5f;

    private TitanRunningData() { }
}
