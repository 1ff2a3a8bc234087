// Stand-in for DOTween (DG.Tweening): the tweens the scripts start, interpolated over the engine
// stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
        InQuad
    }

    /// <summary>
    /// Moves its values from where they are when it starts (after its delay) to the end values.
    /// </summary>
    public class Tween
    {
        internal object target;
        internal bool killed;
        float duration, elapsed, delay;
        bool unscaled, started;
        Ease ease = Ease.OutQuad;
        float[] from, to;
        Func<float[]> get;
        Action<float[]> set;
        TweenCallback onUpdate, onComplete;

        internal Tween(object target, float duration, float[] to, Func<float[]> get, Action<float[]> set)
        {
            this.target = target;
            this.duration = duration;
            this.to = to;
            this.get = get;
            this.set = set;
            DOTween.tweens.Add(this);
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        /// <summary>
        /// True: runs on unscaled time, so it plays while the game is paused.
        /// </summary>
        public Tween SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }

        public Tween OnUpdate(TweenCallback action)
        {
            onUpdate = action;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>
        /// Here only the start value and duration change and the elapsed time stays. DOTween itself
        /// also rewinds the tween.
        /// </summary>
        public Tween ChangeStartValue(float newStartValue, float newDuration = -1)
        {
            from = new[] { newStartValue };
            if (newDuration > 0)
            {
                duration = newDuration;
            }
            return this;
        }

        internal void Step(float scaled, float unscaledTime)
        {
            elapsed += unscaled ? unscaledTime : scaled;
            if (killed || elapsed < delay)
            {
                return;
            }
            if (!started)
            {
                started = true;
                from = from ?? get();
            }
            float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
            float e = ease == Ease.Linear ? t : ease == Ease.InQuad ? t * t : t * (2 - t);
            float[] now = new float[to.Length];
            for (int i = 0; i < to.Length; i++)
            {
                now[i] = from[i] + (to[i] - from[i]) * e;
            }
            set(now);
            if (onUpdate != null)
            {
                onUpdate();
            }
            if (t >= 1)
            {
                killed = true;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();

        public static bool IsTweening(object target)
        {
            return tweens.Exists(t => t.target == target && !t.killed);
        }

        internal static void Step(float scaled, float unscaled)
        {
            foreach (Tween t in tweens.ToArray())
            {
                t.Step(scaled, unscaled);
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class ShortcutExtensions
    {
        static float[] V(Vector3 v)
        {
            return new[] { v.x, v.y, v.z };
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tween(target, duration, new[] { endValue }, () => new[] { target.alpha }, v => target.alpha = v[0]);
        }

        public static Tween DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tween(target, duration, new[] { endValue }, () => new[] { target.color.a },
                v => target.color = new Color(target.color.r, target.color.g, target.color.b, v[0]));
        }

        public static Tween DOColor(this Image target, Color endValue, float duration)
        {
            return new Tween(target, duration, new[] { endValue.r, endValue.g, endValue.b, endValue.a },
                () => new[] { target.color.r, target.color.g, target.color.b, target.color.a },
                v => target.color = new Color(v[0], v[1], v[2], v[3]));
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, duration, V(endValue), () => V(target.localScale), v => target.localScale = new Vector3(v[0], v[1], v[2]));
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, duration, V(endValue), () => V(target.position), v => target.position = new Vector3(v[0], v[1], v[2]));
        }

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tween(target, duration, new[] { endValue }, () => new[] { target.localPosition.x },
                v => target.localPosition = new Vector3(v[0], target.localPosition.y, target.localPosition.z));
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tween(target, duration, new[] { endValue }, () => new[] { target.localPosition.y },
                v => target.localPosition = new Vector3(target.localPosition.x, v[0], target.localPosition.z));
        }

        public static Tween DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return new Tween(target, duration, new[] { endValue }, () => new[] { target.anchoredPosition.x },
                v => target.anchoredPosition = new Vector2(v[0], target.anchoredPosition.y));
        }

        /// <summary>
        /// Kills the target's tweens without completing them.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            List<Tween> mine = DOTween.tweens.FindAll(t => t.target == target && !t.killed);
            mine.ForEach(t => t.killed = true);
            return mine.Count;
        }
    }
}
