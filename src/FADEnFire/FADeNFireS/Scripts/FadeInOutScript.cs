/*
 * Enum of fade modes: in, out, both, or started after collision.
 */
using UnityEngine;

public enum FadeInOutStatus
{
    In,
    Out,
    InOut,
    In_OutAfterCollision,
    InAfterCollision,
    OutAfterCollision,
    InOutAfterCollision
}
