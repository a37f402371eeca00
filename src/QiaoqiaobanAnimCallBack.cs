/*
 * Public parameterless methods that forward to the serialized ObstacleQiaoqiaoban to swap its left
 * or right piece for a random one.
 */
using UnityEngine;

public class QiaoqiaobanAnimCallBack : MonoBehaviour 
{
    [SerializeField]
    private ObstacleQiaoqiaoban qiaoqiaoban;

    public void _event_left_rnd()
    {
        qiaoqiaoban.RndNextLeftBaozhen();
    }

    public void _event_right_rnd()
    {
        qiaoqiaoban.RndNextRightBaozhen();
    }
}
