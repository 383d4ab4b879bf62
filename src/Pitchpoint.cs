/*
 * Shows where and how a delivery will move by lighting one of five pitch markers, tinted by speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PitchPoint :MonoBehaviour {
	public Image[] SwingIndecators;
	public Image[] SpinIndecators;

	internal void SetIndicator(float movement,float speed,BowlerAttribute.BOWLER_TYPE type)
    {
		// Clears every marker first, so only the one chosen below stays visible.
		Reset();
		int index;
		// Movement is split into five bands, strongest positive first; above 0.75 picks index 0
		// and -0.8 picks index 4, so each indicator array needs at least five entries.
		if (movement>0.75f)
		{
			index = 0;
		}
		else if(movement >0.3f)
		{
			index = 1;
		}
		else if(movement > -0.3f)
		{
			index = 2;
		}
		else if(movement>-0.75f)
		{
			index = 3;
		}
		else
		{
			index = 4;
		}


		// FAST bowlers use the swing markers; every other bowler type uses the spin markers.
		// Example: movement 0.5 picks index 1.
		if(type==BowlerAttribute.BOWLER_TYPE.FAST)
		{
			SwingIndecators[index].gameObject.SetActive(true);
			// Speeds above 0.8 and above 0.5 get their own tints, anything slower is red, and all
			// are at half alpha.
			if(speed>0.8f)
				SwingIndecators[index].color=new Color(0,1,1,0.5f);
			else if(speed>0.5f)
				SwingIndecators[index].color=new Color(1,0.5f,0.5f,0.5f);
			else
				SwingIndecators[index].color=new Color(1,0,0,0.5f);
		}
		else
		{
			SpinIndecators[index].gameObject.SetActive(true);
			if(speed>0.8f)
				SpinIndecators[index].color=new Color(1,1,0,0.5f);
			else if(speed>0.5f)
				SpinIndecators[index].color=new Color(1,0.5f,0,0.5f);
			else
				SpinIndecators[index].color=new Color(1,0,0,0.5f);
		}
	}
	internal void Reset()
    {
		foreach (Image img in SpinIndecators)
			img.gameObject.SetActive(false);
		foreach (Image img in SwingIndecators)
			img.gameObject.SetActive(false);
	}
}
