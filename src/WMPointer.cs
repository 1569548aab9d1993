/*
 * Tracks one touch or mouse pointer from press to release: begin, move and end take screen
 * positions and keep origin, previous, current and per-move delta points plus lines from them, and
 * move and end also classify a swipe. update is meant to run every frame; it advances a 0.2 s
 * timer that restarts the deltaLine from the current position, giving a short recent-motion
 * segment. One UI camera found by name is shared by every pointer to turn positions into world
 * space.
 */
using UnityEngine;

public class WMPointer
{
    /// <summary>
    /// Screen-unit distance one axis must reach for a swipe, while the other axis must stay under
    /// it.
    /// </summary>
    private const float _DELTA_ALLOWANCE = 30;
    private const float _DELTA_TIMEOUT   = 0.2f;

    private WMPoint  _origin;
    private WMPoint  _last;
    private WMPoint  _delta;
    private WMPoint  _current;
    private WMPoint  _workPoint;
    private WMLine   _motionDelta;
    private WMLine   _line;
    private WMLine   _deltaLine;

    private INPUT_PHASE   _phase;
    private POINTER_SWIPE _swipe;

    private float   _timer;
    private bool    _resetDeltaLine;

    private string  _id;
    private int     _index;
    private bool    _consumed;
    private bool    _down;

    /// <summary>
    /// Static, so the lookup by name happens once and all pointers share that camera.
    /// </summary>
    private static Camera   _uiCamera = null;

    /****************************************************************/
    // PUBLIC
    /****************************************************************/
    public WMPointer(string pId, int pIndex)
    {
        this._origin  = new WMPoint(0, 0, 0);
        this._current = new WMPoint(0, 0, 0);
        this._last    = new WMPoint(0, 0, 0);
        this._delta   = new WMPoint(0, 0, 0);
        this._workPoint = new WMPoint(0, 0, 0);
        this._motionDelta = new WMLine(0, 0, 0, 0);
        this._line    = new WMLine(0, 0, 0, 0);
        this._deltaLine = new WMLine(0, 0, 0, 0);

        _resetDeltaLine = true;
        _timer = _DELTA_TIMEOUT;

        this._id        = pId;
        this._index     = pIndex;
        _phase          = INPUT_PHASE.UP;
        _swipe          = POINTER_SWIPE.NONE;
        _consumed       = false;
        _down           = false;

        // GameObject.Find returns null when no "UI Camera" exists, and GetComponent then throws,
        // so that object must be in the scene before the first pointer is built.
        if (_uiCamera == null)
        {
            _uiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();
        }
    }
    /// <summary>
    /// Disposes and nulls every point and line, so the pointer can't be used after this.
    /// </summary>
    public void dispose()
    {
        _motionDelta.dispose();     _motionDelta = null;
        _workPoint.dispose();       _workPoint = null;
        _origin.dispose();          _origin = null;
        _current.dispose();         _current = null;
        _last.dispose();            _last = null;
        _delta.dispose();           _delta = null;
        _line.dispose();            _line = null;
        _deltaLine.dispose();       _deltaLine = null;
    }
    public INPUT_PHASE phase
    {
        get { return this._phase; }
    }
    public WMPoint originPos
    {
        get { return this._origin; }
    }
    public WMPoint currentPos
    {
        get { return this._current; }
    }
    public WMPoint last
    {
        get { return this._last; }
    }
    public WMPoint deltaPos
    {
        get { return this._delta; }
    }
    public WMLine line
    {
        get { return this._line; }
    }
    public POINTER_SWIPE swipe
    {
        get { return this._swipe; }
    }
    public bool consumed
    {
        set { this._consumed = value; }
        get { return this._consumed; }
    }
    public bool down
    {
        get { return this._down; }
    }
    public string id
    {
        get { return this._id; }
    }
    public int index
    {
        set { this._index = value; }
        get { return this._index; }
    }
    public WMLine motionDelta
    {
        get { return _motionDelta; }
    }
    /// <summary>
    /// update sets the reset flag each frame, so the first read after it pulls the line's end to
    /// the current position and later reads in that frame skip the work.
    /// </summary>
    public WMLine deltaLine
    {
        get
        {
            if (_resetDeltaLine)
            {
                _deltaLine.endToPoint(_current);
                _resetDeltaLine = false;
            }

            return _deltaLine;
        }
    }

    /// <summary>
    /// Uses the shared UI camera to turn the current screen position at depth pZ into world space,
    /// passing it through _workPoint, the same scratch point _testSwipe writes to.
    /// </summary>
    public WMPoint viewportAtZ(float pZ)
    {
        return _workPoint.toVector3(_uiCamera.ScreenToWorldPoint(new Vector3(_current.x, _current.y, pZ)));
    }

    /// <summary>
    /// Resets every point and line to the press position and clears consumed, so a swipe or
    /// consumption from an earlier press does not carry over.
    /// </summary>
    public void begin(float pX, float pY)
    {
        this._origin.to(pX, pY, 0);
        this._current.toPoint(this._origin);
        this._last.toPoint(this._origin);
        this._delta.to(0, 0, 0);
        this._line.to(_origin, _current);
        this._deltaLine.to(_origin, _current);
        this._motionDelta.to(_origin, _current);

        _consumed       = false;
        _down           = true;
        this._phase     = INPUT_PHASE.DOWN;
        this._swipe     = POINTER_SWIPE.NONE;
    }
    public void move(float pX, float pY)
    {
        _updateInfo(pX, pY);
        this._phase     = INPUT_PHASE.MOVE;

        _testSwipe();
        _line.endToPoint(_current);
    }
    public void end(float pX, float pY)
    {
        _down           = false;
        this._phase     = INPUT_PHASE.UP;

        _updateInfo(pX, pY);
        _testSwipe();
        _line.endToPoint(_current);
    }

    /****************************************************************/
    // PRIVATE
    /****************************************************************/
    private void _testSwipe()
    {
        // A consumed pointer always reports NONE, so a handler that took the input stops later
        // swipe detection.
        if (!_consumed)
        {
            _workPoint.to(_origin.x - _current.x, _origin.y - _current.y, 0);

            // Offset is origin minus current: origin (100,100) to current (60,110) gives (40,-10);
            // |40| >= 30 and |-10| < 30, and x > 0, so LEFT. A diagonal (40,40) passes neither
            // test and gives NONE.
            if (Mathf.Abs(_workPoint.x) >= _DELTA_ALLOWANCE && Mathf.Abs(_workPoint.y) < _DELTA_ALLOWANCE)
            {
                if (_workPoint.x > 0)
                {
                    _swipe = POINTER_SWIPE.LEFT;
                }
                else
                {
                    _swipe = POINTER_SWIPE.RIGHT;
                }
            }
            else if (Mathf.Abs(_workPoint.y) >= _DELTA_ALLOWANCE && Mathf.Abs(_workPoint.x) < _DELTA_ALLOWANCE)
            {
                // A positive y difference (origin above current in y) gives UP; a negative one
                // gives DOWN.
                if (_workPoint.y > 0)
                {
                    _swipe = POINTER_SWIPE.UP;
                }
                else
                {
                    _swipe = POINTER_SWIPE.DOWN;
                }
            }
            else
            {
                _swipe = POINTER_SWIPE.NONE;
            }
        }
        else
        {
            _swipe = POINTER_SWIPE.NONE;
        }
    }
    private void _updateInfo(float pX, float pY)
    {
        // last must take the old current before current is overwritten, or delta would always be
        // zero.
        this._last.toPoint(this._current);
        this._current.to(pX, pY, 0);
        this._delta.toPoint(this._current);
        this._delta.subtractPoint(this._last);

        _deltaLine.endToPoint(_current);
        // Keeps the start set in begin and moves only the end, so motionDelta runs from the press
        // point to the latest position.
        this._motionDelta.to(_motionDelta.p1, _current);
    }

    /// <summary>
    /// Lets the deltaLine getter refresh once per frame, and once the timer drops below zero
    /// restarts the line at the current position, so it spans roughly the last 0.2 s of motion.
    /// </summary>
    public void update(float dt)
    {
        _resetDeltaLine = true;

        _timer -= dt;

        // Every 0.2 s the origin moves to current. Moves only update the end.
        if (_timer < 0)
        {
            _timer = _DELTA_TIMEOUT;

            _deltaLine.originToPoint(_current);
        }
    }
}
internal class WMInputException : System.Exception
{
    public WMInputException(string pException) : base(pException)
    {
    }
}
