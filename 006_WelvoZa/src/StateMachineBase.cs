/*
 * Holds states keyed by Y that all share one T reference; Init must run first, then ChangeState
 * runs exit and enter callbacks and Breathe forwards a tick to the current state.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class StateMachineBase<T, Y>
{
    private Dictionary<Y, IState<T>> stateDic;
    
    private IState<T> currentState;
    public void Init(T reference, Dictionary<Y, IState<T>> stateDic, Y defaultState)
    {
        this.stateDic = stateDic;
        foreach (var state in this.stateDic.Values)
        {
            state.StateReference = reference;
        }
        ChangeState(defaultState);
    }


    
    #region xxx

    public void ChangeState(Y stateEnum)
    {
        // An unregistered key throws here, before the old state exits.
        IState<T> targetState = stateDic[stateEnum];
        // Re-entering the current state calls neither exit nor enter.
        if (currentState == targetState)
        {
            Debug.Log("This state already enter " + stateEnum);
            return;
        }
        
        if (currentState != null)
        {
            Debug.Log("State Exit " + currentState);
            currentState.OnStateExit();
        }

        currentState = targetState;
        
        Debug.Log("State Enter " + currentState);
        currentState.OnStateEnter();
    }

    public void Breathe()
    {
        // Throws before Init or after Release, when currentState is null.
        currentState.OnStateBreathe();
    }

    public void Release()
    {
        if (currentState != null)
        {
            currentState.OnStateExit();
        }

        currentState = null;
    }

    #endregion


}
