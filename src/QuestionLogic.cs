/*
 * Holds a shared flag that the quiz panel sets while its reward box animation plays.
 */
using UnityEngine;

public class QuestionLogic
{
	public bool BoxAnimPlaying=false;
	
	private QuestionLogic()
	{
		
	}
}
