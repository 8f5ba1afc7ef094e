/*
 * Increments PowerupCount by one every frame from 23, and returns the current count as text from
 * ShowFuncCommand.
 */
using UnityEngine;


public class LogTest : MonoBehaviour {

	int PowerupCount=23;

	void Awake()
	{
		for(int i=0;i<=5;i++)
		{
		}
	}

	void Update()
	{
		PowerupCount=PowerupCount+1;
		for(int i=0;i<5;i++)
		{
		}
	}

		[CommandAttribute("LogTest","",0,1)]
		public object ShowFuncCommand(params string[] args){
				return "PowerupCount " + PowerupCount;
		}

	public void ShowDate () {
	}
}
