/*
 * Adds nothing to BaseEffect; a prefab carrying it runs the base effect flow.
 */
using UnityEngine;

public class EffectTemplate : BaseEffect
{
}
