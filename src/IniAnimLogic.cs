/*
 * Plays the tiger or tomatoes intro clip with its sound, then switches to the matching clip ending
 * in 1 after exactly that clip's length.
 */
using UnityEngine;

public class IniAnimLogic : MonoBehaviour
{
	public Animation TigerAnim;
	public Animation TomatoesAnim;


	public void Invoke_Tiger()
	{
		TigerAnim.Play("InitTigerAnim");
		SoundController.m_pIns.PlaySoundByName("Tiger");
		// Invoke finds tigerPlayIdle by name, so renaming that method means updating this string.
		Invoke("tigerPlayIdle", TigerAnim["InitTigerAnim"].length);
	}


	private void tigerPlayIdle()
	{
		TigerAnim.Play("InitTigerAnim1");
	}


	public void Invoke_Tomatoes()
	{
		TomatoesAnim.Play("InitTomatoesAnim");
		SoundController.m_pIns.PlaySoundByName("Suger");
		Invoke("tomatoesPlayIdle", TomatoesAnim["InitTomatoesAnim"].length);
	}


	private void tomatoesPlayIdle()
	{
		TomatoesAnim.Play("InitTomatoesAnim1");
	}
}
