/*
 * Keeps a table of key-code callbacks that other code registers and unregisters. Each frame, when
 * InputAdaptor reports the back key released, it logs the event and invokes whatever is registered
 * under KeyCode.Escape; callbacks under other key codes are stored but never invoked here.
 */
using System;
using System.Collections.Generic;
using IxvoRa.Class;
using LorroLin;
using UnityEngine;

public class InputManager : SingletonSuperMono<InputManager>
{
    public Dictionary<KeyCode, Action> listeners = new Dictionary<KeyCode, Action>();

    void Start()
    {

    }
    public void RegistKeyLisetner(KeyCode backKeyCode, Action callback)
    {

        if (listeners.ContainsKey(backKeyCode))
        {
            listeners[backKeyCode] += callback;
        }
        else
        {
            listeners.Add(backKeyCode, callback);
        }

    }

    public void UnregistKeyLisetner(KeyCode backKeyCode, Action callback)
    {
        if (listeners.ContainsKey(backKeyCode))
        {
            listeners[backKeyCode] -= callback;

            // Removing the entry once its delegate is empty means that ContainsKey in Update
            // implies at least one callback remains.
            if (listeners[backKeyCode] == null)
            {
                listeners.Remove(backKeyCode);
            }
        }
    }
    void Update()
    {

        if (InputAdaptor.BackKeyUp)
        {
            MGPLogger.LogInfo("click back");
            if (listeners.ContainsKey(KeyCode.Escape))
            {
                listeners[KeyCode.Escape]();
            }
        }
    }

}
