// Stand-in for DOTween (DG.Tweening): the one tween the game uses, moved over the engine's frames.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Action onComplete;
        public Tweener OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            Tweener tween = new Tweener();
            float from = target.localPosition.y, passed = 0;
            Engine.tickers.Add(() =>
            {
                passed += Time.deltaTime;
                // Moves linearly here, while DOTween's default ease is OutQuad.
                target.localPosition.y = Mathf.Lerp(from, endValue, passed / duration);
                if (passed < duration)
                    return true;
                tween.onComplete?.Invoke();
                return false;
            });
            return tween;
        }
    }
}
