// Stand-in for DOTween (DG.Tweening): the tweens that src/ starts. Each really changes its value
// over its duration in the host's frame loop; it starts on the first frame, so settings chained after
// its creation apply. Loops of -1 go on for ever, Yoyo goes back and forth.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Func<Tween, Action<float>> begin;
        Action<float> apply;
        float elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative;

        internal Tween(UnityEngine.Object target, float duration, Func<Tween, Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            Host.tickers.Add(Tick);
        }

        bool Tick()
        {
            if (!target) return false;
            if (apply == null) apply = begin(this);
            elapsed += Time.deltaTime;
            int loop = (int)(elapsed / duration);
            float t = elapsed / duration - loop;
            bool done = loops != -1 && loop >= loops;
            if (done)
            {
                loop = loops - 1;
                t = 1f;
            }
            // Progress reaches apply unchanged, so the motion is linear, unlike DOTween, whose
            // default ease is OutQuad.
            apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - t : t);
            return !done;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Text target, float endValue, float duration)
        {
            return new Tween(target, duration, tween =>
            {
                float from = target.color.a;
                return t => target.color = new Color(target.color.r, target.color.g, target.color.b, from + (endValue - from) * t);
            });
        }

        /// <summary>
        /// The snapping argument is ignored here; DOTween rounds the tweened values to whole
        /// numbers when it is true.
        /// </summary>
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tween(target, duration, tween =>
            {
                Vector3 from = target.position;
                Vector3 to = tween.relative ? from + endValue : endValue;
                return t => target.position = from + (to - from) * t;
            });
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }
    }
}
