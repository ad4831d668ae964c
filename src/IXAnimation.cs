/*
 * Declares one method that implementers provide to show an animation from three integers.
 */
using UnityEngine;

public interface IXAnimation
{
    void ShowAnimation(int type, int energy, int i);
}
