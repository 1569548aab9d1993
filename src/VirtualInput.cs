/*
 * Makes an on-screen element act as a virtual input control. Each update it checks whether any
 * touch point falls inside its rectangle, marks those pointers consumed, and tells the input
 * system when the control turns on or off. _hasTouch holds this frame's result and _active the
 * previous frame's, so setVirtual and the default scale tween fire only when the state changes.
 * The rectangle is re-centred on the root position every update; its size comes from the sprite or
 * from setCustomRectSize.
 */
using UnityEngine;

public class VirtualInput : Element
{
    WMRect _rect;
    INPUT_TYPE _id;
    bool _active;
    bool _hasTouch;
    bool _enabled;
    WMTweener _tween;
    WMPoint _baseScale;

    public VirtualInput(INPUT_TYPE inputType,
                        WMTweener tween,
                        ASSET             asset           = ASSET.NONE,
                        string            id              = "",
                        float             x               = 0,
                        float             y               = 0,
                        float             z               = 0,
                        float             rotX            = 0,
                        float             rotY            = 0,
                        float             rotZ            = 0,
                        float             scale           = 1,  // universal scale
                        float             scaleX          = 0,  // single axis scale values (if !0)
                        float             scaleY          = 0,
                        float             scaleZ          = 0 ) : base (asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
    {
        _tween = tween;
        _id = inputType;
        _rect = new WMRect(0, 0, 0, 0);
        _enabled = true;
        _active = false;
        _hasTouch = false;
        // Resting scale; a touch tweens the control to 1.1 times this.
        _baseScale = new WMPoint(_render.scaleX, _render.scaleY, _render.scaleZ);
        if (_sprite != null)
        {
            _rebuildRect(_sprite.bounds.size.x, _sprite.bounds.size.y);
        }
        _defaultInit();
    }

    public override void dispose()
    {
        _rect = null;
        _tween = null;
        base.dispose();
    }

    /// <summary>
    /// A size of -1 keeps the current value, which is how update re-centres the rect without
    /// resizing it. Y is negated as in ButtonBase.
    /// </summary>
    void _rebuildRect(float pW, float pH)
    {
        // WxH rectangle with corresponding UV coordinates
        if (pW != -1)
            _rect.width = pW;
        if (pH != -1)
            _rect.height = pH;

        _rect.toXY(_rootTransform.position.x - (_rect.width * 0.5f), -_rootTransform.position.y - (_rect.height * 0.5f));
    }

    public void setCustomRectSize(float pW, float pH)
    {
        _rebuildRect(pW, pH);
    }

    public override void update(float dt)
    {
        // The base update runs even when the control is disabled. A disabled control skips touch
        // tests, so _active and the virtual input keep their last values.
        base.update(dt);

        if (!_enabled)
            return;

        // Rects
        _rebuildRect(-1,-1);
        _hasTouch = false;

        // Every pointer inside is consumed, not only the first, so ButtonBase.testMouseInput
        // rejects all of them.
        foreach (WMPointer point in RalnoTec.instance.input.multiTouch.Values)
        {
            if (_rect.containsWMPoint(point.viewportAtZ(_pos.z)))
            {
                _hasTouch = true;
                point.consumed = true;
            }
        }

        if (_hasTouch && !_active)
        {
            RalnoTec.instance.input.setVirtual(_id, true);
        }
        else if (!_hasTouch && _active)
        {
            RalnoTec.instance.input.setVirtual(_id, false);
        }

        _defaultBehavior(dt);

        // Set last, so _defaultBehavior still compares against the previous frame.
        _active = _hasTouch;
    }

    public bool enabled { get { return _enabled; } set { _enabled = value; } }

    protected virtual void _defaultInit() { }
    protected virtual void _defaultBehavior(float dt)
    {
        if (_hasTouch && !_active)
        {
            // Example: a base scale of 2 tweens to 2.2 on touch and back to 2 on release.
            _tween.tween(_render, 0.1f, WMTweener.dict(PROPERTY.scaleX, 1.1f * _baseScale.x,
                                                       PROPERTY.scaleY, 1.1f * _baseScale.y,
                                                       PROPERTY.scaleZ, 1.1f * _baseScale.z), true, string.Empty, 0f, "def");
        }
        else if (!_hasTouch && _active)
        {
            _tween.tween(_render, 0.1f, WMTweener.dict(PROPERTY.scaleX, _baseScale.x,
                                                       PROPERTY.scaleY, _baseScale.y,
                                                       PROPERTY.scaleZ, _baseScale.z), true, string.Empty, 0f, "def");
        }
    }

    /// <summary>
    /// Changes the resting scale and snaps the renderable to it with no tween.
    /// </summary>
    public void setScale(float pX, float pY, float pZ = 1)
    {
        _baseScale.to(pX, pY, pZ);
        _render.scaleX = _baseScale.x;
        _render.scaleY = _baseScale.y;
        _render.scaleZ = _baseScale.z;
    }
}
