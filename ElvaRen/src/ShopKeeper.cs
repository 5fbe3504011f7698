/*
 * Animation state machine for the shop keeper. It stays hidden until BrainActivated, then appears
 * after a delay and idles. While active, it switches to whichever state a ChangeShopKeeperState
 * message names. PitstopExit makes it disappear.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;
using UnityEngine;

public class ShopKeeper : FSMMecanim
{
	FSMMecanimState hidden;
	FSMMecanimState brainActivated;
	FSMMecanimState popUp;
	FSMMecanimState idle;
	FSMMecanimState hide;

	FSMMecanimState buyLeft;
	FSMMecanimState buyRight;
	public FSMMecanimState[] otherAnimStates;

	public float popUpAfterBrainActiveDelay = 0.5f;
	public float popUpDuration = 0.75f;

	protected override void Awake()
	{
		base.Start();
		// Needs at least three entries in otherAnimStates, or this indexing throws.
		otherAnimStates[0].name="chal";
		otherAnimStates[1].name="talk";
		otherAnimStates[2].name="tier";
		
		hidden = AddStateToList("hidden");
		// Uses the same name as hidden; it differs only by its timed transition to popUp.
		brainActivated = AddStateToList("hidden");
		popUp = AddStateToList("appear");
		idle = AddStateToList("idle");
		hide = AddStateToList("disappear");
		
		buyLeft = AddStateToList("buyLeft");
		buyRight = AddStateToList("buyRight");

		for(int i=0;i<otherAnimStates.Length;i++)
		{
			AddStateToList(otherAnimStates[i]);
		}
		
		// Chain: brainActivated waits popUpAfterBrainActiveDelay, then popUp plays for
		// popUpDuration, then idle.
		brainActivated.nextState = popUp;
		brainActivated.stateDuration = popUpAfterBrainActiveDelay;
		
		popUp.nextState = idle;
		popUp.stateDuration = popUpDuration;

		buyLeft.stateDuration = 0.1f;
		buyLeft.nextState = idle;
		
		buyRight.stateDuration = 0.1f;
		buyRight.nextState = idle;
		
		ChangeState(hidden);
		
		MessageSystem.Register<ChangeShopKeeperState>(ChangeToShopKeeperState, gameObject);
	}
	
	public void BrainActivated()
	{
		ChangeState(brainActivated);
		_active = true;
	}

	public void PitstopExit()
	{
		_active = false;
		ChangeState(hide);
	}
	
	/// <summary>
	/// Gates the messages, so they take effect only between BrainActivated and PitstopExit.
	/// </summary>
	bool _active = false;
	void ChangeToShopKeeperState(ChangeShopKeeperState message)
	{
		if(_active)
			ChangeState(message.stateName);
	}
}
