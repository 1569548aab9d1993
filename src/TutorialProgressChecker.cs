/*
 * Tracks a player's progress through one tutorial at a time and reports the result through
 * complete. Boomerang throw and catch events, subscribed from construction until dispose, feed the
 * counters. tutorialStart reads the tutorial type from RalnoTec's int store, resets all progress
 * and arms a pickup for powerup tutorials. update, called each frame, then drives a per-type phase
 * machine that ends in done.
 */
using UnityEngine;

public class TutorialProgressChecker
{
	protected TUTORIAL_TYPE _type;
	protected bool _complete;

	protected float _playerAirTimer;
	protected int _jumps;
	protected int _rangsThrown;
	protected int _rangsCaught;

	protected int _phase;

	public TutorialProgressChecker()
	{
		_complete = false;

		_playerAirTimer = 0;
		_jumps = 0;
		_rangsThrown = 0;
		_rangsCaught = 0;
		_phase = 0;

		// These listeners count throws and catches even before tutorialStart, which zeroes the
		// counts; dispose is needed to unsubscribe them.
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_THROW_BOOMERANG, _onPlayerThrowBoomerang);
		RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_CATCH_BOOMERANG, _onPlayerCatchBoomerang);
	}

	public void dispose()
	{
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_THROW_BOOMERANG, _onPlayerThrowBoomerang);
		RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_CATCH_BOOMERANG, _onPlayerCatchBoomerang);
	}

	protected void _onPlayerThrowBoomerang(WMEvent pEvent)
	{
		_rangsThrown++;
	}


	protected void _onPlayerCatchBoomerang(WMEvent pEvent)
	{
		_rangsCaught++;
	}


	public bool complete
	{
		get
		{
			return _complete;
		}
	}

	protected void done()	
	{
		_complete = true;
		// Because the phase stays past the last case, done runs again on every later update and
		// keeps restoring HP to 4.
		RalnoTec.instance.setInt(CLOUD.INT_PLAYER_HP, 4);
	}

	public void tutorialStart(Player player, ObstacleGenerator obstacles, PickupGenerator pickups)
	{
		// The type is read per start, so one checker can run several tutorials; _phase and
		// counters are reset here as well.
		_type = (TUTORIAL_TYPE)RalnoTec.instance.getInt(CLOUD.INT_TUTORIAL_TYPE);
		_complete = false;
		_playerAirTimer = 0;
		_jumps = 0;
		_rangsThrown = 0;
		_rangsCaught = 0;
		_phase = 0;

		switch (_type)
		{
			case TUTORIAL_TYPE.BOOST: pickups.setTutorialPickup(PICKUP_TYPE.POWERUP_BOOST); break;
			case TUTORIAL_TYPE.HEATRAY: pickups.setTutorialPickup(PICKUP_TYPE.POWERUP_HEATRAY); break;
			case TUTORIAL_TYPE.SHIELD: pickups.setTutorialPickup(PICKUP_TYPE.POWERUP_SHIELD); break;
			case TUTORIAL_TYPE.GLOW: pickups.setTutorialPickup(PICKUP_TYPE.POWERUP_GLOW); break;
		}
	}


	public void update(float dt, Player player, ObstacleGenerator obstacles, PickupGenerator pickups)
	{
		// Refills HP to 4 once it reaches 1 or less, so the player never drops below 2 HP during a
		// tutorial.
		if (RalnoTec.instance.getInt(CLOUD.INT_PLAYER_HP) <= 1)
		{
			RalnoTec.instance.setInt(CLOUD.INT_PLAYER_HP, 4);
		}

		switch (_type)
		{
			case TUTORIAL_TYPE.NONE: break;
			case TUTORIAL_TYPE.MERC: updateMerc(dt, player, obstacles); break;
			case TUTORIAL_TYPE.BOOST: updatePowerupTutorial(dt, player, pickups); break;
			case TUTORIAL_TYPE.BLASTBOARD: updateBlastBoard(dt, player, obstacles); break;
			case TUTORIAL_TYPE.LASER_RANG: updateLaserRang(dt, player, obstacles); break;
			case TUTORIAL_TYPE.HEATRAY: updatePowerupTutorial(dt, player, pickups); break;
			case TUTORIAL_TYPE.GLOW: updatePowerupTutorial(dt, player, pickups); break;
			case TUTORIAL_TYPE.SHIELD: updatePowerupTutorial(dt, player, pickups); break;
		}
	}


	protected virtual void updateLaserRang(float dt, Player player, ObstacleGenerator obstacles)
	{
		switch (_phase)
		{
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
				// Phase n needs n+1 throws and catches combined, so six actions reach phase 6. A
				// surplus advances one phase per update: a total of 4 at phase 0 reaches phase 4
				// over four frames.
				if (_rangsThrown + _rangsCaught >= _phase + 1)
				{
					nextPhase();
				}
				break;
				
			case 6:
				if (obstacles.playerClearedTutorialObstacle())
				{
					// Advances without nextPhase, so no phase event is sent for this step; the
					// next update falls to default and calls done.
					_phase++;	
				}
				else
				{
					obstacles.spawnTutorialObstacle();
				}
				break;

			default:
				done();
				break;
		}

	}



	protected virtual void updatePowerupTutorial(float dt, Player player, PickupGenerator pickups)
	{
		if (pickups.playerGotTutorialPickup())
		{
			done();
		}
		else
		{
			pickups.spawnTutorialPickup();
		}
	}




	protected virtual void updateBlastBoard(float dt, Player player, ObstacleGenerator obstacles)
	{
		switch (_phase)
		{
			case 0:
				if (!player.onGround)
				{
					_playerAirTimer += dt;
				}
				else
				{
					// A landing counts as a jump only after more than half a second in the air,
					// and every landing resets the timer, so short hops never add up.
					if (_playerAirTimer > 0.5f)
					{
						_jumps++;

						if (_jumps >= 2)
						{
							nextPhase();
							return;
						}	
					}

					_playerAirTimer = 0;
				}
				break;

			case 1:
				if (obstacles.playerClearedTutorialObstacle())
				{
					_phase++;	
				}
				else
				{
					obstacles.spawnTutorialObstacle();
				}
				break;

			default:
				done();
				break;
		}
	}

	protected virtual void updateMerc(float dt, Player player, ObstacleGenerator obstacles)
	{
		switch (_phase)
		{
			case 0:
				if (!player.onGround)
				{
					_playerAirTimer += dt;

					// The timer is never reset on landing here, so airtime accumulates across
					// jumps: two 0.3-second jumps pass 0.5 and advance.
					if (_playerAirTimer > 0.5f)
					{
						nextPhase();
					}
				}
				break;

			case 1:
				if (obstacles.playerClearedTutorialObstacle())
				{
					_phase++;	
				}
				else
				{
					obstacles.spawnTutorialObstacle();
				}
				break;

			default:
				done();
				break;
		}
	}



	protected void nextPhase()
	{
		_phase++;
		// Sends the new phase number under the key phase.
		RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_TUTORIAL_PHASE, "phase", _phase));
	}
}
