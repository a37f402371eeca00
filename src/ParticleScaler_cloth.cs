using UnityEngine;

/// <summary>
/// Scales a suit's particle effect: the effect's size is its original scale times particleScale
/// (smaller in a run, where the hero is seen from far).
/// </summary>
public class ParticleScaler_cloth : MonoBehaviour
{
    private Vector3 oriScale = Vector3.one;
    private float _particleScale = 1.0f;

    void Awake()
    {
        oriScale = transform.localScale;
    }

    public float particleScale
    {
        get { return _particleScale; }
        set
        {
            _particleScale = value;
            transform.localScale = oriScale * value;
        }
    }
}
