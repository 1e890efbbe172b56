// Stand-in for DOTween (DG.Tweening): DOScale changes the scale evenly over the duration, frame by
// frame, and prints "NAME scale V" when it ends.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale, to = new Vector3(endValue, endValue, endValue);
            float start = Time.time;
            EngineLoop.AddTicker(() =>
            {
                if (target == null) return false;
                float t = Time.time - start >= duration ? 1f : (Time.time - start) / duration;
                target.localScale = from + (to - from) * t;
                if (t < 1f) return true;
                EngineLoop.Print(target.gameObject.name + " scale " + endValue);
                return false;
            });
        }
    }
}
