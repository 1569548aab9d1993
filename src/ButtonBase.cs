/*
 * Turns a renderable element into a clickable button that listens to the global input stream and
 * moves through UP, OVER and DOWN states. Each mouse event is checked against a rectangle scaled
 * by the button's base scale, and then against a physics raycast. State changes start scale tweens
 * on the renderable and send DOWN, UP, OVER, OUT and CLICK events through the button's own
 * dispatcher, carrying dispatchData and the button itself. The constructor moves the asset's
 * starting scale into a base scale and resets the renderable scale to 1, so tweens animate around
 * 1 while applyRenderable multiplies the base back in. Subclasses override the hooks for hit size,
 * sounds, click flow id and per-state rendering.
 */
using UnityEngine;

public class ButtonBase : Element
{
    /// <summary>
    /// Given by the caller and shared with it; dispose only drops this reference and does not
    /// dispose the tweener.
    /// </summary>
    protected WMTweener _tween;

    // Click-hit delta padding (very important, visual rects often underestimate actual height/width size!)
    WMRect _hitRect;

    /// <summary>
    /// Starting scale of the asset, taken in the constructor. The renderable's scale then acts as a
    /// multiplier over it, so the 0.9 pressed scale with a base of 2 gives a local scale of 1.8.
    /// </summary>
    WMPoint _buttonScaleBase;

    /// <summary>
    /// Starts at UP and is changed only by _onEventInput.
    /// </summary>
    BUTTON_STATE _state;
    WMEventDispatcher _dispatcher;
    object _dispatchData;

    /// <summary>
    /// Hit size before scaling; testMouseInput multiplies it by the absolute base scale on every
    /// test.
    /// </summary>
    float _hitRectW;
    float _hitRectH;

    /// <summary>
    /// Result of the latest hit test, refreshed on every mouse event, so it reflects the pointer's
    /// last known position.
    /// </summary>
    bool _containsInput;
    bool _flagDragged;
    bool _flagEnabled;

    // -----------------------------------------------------

    public override void dispose()
    {
        _tween = null;

        // disable runs _renderDisabled, so subclasses can reset their visuals before teardown.
        disable();

        // Unsubscribe before the fields are cleared, otherwise the global input event would keep
        // calling _onEventInput, which reads _hitRect and _buttonScaleBase after they have been
        // set to null.
        RalnoTec.instance.input.inputEvent -= _onEventInput;

        _hitRect = null;
        _buttonScaleBase = null;

        // Clean dispatcher
        _dispatcher.dispose();
        _dispatcher = null;
        _dispatchData = null;

        base.dispose();
    }

    // -----------------------------------------------------

    public object dispatchData { get { return _dispatchData; } set { _dispatchData = value; } }

    public WMEventDispatcher dispatcher              { get { return _dispatcher; } }

    public WMPoint buttonBaseScale { get { return _buttonScaleBase; } }

    public bool containsInput { get { return _containsInput; } }

    // -----------------------------------------------------

    /// <summary>
    /// ctor
    /// </summary>
    public ButtonBase(WMTweener         tween,
                      object            dispatchData    = null,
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
        // Dispatcher stuff
        _dispatcher = new WMEventDispatcher();

        _tween = tween;

        _dispatchData = dispatchData;
        // No hit is assumed until the first mouse event runs a test.
        _containsInput = false;

        _flagDragged = false;
        _flagEnabled = false;

        _state = BUTTON_STATE.UP;

        // Init
        enable();

        // Hit box
        _buildHitBox();

        // Listen for input
        RalnoTec.instance.input.inputEvent += _onEventInput;

        // Set up button scale behaviours
        _buttonScaleBase = new WMPoint(_render.scaleX, _render.scaleY, _render.scaleZ);
        // The asset's scale moves into _buttonScaleBase and the renderable keeps 1, so the state
        // tweens can target 1 and 0.9 whatever the asset's scale is.
        _render.scaleX = _render.scaleY = _render.scaleZ = 1;

        // Writes the reset renderable to the transform; the local scale becomes the base scale
        // times 1.
        applyRenderable();
    }

    /// <summary>
    /// Easy abuse methods to enable/disable this button
    /// </summary>
    public void enable()
    {
        _flagEnabled = true;
        _renderUp();
    }

    public void disable()
    {
        _flagEnabled = false;
        _renderDisabled();
    }

    // Hit box

    private void _buildHitBox()
    {
        // The size comes from the first source that applies: both custom overrides non-zero, then
        // the first existing collider's bounds, then the sprite's bounds. If none applies, width
        // and height stay 0.
        if (_CUSTOM_HIT_HEIGHT() != 0 && _CUSTOM_HIT_WIDTH() != 0)
        {
            _hitRectW = _CUSTOM_HIT_WIDTH();
            _hitRectH = _CUSTOM_HIT_HEIGHT();
        }
        else if (_colliders.Length > 0 && _colliders[0] != null)
        {
            // Collider bounds are a world-space axis-aligned box.
            _hitRectW = _colliders[0].bounds.size.x;
            _hitRectH = _colliders[0].bounds.size.y;
        }
        else if (_sprite != null)
        {
            _hitRectW = _sprite.bounds.size.x;
            _hitRectH = _sprite.bounds.size.y;

            // Create important physics components for picking
            Rigidbody rigid = _root.AddComponent<Rigidbody>();
            // Kinematic and without gravity, so the body only serves raycast picking and physics
            // never moves it.
            rigid.useGravity = false;
            rigid.isKinematic = true;

            BoxCollider box = _root.AddComponent<BoxCollider>();
            // A thin trigger box the size of the sprite; its 0.1 depth gives the raycast in
            // _depthTest something to hit.
            box.size = new Vector3(_hitRectW, _hitRectH, 0.1f);
            box.isTrigger = true;

            // Read again so _colliders includes the new box, because _depthTest compares the
            // raycast hit against this array.
            _colliders = _root.GetComponentsInChildren<BoxCollider>();
        }

        // Starts empty; testMouseInput sets its position and size on every call.
        _hitRect = new WMRect(0, 0, 0, 0);
    }

    /// <summary>
    /// Each call adds another BoxCollider to the root, reusing any Rigidbody already there, and all
    /// colliders end up in _colliders.
    /// </summary>
    public void customHitBox(float pX, float pY)
    {
        _hitRectW = pX;
        _hitRectH = pY;

        // Create important physics components for picking
        Rigidbody rigid = _root.GetComponent<Rigidbody>();
        // Unity allows only one Rigidbody per GameObject, so an existing one is reused.
        if (rigid == null)
            rigid = _root.AddComponent<Rigidbody>();
        rigid.useGravity = false;
        rigid.isKinematic = true;

        BoxCollider box = _root.AddComponent<BoxCollider>();
        box.size = new Vector3(_hitRectW, _hitRectH, 0.1f);
        box.isTrigger = true;

        _colliders = _root.GetComponentsInChildren<BoxCollider>();
    }

    /// <summary>
    /// Returns whether or not our custom hitbox was touched by my mouse pointer
    /// </summary>
    public bool testMouseInput(WMPointer pPointer)
    {
        // A missing pointer, or one already consumed (for example by a VirtualInput touch area),
        // never counts as a hit.
        if (pPointer == null || pPointer.consumed)
        {
            return false;
        }

        // Example: a 2x1 hit size with base scale (-3, 1) gives a 6x1 rect. Abs keeps mirrored
        // buttons hittable.
        _hitRect.width = _hitRectW * Mathf.Abs(_buttonScaleBase.x);
        _hitRect.height = _hitRectH * Mathf.Abs(_buttonScaleBase.y);
        _hitRect.x = _rootTransform.position.x - (_hitRect.width * 0.5f);
        // The rect is centred on the root's world position. Y is negated because element y grows
        // downward, the same way applyRenderable writes -_render.y.
        _hitRect.y = -_rootTransform.position.y - (_hitRect.height * 0.5f);

        // The pointer is sampled at z 0, whatever depth the button sits at.
        return _hitRect.containsWMPoint(pPointer.viewportAtZ(0));
    }

    /// <summary>
    /// Event listener for all mouse events
    /// </summary>
    void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
    {
        // Only mouse input drives the state machine; other input types are ignored.
        switch (pInput)
        {
            case INPUT_TYPE.INPUT_MOUSE:
                WMPoint point = pPointer.viewportAtZ(0);
                // Refreshed before the phase switch, so every branch below uses the current
                // pointer position.
                _containsInput = testMouseInput(pPointer);

                switch (pPhase)
                {
                    case INPUT_PHASE.DOWN:
                        switch (_state)
                        {
                            case BUTTON_STATE.UP:
                            case BUTTON_STATE.OVER:
                            case BUTTON_STATE.CLICK:
                                // A press begins only when the pointer is inside the rect and the
                                // raycast's nearest hit is this button's collider, so a button
                                // hidden behind another does not also go DOWN.
                                if (_containsInput && _depthTest(point))
                                {
                                    _state = BUTTON_STATE.DOWN;
                                    _onDown(pPointer.currentPos.x, pPointer.currentPos.y);
                                }
                                break;
                        }
                        break;

                    // A button in DOWN ignores moves, so dragging out of it keeps the press until
                    // release.
                    case INPUT_PHASE.MOVE:
                        switch (_state)
                        {
                            case BUTTON_STATE.UP:
                                if (_containsInput && _depthTest(point))
                                {
                                    _state = BUTTON_STATE.OVER;
                                    _onOver();
                                }
                                break;

                            case BUTTON_STATE.OVER:
                                if (!_containsInput || !_depthTest(point))
                                {
                                    _state = BUTTON_STATE.UP;
                                    _onOut();
                                }
                                break;
                        }
                        break;

                    case INPUT_PHASE.UP:
                        switch (_state)
                        {
                            case BUTTON_STATE.DOWN:
                                // A release inside completes the click through _onUp. A release
                                // outside only restores the up visuals, with no CLICK or UP event.
                                // Either way the state becomes UP, not OVER, and the next move
                                // inside brings OVER back.
                                if (_containsInput)
                                {
                                    _state = BUTTON_STATE.UP;
                                    _onUp(pPointer.currentPos.x, pPointer.currentPos.y);
                                }
                                else
                                {
                                    _state = BUTTON_STATE.UP;
                                    _renderReturnUp();
                                }
                                break;
                        }
                        break;
                }
                break;
        }
    }

    bool _depthTest(WMPoint pPoint)
    {
        // Disabled buttons fail here, so they never enter OVER or DOWN. A button already in DOWN
        // can still be released, because the UP phase does not call this test.
        if (!_flagEnabled)
            return false;

        // Only colliders on layer 8 are tested.
        const int layerMask = 1 << 8;
        RaycastHit hit;
        // The ray starts at z -100, with y negated back to world space, and travels along +z.
        Vector3 forward = new Vector3(pPoint.x, -pPoint.y, -100);
        if (Physics.Raycast(forward, Vector3.forward, out hit, Mathf.Infinity, layerMask))
        {
            // True only when the nearest hit on that layer is one of this button's own colliders.
            foreach (Collider collider in _colliders)
            {
                if (collider == hit.collider)
                {
                    return true;
                }
            }
        }
        else
        {
            // Shows the missed ray in the Scene view for 10 seconds.
            Debug.DrawRay(forward, Vector3.forward, Color.green, 10);
        }

        return false;
    }

    // -----------------------------------------------------

    protected virtual float _CUSTOM_HIT_WIDTH() { return 0; }

    protected virtual float _CUSTOM_HIT_HEIGHT() { return 0; }

    /// <summary>
    /// Returning false stops every event that _dispatch would send, CLICK included, while the
    /// global flow and click-event messages in _doClick still go out.
    /// </summary>
    protected virtual bool _DO_DISPATCH() { return true; }

    /// <summary>
    /// An override that returns any other event makes _doClick also send that event, without data,
    /// on the global dispatcher.
    /// </summary>
    protected virtual EVENT _CLICK_EVENT() { return EVENT.CLICK; }

    /// <summary>
    /// A non-empty id makes every click send EVENT_FLOW with key "id" on the global dispatcher.
    /// </summary>
    protected virtual string _CLICK_FLOW() { return string.Empty; }

    void _dispatch(EVENT pId)
    {
        if (!_DO_DISPATCH())
            return;

        // Listeners find the payload under "data" and the sender under "button".
        _dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(pId, new object[] { "data", _dispatchData, "button", this }));
    }

    /// <summary>
    /// Handles the sound and method-calling for clicking
    /// </summary>
    protected virtual void _click()
    {
        // Sound first, then events; subclasses override this to add work around a click.
        _playSoundClick();
        _doClick();
    }
    void _clickEaseComplete(params object[] pParams)
    {
        if (_containsInput)
        {
            _state = BUTTON_STATE.OVER;
            _renderOver();
        }
        else
        {
            _state = BUTTON_STATE.UP;
        }
    }

    void _doClick()
    {
        _dispatch(EVENT.CLICK);

        // Do set FLOW id
        if (_CLICK_FLOW() != string.Empty)
            RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.EVENT_FLOW, new object[] { "id", _CLICK_FLOW() }));

        // Do set click id if my click event isn't EVENT.CLICK
        if (_CLICK_EVENT() != EVENT.CLICK)
            RalnoTec.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(_CLICK_EVENT()));
    }

    void _onDown(float pX, float pY)
    {
        _renderDown();
        _dispatch(EVENT.DOWN);
    }

    void _onUp(float pX, float pY)
    {
        // Order on release: restore the visuals, send CLICK, cancel any drag, then send UP, so UP
        // listeners run after CLICK listeners.
        _renderReturnUp();
        _click();

        if (_flagDragged)
        {
            _onCancelDrag();
        }
        _dispatch(EVENT.UP);
    }

    void _onOver()
    {
        _renderOver();
        _dispatch(EVENT.OVER);
    }

    void _onOut()
    {
        _renderOut();
        _dispatch(EVENT.OUT);
    }

    void _onDrag()
    {
        _flagDragged = true;
        _dispatch(EVENT.DRAG);
    }

    void _onCancelDrag()
    {
        _flagDragged = false;
        _dispatch(EVENT.CANCEL_DRAG);
    }

    void _onDrop()
    {
        _flagDragged = false;
        _dispatch(EVENT.DROP);
    }

    // -----------------------------------------------------

    protected virtual void _playSoundClick() { }

    protected virtual void _playSoundOver() { }

    // -----------------------------------------------------

    /// <summary>
    /// Renderables!
    /// </summary>
    public override void applyRenderable()
    {
        // Sorting order follows world z on every call, even when nothing is dirty. A z of 250.3
        // gives -250, so lower z means a higher order, which draws later.
        if (_sprite != null)
        {
            _sprite.sortingOrder = -Mathf.FloorToInt(_rootTransform.position.z);
        }

        // Everything below runs only after the renderable changed. Clearing the flag first means
        // one apply per change.
        if (!_render.dirty)
            return;
        _render.dirty = false;

        _rootTransform.localPosition = new Vector3(_render.x, -_render.y, _render.z);
        _rootTransform.localRotation = Quaternion.Euler(new Vector3(_render.rotationX, _render.rotationY, _render.rotationZ));
        // The renderable's scale multiplies the base scale taken in the constructor.
        _rootTransform.localScale = new Vector3(_render.scaleX * _buttonScaleBase.x, _render.scaleY * _buttonScaleBase.y, _render.scaleZ * _buttonScaleBase.z);

        _color.r = _render.r;
        _color.g = _render.g;
        _color.b = _render.b;
        _color.a = _render.alpha;

        if (_parent != null)
        {
            // Alpha is multiplied by the parent's alpha. Children are marked dirty so their next
            // apply picks up the new value.
            _color.a *= _parent.renderable.alpha;
        }

        foreach (Element element in _children)
        {
            element.renderable.dirty = true;
        }

        _applyColor();

        if (_root != null)
        {
            // Visibility is applied by activating or deactivating the whole root object.
            _root.SetActive(_render.visible);
        }
    }

    /// <summary>
    /// Rendering for up button state
    /// </summary>
    protected virtual void _renderUp()
    {
    }

    /// <summary>
    /// Rendering for over button state
    /// </summary>
    protected virtual void _renderOver()
    {
        // Hover and release tween back to the resting scale of 1, because the constructor moved
        // the real scale into _buttonScaleBase.
        _tween.tween(_render, 0.15f, WMTweener.dict(PROPERTY.scaleX, 1f,
                                                    PROPERTY.scaleY, 1f), true, "quadIn", 0f, "def");
    }

    /// <summary>
    /// Rendering for out button state
    /// </summary>
    protected virtual void _renderOut()
    {
        // Leaving while hovering uses a longer elastic return of 0.5 seconds.
        _tween.tween(_render, 0.5f, WMTweener.dict(PROPERTY.scaleX, 1f,
                                                   PROPERTY.scaleY, 1f), true, "elasticOut", 0f, "def");
    }

    /// <summary>
    /// Rendering for down button state
    /// </summary>
    protected virtual void _renderDown()
    {
        // Pressing shrinks the button to 90%: a button with base scale 1.5 goes to a local scale
        // of 1.35.
        _tween.tween(_render, 0.15f, WMTweener.dict(PROPERTY.scaleX, 0.9f,
                                                    PROPERTY.scaleY, 0.9f), true, "quadOut", 0f, "def");
    }

    /// <summary>
    /// Rendering for mouse up while in over state
    /// </summary>
    protected virtual void _renderReturnUp()
    {
        _tween.tween(_render, 0.15f, WMTweener.dict(PROPERTY.scaleX, 1f,
                                                    PROPERTY.scaleY, 1f), true, "quadOut", 0f, "def");
        // The subclass up hook runs after the scale tween has started.
        _renderUp();
    }

    /// <summary>
    /// Rendering for disabled button state
    /// </summary>
    protected virtual void _renderDisabled()
    {
    }
}
