/*
 * A PropertyAttribute carrying one float lower bound, fixed when constructed.
 */
namespace Moments
{
using UnityEngine;

public sealed class MinAttribute : PropertyAttribute
{
    public readonly float min;

    public MinAttribute(float min)
    {
        this.min = min;
    }

} 
} // \namespace Moments
