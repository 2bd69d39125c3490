// Stand-in for DOTween (DG.Tweening): the tweens that the game's scripts start, moving a
// transform frame by frame over their duration. Written from those callers.
using System;
using System.Collections.Generic;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad }

    public class Tween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        readonly Transform target;
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;

        internal Tween(Transform target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            running.Add(this);
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal static void StepAll(float deltaTime)
        {
            foreach (Tween tween in running.ToArray())
                try { tween.Step(deltaTime); }
                catch (Exception e) { Debug.LogError(e); }
        }

        /// <summary>A tween of a destroyed object stops without completing.</summary>
        void Step(float deltaTime)
        {
            if (target.gameObject.destroyed)
            {
                running.Remove(this);
                return;
            }
            elapsed += deltaTime;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(EaseManager.Evaluate(ease, t));
            if (t < 1)
                return;
            running.Remove(this);
            onComplete?.Invoke();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return new Tween(target, duration, t => target.position = Vector3.Lerp(start, endValue, t));
        }

        /// <summary>Moves to the end value in arcs that rise by the jump power.</summary>
        public static Tween DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 start = target.position;
            return new Tween(target, duration, t => target.position =
                Vector3.Lerp(start, endValue, t) + Vector3.up * (jumpPower * Math.Abs(MathF.Sin(MathF.PI * t * numJumps))));
        }
    }
}

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        public static float Evaluate(Ease ease, float t) => ease == Ease.Linear ? t : t * (2 - t);
    }
}
