/*
 * Offers preset animations for an Element, built from chained tweens on a WMTweener. The first
 * tween of each preset passes overwrite true to clear its thread, and later ones pass false so
 * they queue behind it and play in order, each starting where the last ended. Bounce and rock
 * presets tween the renderable's scale and rotation; slide and slam presets tween the element's
 * position. Each preset returns its last definition, so a handler attached with onComplete runs
 * after the whole sequence. The flip factors and the lazily created work point are static and
 * rewritten by every call.
 */
using UnityEngine;

public class WMTweenUtils
{
    /// <summary>
    /// Sign of the target's scale on each axis, 1 or -1, so the presets keep a mirrored element
    /// mirrored.
    /// </summary>
    private static float _flipX;
    private static float _flipY;
    private static WMPoint __workPoint;
    private static WMTweenDef _def;
    
    public WMTweenUtils()
    {
    }
    

    /// <summary>
    /// Grows to 1.1 while fading alpha to 1, then settles to 1, taking 0.3 seconds plus delay. With
    /// pDoInit, the element is first shown at scale 0.1.
    /// </summary>
    public static WMTweenDef easeBounceIn(Element pTarget, WMTweener pTweener, bool pDoInit = true, float pDelay = 0)
    {
        _storeScaleFlipState(pTarget);

        if(pDoInit)
        {
            pTarget.renderable.visible = true;
            pTarget.renderable.scaleX = .1f * _flipX;
            pTarget.renderable.scaleY = .1f * _flipY;
        }

        pTweener.tween(pTarget.renderable, .15f,
                        WMTweener.dict(
                                PROPERTY.scaleX, 1.1f * _flipX,
                                PROPERTY.scaleY, 1.1f * _flipY,
                                PROPERTY.alpha, 1), 
                        true, "easeOut", pDelay, "def");

        return pTweener.tween(  pTarget.renderable, .15f,
                                WMTweener.dict( PROPERTY.scaleX, 1f * _flipX,
                                                PROPERTY.scaleY, 1f * _flipY),
                                false, "easeIn", 0f, "def");
    }

    /// <summary>
    /// Swells to 1.1, then shrinks to 0.01 rather than zero, keeping the sign of a flipped scale.
    /// pDoInit defaults to false here, so the current scale is the start.
    /// </summary>
    public static WMTweenDef easeBounceOut(Element pTarget, WMTweener pTweener, bool pDoInit = false, float pDelay = 0)
    {
        _storeScaleFlipState(pTarget);

        if(pDoInit)
        {
            pTarget.renderable.visible = true;
            pTarget.renderable.scaleX = 1f * _flipX;
            pTarget.renderable.scaleY = 1f * _flipY;
        }
        // No thread is passed, so tween's default "def" is used, the same thread easeBounceIn
        // names explicitly; a new preset on the same renderable therefore clears one still
        // running.
        pTweener.tween( pTarget.renderable, .15f,
                        WMTweener.dict( PROPERTY.scaleX, 1.1f * _flipX,
                                        PROPERTY.scaleY, 1.1f * _flipY),
                                 true, "easeOut", pDelay);

        return pTweener.tween(pTarget.renderable, .15f,
                         WMTweener.dict( PROPERTY.scaleX, .01f * _flipX,
                                         PROPERTY.scaleY, .01f * _flipY),
                         false, "easeIn");
    }

    /// <summary>
    /// Same swell as easeBounceIn, but it settles over 0.5 seconds with the "elasticOut" ease and
    /// does not touch alpha.
    /// </summary>
    public static WMTweenDef easeElasticBounceIn(Element pTarget, WMTweener pTweener, bool pDoInit = true, float pDelay = 0)
    {
        _storeScaleFlipState(pTarget);

        if(pDoInit)
        {
            pTarget.renderable.visible = true;
            pTarget.renderable.scaleX = .1f * _flipX;
            pTarget.renderable.scaleY = .1f * _flipY;
        }
        pTweener.tween( pTarget.renderable, .15f, 
                        WMTweener.dict( PROPERTY.scaleX, 1.1f * _flipX,
                                        PROPERTY.scaleY, 1.1f * _flipY),
                        true, "easeOut", pDelay);
        return pTweener.tween(  pTarget.renderable, .5f,
                                WMTweener.dict( PROPERTY.scaleX, 1f * _flipX,
                                                PROPERTY.scaleY, 1f * _flipY),
                                false, "elasticOut");
    }

    /// <summary>
    /// Tilts to pRockAngle while swelling, then returns rotation to 0 while settling. With pDoInit,
    /// the starting rotation is also reset to 0.
    /// </summary>
    public static WMTweenDef easeRockBounceIn(Element pTarget, WMTweener pTweener, float pRockAngle, bool pDoInit = true, float pDelay = 0)
    {
        _storeScaleFlipState(pTarget);

        if(pDoInit)
        {
            pTarget.renderable.visible = true;
            pTarget.renderable.scaleX = .1f * _flipX;
            pTarget.renderable.scaleY = .1f * _flipY;
            pTarget.renderable.rotationZ = 0;
        }
        pTweener.tween( pTarget.renderable, .15f,
                        WMTweener.dict( PROPERTY.scaleX, 1.1f * _flipX,
                                        PROPERTY.scaleY, 1.1f * _flipY,
                                        PROPERTY.rotationZ, pRockAngle),
                                 true, "easeOut", pDelay);
        return pTweener.tween(  pTarget.renderable, .15f,
                                WMTweener.dict( PROPERTY.scaleX, 1f * _flipX,
                                                PROPERTY.scaleY, 1f * _flipY,
                                                PROPERTY.rotationZ, 0),
                                false, "easeIn");
    }

    /// <summary>
    /// Mirror of the rock-in with no init step: tilts while swelling, then shrinks to 0.1 with
    /// rotation back to 0.
    /// </summary>
    public static WMTweenDef easeRockBounceOut(Element pTarget, WMTweener pTweener, float pRockAngle, float pDelay = 0)
    {
        _storeScaleFlipState(pTarget);

        pTweener.tween( pTarget.renderable, .15f,
                        WMTweener.dict( PROPERTY.scaleX, 1.1f * _flipX,
                                        PROPERTY.scaleY, 1.1f * _flipY,
                                        PROPERTY.rotationZ, pRockAngle),
                                 true, "easeOut", pDelay);
        return pTweener.tween(  pTarget.renderable, .15f,
                                WMTweener.dict( PROPERTY.scaleX, .1f * _flipX,
                                                PROPERTY.scaleY, .1f * _flipY,
                                                PROPERTY.rotationZ, 0),
                                false, "easeIn");
    }

    /// <summary>
    /// The start point is the current position pushed one stage width or height in pDir. For
    /// example, position (100, 50) with RIGHT starts at (100 + STAGE_WIDTH, 50) and slides back to
    /// (100, 50).
    /// </summary>
    public static WMTweenDef easeSlideInFromDir(Element pTarget, WMTweener pTweener, TWEEN_DIR pDir, float pDelay = 0)
    {
        _workPoint.toPoint(pTarget.pos);
        _modifyWorkPointByDir(pDir);
        return easeSlideIn(pTarget, pTweener, _workPoint.x, _workPoint.y, pDelay);
    }

    public static WMTweenDef easeSlideIn(Element pTarget, WMTweener pTweener, float pStartX, float pStartY, float pDelay = 0)
    {
        // The current position is stored in the work point as the destination before the element
        // is moved to the start. The start coordinates were already passed by value, so
        // overwriting the work point here does not disturb them.
        _workPoint.toPoint(pTarget.pos);
        pTarget.pos.x = pStartX;
        pTarget.pos.y = pStartY;
        pTarget.renderable.visible = true;

        return pTweener.tween(  pTarget.pos, .5f,
                                WMTweener.dict( PROPERTY.x, _workPoint.x,
                                                PROPERTY.y, _workPoint.y),
                                true, "easeOut", pDelay);
    }

    /// <summary>
    /// The destination is the current position shifted by the stage size in pDir; the element
    /// slides there from where it is.
    /// </summary>
    public static WMTweenDef easeSlideOutToDir(Element pTarget, WMTweener pTweener, TWEEN_DIR pDir, float pDelay = 0)
    {
        _workPoint.toPoint(pTarget.pos);
        _modifyWorkPointByDir(pDir);
        return easeSlideOut(pTarget, pTweener, _workPoint.x, _workPoint.y, pDelay);
    }

    public static WMTweenDef easeSlideOut(Element pTarget, WMTweener pTweener, float pDestX, float pDestY, float pDelay = 0)
    {
        // This only sets visibility; nothing here hides the element when the slide ends.
        pTarget.renderable.visible = true;

        return pTweener.tween(  pTarget.pos, .5f,
                                WMTweener.dict( PROPERTY.x, pDestX,
                                                PROPERTY.y, pDestY),
                                true, "easeIn", pDelay);
    }

    /// <summary>
    /// Records the current position as the destination, moves the element one stage size away in
    /// pDir, then slams it back in.
    /// </summary>
    public static WMTweenDef easeSlamInFromDir(Element pTarget, WMTweener pTweener, TWEEN_DIR pDir, float pDelay = 0)
    {
        float destX = pTarget.pos.x;
        float destY = pTarget.pos.y;
        _workPoint.toPoint(pTarget.pos);
        _modifyWorkPointByDir(pDir);
        pTarget.pos.x = _workPoint.x;
        pTarget.pos.y = _workPoint.y;
        return easeSlamIn(pTarget, pTweener, destX, destY, pDelay);
    }

    public static WMTweenDef easeSlamIn(Element pTarget, WMTweener pTweener, float pDestX, float pDestY, float pDelay = 0)
    {
        pTarget.renderable.visible = true;
        // The work point becomes the offset from the destination to the start, and its length is
        // passed to normalizeTo scaled by 0.15. The middle tween moves to the destination plus
        // that offset. For a start of (0, 0) and a destination of (100, 0), the offset is (-100,
        // 0) and normalizeTo receives 15.
        _workPoint.to(pTarget.pos.x, pTarget.pos.y, 0f);
        _workPoint.subtract(pDestX, pDestY, 0f);
        _workPoint.normalizeTo(_workPoint.length * .15f);
        
        // The approach takes 0.3 seconds and the recoil and return 0.15 each, so the slam lasts
        // 0.6 seconds plus delay.
        pTweener.tween( pTarget.pos, .3f,
                        WMTweener.dict( PROPERTY.x, pDestX,
                                        PROPERTY.y, pDestY),
                        true, "easeIn", pDelay);

        pTweener.tween(pTarget.pos, .15f,
                       WMTweener.dict(  PROPERTY.x, pDestX + _workPoint.x,
                                        PROPERTY.y, pDestY + _workPoint.y),
                        false, "easeOut");

        return pTweener.tween(  pTarget.pos, .15f,
                                WMTweener.dict( PROPERTY.x, pDestX,
                                                PROPERTY.y, pDestY),
                                false, "easeIn");
    }

    /// <summary>
    /// Runs on its own "jiggle" thread, so it plays alongside "def" tweens, such as the bounce
    /// presets, on the same renderable.
    /// </summary>
    public static WMTweenDef jiggleRotation(Element pTarget, WMTweener pTweener, float pMagnitude, float pDuration, float pDelay = 0)
    {
        _workPoint.x = pTarget.renderable.rotationX;
        _workPoint.y = pTarget.renderable.rotationY;
        _workPoint.z = pTarget.renderable.rotationZ;
        
        // Swings to +10, -10, +5 and -5, then back, all scaled by pMagnitude around the starting Z
        // rotation. The first leg takes 0.08|pMagnitude| seconds and each later leg
        // 0.16|pMagnitude|, so magnitude 1 lasts 0.72 seconds. A negative magnitude swings the
        // other way first, while Abs keeps the durations positive.
        pTweener.tween(pTarget.renderable, .08f * Mathf.Abs(pMagnitude),
                        WMTweener.dict( PROPERTY.rotationZ, _workPoint.z + 10f * pMagnitude),
                        true, "ease", pDelay, "jiggle");
        pTweener.tween(pTarget.renderable, .16f * Mathf.Abs(pMagnitude),
                        WMTweener.dict( PROPERTY.rotationZ, _workPoint.z - 10f * pMagnitude),
                        false, "ease", 0,"jiggle");
        pTweener.tween(pTarget.renderable, .16f * Mathf.Abs(pMagnitude),
                        WMTweener.dict( PROPERTY.rotationZ,  _workPoint.z + 5f * pMagnitude),
                        false, "ease", 0,"jiggle");
        pTweener.tween(pTarget.renderable, .16f * Mathf.Abs(pMagnitude),
                        WMTweener.dict( PROPERTY.rotationZ,  _workPoint.z - 5f * pMagnitude),
                        false, "ease", 0,"jiggle");
                        
        return pTweener.tween(pTarget.renderable, .16f * Mathf.Abs(pMagnitude),
                        WMTweener.dict( PROPERTY.rotationZ, _workPoint.z),
                        false, "ease", 0,"jiggle");
    }

    private static void _storeScaleFlipState(Element pTarget)
    {
        // Zero counts as unflipped; only a negative scale gives -1.
        _flipX = pTarget.renderable.scaleX < 0 ? -1 : 1;
        _flipY = pTarget.renderable.scaleY < 0 ? -1 : 1;
    }

    /// <summary>
    /// Created on first read and then reused, so the presets allocate no point per call. Assigning
    /// null disposes it, and assigning any other value copies that value in.
    /// </summary>
    private static WMPoint _workPoint
    {
        get
        {
            if(__workPoint == null)
                __workPoint = new WMPoint(0,0,0);
            return __workPoint;
        }

        set
        {
            if(value == null)
            {
                __workPoint.dispose();
                __workPoint = null;
            }
            else
            {
                __workPoint.toPoint(value);
            }
        }
    }

    private static void _modifyWorkPointByDir(TWEEN_DIR pDir)
    {
        // Each axis is handled separately, so diagonals move on both. TOP_RIGHT adds STAGE_WIDTH
        // to x and subtracts STAGE_HEIGHT from y, while TOP leaves x unchanged.
        switch(pDir)
        {
            case TWEEN_DIR.TOP_RIGHT:
            case TWEEN_DIR.RIGHT:
            case TWEEN_DIR.BOTTOM_RIGHT:
                _workPoint.x += ConstantsApp.STAGE_WIDTH;
                break;
            case TWEEN_DIR.BOTTOM_LEFT:
            case TWEEN_DIR.LEFT:
            case TWEEN_DIR.TOP_LEFT:
                _workPoint.x -= ConstantsApp.STAGE_WIDTH;
                break;
        }

        switch(pDir)
        {
            case TWEEN_DIR.TOP:
            case TWEEN_DIR.TOP_RIGHT:
            case TWEEN_DIR.TOP_LEFT:
                _workPoint.y -= ConstantsApp.STAGE_HEIGHT;
                break;
            case TWEEN_DIR.BOTTOM_RIGHT:
            case TWEEN_DIR.BOTTOM:
            case TWEEN_DIR.BOTTOM_LEFT:
                _workPoint.y += ConstantsApp.STAGE_HEIGHT;
                break;
        }

    }
}
