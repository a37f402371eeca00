using UnityEngine;

/// <summary>
/// A coin on the road (Prefabs/Coin, tag CoinStr, on the coin layer, a trigger box). It spins, and
/// when the hero's box reaches it the run gains Value gold and the coin goes back to the scene
/// pool. The magnet may parent it to the hero on the way.
/// </summary>
public class Coin : MonoBehaviour
{
    // Degrees turned per second.
    public const float SPIN_SPEED = 180f;

    public int Value = 1;

    void OnEnable()
    {
        gameObject.layer = Common.COIN_LAYER;
    }

    void Update()
    {
        transform.localEulerAngles = transform.localEulerAngles + new Vector3(0, SPIN_SPEED * Time.deltaTime, 0);
    }

    void OnTriggerEnter(Collider _other)
    {
        if (_other.CompareTag(CommonStr.Instance.PlayerStr))
        {
            RoleRunLogic.m_pIns.CurStatisticsInfo.Gold += Value;
            SoundController.m_pIns.PlaySoundByName("Coin");
            SceneManager.m_pIns.RecycleGameObject(gameObject);
        }
    }
}
