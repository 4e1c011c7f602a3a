// Stand-in for DOTween (DG.Tweening), which no registry serves: only the members the game calls.
// Tweens really interpolate, driven by a hidden runner object (kept through scene loads) whose
// Update advances each live tween by Time.deltaTime, in the order the tweens were made. A tween reads
// its start value on its first update and sets its end value exactly when it ends; OnComplete runs
// then, and OnKill after it (or when the tween is killed). A tween whose target was destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Unset, Linear, InQuad, OutQuad, InBack, OutBack }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal bool started, killed;
        internal Ease ease = Ease.OutQuad;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onComplete, onKill;

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete) { apply(1f); onComplete?.Invoke(); }
            killed = true;
            onKill?.Invoke();
        }

        internal bool TargetGone { get { return !(target is null) && !target; } }

        internal void Advance(float dt)
        {
            if (!started) { started = true; begin(); }
            elapsed += dt;
            if (elapsed >= duration)
            {
                apply(1f);
                killed = true;
                onComplete?.Invoke();
                onKill?.Invoke();
            }
            else apply(Evaluate(ease, elapsed / duration));
        }

        private static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return -t * (t - 2);
            }
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease == Ease.Unset ? Ease.OutQuad : ease; return t; }
    }

    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner runner;
        private readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            runner.tweens.Add(t);
        }

        internal static int Kill(UnityEngine.Object target, bool complete)
        {
            int killed = 0;
            if (runner == null) return killed;
            foreach (var t in runner.tweens.ToArray())
            {
                if (t.killed || !ReferenceEquals(t.target, target)) continue;
                t.Kill(complete);
                killed++;
            }
            return killed;
        }

        private void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (t.TargetGone) { t.killed = true; continue; }
                try { t.Advance(Time.deltaTime); }
                catch (Exception e) { Debug.LogException(e); }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            Vector2 from = default(Vector2);
            return Make<Tweener>(null, duration, () => from = getter(),
                k => setter(k >= 1f ? endValue : from + (endValue - from) * k));
        }

        internal static T Make<T>(UnityEngine.Object target, float duration, Action begin, Action<float> apply) where T : Tween, new()
        {
            var t = new T { target = target, duration = duration, begin = begin, apply = apply };
            TweenRunner.Add(t);
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener Vector(Transform tr, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
        {
            Vector3 from = default(Vector3), to = default(Vector3);
            return DOTween.Make<Tweener>(tr, duration, () => { from = get(); to = end(from); },
                k => set(k >= 1f ? to : from + (to - from) * k));
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return Vector(t, duration, () => t.position, v => t.position = v, _ => endValue);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return Vector(t, duration, () => t.localPosition, v => t.localPosition = v, _ => endValue);
        }

        /// <summary>Moves one axis only; the others stay free for other tweens.</summary>
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return Vector(t, duration, () => t.localPosition, v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), f => new Vector3(endValue, f.y, f.z));
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return Vector(t, duration, () => t.localPosition, v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), f => new Vector3(f.x, endValue, f.z));
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return Vector(t, duration, () => t.localScale, v => t.localScale = v, _ => endValue);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Turns the shortest way to the end angles; the end rotation is set exactly.</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3), delta = default(Vector3);
            return DOTween.Make<Tweener>(t, duration, () =>
            {
                from = t.rotation.eulerAngles;
                var to = Quaternion.Euler(endValue).eulerAngles;
                delta = new Vector3(Shortest(to.x - from.x), Shortest(to.y - from.y), Shortest(to.z - from.z));
            }, k => t.rotation = Quaternion.Euler(k >= 1f ? endValue : from + delta * k));
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration) { return t.DORotate(endValue, duration); }

        private static float Shortest(float d)
        {
            d %= 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        /// <summary>
        /// pathMode, resolution and gizmoColor are ignored in this stub, while DOTween uses
        /// resolution to subdivide CatmullRom paths and gizmoColor to draw the path in the editor.
        /// </summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return Path(t, false, path, duration, pathType);
        }

        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return Path(t, true, path, duration, pathType);
        }

        /// <summary>Through the current position and the points: Catmull-Rom or straight lines, evenly in time per segment.</summary>
        private static Tweener Path(Transform t, bool local, Vector3[] path, float duration, PathType type)
        {
            var points = new List<Vector3>();
            return DOTween.Make<Tweener>(t, duration, () =>
            {
                points.Add(local ? t.localPosition : t.position);
                points.AddRange(path);
            }, k =>
            {
                Vector3 p;
                if (k >= 1f) p = points[points.Count - 1];
                else
                {
                    float f = k * (points.Count - 1);
                    int i = (int)f;
                    float u = f - i;
                    Vector3 p1 = points[i], p2 = points[i + 1];
                    if (type == PathType.Linear) p = p1 + (p2 - p1) * u;
                    else
                    {
                        Vector3 p0 = points[Math.Max(i - 1, 0)], p3 = points[Math.Min(i + 2, points.Count - 1)];
                        p = 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
                    }
                }
                if (local) t.localPosition = p; else t.position = p;
            });
        }

        /// <summary>Random offsets within strength that fade out; it ends where it began.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 from = default(Vector3);
            // vibrato, randomness and snapping are ignored here and a fresh random offset is drawn
            // every frame, while DOTween uses vibrato to set how many shakes happen.
            return DOTween.Make<Tweener>(t, duration, () => from = t.localPosition, k =>
            {
                float fade = fadeOut ? 1f - k : 1f;
                t.localPosition = k >= 1f ? from : from + new Vector3(
                    UnityEngine.Random.Range(-1f, 1f) * strength.x, UnityEngine.Random.Range(-1f, 1f) * strength.y,
                    UnityEngine.Random.Range(-1f, 1f) * strength.z) * fade;
            });
        }

        /// <summary>Kills the live tweens made on this target; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false) { return TweenRunner.Kill(target, complete); }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.Make<Tweener>(target, duration, () => from = target.color.a, k =>
            {
                var c = target.color;
                c.a = k >= 1f ? endValue : from + (endValue - from) * k;
                target.color = c;
            });
        }
    }
}
