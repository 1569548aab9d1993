/*
 * Runs one level's scrolling world, with `update` as the per-frame driver and the other methods
 * called from it or from dispatched events. Each frame it computes a target world speed from the
 * player's mode, slope and difficulty, and tweens `_worldSpeed` toward it. It advances distance,
 * score and difficulty, drives the tile generator, and checks for ground hits and end-of-level
 * triggers. Event handlers for powerups, ziplines, loops, trick ramps and tutorials tween the
 * speed, the camera size and the player, and they share the
 * `_targetWorldSpeed`/`_tweeningWorldSpeed` bookkeeping with `update`. `setPlayer`, `setMerc` and
 * `buildTiles` must run before the first `update`, because `update` uses `_player` and the tile
 * pools without a null check.
 */
using System;
using UnityEngine;

public class Envrionment
{
    /// <summary>
    /// Distance travelled in world units; it is divided by `_unitsToMeters` wherever it is reported
    /// in meters.
    /// </summary>
    protected float _distance;
    protected TileGenerator _tileGenerator;
    protected WMPoint _workPoint;
    /// <summary>
    /// Speed the per-frame logic wants to reach; it is rebuilt every frame in
    /// `updatePlayerGroundTile`.
    /// </summary>
    protected WMPoint _targetWorldSpeed;
    /// <summary>
    /// Last target a speed tween was started toward; comparing it with `_targetWorldSpeed` starts a
    /// new tween only when the target changes, not on every frame.
    /// </summary>
    protected WMPoint _tweeningWorldSpeed;
    /// <summary>
    /// Live scrolling speed that tweens write into; the tile generator and pooled particles are
    /// handed this same point.
    /// </summary>
    protected WMPoint _worldSpeed;
    /// <summary>
    /// Base ground speed; the slope, difficulty and mode speeds below are added on top of it.
    /// </summary>
    protected WMPoint _worldSpeedBase;
    protected WMPoint _trickRampSpeed;
    protected WMPoint _slopeUpSpeed;
    protected WMPoint _slopeDownSpeed;
    protected WMPoint _flyingSpeed;
    protected WMPoint _difficultySpeed;
    protected WMPoint _boostSpeed;
    protected WMPoint _blastboardSpeed;
    protected WMPoint _ziplineSpeed;
    protected WMPoint _beakTweakEndSpeed;
    protected WMPoint _boostRingEndSpeed;
    protected WMCamera _camera;
    protected GameObject _worldContainer;
    protected Transform _worldTransform;
    protected Element _dimBG;
    protected Player _player;
    protected Boomerang _boomerang;
    /// <summary>
    /// Offset from the tile ceiling and height of the band used while the player is in the opening
    /// flying mode; see `ground` and `ceiling`.
    /// </summary>
    protected float _flyingOffset;
    protected float _flyingHeight;
    /// <summary>
    /// Seconds of opening flight left, counted down in `update`; `_flyTimeBuffer` extends the
    /// flight past zero before landing begins.
    /// </summary>
    protected float _flyTime;
    protected float _flyTimeBuffer;
    protected Mission _mission;
    /// <summary>
    /// Current difficulty, raised with distance in `updateDifficulty` and capped at the mission's
    /// maximum; the tile generator receives it scaled by `_difficultyMultiplier`.
    /// </summary>
    protected float _difficulty;
    protected float _difficultyMultiplier;
    protected float _difficultyMax;
    /// <summary>
    /// Remaining and full lengths, in meters, of the blastboard and merc stretches; when one runs
    /// out the player switches to the other form.
    /// </summary>
    protected float _blastboardLength;
    protected float _blastboardLengthMax;
    protected float _mercLength;
    protected float _mercLengthMax;
    /// <summary>
    /// World units per meter: at 400 units/s the player covers 3.125 m/s.
    /// </summary>
    protected float _unitsToMeters;
    /// <summary>
    /// Orthographic camera sizes for each riding mode and for transitions; they are tweened through
    /// `_cameraSize`, never set on the camera directly.
    /// </summary>
    protected float _cameraSizeMerc;
    protected float _cameraSizeBB;
    protected float _cameraSizeBoost;
    protected float _cameraSizeTransition;
    /// <summary>
    /// Fractional meters not yet turned into score points.
    /// </summary>
    protected float _scoreDist;
    protected ElementManager _elementManager;
    /// <summary>
    /// Local tweener, advanced at the start of `update`; it animates the score popups and one
    /// end-level move.
    /// </summary>
    protected WMTweener _tween;
    protected AnimatedElement _merc;
    private ElementCache<SimplePooledParticle> _simpleParticleCache;
    private ElementCache<PooledTextElement> _scoreParticleCache;
    protected WMPoint _cameraOffset;
    /// <summary>
    /// Holds the animated camera size in its x property; `update` copies it to the camera every
    /// frame, so tweens on it drive the zoom.
    /// </summary>
    protected WMData<PROPERTY> _cameraSize;

    public Envrionment(WMCamera camera, ElementManager elementManager, GameObject worldContainer, Transform worldTransform, Mission mission, WMPoint cameraOffset)
    {
        _cameraOffset = cameraOffset;
        _elementManager = elementManager;
        _mission = mission;
        _camera = camera;
        _worldContainer = worldContainer;
        _worldTransform = worldTransform;
        _tween = new WMTweener();

        _cameraSizeMerc = 350;
        _cameraSizeBB = 325;
        _cameraSizeBoost = 400;
        _cameraSizeTransition = 200;
        _cameraSize = new WMData<PROPERTY>();
        // Starts at the blastboard size, 325.
        _cameraSize.setFloat(PROPERTY.x, _cameraSizeBB);

        // Speed components in units per second, on x only. For example, flat ground on blastboard
        // at zero difficulty gives 400 + 25 = 425.
        _worldSpeedBase = new WMPoint(400, 0, 0);
        _flyingSpeed = new WMPoint(300, 0, 0);
        _slopeUpSpeed = new WMPoint(-100, 0, 0);
        _slopeDownSpeed = new WMPoint(200, 0, 0);
        _difficultySpeed = new WMPoint(100, 0, 0);
        _boostSpeed = new WMPoint(1200, 0, 0);
        _blastboardSpeed = new WMPoint(25, 0, 0);
        _ziplineSpeed = new WMPoint(300, 0, 0);
        _beakTweakEndSpeed = new WMPoint(800, 0, 0);
        _boostRingEndSpeed = new WMPoint(350, 0, 0);
        _trickRampSpeed = new WMPoint(400, 0, 0);

        // Full-screen tint that starts fully transparent; `update` shows it and keeps it on the
        // camera only while its alpha is above zero, which the boost powerup raises to 0.4.
        _dimBG = new Element(ASSET.blue_bg, string.Empty, 0, 0, 11, 0, 0, 0, 1, 290, 165, 0);
        _dimBG.renderable.alpha = 0;
        _elementManager.addElement(_dimBG);

        _flyingOffset = -2500;
        _flyingHeight = 500;
        _scoreDist = 0;

        // With the skip option both timers are zero, so the first flying frame already meets the
        // landing condition `_flyTime + _flyTimeBuffer <= 0`.
        if (ConstantsApp.OPTION_SKIP_FLYING_START)
        {
            _flyTime = 0;
            _flyTimeBuffer = 0;
        }
        else
        {
            // 8 seconds of flight plus a 1 second buffer, so landing starts once `_flyTime`
            // reaches -1, after about 9 seconds.
            _flyTime = 8;
            _flyTimeBuffer = 1;
        }

        _unitsToMeters = 128;

        _distance = 0;
        // Difficulty starts at the mission's base value and the multiplier at 1, which powerups
        // change to 1.5.
        _difficulty = _mission.obstacleData.baseDifficulty;
        _difficultyMultiplier = 1;

        _simpleParticleCache = new ElementCache<SimplePooledParticle>("SimpleParticleCache", 30, 20, 20);
        _scoreParticleCache = new ElementCache<PooledTextElement>("ScoreParticleCache", 30, 20, 20);

        // The world starts at flying speed, 300. Target and tweening copies are set to match it,
        // so the first frame starts no speed tween.
        _worldSpeed = new WMPoint(0, 0, 0);
        _worldSpeed.toPoint(_flyingSpeed);

        _targetWorldSpeed = new WMPoint(0, 0, 0);
        _targetWorldSpeed.toPoint(_worldSpeed);

        _tweeningWorldSpeed = new WMPoint(0, 0, 0);
        _tweeningWorldSpeed.toPoint(_worldSpeed);

        // Both lengths start full; the max values are kept so each switch can reset them.
        _mercLength = _mercLengthMax = _mission.mercLength;
        _blastboardLength = _blastboardLengthMax = _mission.blastBoardLength;

        _workPoint = new WMPoint(0, 0, 0);

        // The mission owns the tile generator; it gets the camera and offset before `buildTiles`
        // builds pools from it.
        _tileGenerator = _mission.tileGenerator;
        _tileGenerator.setCamera(_camera, _cameraOffset);

        // Every handler registered here is removed in the same order in `dispose`, so adding an
        // event means adding it in both places.
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_PLAYER_HIT, _onPlayerHit);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_BOOST, _onPowerupBoost);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_BOOST_END, _onPowerupBoostEnd);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_PLAYER_SWITCH_TO_MERC_COMPLETE, _onSwitchToMercComplete);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_HEATRAY, _onPowerupHeatray);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_HEATRAY_END, _onPowerupHeatrayEnd);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_SHIELD, _onPowerupShield);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_SHIELD_END, _onPowerupShieldEnd);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_GLOW, _onPowerupGlow);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_POWERUP_GLOW_END, _onPowerupGlowEnd);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_BOOST_RING, _onBoostRing);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_ZIPLINE_START, _onZiplineStart);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_ZIPLINE_END, _onZiplineEnd);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_BEAK_TWEAK_START, _onBeakTweakStart);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_BEAK_TWEAK_END, _onBeakTweakEnd);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_LOOP_START, _onLoopStart);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_LOOP_END, _onLoopEnd);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_TRICK_RAMP_START, _onTrickRampStart);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_TRICK_RAMP_END, _onTrickRampEnd);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_SPAWN_SIMPLE_PARTICLE, _onEventSpawnSimpleParticle);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_TUTORIAL_START, _onTutorialStart);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_TUTORIAL_END, _onTutorialEnd);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_SCORE_SMALL, _onScoreSmall);
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_GAME_OVER, _onGameOver);
    }

    public void dispose()
    {
        // Removes the same 24 listeners the constructor added so the shared dispatcher no longer
        // calls into this instance.
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_PLAYER_HIT, _onPlayerHit);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_BOOST, _onPowerupBoost);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_BOOST_END, _onPowerupBoostEnd);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_PLAYER_SWITCH_TO_MERC_COMPLETE, _onSwitchToMercComplete);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_HEATRAY, _onPowerupHeatray);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_HEATRAY_END, _onPowerupHeatrayEnd);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_SHIELD, _onPowerupShield);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_SHIELD_END, _onPowerupShieldEnd);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_GLOW, _onPowerupGlow);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_POWERUP_GLOW_END, _onPowerupGlowEnd);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_BOOST_RING, _onBoostRing);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_ZIPLINE_START, _onZiplineStart);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_ZIPLINE_END, _onZiplineEnd);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_BEAK_TWEAK_START, _onBeakTweakStart);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_BEAK_TWEAK_END, _onBeakTweakEnd);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_LOOP_START, _onLoopStart);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_LOOP_END, _onLoopEnd);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_TRICK_RAMP_START, _onTrickRampStart);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_TRICK_RAMP_END, _onTrickRampEnd);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_SPAWN_SIMPLE_PARTICLE, _onEventSpawnSimpleParticle);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_TUTORIAL_START, _onTutorialStart);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_TUTORIAL_END, _onTutorialEnd);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_SCORE_SMALL, _onScoreSmall);
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_GAME_OVER, _onGameOver);

        // Disposes the owned points, tweener, particle caches, tile generator and mission, and
        // clears the references. Player, boomerang and camera are only dropped, not disposed.
        _flyingSpeed.dispose();
        _flyingSpeed = null;

        _worldSpeedBase.dispose();
        _worldSpeedBase = null;

        _slopeUpSpeed.dispose();
        _slopeUpSpeed = null;

        _slopeDownSpeed.dispose();
        _slopeDownSpeed = null;

        _targetWorldSpeed.dispose();
        _targetWorldSpeed = null;

        _tweeningWorldSpeed.dispose();
        _tweeningWorldSpeed = null;

        _ziplineSpeed.dispose();
        _ziplineSpeed = null;

        _trickRampSpeed.dispose();
        _trickRampSpeed = null;

        _beakTweakEndSpeed.dispose();
        _beakTweakEndSpeed = null;

        _boostRingEndSpeed.dispose();
        _boostRingEndSpeed = null;

        _tileGenerator.dispose();
        _tileGenerator = null;

        _player = null;
        _boomerang = null;

        _workPoint.dispose();
        _workPoint = null;

        _camera = null;
        _worldContainer = null;
        _worldTransform = null;

        _tween.dispose();
        _tween = null;

        _cameraOffset = null;

        // The caches are null-checked before disposal, unlike the other members.
        if (_simpleParticleCache != null)
            _simpleParticleCache.dispose();

        _simpleParticleCache = null;

        if (_scoreParticleCache != null)
            _scoreParticleCache.dispose();

        _scoreParticleCache = null;

        _mission.dispose();
        _mission = null;
    }

    public virtual void setPlayer(Player val)
    {
        _player = val;
    }

    public virtual void setBoomerang(Boomerang val)
    {
        _boomerang = val;
    }

    public virtual void setMerc(AnimatedElement val)
    {
        _merc = val;
    }

    public virtual WMCamera camera
    {
        get { return _camera; }
    }

    public virtual float ground
    {
        get
        {
            // With no player yet or during the opening flight, the floor is a flat line at tile
            // ceiling - 2500 + 500, that is 2000 units from the tile ceiling and 500 from the
            // flight `ceiling`. Otherwise it is the generator's ground.
            if (_player == null || (_player != null && _player.mode == PLAYER_MODE.MILES_ON_MERC_FLYING))
                return _tileGenerator.tileCeiling + _flyingOffset + _flyingHeight;

            return _tileGenerator.ground;
        }
    }

    public virtual float ceiling
    {
        get
        {
            // Flight ceiling is the tile ceiling offset by -2500, so the flying band between it
            // and `ground` is 500 units tall.
            if (_player == null || (_player != null && _player.mode == PLAYER_MODE.MILES_ON_MERC_FLYING))
                return _tileGenerator.tileCeiling + _flyingOffset;

            return _tileGenerator.tileCeiling;
        }
    }

    public virtual float flyingHeight
    {
        get { return _flyingHeight; }
    }

    public virtual float leftEdge
    {
        get { return _tileGenerator.leftEdge; }
    }

    public virtual float rightEdge
    {
        get { return _tileGenerator.rightEdge; }
    }

    /// <summary>
    /// Fills 10 elements into each cache. Because of `&amp;&amp;`, the score cache is not filled on
    /// a call where the particle cache returns false.
    /// </summary>
    public bool buildParticleCache()
    {
        return (_simpleParticleCache.fillCache(10) && _scoreParticleCache.fillCache(10));
    }

    public virtual void buildEntities()
    {
    }

    /// <summary>
    /// Pools are built first with the world speed point and this environment, then tiles are laid
    /// out, then the generator learns the meter scale.
    /// </summary>
    public virtual void buildTiles()
    {
        _tileGenerator.buildPools(_worldTransform, this, _elementManager, _worldSpeed, _mission);
        _tileGenerator.buildTiles(_worldTransform);
        _tileGenerator.setUnitsToMeters(_unitsToMeters);
    }

    public virtual float getFloor(float x, float y)
    {
        // During flight or before a player exists, x and y are ignored and the flat band limits
        // are returned; otherwise the tile under the point decides.
        if (_player == null || (_player != null && _player.mode == PLAYER_MODE.MILES_ON_MERC_FLYING))
            return ground;

        return _tileGenerator.getFloor(x, y);
    }

    public virtual float getCeiling(float x, float y)
    {
        if (_player == null || (_player != null && _player.mode == PLAYER_MODE.MILES_ON_MERC_FLYING))
            return ceiling;

        return _tileGenerator.getCeiling(x, y);
    }

    public virtual void newTileGenerated(WorldTile tile)
    {
    }

    public virtual void update(float dt)
    {
        // The local tweener advances first, so score popups move even on frames that take an early
        // branch below.
        _tween.update(dt);

        // Shows the tint only while its alpha is above zero and keeps it centered on the camera.
        if (_dimBG.renderable.alpha > 0)
        {
            _dimBG.pos.x = _camera.pos.x;
            _dimBG.pos.y = _camera.pos.y;
            _dimBG.renderable.visible = true;
        }
        else
            _dimBG.renderable.visible = false;

        // The camera zoom follows `_cameraSize`; a tween started later in this frame shows up on
        // the next frame.
        _camera.orthographicSize = _cameraSize.getFloat(PROPERTY.x);

        // Opening flight: count down, show the remaining time as the powerup timer, and keep the
        // biome flat while the generator scrolls.
        if (_player.mode == PLAYER_MODE.MILES_ON_MERC_FLYING)
        {
            _flyTime -= dt;
            // During the buffer second this value goes negative, down to -1.
            _player.powerupTime = _flyTime;

            if (_tileGenerator.biome != BIOME.TRANSITION_FLAT)
                _tileGenerator.changeBiome(BIOME.TRANSITION_FLAT);

            _tileGenerator.update(dt, _worldSpeed, _distance, _player, _boomerang, _difficulty * _difficultyMultiplier);

            // Landing sequence: a rotation wobble, a 3 second descent to 100 units above the floor
            // under the player that calls `_milesToNormalComplete` when done, a 3 second tile
            // transition, and a zoom to merc size.
            if (_flyTime + _flyTimeBuffer <= 0)
            {
                _player.setState(PLAYER_MODE.MILES_ON_MERC_FLYING_TO_NORMAL);

                World.tweener.tween(_player.renderable, 0.5f, WMTweener.dict(PROPERTY.rotationZ, 20), true, "quadIn", 0, "def");
                World.tweener.tween(_player.renderable, 0.5f, WMTweener.dict(PROPERTY.rotationZ, 0), false, "quadOut", 1, "def");
                World.tweener.tween(_player.pos, 3, WMTweener.dict(PROPERTY.y, (_tileGenerator.getFloor(_player.pos.x, _player.pos.y) - 100)), true, "quad", 0, "def").onComplete(_milesToNormalComplete);

                _tileGenerator.transitionToNormal(3);

                World.tweener.tween(_cameraSize, 1, WMTweener.dict(PROPERTY.x, _cameraSizeMerc), true, "quad", 0, "def");
            }
        }
        else
        {
            // Normal play: set the target speed from the tile and mode first, so the distance and
            // score below use this frame's `_worldSpeed`.
            updatePlayerGroundTile(dt);

            // Distance, mission progress and difficulty only advance outside the tutorial.
            if (!_tileGenerator.tutorial)
            {
                _distance += (dt * _worldSpeed.x);

                if (_mission.type == MISSION_TYPE.DISTANCE)
                {
                    // Progress is published in meters, for example 12800 units / 128 = 100 m.
                    RalnoTec.instance.setFloat(CLOUD.FLOAT_MISSION_DISTANCE, _distance / _unitsToMeters);

                    // End-of-level checks start once the mission's end setpiece has been spawned.
                    if (_mission.endSetpiece.spawned)
                    {
                        // This end type starts 1300 units before the end location, which gives
                        // room to switch to the merc and zoom out. Other end types start 200 units
                        // before it.
                        if (_mission.endType == END_TYPE.SAVE_LORETTA_THURIO && _player.pos.x >= (_mission.endSetpiece.endLocationX - 1300))
                        {
                            if (_player.mode == PLAYER_MODE.END_LEVEL_LORETTA)
                            {
                                if (_player.pos.x >= _mission.endSetpiece.endLocationX)
                                {
                                    // The landmark's visibility works as a one-shot flag, so
                                    // `CELEBRATE` is set only on the first frame past the end
                                    // location.
                                    if (_mission.endSetpiece.landmark.renderable.visible)
                                    {
                                        _mission.endSetpiece.landmark.renderable.visible = false;
                                        _player.setEndLevelState(END_LEVEL_STATE.CELEBRATE);
                                    }
                                }
                            }
                            else if (_player.mode != PLAYER_MODE.MILES_ON_MERC_NORMAL)
                                RalnoTec.instance.dispatcher.dispatchEvent(
                                    WMEvent.EventWithKeysAndObjects(EVENT.EVENT_PLAYER_SWITCH_TO_MERC)
                                );

                            // Entered once: later frames find the mode already set, so the descent
                            // to the floor at the end location and the 3 second zoom-out are not
                            // restarted.
                            if (_player.mode != PLAYER_MODE.END_LEVEL_LORETTA)
                            {
                                _player.setState(PLAYER_MODE.END_LEVEL_LORETTA);

                                _tween.tween(_player.pos, 0.5f, WMTweener.dict(PROPERTY.y, ((_tileGenerator.getFloor(_mission.endSetpiece.endLocationX, -10000) - 85))));
                                World.tweener.tween(_cameraSize, 3, WMTweener.dict(PROPERTY.x, _cameraSizeTransition), true, "quad", 0, "def");
                            }
                        }
                        else
                        {
                            if (_player.pos.x >= (_mission.endSetpiece.endLocationX - 200))
                            {
                                // Already ending: nothing more to request.
                                if (_player.mode == PLAYER_MODE.END_LEVEL)
                                {
                                }
                                else if (_player.mode != PLAYER_MODE.MILES_ON_MERC_NORMAL)
                                    RalnoTec.instance.dispatcher.dispatchEvent(
                                        WMEvent.EventWithKeysAndObjects(EVENT.EVENT_PLAYER_SWITCH_TO_MERC)
                                    );

                                // Entered once. It plays the success voice, sets the end state and
                                // zooms out.
                                if (_player.mode != PLAYER_MODE.END_LEVEL)
                                {
                                    RalnoTec.instance.sound.playVO(_mission.missionSuccessVO, 1, false);
                                    _player.setState(PLAYER_MODE.END_LEVEL);
                                    World.tweener.tween(_cameraSize, 1, WMTweener.dict(PROPERTY.x, _cameraSizeTransition), true, "quad", 0, "def");
                                }
                            }
                        }
                    }
                }
                else if (_mission.type == MISSION_TYPE.ENDLESS)
                    RalnoTec.instance.setFloat(CLOUD.FLOAT_MISSION_DISTANCE, _distance / _unitsToMeters);

                updateDifficulty(dt);
            }

            if (!_tileGenerator.tutorial)
            {
                // Score accrues one point per quarter meter. At 400 units/s and dt 0.016, each
                // frame adds 0.05 m, so a point is added on about every sixth frame and the excess
                // carries over.
                _scoreDist += (_worldSpeed.x * dt) / _unitsToMeters;

                // At most one point is added per frame, even if a large dt pushes the remainder
                // past 0.5.
                if (_scoreDist > 0.25f)
                {
                    _scoreDist -= 0.25f;
                    RalnoTec.instance.modifyFloat(CLOUD.FLOAT_SCORE, 1);
                }
            }

            // The generator scrolls with the scaled difficulty; with heatray or shield active,
            // difficulty 2 is passed as 3.
            _tileGenerator.update(dt, _worldSpeed, _distance, _player, _boomerang, _difficulty * _difficultyMultiplier);

            // Respawn modes lift the player above ground. Otherwise, being at or past the ground
            // line plus the player's offset counts as a hit, and this can repeat on each frame the
            // condition holds.
            if (_player.mode == PLAYER_MODE.RESPAWN_MERC || _player.mode == PLAYER_MODE.RESPAWN_BLASTBOARD)
                _tileGenerator.spawnPlayerAboveGround();
            else if ((_player.pos.y >= (_tileGenerator.ground + _player.groundOffsetY)))
            {
                playerHit();
                _tileGenerator.playerHitGround();
            }

            // Death sequence: the merc is placed at y -1000 and tweened to one unit past the
            // player's x, so the `>=` test below is reached when the tween ends. Then the merc is
            // hidden and the player moves to `JUMPING`.
            if (_player.mode == PLAYER_MODE.DIE)
            {
                if (_player.endLevelState == END_LEVEL_STATE.SWITCH_TO_MERC ||
                     _player.endLevelState == END_LEVEL_STATE.FLYING_STRAIGHT)
                {
                    if (_player.endLevelState != END_LEVEL_STATE.FLYING_STRAIGHT)
                    {
                        _merc.pos.y = -1000;

                        World.tweener.tween(_merc.pos, 0.5f, WMTweener.dict(PROPERTY.x, (_player.pos.x + 1), PROPERTY.y, _player.pos.y));
                        _player.setEndLevelState(END_LEVEL_STATE.FLYING_STRAIGHT);
                    }
                    else
                    {
                        if (_merc.renderable.visible)
                        {
                            if (_merc.pos.x >= _player.pos.x)
                            {
                                _merc.renderable.alpha = 0;

                                _player.setEndLevelState(END_LEVEL_STATE.JUMPING);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called when the landing descent ends. It puts the player in normal merc mode and publishes
    /// the mission's tutorial type.
    /// </summary>
    protected void _milesToNormalComplete(params object[] pParams)
    {
        _player.setState(PLAYER_MODE.MILES_ON_MERC_NORMAL);
        RalnoTec.instance.setInt(CLOUD.INT_TUTORIAL_TYPE, (int)_mission.tutorial);

        // Without a tutorial the generator is finished and released at once; with one,
        // `_onTutorialEnd` makes the same two calls later.
        if (_mission.tutorial == TUTORIAL_TYPE.NONE)
        {
            _tileGenerator.transitionToNormalComplete();
            _tileGenerator.tutorialEnd();
        }

        // Missions that start on the blastboard switch right after landing, with blastboard tiles
        // and a balanced biome.
        if (_mission.startOnBlastboard)
        {
            switchToBlastboard();
            _tileGenerator.mode = TILE_MODE.BLASTBOARD;
            _tileGenerator.changeBiome(BIOME.BALANCED);
        }
    }

    /// <summary>
    /// Difficulty grows with distance: at 400 units/s it rises 400 × 0.00002 = 0.008 per second,
    /// and it is clamped so it never exceeds the mission's maximum.
    /// </summary>
    protected void updateDifficulty(float dt)
    {
        if (_difficulty < _mission.obstacleData.maxDifficulty)
        {
            _difficulty += (_worldSpeed.x * dt) * 0.00002f;

            if (_difficulty > _mission.obstacleData.maxDifficulty)
                _difficulty = _mission.obstacleData.maxDifficulty;
        }
    }

    /// <summary>
    /// Builds this frame's target speed from the ground tile, difficulty and mode, tweens
    /// `_worldSpeed` toward it when it changes, and counts down the blastboard or merc stretch.
    /// </summary>
    protected virtual void updatePlayerGroundTile(float dt)
    {
        float curSlopeAngle = 0;
        // Difficulty as a fraction of the maximum, rounded to tenths. At 37% of the maximum:
        // round(3.7) / 10 = 0.4, which later adds 100 × 0.4 = 40 to the speed.
        float percentOfMaxDifficulty = Mathf.Round(_difficulty / Mission.MAX_DIFFICULTY * 10) / 10;

        WorldTile tile = null;
        tile = _tileGenerator.getTileBelow(_player.pos.x, _player.pos.y);

        // Cleared every frame; `hitTrickRamp` is called below only while the player is in the
        // middle of a ramp.
        _player.onTrickRamp = false;

        // On the ground, the tile is told the player is on it, and the slope adds -100 (up) or
        // +200 (down) unless the angle is zero. The player tilts to half the tile angle.
        if (_player.onGround)
        {
            if (tile != null)
            {
                tile.playerOnTile(_player);
                _targetWorldSpeed.toPoint(_worldSpeedBase);

                if (tile.isSlopeUp())
                {
                    curSlopeAngle = tile.getAngle(_player.pos.x) * 0.5f;

                    if (curSlopeAngle != 0)
                        _targetWorldSpeed.addPoint(_slopeUpSpeed);
                }
                else if (tile.isSlopeDown())
                {
                    curSlopeAngle = tile.getAngle(_player.pos.x) * 0.5f;

                    if (curSlopeAngle != 0)
                        _targetWorldSpeed.addPoint(_slopeDownSpeed);
                }

                if (tile.type == TILE_TYPE.TRICK_RAMP && _player.mode == PLAYER_MODE.MILES_BLASTBOARD)
                {
                    float progress = tile.getTileProgress(_player.pos.x);

                    // Only the stretch from 25% to 90% of the ramp counts, with both bounds
                    // exclusive.
                    if (progress > 0.25f && progress < 0.9f)
                    {
                        _player.hitTrickRamp();
                    }
                }
            }
        }
        else
            _targetWorldSpeed.toPoint(_worldSpeedBase);

        // Adds the difficulty bonus on top of the ground speed, in every mode.
        _targetWorldSpeed.addTo(_difficultySpeed.x * percentOfMaxDifficulty, _difficultySpeed.y * percentOfMaxDifficulty, 0);

        // Mode bonuses: boost +1200, blastboard +25, zipline +300, trick ramp +400. Beak tweak and
        // loop stop the world at once, death and unfinished end states aim for zero, and end-state
        // jumping or flying returns to base speed.
        if (_player.mode == PLAYER_MODE.MILES_ON_MERC_BOOST)
            _targetWorldSpeed.addPoint(_boostSpeed);
        else if (_player.mode == PLAYER_MODE.MILES_BLASTBOARD)
            _targetWorldSpeed.addPoint(_blastboardSpeed);
        else if (_player.mode == PLAYER_MODE.MILES_BLASTBOARD_ZIPLINE)
            _targetWorldSpeed.addPoint(_ziplineSpeed);
        else if (_player.mode == PLAYER_MODE.TRICK_RAMP)
            _targetWorldSpeed.addPoint(_trickRampSpeed);
        else if (_player.mode == PLAYER_MODE.MILES_ON_MERC_BEAK_TWEAK || _player.mode == PLAYER_MODE.MILES_BLASTBOARD_LOOP)
        {
            // Setting `_worldSpeed` directly stops scrolling immediately, without waiting for a
            // tween.
            _worldSpeed.to(0, 0, 0);
            _targetWorldSpeed.to(0, 0, 0);
        }
        else if (_player.mode == PLAYER_MODE.DIE)
            _targetWorldSpeed.to(0, 0, 0);
        else if (_player.mode == PLAYER_MODE.END_LEVEL || _player.mode == PLAYER_MODE.END_LEVEL_LORETTA)
        {
            if (_player.endLevelState == END_LEVEL_STATE.JUMPING || _player.endLevelState == END_LEVEL_STATE.FLYING_STRAIGHT)
                _targetWorldSpeed.toPoint(_worldSpeedBase);
            else
                _targetWorldSpeed.to(0, 0, 0);
        }

        // Tilt is re-tweened only when the slope angle changes, and only in the two riding modes;
        // the same tween also sets scale to 0.85.
        if (_player.rotateTo != curSlopeAngle)
        {
            if (_player.mode == PLAYER_MODE.MILES_BLASTBOARD || _player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL)
            {
                _player.rotateTo = curSlopeAngle;

                World.tweener
                    .tween(_player.renderable, 0.1f,
                           WMTweener.dict(PROPERTY.rotationZ, curSlopeAngle, PROPERTY.scaleX, 0.85f, PROPERTY.scaleY, 0.85f),
                           false, "quadOut", 0, "def");
            }
        }

        // While the player has bonus speed time, such as the 0.4 set by the boost powerup, these
        // tweens are skipped so the boost's own speed tweens are not replaced.
        if (_player.bonusSpeedTime <= 0)
        {
            // Slowing down eases out over 2 seconds and speeding up eases in over 0.5 seconds. For
            // example, a blastboard uphill target of 400 - 100 + 40 + 25 = 365 after a flat 465
            // takes the 2 second path.
            if (_targetWorldSpeed.x != _tweeningWorldSpeed.x || _targetWorldSpeed.y != _tweeningWorldSpeed.y)
            {
                if (_targetWorldSpeed.x < _tweeningWorldSpeed.x)
                    World.tweener.tween(_worldSpeed, 2, WMTweener.dict(PROPERTY.x, _targetWorldSpeed.x), true, "quadOut", 0, "def");
                else
                    World.tweener.tween(_worldSpeed, 0.5f, WMTweener.dict(PROPERTY.x, _targetWorldSpeed.x), true, "quadIn", 0, "def");

                _tweeningWorldSpeed.toPoint(_targetWorldSpeed);
            }
        }

        // Form switching applies only to blastboard missions outside the tutorial; the remaining
        // length drops by meters travelled.
        if (_mission.blastboard && !_tileGenerator.tutorial)
        {
            if (_player.mode == PLAYER_MODE.MILES_BLASTBOARD)
            {
                _blastboardLength -= dt * _worldSpeed.x / _unitsToMeters;

                // At 20 m left the biome turns flat, so the switch happens on level ground. At
                // 3.125 m/s that warning comes 6.4 seconds before the length runs out.
                if (_blastboardLength <= 20)
                {
                    Debug.Log("PREPARING TO CHANGE TO MERC");
                    _tileGenerator.changeBiome(BIOME.TRANSITION_FLAT);
                }

                // The blastboard switch needs zero length left, a tile under the grounded player,
                // and 300 of flat biome distance; the merc switch below does not check the tile or
                // ground.
                if (_blastboardLength <= 0 && tile != null &&
                    _player.onGround && _tileGenerator.biome == BIOME.TRANSITION_FLAT &&
                    _tileGenerator.biomeDistance >= 300)
                    switchToMerc();
            }
            else if (_player.mode == PLAYER_MODE.MILES_ON_MERC_NORMAL)
            {
                _mercLength -= dt * _worldSpeed.x / _unitsToMeters;

                // Within the last 50 m of a distance mission, the merc length still falls but no
                // switch to blastboard is prepared.
                if (_mission.type == MISSION_TYPE.DISTANCE && _distance / _unitsToMeters > _mission.distance - 50)
                {
                    // we dont want blastoards at the end
                }
                else
                {
                    if (_mercLength <= 20)
                    {
                        Debug.Log("PREPARING TO CHANGE TO BLASTBOARD");
                        _tileGenerator.changeBiome(BIOME.TRANSITION_FLAT);
                    }

                    if (_mercLength <= 0 && _tileGenerator.biome == BIOME.TRANSITION_FLAT &&
                        _tileGenerator.biomeDistance >= 300)
                        switchToBlastboard();
                }
            }
        }
    }

    /// <summary>
    /// Starts the blastboard-to-merc switch: zoom out, reset the blastboard length, cancel any
    /// running powerup, animate the player, and fly the merc in from below.
    /// </summary>
    protected void switchToMerc()
    {
        World.tweener.tween(_cameraSize, 0.5f, WMTweener.dict(PROPERTY.x, _cameraSizeTransition), true, "quad", 0, "def");

        _player.setState(PLAYER_MODE.MILES_BLASTBOARD_TO_MERC);

        _blastboardLength = _blastboardLengthMax;

        // Any timed powerup is ended; only an active heatray gets its end event.
        if (_player.powerupTime > 0)
        {
            _player.powerupTime = 0;

            if (_player.heatray)
                RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_POWERUP_HEATRAY_END));
        }

        // The player's tween chain: the 0.2 second rotation reset ends by calling
        // `switchToMercJump`, and the tilt-and-shrink ends by calling `switchToMercStart`, which
        // dispatches the switch event.
        World.tweener.tween(_player.renderable, 0.2f, WMTweener.dict(PROPERTY.rotationZ, 0), true, "quadOut", 0, "def").onComplete(switchToMercJump);
        World.tweener.tween(_player.renderable, 0.3f, WMTweener.dict(PROPERTY.rotationZ, -5, PROPERTY.scaleX, 0.75f, PROPERTY.scaleY, 0.75f), false, "quadOut", 0, "def").onComplete(switchToMercStart);
        World.tweener.tween(_player.renderable, 0.5f, WMTweener.dict(PROPERTY.rotationZ, 0), false, "quadOut", 0, "def");
        World.tweener.tween(_player.pos, 0.4f, WMTweener.dict(PROPERTY.y, (_player.pos.y - 140)), true, "expoOut", 0.5f, "def");
        World.tweener.tween(_player.pos, 0.1f, WMTweener.dict(PROPERTY.y, (_player.pos.y - 100)), false, "quadIn", 0, "def");

        // The merc starts 100 units below the player, at scale 1.5 and tilted 20, then after a
        // 0.25 second delay eases to just behind and above the player at scale 0.75.
        _merc.pos.y = _player.pos.y + 100;
        _merc.renderable.scaleX = _merc.renderable.scaleY = 1.5f;
        _merc.renderable.rotationZ = 20;

        World.tweener.tween(_merc.pos, 1, WMTweener.dict(PROPERTY.x, _player.pos.x - 20, PROPERTY.y, _player.pos.y - 70), true, "bumpOut", 0.25f, "def");
        World.tweener.tween(_merc.renderable, 1, WMTweener.dict(PROPERTY.scaleX, 0.75f, PROPERTY.scaleY, 0.75f, PROPERTY.rotationZ, 0.25f), true, "expoOut", 0, "def");

        // Tiles switch to merc mode right away, before the animations finish.
        _tileGenerator.mode = TILE_MODE.MERC;
    }

    protected virtual void switchToMercJump(params object[] pParams)
    {
        _player.startToMercAnimation();

        RalnoTec.instance.sound.playClip("bb_jump", 1, true, false);
        ConstantsApp.spawnSimpleParticle(_player.pos.x, _player.pos.y, 5, SIMPLE_PARTICLE_TYPE.SWOOSH_RING, 1);

        RalnoTec.instance.sound.playVO("vo_gameplay_merc", 1, false);
    }

    protected virtual void switchToMercStart(params object[] pParams)
    {
        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_PLAYER_SWITCH_TO_MERC));
    }

    /// <summary>
    /// Completes the switch once the merc is mounted: the rider is shown, the separate merc element
    /// is hidden, and the camera eases to merc size.
    /// </summary>
    protected virtual void _onSwitchToMercComplete(WMEvent pEvent)
    {
        _player.renderable.visible = true;
        _merc.renderable.visible = false;

        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.1f));
        ConstantsApp.spawnSimpleParticle(_player.pos.x, _player.pos.y, 5, SIMPLE_PARTICLE_TYPE.SWOOSH_RING, 1);

        World.tweener.tween(_cameraSize, 1, WMTweener.dict(PROPERTY.x, _cameraSizeMerc), false, "quad", 0, "def");
    }

    /// <summary>
    /// Starts the merc-to-blastboard switch. Any timed powerup is cancelled, and only an active
    /// shield gets its end event. The final 0.3 second tilt calls `switchToBBDelay`.
    /// </summary>
    protected void switchToBlastboard()
    {
        if (_player.powerupTime > 0)
        {
            _player.powerupTime = 0;

            if (_player.shield)
                RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_POWERUP_SHIELD_END));
        }

        _player.setState(PLAYER_MODE.MILES_MERC_TO_BLASTBOARD);
        _player.toBlastboard();

        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.1f));
        ConstantsApp.spawnSimpleParticle(_player.pos.x, _player.pos.y, 5, SIMPLE_PARTICLE_TYPE.SWOOSH_RING, 1);

        RalnoTec.instance.sound.playClip("bb_jump", 1, true, false);
        World.tweener.tween(_cameraSize, 0.5f, WMTweener.dict(PROPERTY.x, _cameraSizeTransition), true, "quad", 0, "def");
        World.tweener.tween(_player.pos, 0.4f, WMTweener.dict(PROPERTY.y, (_player.pos.y - 100)), true, "quadOut", 0, "def");
        World.tweener.tween(_player.renderable, 0.3f, WMTweener.dict(PROPERTY.rotationZ, -5), true, "quadOut", 0, "def").onComplete(switchToBBDelay);
    }

    /// <summary>
    /// Finishes the blastboard switch. It resets the merc length, drops the merc at the player's
    /// spot and sends it off to 220 units left of the tiles' left edge, sets blastboard tiles and
    /// camera size, and announces the switch.
    /// </summary>
    protected virtual void switchToBBDelay(params object[] pParams)
    {
        RalnoTec.instance.sound.playVO("vo_gameplay_blastboard", 1, false);

        _mercLength = _mercLengthMax;

        _merc.pos.x = _player.pos.x;
        _merc.pos.y = _player.pos.y;
        _merc.renderable.scaleX = _player.renderable.scaleX;
        _merc.renderable.scaleY = _player.renderable.scaleY;
        _merc.renderable.visible = true;

        World.tweener.tween(_merc.pos, 0.3f, WMTweener.dict(PROPERTY.y, (_merc.pos.y + 30)), true, "bumpOut", 0, "def");
        World.tweener.tween(_merc.pos, 1, WMTweener.dict(PROPERTY.x, leftEdge - 220), false, "bumpIn", 0, "def");
        World.tweener.tween(_merc.renderable, 0.1f, WMTweener.dict(PROPERTY.rotationZ, 20), true, "quadOut", 0, "def");
        World.tweener.tween(_merc.renderable, 0.3f, WMTweener.dict(PROPERTY.rotationZ, 0), false, "quad", 0, "def");

        _tileGenerator.mode = TILE_MODE.BLASTBOARD;
        World.tweener.tween(_cameraSize, 1, WMTweener.dict(PROPERTY.x, _cameraSizeBB), false, "quad", 0, "def");

        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_PLAYER_SWITCH_TO_BLASTBOARD));
    }

    /// <summary>
    /// Awards the zipline score as a big-score event and zooms out; the player's zipline mode gives
    /// the +300 speed bonus in `updatePlayerGroundTile`.
    /// </summary>
    protected virtual void _onZiplineStart(WMEvent pEvent)
    {
        _player.zipline();

        RalnoTec.instance.dispatcher.dispatchEvent(
            WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCORE_BIG, "score", RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE_ZIPLINE)));

        World.tweener.tween(_cameraSize, 1, WMTweener.dict(PROPERTY.x, _cameraSizeTransition), true, "quad", 0, "def");
    }

    protected virtual void _onZiplineEnd(WMEvent pEvent)
    {
        _player.ziplineEnd();

        World.tweener.tween(_cameraSize, 1, WMTweener.dict(PROPERTY.x, _cameraSizeBB), true, "quad", 0, "def");
    }

    protected virtual void _onBeakTweakStart(WMEvent pEvent)
    {
        RalnoTec.instance.dispatcher.dispatchEvent(
            WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCORE_BIG, "score", RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE_BEAKTWEAK)));

        World.tweener.tween(_cameraSize, 1, WMTweener.dict(PROPERTY.x, _cameraSizeTransition), true, "quad", 0, "def");
    }

    /// <summary>
    /// After a beak tweak, both speed trackers are set to 800 so the per-frame logic starts no
    /// competing tween while the world quickly resumes at 800. The player slides back to x 0.
    /// </summary>
    protected virtual void _onBeakTweakEnd(WMEvent pEvent)
    {
        World.tweener.tween(_player.pos, 1, WMTweener.dict(PROPERTY.x, 0), true, "quad", 0, "def");

        _tweeningWorldSpeed.toPoint(_beakTweakEndSpeed);
        _targetWorldSpeed.toPoint(_beakTweakEndSpeed);

        World.tweener.tween(_worldSpeed, 0.1f, WMTweener.dict(PROPERTY.x, _beakTweakEndSpeed.x), true, "quadOut", 0, "def");

        World.tweener.tween(_cameraSize, 1, WMTweener.dict(PROPERTY.x, _cameraSizeMerc), true, "quad", 0, "def");
    }

    protected virtual void _onLoopStart(WMEvent pEvent)
    {
        RalnoTec.instance.dispatcher.dispatchEvent(
            WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCORE_BIG, "score", RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE_LOOP)));

        World.tweener.tween(_cameraSize, 1, WMTweener.dict(PROPERTY.x, _cameraSizeTransition), true, "quad", 0, "def");
    }

    /// <summary>
    /// Loop end uses the same 800 exit speed as beak tweak end.
    /// </summary>
    protected virtual void _onLoopEnd(WMEvent pEvent)
    {
        World.tweener.tween(_player.pos, 1, WMTweener.dict(PROPERTY.x, 0), true, "quad", 0, "def");

        _tweeningWorldSpeed.toPoint(_beakTweakEndSpeed);
        _targetWorldSpeed.toPoint(_beakTweakEndSpeed);

        World.tweener.tween(_worldSpeed, 0.1f, WMTweener.dict(PROPERTY.x, _beakTweakEndSpeed.x), true, "quadOut", 0, "def");

        World.tweener.tween(_cameraSize, 1, WMTweener.dict(PROPERTY.x, _cameraSizeMerc), true, "quad", 0, "def");
    }

    /// <summary>
    /// Trackers are set to 350, but the world speed is pushed to 350 × 5 = 1750 in 0.1 seconds.
    /// Once the next frame's target differs from 350, a tween back down is started.
    /// </summary>
    protected virtual void _onBoostRing(WMEvent pEvent)
    {
        RalnoTec.instance.dispatcher.dispatchEvent(
            WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCORE_BIG, "score", RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE_BOOSTRING)));

        _tweeningWorldSpeed.toPoint(_boostRingEndSpeed);
        _targetWorldSpeed.toPoint(_boostRingEndSpeed);

        World.tweener.tween(_worldSpeed, 0.1f, WMTweener.dict(PROPERTY.x, _boostRingEndSpeed.x * 5f), true, "quadOut", 0, "def");

        World.tweener.tween(_cameraSize, 1, WMTweener.dict(PROPERTY.x, _cameraSizeMerc), true, "quad", 0, "def");
    }

    protected virtual void _onTrickRampStart(WMEvent pEvent)
    {
        RalnoTec.instance.dispatcher.dispatchEvent(
            WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCORE_BIG, "score", RalnoTec.instance.getFloat(CLOUD.FLOAT_SCORE_TRICKRAMP)));

        World.tweener.tween(_cameraSize, 0.5f, WMTweener.dict(PROPERTY.x, _cameraSizeBoost), true, "quad", 0, "def");
    }

    protected virtual void _onTrickRampEnd(WMEvent pEvent)
    {
        World.tweener.tween(_cameraSize, 1, WMTweener.dict(PROPERTY.x, _cameraSizeBB), true, "quad", 0, "def");
    }

    /// <summary>
    /// Boost powerup, step one: enter the transition state, hold off the per-frame speed tweens,
    /// slow to half base speed (200), and zoom out. `_boostPowerupStart` runs when the zoom
    /// finishes.
    /// </summary>
    protected virtual void _onPowerupBoost(WMEvent pEvent)
    {
        _player.setState(PLAYER_MODE.POWERUP_TRANSITION);
        _player.bonusSpeedTime = 0.4f;

        World.tweener.tween(_worldSpeed, 1, WMTweener.dict(PROPERTY.x, (_worldSpeedBase.x * 0.5f)), true, "quadIn", 0, "def");

        World.tweener.tween(_cameraSize, 0.5f, WMTweener.dict(PROPERTY.x, _cameraSizeTransition), true, "quad", 0, "def").onComplete(_boostPowerupStart);
    }

    /// <summary>
    /// Boost proper: 5 seconds of powerup time, speed tweened to 400 + 1200 = 1600 after a 0.25
    /// second delay, the player moved forward to x 150 and enlarged, and the tint faded in.
    /// </summary>
    protected virtual void _boostPowerupStart(params object[] pParams)
    {
        _player.setState(PLAYER_MODE.MILES_ON_MERC_BOOST);
        _player.powerupTime = 5;

        RalnoTec.instance.sound.playClip("speedboost_start", 1, true, false);
        RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 1.0f));
        ConstantsApp.spawnSimpleParticle(_player.pos.x, _player.pos.y, 5, SIMPLE_PARTICLE_TYPE.BOOST_RING, 1);

        World.tweener.tween(_worldSpeed, 0.25f, WMTweener.dict(PROPERTY.x, _worldSpeedBase.x + _boostSpeed.x), true, "quadOut", 0.25f, "def");
        World.tweener.tween(_player.pos, 0.5f, WMTweener.dict(PROPERTY.x, 150), true, "expoOut", 0, "def");
        World.tweener.tween(_player.renderable, 1, WMTweener.dict(PROPERTY.scaleX, 1.5f, PROPERTY.scaleY, 1.5f, PROPERTY.rotationZ, 0), true, "quad", 0, "def");
        World.tweener.tween(_dimBG.renderable, 1, WMTweener.dict(PROPERTY.alpha, 0.4f), true, "quad", 0, "def");

        World.tweener.tween(_cameraSize, 0.75f, WMTweener.dict(PROPERTY.x, _cameraSizeBoost), false, "quad", 0, "def");
    }

    /// <summary>
    /// Ends the boost, undoes its position, scale, tint and zoom, and adds 20 m to the current merc
    /// stretch.
    /// </summary>
    protected virtual void _onPowerupBoostEnd(WMEvent pEvent)
    {
        _player.powerupTime = 0;
        _player.setState(PLAYER_MODE.MILES_ON_MERC_NORMAL);

        World.tweener.tween(_player.pos, 1, WMTweener.dict(PROPERTY.x, 0), true, "quad", 0, "def");
        World.tweener.tween(_player.renderable, 1, WMTweener.dict(PROPERTY.scaleX, 0.85f, PROPERTY.scaleY, 0.85f), true, "quad", 0, "def");
        World.tweener.tween(_dimBG.renderable, 1, WMTweener.dict(PROPERTY.alpha, 0f), true, "quad", 0, "def");

        World.tweener.tween(_cameraSize, 1, WMTweener.dict(PROPERTY.x, _cameraSizeMerc), true, "quad", 0, "def");

        _mercLength += 20;
    }

    /// <summary>
    /// Heatray and shield each set a 20 second powerup time and a 1.5 difficulty multiplier; their
    /// end handlers restore 1.0.
    /// </summary>
    protected virtual void _onPowerupHeatray(WMEvent pEvent)
    {
        _player.heatray = true;
        _player.powerupTime = 20;
        _difficultyMultiplier = 1.5f;
    }

    protected virtual void _onPowerupHeatrayEnd(WMEvent pEvent)
    {
        _difficultyMultiplier = 1.0f;
    }

    protected virtual void _onPowerupShield(WMEvent pEvent)
    {
        _player.shieldStart();
        _player.powerupTime = 20;
        _difficultyMultiplier = 1.5f;
    }

    protected virtual void _onPowerupShieldEnd(WMEvent pEvent)
    {
        _difficultyMultiplier = 1.0f;
    }

    /// <summary>
    /// Glow gives a 10 second powerup time and leaves the multiplier unchanged.
    /// </summary>
    protected virtual void _onPowerupGlow(WMEvent pEvent)
    {
        _player.glowStart();
        _player.powerupTime = 10;
    }

    protected virtual void _onPowerupGlowEnd(WMEvent pEvent)
    {
        _difficultyMultiplier = 1.0f;
    }

    protected virtual void _onPlayerHit(WMEvent pEvent)
    {
        playerHit();
    }

    /// <summary>
    /// Pops a pooled score label 50 units above the event point, adds the score, and fades the
    /// label while raising it to 100 above over 1.25 seconds on the local tweener.
    /// </summary>
    protected virtual void _onScoreSmall(WMEvent pEvent)
    {
        float score = pEvent.data.getFloat("score");
        float x = pEvent.data.getFloat("x");
        float y = pEvent.data.getFloat("y");

        PooledTextElement particle = _requestScorePooledParticle(score.ToString(), x, y - 50, 7, 0, 0.5f, 0.5f);
        particle.renderable.alpha = 1;

        RalnoTec.instance.modifyFloat(CLOUD.FLOAT_SCORE, score);

        _tween.tween(particle.renderable, 1.25f, WMTweener.dict(PROPERTY.alpha, 0f));
        _tween.tween(particle.pos, 1.25f, WMTweener.dict(PROPERTY.y, (y - 100)));
    }

    /// <summary>
    /// A hit while invulnerable or shielded does nothing. Otherwise it shakes the screen and
    /// removes one HP unless the infinite-health option is on, then plays either the death voice or
    /// one of five hurt voices.
    /// </summary>
    protected virtual void playerHit()
    {
        if (!_player.invurnable && !_player.shield)
        {
            RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_SCREEN_SHAKE, "time", 0.5f));

            if (!ConstantsApp.OPTION_INFINITY_HEALTH)
                RalnoTec.instance.modifyInt(CLOUD.INT_PLAYER_HP, -1);

            _player.getHit();

            if (RalnoTec.instance.getInt(CLOUD.INT_PLAYER_HP) <= 0)
            {
                _player.die();
                RalnoTec.instance.sound.playVO("vo_gameplay_die", 1, false);
            }
            else
                RalnoTec.instance.sound.playVO("vo_gameplay_bad_" + Mathf.RoundToInt(UnityEngine.Random.value * 4 + 1), 1, false);
        }
    }

    protected void _onTutorialStart(WMEvent pEvent)
    {
        _tileGenerator.tutorialStart();
    }

    /// <summary>
    /// Same two generator calls as the no-tutorial branch of `_milesToNormalComplete`, here
    /// triggered by the tutorial's end.
    /// </summary>
    protected void _onTutorialEnd(WMEvent pEvent)
    {
        _tileGenerator.tutorialEnd();
        _tileGenerator.transitionToNormalComplete();
    }

    /// <summary>
    /// On a win in a distance mission, distance snaps to the exact goal. For a 1000 m mission that
    /// is 128000 units, published as 1000.
    /// </summary>
    protected void _onGameOver(WMEvent pEvent)
    {
        bool won = pEvent.data.getBool("win");

        if (won && _mission.type == MISSION_TYPE.DISTANCE)
        {
            _distance = _mission.distance * _unitsToMeters;
            RalnoTec.instance.setFloat(CLOUD.FLOAT_MISSION_DISTANCE, _distance / _unitsToMeters);
        }
    }

    private void _onEventSpawnSimpleParticle(WMEvent pEvent)
    {
        // Low-quality devices drop the listed decorative particle types entirely; other types
        // still spawn.
        if (WMUtils.isLowQualityDevice())
        {
            SIMPLE_PARTICLE_TYPE type = (SIMPLE_PARTICLE_TYPE)pEvent.data.getInt("type");

            switch (type)
            {
                case SIMPLE_PARTICLE_TYPE.GROUND_POOF:
                case SIMPLE_PARTICLE_TYPE.ICE_CHUNK_POOF:
                case SIMPLE_PARTICLE_TYPE.SWOOSH_RING:
                case SIMPLE_PARTICLE_TYPE.SCHWING_RAY:
                case SIMPLE_PARTICLE_TYPE.PICKUP_RING:
                case SIMPLE_PARTICLE_TYPE.BOOST_RING:
                case SIMPLE_PARTICLE_TYPE.BOOST_JETSTREAM:
                case SIMPLE_PARTICLE_TYPE.POWERUP_RING:
                case SIMPLE_PARTICLE_TYPE.METEOR_SMOKE:
                    return;
            }
        }

        // Spawns `num` identical particles from the event's fields; a count of zero spawns none.
        for (int i = 0; i < pEvent.data.getInt("num"); i++)
        {
            _requestPooledParticle(pEvent.data.getFloat("x"), pEvent.data.getFloat("y"), pEvent.data.getFloat("z"),
                pEvent.data.getFloat("rotation"), pEvent.data.getFloat("scaleX"), pEvent.data.getFloat("scaleY"), pEvent.data.getFloat("r"), pEvent.data.getFloat("g"), pEvent.data.getFloat("b"),
                (SIMPLE_PARTICLE_TYPE)pEvent.data.getInt("type"), pEvent.data.getObject<Element>("parent"));
        }
    }

    /// <summary>
    /// Takes a particle from the pool, initializes it with the world speed point, renders it, and
    /// attaches it to the given parent or else to the element manager.
    /// </summary>
    private SimplePooledParticle _requestPooledParticle(float pX, float pY, float pZ, float rotation, float scaleX, float scaleY, float r, float g, float b, SIMPLE_PARTICLE_TYPE pType, Element pParent)
    {
        SimplePooledParticle particle = _simpleParticleCache.requestElement();
        particle.init(pX, pY, pZ, rotation, scaleX, scaleY, r, g, b, pType, _worldSpeed);
        particle.render();

        if (pParent == null)
            _elementManager.addElement(particle);
        else
            pParent.addElement(particle);

        return particle;
    }

    /// <summary>
    /// Same pooling path for score text; with no parent the label goes to the element manager.
    /// </summary>
    private PooledTextElement _requestScorePooledParticle(string pText, float pX, float pY, float pZ, float rotation, float scaleX, float scaleY, Element pParent = null)
    {
        PooledTextElement particle = _scoreParticleCache.requestElement();
        particle.init(pText, pX, pY, pZ, rotation, scaleX, scaleY, _worldSpeed);
        particle.render();

        if (pParent == null)
            _elementManager.addElement(particle);
        else
            pParent.addElement(particle);

        return particle;
    }
}
