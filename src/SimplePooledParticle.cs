/*
 * A pooled, animated effect particle. init revives it, resets motion and look, and calls
 * _typeInit, which sets lifetime, velocity, gravity and tweens for the chosen type and returns the
 * animation name to play. update adds gravity, moves by velocity, clamps z at 5, counts down the
 * lifetime and drifts against the supplied world speed. It sets doDelete when time runs out, and
 * _onAnimationEvent sets it when the animation raises its event. dispose hides the root and hands
 * the particle back through the return function, so setReturnFunction must be called before the
 * first dispose.
 */
#region Using Statements
using UnityEngine;
#endregion

/**
 * Particles used for effects, and pooled by the flyweight. 
 */
public class SimplePooledParticle : AnimatedElement, ICacheableElement
{
    /// <summary>
    /// When true, update subtracts the shared world speed, scaled by worldSpeedMult, each frame.
    /// init sets it true, and some types turn it off.
    /// </summary>
    bool useWorldSpeed;
    /// <summary>
    /// Scales the world-speed drift; init resets it to 1, and the two POWERUP_GLOW types set 0.5.
    /// </summary>
    float worldSpeedMult;
    /// <summary>
    /// Enables the constant _gravityY acceleration added to velocity.y in update; init clears it
    /// and some types enable it.
    /// </summary>
    bool useGravity;
    /// <summary>
    /// Reset to 500 on every init, in units per second squared, since update multiplies it by dt.
    /// </summary>
    float _gravityY;
    /// <summary>
    /// Set by the pool through setReturnFunction; dispose invokes it to give this particle back.
    /// </summary>
    CacheReturn<ICacheableElement> _returnFunction;

    /// <summary>
    /// Seconds left to live. Only a positive value is counted down, so init's -1 means no timer,
    /// and removal then comes from the animation event or other code.
    /// </summary>
    float _lifetime;

    /// <summary>
    /// Holds the same point object passed to init, not a copy, so update sees later changes to it
    /// each frame.
    /// </summary>
    WMPoint _worldSpeed;

    /// <summary>
    /// Every instance loads ASSET.SimpleParticleAnimations; the specific animation is chosen on
    /// each reuse by init.
    /// </summary>
    public SimplePooledParticle() : base(ASSET.SimpleParticleAnimations)
    {

    }

    /// <summary>
    /// Skips base.dispose: the particle is only deactivated and returned, so init can revive it.
    /// Throws if no return function was set.
    /// </summary>
    public override void dispose()
    {
        _worldSpeed = null;
        _root.SetActive(false);
        _returnFunction(this);
    }

    public void setReturnFunction(CacheReturn<ICacheableElement> pReturnFunction)
    {
        _returnFunction = pReturnFunction;
    }
    
    public virtual void init(float pX, float pY, float pZ, float rotation, float scaleX, float scaleY, float r, float g, float b, SIMPLE_PARTICLE_TYPE pType, WMPoint pWorldSpeed)
    {
        // Every per-use field is reset here because a pooled particle keeps whatever its last use
        // left. These defaults must come before _typeInit, which overrides several of them.
        useWorldSpeed = true;
        useGravity = false;
        worldSpeedMult = 1;
        _gravityY = 500;
        
        _root.SetActive(true);
        // Clears the deletion flag left over from the previous use so the revived particle is not
        // removed straight away.
        doDelete = false;
        _worldSpeed = pWorldSpeed;
        // Position is set before _typeInit because several types jitter pos from this starting
        // point.
        _pos.to(pX, pY, pZ);
        _velocity.to(0, 0, 0);
        _lifetime = -1;
        // The rotation, scale and alpha set here are starting values that a type may replace or
        // tween from.
        renderable.scaleX = scaleX;
        renderable.scaleY = scaleY;
        renderable.alpha = 1;
        renderable.rotationZ = rotation;
        setColor(r, g, b);
        // An unknown type makes _typeInit return an empty animation name.
        this.animate(_typeInit(pType));

        this.render();
    }

    /// <summary>
    /// Returns the animation name for the type and sets its lifetime, velocity, gravity,
    /// world-speed use and tweens. For two-tween types, the two durations add up to the lifetime.
    /// </summary>
    string _typeInit(SIMPLE_PARTICLE_TYPE pType)
    {
        float tmpScale = 1;
        // Reads an integer keyed by CLOUD.INT_PLANET and casts it to PLANET. Some types use it to
        // swap in a SPACE_SIM animation, and the fragment types use it to skip gravity.
        PLANET tmpPlanet = (PLANET)(RalnoTec.instance.getInt(CLOUD.INT_PLANET));
        switch (pType)
        {
            case SIMPLE_PARTICLE_TYPE.TEST_PARTICLE:
                _lifetime = 1;
                // Random drift of up to 30 units per second on each axis, lasting 1 second.
                _velocity.to(RalnoTec.instance.random.getRandomFloat(-30, 30), RalnoTec.instance.random.getRandomFloat(-30, 30), 0);
                return "particleTest";

            case SIMPLE_PARTICLE_TYPE.JET_BOOST:
                // Starts invisible and at double width. The 0.05 s alpha tween plus the 0.2 s
                // shrink tween make up the 0.25 s lifetime, while a fixed x velocity of -300
                // pushes the particle back.
                _lifetime = 0.25f;
                renderable.alpha = 0;
                renderable.scaleX = 2;
                _velocity.x = -300;
                World.tweener.tween(renderable, 0.05f, WMTweener.dict(
                    PROPERTY.alpha, 2f),
                    true, "quadIn", 0, "def");
                World.tweener.tween(renderable, _lifetime - 0.05f, WMTweener.dict(
                    PROPERTY.alpha, 0,
                    PROPERTY.scaleX, 0,
                    PROPERTY.scaleY, 0,
                    PROPERTY.rotationZ, 0),
                    false, "quadOut", 0, "def");
                return "jetboost";

            case SIMPLE_PARTICLE_TYPE.ICE_CHUNK_POOF:
                // Lifetime is 0.5 to 1 s, x jitters by up to 20 either way and z rises by up to
                // 20. Scale starts between 1.5 and 3 and doubles while the particle fades.
                _lifetime = 0.5f + Random.value * 0.5f;
                pos.x += (Random.value * 40) - 20;
                pos.z += Random.value * 20;
                useGravity = true;
                _velocity.to(RalnoTec.instance.random.getRandomFloat(-200, 200), RalnoTec.instance.random.getRandomFloat(-200, 200), 0);
                renderable.scaleX = renderable.scaleY = 1.5f + 1.5f * Random.value;
                World.tweener.tween(renderable, _lifetime, WMTweener.dict(
                        PROPERTY.alpha, 0,
                        PROPERTY.scaleX, renderable.scaleX * 2,
                        PROPERTY.scaleY, renderable.scaleY * 2
                    ),
                    true, "quadOut", 0, "def");
                if (tmpPlanet == PLANET.SPACE_SIM)
                {
                    return "ground_poof_sim";
                }
                return "groundPoof";

            case SIMPLE_PARTICLE_TYPE.CALANDRA_SPLASH:
                // Lifetime is 0.5 to 0.75 s. The x velocity is always positive, from 200 to 500,
                // while y ranges from -200 to 200.
                _lifetime = 0.5f + Random.value * 0.25f;
                pos.x += (Random.value * 40) - 20;
                pos.z += Random.value * 20;
                useGravity = true;
                renderable.rotationZ = Random.value * 360;
                _velocity.to(RalnoTec.instance.random.getRandomFloat(200, 500), RalnoTec.instance.random.getRandomFloat(-200, 200), 0);
                renderable.scaleX = renderable.scaleY = 1 + 1 * Random.value;
                World.tweener.tween(renderable, _lifetime, WMTweener.dict(
                        PROPERTY.alpha, 0,
                        PROPERTY.scaleX, renderable.scaleX * 2,
                        PROPERTY.scaleY, renderable.scaleY * 2
                    ),
                    true, "quadOut", 0, "def");
                // Random.value * 2 + 1 rounds to 1, 2 or 3, picking one of three splash
                // animations; 1 and 3 each have a quarter chance and 2 has half.
                return "calandra_splash" + Mathf.RoundToInt((Random.value * 2) + 1);

            case SIMPLE_PARTICLE_TYPE.METEOR_SMOKE:
                _lifetime = 0.75f;
                pos.x += (Random.value * 20) - 10;
                renderable.alpha = 0;
                // Fades in to half alpha over 0.1 s at the scale of 2 just set, then fades out
                // over the remaining 0.65 s while growing to 2.5.
                tmpScale = 2;
                renderable.scaleX = renderable.scaleY = tmpScale;
                renderable.rotationZ = Random.value * 360;
                World.tweener.tween(renderable, 0.1f, WMTweener.dict(
                        PROPERTY.alpha, 0.5f,
                        PROPERTY.scaleX, tmpScale,
                        PROPERTY.scaleY, tmpScale
                    ),
                    true, "quadOut", 0, "def");
                World.tweener.tween(renderable, _lifetime - 0.1f, WMTweener.dict(
                        PROPERTY.alpha, 0,
                        PROPERTY.scaleX, tmpScale + 0.5f,
                        PROPERTY.scaleY, tmpScale + 0.5f
                    ),
                    false, "quadOut", 0, "def");
                if (tmpPlanet == PLANET.SPACE_SIM)
                {
                    return "ground_poof_sim";
                }
                return "meteor_smoke";

            // Same timing and tweens as METEOR_SMOKE, without the SPACE_SIM swap.
            case SIMPLE_PARTICLE_TYPE.METEOR_FIRE:
                _lifetime = 0.75f;
                pos.x += (Random.value * 20) - 10;
                renderable.alpha = 0;
                tmpScale = 2;
                renderable.scaleX = renderable.scaleY = tmpScale;
                renderable.rotationZ = Random.value * 360;
                World.tweener.tween(renderable, 0.1f, WMTweener.dict(
                        PROPERTY.alpha, 0.5f,
                        PROPERTY.scaleX, tmpScale,
                        PROPERTY.scaleY, tmpScale
                    ),
                    true, "quadOut", 0, "def");
                World.tweener.tween(renderable, _lifetime - 0.1f, WMTweener.dict(
                        PROPERTY.alpha, 0,
                        PROPERTY.scaleX, tmpScale + 0.5f,
                        PROPERTY.scaleY, tmpScale + 0.5f
                    ),
                    false, "quadOut", 0, "def");
                return "meteor_fire";

            case SIMPLE_PARTICLE_TYPE.GROUND_POOF:
                _lifetime = 0.75f;
                pos.x += (Random.value * 20) - 10;
                useGravity = true;
                // The y velocity is -100 minus up to 100, so it always lies between -200 and -100.
                // With gravity at 500, a start of -200 reaches 0 after 0.4 s.
                _velocity.to(RalnoTec.instance.random.getRandomFloat(-100, 100), RalnoTec.instance.random.getRandomFloat(-100, 0) - 100, 0);
                renderable.scaleX = renderable.scaleY = 0.5f + 1 * Random.value;
                World.tweener.tween(renderable, _lifetime, WMTweener.dict(
                    PROPERTY.alpha, 0),
                    true, "quadOut", 0, "def");
                if (tmpPlanet == PLANET.SPACE_SIM)
                {
                    return "ground_poof_sim";
                }
                return "groundPoof";

            case SIMPLE_PARTICLE_TYPE.SPARKLE:
                pos.x += (Random.value * 20) - 10;
                pos.y += (Random.value * 20) - 10;
                // Scale is 0.5 to 2.5. A 0.25 s spin-up to full scale and 360 degrees is followed
                // by 0.75 s of fading to half scale, matching the 1 s lifetime.
                tmpScale = 0.5f + Random.value * 2;
                _velocity.to(RalnoTec.instance.random.getRandomFloat(-100, 100), RalnoTec.instance.random.getRandomFloat(-100, 100), 0);
                renderable.rotationZ = Random.value * 360;
                _lifetime = 1;
                World.tweener.tween(renderable, _lifetime * 0.25f, WMTweener.dict(
                        PROPERTY.scaleX, tmpScale,
                        PROPERTY.scaleY, tmpScale,
                        PROPERTY.rotationZ, 360f
                    ),
                    true, "expoOut", 0, "def");
                World.tweener.tween(renderable, _lifetime * 0.75f, WMTweener.dict(
                        PROPERTY.alpha, 0,
                        PROPERTY.scaleX, tmpScale * 0.5f,
                        PROPERTY.scaleY, tmpScale * 0.5f,
                        PROPERTY.rotationZ, 0
                    ),
                    false, "quadIn", 0, "def");
                return "sparkle_1";

            // These seven fragment types share the same motion: velocity up to 1000 on each axis,
            // a 1 to 3 s lifetime, gravity except on SPACE_SIM, and one tween that adds a full
            // turn.
            case SIMPLE_PARTICLE_TYPE.SIM_DEBRIS:
            case SIMPLE_PARTICLE_TYPE.SIM_OBSTACLE_BLUE:
            case SIMPLE_PARTICLE_TYPE.SIM_OBSTACLE_ORANGE:
            case SIMPLE_PARTICLE_TYPE.THURIO_ICE:
            case SIMPLE_PARTICLE_TYPE.THURIO_METEOR:
            case SIMPLE_PARTICLE_TYPE.CALANDRA_ROCK:
            case SIMPLE_PARTICLE_TYPE.THURIO_STALACTITE:
                pos.x += (Random.value * 20) - 10;
                pos.y += (Random.value * 20) - 10;
                _velocity.to(RalnoTec.instance.random.getRandomFloat(-1000, 1000), RalnoTec.instance.random.getRandomFloat(-1000, 1000), 0);
                renderable.rotationZ = Random.value * 360;
                _lifetime = RalnoTec.instance.random.getRandomFloat(1, 3);
                // _velocity.z was set to 0 just above, so the z term is zero and tmpScale lies
                // between 1 and 1.5.
                tmpScale = 1 + (Random.value * 0.5f) + (1 * (_velocity.z / 100 * -1));
                if (tmpPlanet != PLANET.SPACE_SIM)
                {
                    useGravity = true;
                }
                World.tweener.tween(renderable, _lifetime * 1, WMTweener.dict(
                        PROPERTY.scaleX, tmpScale,
                        PROPERTY.scaleY, tmpScale,
                        PROPERTY.rotationZ, renderable.rotationZ + 360
                    ),
                    true, "expoOut", 0, "def");

                if (pType == SIMPLE_PARTICLE_TYPE.SIM_DEBRIS)
                {
                    // Random.value * 4 + 1 rounds to 1 through 5, where 1 and 5 come up half as
                    // often as 2, 3 and 4. The two obstacle variants below use * 3 + 1 to pick
                    // from 1 through 4.
                    return "sim_debris_fragment_" + Mathf.RoundToInt((Random.value * 4) + 1);
                }
                else if (pType == SIMPLE_PARTICLE_TYPE.SIM_OBSTACLE_BLUE)
                {
                    return "sim_obstacle_fragment_" + Mathf.RoundToInt((Random.value * 3) + 1);
                }
                else if (pType == SIMPLE_PARTICLE_TYPE.SIM_OBSTACLE_ORANGE)
                {
                    return "sim_obstacle_fragment_orange_" + Mathf.RoundToInt((Random.value * 3) + 1);
                }
                else if (pType == SIMPLE_PARTICLE_TYPE.THURIO_ICE)
                {
                    return "thurio_ice_fragment_" + Mathf.RoundToInt((Random.value * 4) + 1);
                }
                else if (pType == SIMPLE_PARTICLE_TYPE.THURIO_METEOR)
                {
                    return "thurio_meteor_fragment_" + Mathf.RoundToInt((Random.value * 4) + 1);
                }
                else if (pType == SIMPLE_PARTICLE_TYPE.CALANDRA_ROCK)
                {
                    return "calandra_rock_obstacle_fragment_" + Mathf.RoundToInt((Random.value * 4) + 1);
                }
                else
                {
                    return "thurio_stalactite_fragment_" + Mathf.RoundToInt((Random.value * 4) + 1);
                }

            case SIMPLE_PARTICLE_TYPE.SWOOSH_RING:
                // Not moved by world speed and given no velocity, so the ring stays where it
                // spawned while it expands and fades over 1.5 s.
                useWorldSpeed = false;
                renderable.rotationZ = Random.value * 360;
                _lifetime = 1.5f;
                World.tweener.tween(renderable, _lifetime, WMTweener.dict(
                    PROPERTY.scaleX, 2f,
                    PROPERTY.scaleY, 2f,
                    PROPERTY.alpha, 0
                ),
                    true, "expoOut", 0, "def");
                return "swooshRing";

            case SIMPLE_PARTICLE_TYPE.PICKUP_RING:
                // Follows world speed by default; grows to double size and fades over 1 s.
                renderable.rotationZ = Random.value * 360;
                _lifetime = 1f;
                World.tweener.tween(renderable, _lifetime, WMTweener.dict(
                    PROPERTY.scaleX, 2f,
                    PROPERTY.scaleY, 2f,
                    PROPERTY.alpha, 0
                ),
                    true, "expoOut", 0, "def");

                return "pickup_ring";

            case SIMPLE_PARTICLE_TYPE.BOOST_RING:
                // Same as PICKUP_RING but with no random starting rotation.
                _lifetime = 1f;
                World.tweener.tween(renderable, _lifetime, WMTweener.dict(
                    PROPERTY.scaleX, 2f,
                    PROPERTY.scaleY, 2f,
                    PROPERTY.alpha, 0
                ),
                    true, "expoOut", 0, "def");

                return "boostRing";

            case SIMPLE_PARTICLE_TYPE.BOOST_JETSTREAM:
                // Moves at a fixed x velocity of -500 instead of following world speed. It grows
                // from zero width to double size while fading.
                _lifetime = 0.75f;
                useWorldSpeed = false;
                _velocity.x = -500;
                renderable.scaleX = 0;
                renderable.scaleY = 0.5f;
                World.tweener.tween(renderable, _lifetime, WMTweener.dict(
                        PROPERTY.scaleX, 2f,
                        PROPERTY.scaleY, 2f,
                        PROPERTY.alpha, 0
                    ),
                    true, "quadOut", 0, "def");

                return "boost_jetstream";

            case SIMPLE_PARTICLE_TYPE.POWERUP_RING:
                // Reuses the pickup_ring animation, but grows to triple size over 1.5 s.
                renderable.rotationZ = Random.value * 360;
                _lifetime = 1.5f;
                World.tweener.tween(renderable, _lifetime, WMTweener.dict(
                    PROPERTY.scaleX, 3f,
                    PROPERTY.scaleY, 3f,
                    PROPERTY.alpha, 0
                ),
                    true, "expoOut", 0, "def");
                return "pickup_ring";

            case SIMPLE_PARTICLE_TYPE.HEATRAY_BEAM:
                _lifetime = 0.1f;
                useWorldSpeed = false;
                // tmpScale captures the scaleX passed to init, so both tweens keep the caller's
                // width. The height flashes to 2 in 0.01 s, then collapses to 0 over 0.09 s.
                tmpScale = renderable.scaleX;
                World.tweener.tween(renderable, _lifetime * 0.1f, WMTweener.dict(
                    PROPERTY.scaleX, tmpScale,
                    PROPERTY.scaleY, 2f,
                    PROPERTY.alpha, 1
                ),
                    true, "expoOut", 0, "def");
                World.tweener.tween(renderable, _lifetime * 0.9f, WMTweener.dict(
                    PROPERTY.scaleX, tmpScale,
                    PROPERTY.scaleY, 0,
                    PROPERTY.alpha, 0
                ),
                    false, "quadIn", 0, "def");

                return "heatray_beam";

            case SIMPLE_PARTICLE_TYPE.HEATRAY_BEAM2:
                // Follows the HEATRAY_BEAM pattern, with a 0.2 s lifetime split into 0.04 s and
                // 0.16 s, peaking at y scale 3 and half alpha.
                _lifetime = 0.2f;
                useWorldSpeed = false;
                tmpScale = renderable.scaleX;
                World.tweener.tween(renderable, _lifetime * 0.2f, WMTweener.dict(
                    PROPERTY.scaleX, tmpScale,
                    PROPERTY.scaleY, 3f,
                    PROPERTY.alpha, 0.5f
                ),
                    true, "expoOut", 0, "def");
                World.tweener.tween(renderable, _lifetime * 0.8f, WMTweener.dict(
                    PROPERTY.scaleX, tmpScale,
                    PROPERTY.scaleY, 0,
                    PROPERTY.alpha, 0
                ),
                    false, "quadIn", 0, "def");

                return "heatray_beam";

            case SIMPLE_PARTICLE_TYPE.GLYPH_BEAM:
                // Unfolds from zero height over 0.1875 s, then narrows to zero width over 0.5625
                // s; together these fill the 0.75 s lifetime.
                _lifetime = 0.75f;
                renderable.scaleX = 1;
                renderable.scaleY = 0;
                World.tweener.tween(renderable, _lifetime * 0.25f, WMTweener.dict(
                    PROPERTY.scaleX, 2f,
                    PROPERTY.scaleY, 3f,
                    PROPERTY.alpha, 1
                ),
                    true, "expoOut", 0, "def");
                World.tweener.tween(renderable, _lifetime * 0.75f, WMTweener.dict(
                    PROPERTY.scaleX, 0f,
                    PROPERTY.scaleY, 3f,
                    PROPERTY.alpha, 0
                ),
                    false, "quadIn", 0, "def");

                return "glyphBeam";

            case SIMPLE_PARTICLE_TYPE.POWERUP_SPARKLE:
                pos.x += (Random.value * 20) - 10;
                pos.y += (Random.value * 20) - 10;
                // Scatters at up to 400 units per second, then falls under gravity, which is
                // enabled at the end of this case. Its tweens split the 2 s lifetime into 0.5 s
                // and 1.5 s.
                _velocity.to(RalnoTec.instance.random.getRandomFloat(-400, 400), RalnoTec.instance.random.getRandomFloat(-400, 400), 0);
                renderable.rotationZ = Random.value * 360;
                _lifetime = 2;
                World.tweener.tween(renderable, _lifetime * 0.25f, WMTweener.dict(
                        PROPERTY.scaleX, 2f,
                        PROPERTY.scaleY, 3f,
                        PROPERTY.rotationZ, 360f
                    ),
                    true, "expoOut", 0, "def");
                World.tweener.tween(renderable, _lifetime * 0.75f, WMTweener.dict(
                        PROPERTY.alpha, 0,
                        PROPERTY.scaleX, 1f,
                        PROPERTY.scaleY, 1f,
                        PROPERTY.rotationZ, 0
                    ),
                    false, "quadIn", 0, "def");
                useGravity = true;
                return "sparkle_1";

            case SIMPLE_PARTICLE_TYPE.SCHWING_RAY:
                // Swings from -10 to 10 degrees while stretching to six times its width and fading
                // over 1 s.
                _lifetime = 1f;
                renderable.rotationZ = -10;
                World.tweener.tween(renderable, _lifetime, WMTweener.dict(
                        PROPERTY.scaleX, 6f,
                        PROPERTY.scaleY, 1f,
                        PROPERTY.alpha, 0,
                        PROPERTY.rotationZ, 10f
                    ),
                    true, "expoOut", 0, "def");
                return "schwingRay";

            case SIMPLE_PARTICLE_TYPE.RANG_TRAIL:
                // Starts half transparent. Its single tween fades it fully by 0.375 s, so it stays
                // invisible for the rest of its 0.5 s lifetime.
                _lifetime = 0.5f;
                renderable.alpha = 0.5f;
                World.tweener.tween(renderable, _lifetime * 0.75f, WMTweener.dict(
                        PROPERTY.alpha, 0,
                        PROPERTY.scaleX, 0.75f,
                        PROPERTY.scaleY, 0.75f
                    ),
                    true, "quadIn", 0, "def");
                return "laserrang_trail";

            case SIMPLE_PARTICLE_TYPE.POWERUP_GLOW:
                useWorldSpeed = true;
                // Drifts at half world speed; 0.25 s of growing to scale 0.5 to 2.5 and fading in,
                // then 0.25 s of shrinking and fading out.
                this.worldSpeedMult = 0.5f;
                _lifetime = 0.5f;
                renderable.rotationZ = Random.value * 360;
                renderable.alpha = 0;
                tmpScale = 0.5f + Random.value * 2;
                World.tweener.tween(renderable, _lifetime * 0.5f, WMTweener.dict(
                    PROPERTY.scaleX, tmpScale,
                    PROPERTY.scaleY, tmpScale,
                    PROPERTY.alpha, 0.5f
                ),
                    true, "quadOut", 0, "def");
                World.tweener.tween(renderable, _lifetime * 0.5f, WMTweener.dict(
                    PROPERTY.scaleX, 0.25f,
                    PROPERTY.scaleY, 0.25f,
                    PROPERTY.alpha, 0
                ),
                false, "quadIn", 0, "def");
                return "powerup_glow";

            case SIMPLE_PARTICLE_TYPE.POWERUP_GLOW_GLOW:
                // Same tweens as POWERUP_GLOW, but larger (scale 1 to 4) and not moved by world
                // speed.
                useWorldSpeed = false;
                this.worldSpeedMult = 0.5f;
                _lifetime = 0.5f;
                renderable.rotationZ = Random.value * 360;
                renderable.alpha = 0;
                tmpScale = 1 + Random.value * 3;
                World.tweener.tween(renderable, _lifetime * 0.5f, WMTweener.dict(
                    PROPERTY.scaleX, tmpScale,
                    PROPERTY.scaleY, tmpScale,
                    PROPERTY.alpha, 0.5f
                ),
                    true, "quadOut", 0, "def");
                World.tweener.tween(renderable, _lifetime * 0.5f, WMTweener.dict(
                    PROPERTY.scaleX, 0.25f,
                    PROPERTY.scaleY, 0.25f,
                    PROPERTY.alpha, 0
                ),
                false, "quadIn", 0, "def");
                return "powerup_glow";

            case SIMPLE_PARTICLE_TYPE.GLYPH_GLOW:
                // Keeps init's full-speed world drift; its peak scale is 0.5 to 2.
                useWorldSpeed = true;
                _lifetime = 0.5f;
                renderable.rotationZ = Random.value * 360;
                renderable.alpha = 0;
                float scaleX = 0.5f + Random.value * 1.5f;
                World.tweener.tween(renderable, _lifetime * 0.5f, WMTweener.dict(
                    PROPERTY.scaleX, scaleX,
                    PROPERTY.scaleY, scaleX,
                    PROPERTY.alpha, 0.5f
                ),
                    true, "quadOut", 0, "def");
                World.tweener.tween(renderable, _lifetime * 0.5f, WMTweener.dict(
                    PROPERTY.scaleX, 0.25f,
                    PROPERTY.scaleY, 0.25f,
                    PROPERTY.alpha, 0
                ),
                false, "quadIn", 0, "def");
                return "glyph_glow";

            case SIMPLE_PARTICLE_TYPE.MISSION_PICKUP_GLOW:
                // Same as POWERUP_GLOW but at full world speed and with the mission_glow
                // animation.
                useWorldSpeed = true;
                _lifetime = 0.5f;
                renderable.rotationZ = Random.value * 360;
                renderable.alpha = 0;
                tmpScale = 0.5f + Random.value * 2;
                World.tweener.tween(renderable, _lifetime * 0.5f, WMTweener.dict(
                    PROPERTY.scaleX, tmpScale,
                    PROPERTY.scaleY, tmpScale,
                    PROPERTY.alpha, 0.5f
                ),
                    true, "quadOut", 0, "def");
                World.tweener.tween(renderable, _lifetime * 0.5f, WMTweener.dict(
                    PROPERTY.scaleX, 0.25f,
                    PROPERTY.scaleY, 0.25f,
                    PROPERTY.alpha, 0
                ),
                false, "quadIn", 0, "def");

                return "mission_glow";

            // Unlisted types keep init's defaults, no lifetime timer and an empty animation name.
            default:
                return string.Empty;
        }
    }

    public override void update(float dt)
    {
        base.update(dt);

        // Gravity updates velocity before the move so it takes effect in the same frame: with dt
        // 0.1, a velocity.y of -200 becomes -150 before moving.
        if (useGravity)
        {
            _velocity.y += _gravityY * dt;
        }

        _updatePosFromVelocity(dt);

        // Runs after the move so no frame ends with z below 5; z velocity is zeroed so the
        // particle rests at that depth.
        if (pos.z < 5)
        {
            pos.z = 5;
            _velocity.z = 0;
        }

        // Only a positive lifetime counts down. For example, 0.25 s at dt 0.1 reaches -0.05 on the
        // third frame and flags deletion.
        if (_lifetime > 0)
        {
            _lifetime -= dt;

            if (_lifetime <= 0)
            {
                doDelete = true;
            }
        }

        // Drift subtracts world speed times the multiplier: a world x speed of 400 at dt 0.02 and
        // multiplier 0.5 lowers x by 4.
        if (_worldSpeed != null && useWorldSpeed)
        {
            _pos.x -= _worldSpeed.x * dt * worldSpeedMult;
            _pos.y -= _worldSpeed.y * dt * worldSpeedMult;
        }
    }

    /// <summary>
    /// Flags the particle for deletion, the same way the animation event does.
    /// </summary>
    void _onTweenComplete(params object[] pParams)
    {
        doDelete = true;
    }

    /// <summary>
    /// Reaching the animation's event ends the particle even if lifetime remains.
    /// </summary>
    protected override void _onAnimationEvent()
    {
        doDelete = true;
    }

    /// <summary>
    /// Explicit interface member that exposes the element's root transform to the cache.
    /// </summary>
    Transform ICacheableElement.rootTransform
    {
        get { return this.rootTransform; }
    }
}
