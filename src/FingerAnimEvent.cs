/*
 * Plays the "hand" sound when the finger animation's event calls this method.
 */
using UnityEngine;

public class FingerAnimEvent : MonoBehaviour
{

    public void _event_fingerhit_start()
    {
        SoundController.m_pIns.PlaySoundByName("hand");
    }
}
