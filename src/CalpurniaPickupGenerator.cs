/*
 * Sets powerup availability in the constructor, with glow read from saved unlock state, and
 * overrides makePowerup to choose a powerup from the player's mode and the mission type. The
 * chosen pickup is drawn from the shared _pickups pool, reset and animated. It is then placed at
 * the tile generator's right edge, 100 below the player's y, and handed to addPickup. The other
 * overrides only forward to the base.
 */
using UnityEngine;

public class CalpurniaPickupGenerator : PickupGenerator
{
    // Contructor
    public CalpurniaPickupGenerator(TileGenerator tileGenerator, ElementManager elementManager, WMPoint worldSpeed, Mission mission) : base(tileGenerator, elementManager, worldSpeed, mission)
    {
        _heatrayUnlocked = false;
        _boostUnlocked = true;
        _shieldUnlocked = true;
        // Glow is the only flag that comes from saved state, so it can differ between runs; the
        // other three are fixed here.
        _glowUnlocked = SaveData.instance.itemUnlocked(UNLOCK_ITEM.GLOW);
        Debug.Log("GLOW UNLOCKED: " + _glowUnlocked);
    }

    // <summary>
    // Make powerup
    // </summary>
    protected override void makePowerup(Player player)
    {
        Pickup pickup = null;

        // Only the MILES_ON_MERC_NORMAL and MILES_BLASTBOARD modes can produce a pickup; any other
        // mode spawns nothing.
        if (player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL)
        {
            // Glow takes priority: when unlocked, about 75% of calls spawn glow, and only the
            // remaining 25% reach the mission-based choice below.
            if(_glowUnlocked && UnityEngine.Random.value < .75f)
            {
                pickup = _pickups.getNext() as Pickup;
                pickup.type = PICKUP_TYPE.POWERUP_GLOW;
                pickup.reset();
                pickup.animate("glow");
            }
            else if (_mission.type == MISSION_TYPE.DISTANCE || _mission.type == MISSION_TYPE.ENDLESS)
            {
                // With both flags set as in the constructor, the 50/50 split below is the branch
                // taken; if boost were locked, distance and endless missions would spawn nothing
                // here.
                if (_boostUnlocked && !_shieldUnlocked)
                {
                    pickup = _pickups.getNext() as Pickup;
                    pickup.type = PICKUP_TYPE.POWERUP_BOOST;
                    pickup.reset();
                    pickup.animate("boost");
                }
                else if (_boostUnlocked && _shieldUnlocked)
                {
                    if (UnityEngine.Random.value < .5f)
                    {
                        pickup = _pickups.getNext() as Pickup;
                        pickup.type = PICKUP_TYPE.POWERUP_BOOST;
                        pickup.reset();
                        pickup.animate("boost");
                    }
                    else
                    {
                        pickup = _pickups.getNext() as Pickup;
                        pickup.type = PICKUP_TYPE.POWERUP_SHIELD;
                        pickup.reset();
                        pickup.animate("shield");
                    }
                }
            }
            else if (_shieldUnlocked)
            {
                pickup = _pickups.getNext() as Pickup;
                pickup.type = PICKUP_TYPE.POWERUP_SHIELD;
                pickup.reset();
                pickup.animate("shield");
            }
        }
        else if (player.mode == PLAYER_MODE.MILES_BLASTBOARD && _heatrayUnlocked)
        {
            pickup = _pickups.getNext() as Pickup;
            pickup.type = PICKUP_TYPE.POWERUP_HEATRAY;
            pickup.reset();
            pickup.animate("heatray");
        }

        // pickup stays null when no branch matched, for example in any player mode other than the
        // two tested, so nothing is positioned or added.
        if (pickup != null)
        {
            pickup.pos.x = _tileGenerator.rightEdge;
            pickup.pos.y = player.pos.y - 100;
            // Scale is set explicitly on every spawn instead of being left to whatever the pooled
            // element last had.
            pickup.renderable.scaleX = pickup.renderable.scaleY = 1;

            addPickup(pickup);
        }
    }

    public override void buildEntities(Transform parentTransform)
    {
        base.buildEntities(parentTransform);
    }

    protected override string getNormalPickupAnimation()
    {
        return base.getNormalPickupAnimation();
    }

    public override void dispose()
    {
        base.dispose();
    }
}
