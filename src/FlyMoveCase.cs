/*
 * Four selectable movement modes for a flying object's path.
 */
using UnityEngine;


public enum FlyMoveCase
{
    Attractor,
    Tweener,
    Straight,
    AttractorReverse,
}
