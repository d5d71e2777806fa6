// Small working replacement for DOTween (namespace DG.Tweening), not DOTween's code: a uniform
// DOScale tween with OutQuad or OutBack easing and an OnComplete callback. Tweens advance once a
// frame, from the frame after the call, driven by a MonoBehaviour that outlives scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, OutBack }

    public delegate void TweenCallback();

    public class Tweener
    {
        readonly Transform target;
        readonly float endValue, duration;
        readonly int madeIn = Time.frameCount;
        Vector3 from;
        float elapsed = -1;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;

        internal Tweener(Transform target, float endValue, float duration)
        {
            this.target = target;
            this.endValue = endValue;
            this.duration = duration;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>One frame's step; true once the tween has ended.</summary>
        internal bool Advance()
        {
            if (Time.frameCount == madeIn)
                return false;
            if (elapsed < 0)
            {
                from = target.localScale;
                elapsed = 0;
            }
            elapsed += Time.deltaTime;
            float t = duration > 0 ? Math.Min(1, elapsed / duration) : 1, u = t - 1;
            // OutBack overshoots with 1.70158, as DOTween's default.
            float k = ease == Ease.OutBack ? u * u * (2.70158f * u + 1.70158f) + 1 : t * (2 - t);
            target.localScale = from + (Vector3.one * endValue - from) * k;
            if (t < 1)
                return false;
            try
            {
                onComplete?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            var tween = new Tweener(target, endValue, duration);
            TweenDriver.Add(tween);
            return tween;
        }
    }

    class TweenDriver : MonoBehaviour
    {
        static TweenDriver driver;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (driver == null)
            {
                var host = new GameObject("[DOTween]");
                DontDestroyOnLoad(host);
                driver = host.AddComponent<TweenDriver>();
            }
            driver.tweens.Add(tween);
        }

        void Update()
        {
            foreach (var tween in tweens.ToArray())
                if (tween.Advance())
                    tweens.Remove(tween);
        }
    }
}
