/*
 * Empty common base type for the pooled speed, coin and shield effects.
 */
using UnityEngine;

public class EffectBase : MonoBehaviour
{
}
