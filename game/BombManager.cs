/*
 * Holds bombs in the order they were added and, once TriggerBombs is called, fires them from
 * Update one every 0.5 seconds until the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class BombManager : MonoBehaviour {

	internal static BombManager instance
	{
		get
		{
			return Singleton<BombManager>.instance;
		}
	}

	float triggerBombTimer;
	const float TRIGGER_BOMB_INTERVAL = 0.5f;
	
	List<TriggerBomb> activeTriggerBombs;
	bool bombsShouldTrigger = false;
	
	// Use this for initialization
	void Start () {
		activeTriggerBombs = new List<TriggerBomb>();
	}
	
	// Update is called once per frame
	void Update () {
		if(bombsShouldTrigger)
		{
			UpdateTriggerBombs();
		}
	}
	
	public void AddTriggerBomb( TriggerBomb tb )
	{
		activeTriggerBombs.Add(tb);
	}
	
	public void TriggerBombs()
	{
		bombsShouldTrigger = true;
	}
	
	void UpdateTriggerBombs()
	{		
		triggerBombTimer -= Time.deltaTime;
		// The timer is not reset when the queue empties, so each new chain fires its first bomb on
		// the next frame; a destroyed bomb is dropped but still uses up one interval.
		if(triggerBombTimer <= 0.0f)
		{	
			if(activeTriggerBombs.Count > 0)
			{
				if(activeTriggerBombs[0] != null)
				{
					activeTriggerBombs[0].Trigger();
				}
				activeTriggerBombs.RemoveAt(0);
				
				if(activeTriggerBombs.Count == 0)
				{
					bombsShouldTrigger = false;
				}
				else
				{
					triggerBombTimer = TRIGGER_BOMB_INTERVAL;
				}
			}
			else
			{
				bombsShouldTrigger = false;
			}
		}
	}
}
