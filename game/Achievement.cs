/*
 * Tracks an achievement made of one or more steps, each stored as a flag in a serialized array.
 * Instantiation must run before any step is unlocked or Unlocked is read, because it sizes that
 * array from steps. Steps are set either in order by the parameterless UnlockStep or by a 1-based
 * index. Unlocked reports true once every flag is set.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class Achievement
{
	[SerializeField]
	private string title;
	[SerializeField]
	private string description;
	[SerializeField]
	private bool unlocked;
	[SerializeField]
	private int steps;
	[SerializeField]
	private bool[] stepsUnlocked;
	
	public Texture2D Icon;
	
	private int internalCounter = 0;
	
	public Achievement()
	{
		
	}
	
	public string AchievementTitle
	{
		get
		{
			return this.title;
		}
		set
		{
			this.title = value;
		}
	}
	
	public string AchievementDescription
	{
		get
		{
			return this.description;
		}
		set
		{
			this.description = value;
		}
	}

	public bool Unlocked
	{
		// Counts the set flags and stores true once the count reaches steps, and nothing here
		// clears that field again. Example: steps 3 with flags true, false, true gives a total of
		// 2, so the stored value is returned unchanged.
		get
		{
			//It will only return if ALL the steps are unlocked
			int total = 0;
			for(int i = 0; i < this.steps ; i++)
			{
				if(this.stepsUnlocked[i])
				{
					total++;
					if(total == this.steps)
					{						
						this.unlocked = true;								
					}
				}
			}
			
			//Return true if all steps are unlocked
			return this.unlocked;
		}
	}
	
	public int Steps
	{
		get
		{
			return this.steps;
		}
		set
		{
			this.steps = value;
		}
	}

	public bool[] StepsUnlocked
	{
		get
		{
			return this.stepsUnlocked;
		}
	}
	

	public void Instantiation()
	{
		// A steps value of zero or less becomes a single-step achievement. Calling this again
		// replaces the array with a new all-false one, clearing progress.
		if(this.steps <= 0)
			this.steps = 1;
		
		this.stepsUnlocked = new bool[this.steps];
	}
	
	public void UnlockStep()
	{
		//Unlock the next step
		if(this.internalCounter < this.stepsUnlocked.Length)
			this.stepsUnlocked[this.internalCounter] = true;
		
		if(!this.unlocked && this.internalCounter < this.stepsUnlocked.Length)
		{
			this.internalCounter++;
		}		
	}
	
	/// <summary>
	/// The step is 1-based and out-of-range values are ignored. Example: with steps 3, step 3 sets
	/// index 2, while 0 or 4 do nothing.
	/// </summary>
	public void UnlockStep(int step)
	{
		//Unlock the given step
		if(step >= 1 && step <= this.steps)
			this.stepsUnlocked[step - 1] = true;
	}	
}
