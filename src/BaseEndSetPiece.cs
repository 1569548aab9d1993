#region Using Statements

using UnityEngine;

#endregion

/// <summary>
/// Set piece at the end of a level; a landmark, when set, marks the exact finish point.
/// </summary>
public class BaseEndSetPiece : SetPiece
{
    protected Element _landmark;

    /** Constructor */
    public BaseEndSetPiece(float spawnDistance = 0) : base(spawnDistance)
    {
    }

    /// <summary>
    /// Only use for measuring distance between, DO NOT TOUCH!!
    /// </summary>
    public Element landmark
    {
        get
        {
            return _landmark;
        }
    }

    /// <summary>
    /// X position when the player ends the level here, relative to overall map.
    /// </summary>
    public float endLocationX
    {
        get
        {
            if (_landmark != null)
            {
                float localOffset = 0;
                // Walks from the landmark up through its parents to this piece, adding up local x
                // offsets. The landmark must be a descendant, or the loop never reaches this
                // piece.
                for (Element container = _landmark; (object)container != (object)this; container = container.parent)
                {
                    localOffset += container.pos.x;
                }

                // Example: piece at 1000, container at 50 and landmark at 20 gives 1070.
                return pos.x + localOffset;
            }
            else
            {
                return pos.x;
            }
        }
    }

    public override void dispose()
    {
        base.dispose();
        _landmark = null;
    }
}
