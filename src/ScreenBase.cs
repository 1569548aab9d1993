using UnityEngine;

/// <summary>
/// Screen element with an IN, OPEN, CLOSE lifecycle. Each state change calls its hook once, and
/// update calls the per-state update every frame. _doDelete tells the manager to dispose the
/// screen.
/// </summary>
public class ScreenBase : Element
{
    protected WMTweener _tween;
    protected SCREEN _id;
    protected SCREEN_STATE _state;
    protected bool _isOnTop;

    // -----------------------------------------------------

    /// <summary>
    /// Builds the screen and starts opening it, so a new screen reaches OPEN by itself.
    /// </summary>
    public ScreenBase(SCREEN pId) : base(ASSET.NONE, pId.ToString())
    {
        _id = pId;
        _tween = new WMTweener();

        // The UI layer: ButtonBase raycasts only layer 8, and addElement copies it to children.
        root.layer = 8;

        RalnoTec.instance.input.inputEvent += _onEventInput;

        _buildScreen();

        // IN is the field's default value, so the state is moved off it first; setting IN then
        // runs _openScreen.
        _state = SCREEN_STATE.NONE;
        _setState(SCREEN_STATE.IN);
    }

    // -----------------------------------------------------

    public override void dispose()
    {
        RalnoTec.instance.input.inputEvent -= _onEventInput;

        // Unlike ButtonBase, a screen owns its tweener and disposes it here.
        _tween.dispose();
        _tween = null;

        base.dispose();
    }

    // -----------------------------------------------------

    protected override void _destroyRoot()
    {
        _root.SetActive(false);
        // The root is deactivated first, so it disappears this frame even though Destroy takes
        // effect later.
        Object.Destroy(_root);
        _root = null;
    }

    // -----------------------------------------------------

    public SCREEN id                         { get { return _id; } }

    public SCREEN_STATE state                { get { return _state; } set { _setState(value); } }

    public bool isOnTop                      { get { return _isOnTop; } set { _isOnTop = value; } }

    // -----------------------------------------------------

    /// <summary>
    /// Build up display objects, data, etc, for this screen!
    /// </summary>
    protected virtual void _buildScreen() { }

    /// <summary>
    /// Called when the viewport is resized
    /// </summary>
    protected virtual void _onViewportResize() { }

    /// <summary>
    /// Open up the screen.
    /// Set: _state = SCREEN_STATE.OPEN when complete.
    /// </summary>
    protected virtual void _openScreen() { _onOpenComplete(); }

    /// <summary>
    /// Behaves and updates while at OPEN
    /// </summary>
    protected virtual void _onScreenOpen() { }

    /// <summary>
    /// Close down the screen.
    /// Set: doDelete = true when complete.
    /// </summary>
    protected virtual void _closeScreen() { _onCloseComplete(); }

    /// <summary>
    /// Updates, during IN state
    /// </summary>
    protected virtual void _updateIn(float dt) { }

    /// <summary>
    /// Updates, during OPEN state
    /// </summary>
    protected virtual void _updateOpen(float dt) { }

    /// <summary>
    /// Updates, during CLOSE state
    /// </summary>
    protected virtual void _updateClose(float dt) { }

    /// <summary>
    /// Called when a screen is done _openScreen();
    /// </summary>
    protected virtual void _onOpenComplete(params object[] pParams)
    {
        _setState(SCREEN_STATE.OPEN);
    }

    /// <summary>
    /// Called when a screen is done _closeScreen();
    /// </summary>
    protected virtual void _onCloseComplete(params object[] pParams)
    {
        _doDelete = true;
    }

    protected virtual void _setState(SCREEN_STATE pState)
    {
        // Setting the same state again does nothing, so the open and close hooks cannot run twice
        // in a row.
        if (_state == pState)
            return;

        _state = pState;

        switch (_state)
        {
            case SCREEN_STATE.IN:
                _openScreen();
                break;

            case SCREEN_STATE.OPEN:
                _onScreenOpen();
                break;

            case SCREEN_STATE.CLOSE:
                _closeScreen();
                break;
        }
    }

    // -----------------------------------------------------

    public override void update(float dt)
    {
        // Tweening
        _tween.update(dt);

        switch (_state)
        {
            case SCREEN_STATE.IN:
                _updateIn(dt);
                break;

            case SCREEN_STATE.OPEN:
                _updateOpen(dt);
                break;

            case SCREEN_STATE.CLOSE:
                _updateClose(dt);
                break;
        }

        base.update(dt);
    }

    // -----------------------------------------------------

    public override T addElement<T>(T pElement)
    {
        base.addElement<T>(pElement);
        // Children take the screen's layer. An element added before the screen root's layer is set
        // keeps the old layer.
        pElement.root.layer = root.layer;
        return pElement;
    }

    // -----------------------------------------------------

    protected override void _addEventListeners()
    {
        base._addEventListeners();
        RalnoTec.instance.dispatcher.addEventListener(EVENT.EVENT_VIEWPORT_RESIZE, _onEventViewportResize);
    }

    protected override void _removeEventListeners()
    {
        base._removeEventListeners();
        RalnoTec.instance.dispatcher.removeEventListener(EVENT.EVENT_VIEWPORT_RESIZE, _onEventViewportResize);
    }

    void _onEventViewportResize(WMEvent pEvent)
    {
        _onViewportResize();
    }

    protected virtual void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer) { }
}
