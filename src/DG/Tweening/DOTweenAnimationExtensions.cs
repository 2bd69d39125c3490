/*
 * Tests whether a component is T or derives from it.
 */
using DG.Tweening.Core.Easing;
using UnityEngine;
using UnityEngine.Events;
namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
        public static bool IsSameOrSubclassOf<T>(this Component t) { return t is T; }
    }
}
