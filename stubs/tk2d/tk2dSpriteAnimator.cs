// Stand-in for tk2d's tk2dSpriteAnimator: only switched on and off (tk2dTileMapDemoCoin).
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
}
