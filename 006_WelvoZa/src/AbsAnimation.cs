/*
 * Wraps a DOTween tween that a subclass builds in CreateTween, and passes its update and
 * completion on to the listeners set through the chainable setters, along with the state object
 * given to Start. The handlers read the listener fields at each callback, so a listener set after
 * Start still fires. Completion clears _tween, so a later Stop does nothing.
 */
using DG.Tweening;
using System;
using UnityEngine;

public abstract class AbsAnimation : Component, IAnimation
{
    protected abstract Tween CreateTween(GameObject gameObj);

    protected Action<object> _onUpdate;
    protected Action<object> _onComplete;

    protected Tween _tween;

    public virtual IAnimation SetUpdateListener(Action<object> update)
    {
        _onUpdate = update;
        return this;
    }

    public virtual IAnimation SetCompleteListener(Action<object> onComplete)
    {
        _onComplete = onComplete;
        return this;
    }

    public void Start(GameObject pane, object state = null)
    {
        _tween = this.CreateTween(pane);
        _tween.onUpdate += delegate
        {
            if (_onUpdate != null)
            {
                _onUpdate(state);
            }
        };
        _tween.onComplete += delegate
        {
            _tween = null;
            if (_onComplete != null)
            {
                _onComplete(state);
            }
        };
    }

    public void Stop()
    {
        if (_tween != null)
        {
            _tween.Kill();
            _tween = null;
        }
    }

}
