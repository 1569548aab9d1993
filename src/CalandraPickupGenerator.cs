/*
 * Keeps the base PickupGenerator behaviour and only fixes which powerups it may spawn: boost and
 * shield are on, heatray and glow are off. The three overrides just forward to the base class.
 */
using UnityEngine;

public class CalandraPickupGenerator : PickupGenerator
{
    // Contructor
    public CalandraPickupGenerator(TileGenerator tileGenerator, ElementManager elementManager, WMPoint worldSpeed, Mission mission) : base(tileGenerator, elementManager, worldSpeed, mission)
    {
        _heatrayUnlocked = false;
        _boostUnlocked = true;
        _shieldUnlocked = true;
        _glowUnlocked = false;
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
