/*
 * Shows the player's health as a row of hearts, one per point of max health, with one partly
 * filled heart for the fractional remainder. LemmyHealthChange supplies a value directly. Spawn,
 * stat changes, pit stop exits and OnEnable read it from Lemmy.Instance, and every path ends in
 * SetHealth. Hearts are cloned from a hidden template into a list that only grows; surplus hearts
 * are deactivated, not destroyed. Handlers registered in Awake are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Framework;


public class SimpleHealthHUD : MonoBehaviour
{
	[SerializeField]
	protected UIGrid heartGrid;
	[SerializeField]
	protected SimpleHealthHUDHeart originalHeart;
	/// <summary>
	/// Holds the max health last used for visibility, so the activation pass in SetHealth runs only
	/// when max health changes.
	/// </summary>
	private int activeHearts = 0;
	private readonly List<SimpleHealthHUDHeart> hearts = new List<SimpleHealthHUDHeart>();

	private void Awake()
	{
		MessageSystem.Register<StatsChanged>(OnStatsChanged, gameObject);
		MessageSystem.Register<LemmySpawned>(LemmySpawned, gameObject);
		MessageSystem.Register<LemmyHealthChange>(OnLemmyHealthChange, gameObject);
		MessageSystem.Register<ExitPitStop>(OnExitPitStop, gameObject);
		MessageSystem.Register<ExitFirstPitStop>(OnExitFirstPitStop, gameObject);
		
		// The template stays hidden so only its clones appear in the grid.
		originalHeart.gameObject.SetActive(false);
		if(Lemmy.Instance != null)
		{
			SetHealth(Lemmy.Instance.healthLogic.Health);	
		}
	}

	private void OnDestroy()
	{
		MessageSystem.UnRegister<StatsChanged>(OnStatsChanged);
		MessageSystem.UnRegister<LemmySpawned>(LemmySpawned);
		MessageSystem.UnRegister<LemmyHealthChange>(OnLemmyHealthChange);
		MessageSystem.UnRegister<ExitPitStop>(OnExitPitStop);
		MessageSystem.UnRegister<ExitFirstPitStop>(OnExitFirstPitStop);		
	}
	
	
	/// <summary>
	/// After SetHealth has set the fractions, every heart, including inactive ones, is forced back
	/// to full.
	/// </summary>
	private void LemmySpawned(LemmySpawned message)
	{
		SetHealth(Lemmy.Instance.healthLogic.Health);
		for (int index = 0; index < hearts.Count; index++)
		{
			hearts[index].SetFraction(1);
		}
	}
	
	private void OnStatsChanged(StatsChanged message)
	{
		if(Lemmy.Instance != null)
		{
			SetHealth(Lemmy.Instance.healthLogic.Health);
		}
	}
	
	private void OnEnable()
	{
		if(Lemmy.Instance != null)
		{
			SetHealth(Lemmy.Instance.healthLogic.Health);
		}
	}
	
	private void OnExitFirstPitStop(ExitFirstPitStop message)
	{
		SetHealth(Lemmy.Instance.healthLogic.Health);
	}
	
	private void OnExitPitStop(ExitPitStop message)
	{
		SetHealth(Lemmy.Instance.healthLogic.Health);
	}
	
	private void OnLemmyHealthChange(LemmyHealthChange message)
	{
		SetHealth(message.Health);
	}
	
	public void SetHealth(float health)
	{
		// The cast truncates, for example health 2.5 and max 4 give fullHealth 2. Hearts 0 and 1
		// are then full, heart 2 is at 0.5 and heart 3 is empty.
		int fullHealth = (int)health;
		
		// Grows the list until it covers both max health and current health; hearts beyond max
		// health are then hidden by the pass below.
		while(Lemmy.Instance.healthLogic.MaxHealth > hearts.Count || health > hearts.Count)
		{
			AddHeart();
		}
		
		if(activeHearts != Lemmy.Instance.healthLogic.MaxHealth)
		{
			for (int index = 0; index < hearts.Count; index++)
			{
				if(index < Lemmy.Instance.healthLogic.MaxHealth)
				{
					hearts[index].gameObject.SetActive(true);
				}
				else
				{
					hearts[index].gameObject.SetActive(false);
				}
			}
			activeHearts = Lemmy.Instance.healthLogic.MaxHealth;
		}
		
		// The fraction pass runs on every call and covers hidden hearts too.
		for (int index = 0; index < hearts.Count; index++)
		{
			if (index < fullHealth)
			{
				hearts[index].SetFraction(1);
			}
			else if (index == fullHealth)
			{
				hearts[index].SetFraction(health - fullHealth);
			}
			else
			{
				hearts[index].SetFraction(0);
			}
		}
		
		// Re-lays out the grid, since hearts may have been shown or hidden above.
		heartGrid.Reposition();	
	}
	
	private void AddHeart()
	{
		// The clone starts inactive like the template, so it is activated. It is then parented
		// under the grid with the template's scale and local position before the grid repositions
		// it.
		SimpleHealthHUDHeart newHeart = Instantiate(originalHeart) as SimpleHealthHUDHeart;
		newHeart.gameObject.SetActive(true);
		hearts.Add(newHeart);
		newHeart.transform.gameObject.SetActive(true);
		newHeart.transform.parent = heartGrid.transform;
		newHeart.transform.localScale = originalHeart.transform.localScale;
		newHeart.transform.localPosition = originalHeart.transform.localPosition;
		heartGrid.Reposition();
	}
}
