/*
 * Keeps a stack of back-key registrations and runs the top one when a matching key arrives. Update
 * checks for the back key and LateUpdate checks for a confirm click on empty space. A registration
 * runs only if it is on top and its key matches. ClearBackKey leaves an exit pair at the bottom,
 * with ExitTipAction above ExitAction. CheckExitTipTimer waits, then rebuilds that pair underneath
 * whatever pages registered meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IxvoRa.Class;

public class LormeroInputManager : SingletonMono<LormeroInputManager>
{
    public System.Action ExitTipAction;
    public System.Action ExitAction;
    public Stack<BackKeyItem> backKeyItemStack;
    /// <summary>
    /// The wait in CheckTimer ends once timer.RunTime reaches timeSpace.
    /// </summary>
    private Timer timer = new Timer(1000, int.MaxValue);
    private float timeSpace = 5f;

    Coroutine checkTimer;

    protected override void Init()
    {
        base.Init();
        if (backKeyItemStack == null)
        {
            backKeyItemStack = new Stack<BackKeyItem>();
        }
    }

    //永不结束的定时器，用于随时重置距离上一次backkey的时间
    public void CheckExitTipTimer()
    {
        timer.Start();
        checkTimer = StartCoroutine(CheckTimer());
    }

    IEnumerator CheckTimer()
    {
        // Polls once per frame until the timer reaches timeSpace, then restores the exit pair.
        while (timer.RunTime < timeSpace)
        {
            yield return new WaitForEndOfFrame();
        }

        timer.ReSet();

        Stack<BackKeyItem> aboveItems = new Stack<BackKeyItem>();
        if (backKeyItemStack != null && backKeyItemStack.Count > 0)
        {
            // Delegates compare by target and method, so this stops at the first item whose
            // callback equals ExitAction; the items above it are saved in aboveItems.
            while (backKeyItemStack.Count > 0 && backKeyItemStack.Peek().onClickCallback != ExitAction)
            {
                aboveItems.Push(backKeyItemStack.Pop());
            }
            // If no ExitAction was found, the stack is already empty and nothing is popped; the
            // pair then ends up below all the saved items.
            if (backKeyItemStack.Count > 0)
            {
                backKeyItemStack.Pop();
            }
        }
        RegistBackKey(BackKeyCode.Back, ExitAction);
        RegistBackKey(BackKeyCode.Back, ExitTipAction);
        // Popping aboveItems reverses them back into their original order, so pages registered
        // during the wait stay above the exit pair.
        while (backKeyItemStack != null && aboveItems.Count > 0)
        {
            backKeyItemStack.Push(aboveItems.Pop());
        }


    }

    public void StopCheckTimer()
    {
        if (checkTimer != null)
            StopCoroutine(checkTimer);
    }
    void Update()
    {
        // Only the top item is considered; for example, a back press with an Empty item on top
        // leaves the stack unchanged.
        if (Singleton<SDKEnvironment>.Instance.GetInputEnvironment().IsBackClick())
        {
            Debug.Log("DEV click back");
            CheckBackKeyLegal(BackKeyCode.Back);
        }
    }
    void LateUpdate()
    {
        // An empty-area click counts only when a confirm click happens in the same frame.
        if (Singleton<SDKEnvironment>.Instance.GetInputEnvironment().IsClickEmpty() && Singleton<SDKEnvironment>.Instance.GetInputEnvironment().IsConfirmClick())
        {
            Debug.Log("DEV click empty");
            CheckBackKeyLegal(BackKeyCode.Empty);
        }
    }

    public void RegistBackKey(BackKeyCode backKeyCode, System.Action callback)
    {
        BackKeyItem item = new BackKeyItem();
        item.keyCode = backKeyCode;
        item.onClickCallback = callback;

        // If the stack has not been created, the registration is dropped without notice.
        if (backKeyItemStack != null)
        {
            backKeyItemStack.Push(item);
        }
    }

    /// <summary>
    /// Pops the top item even when isHandleEvent is false, so passing false discards a registration
    /// without running it.
    /// </summary>
    public void HandleBackKey(bool isHandleEvent = true)
    {
        if (backKeyItemStack != null && backKeyItemStack.Count > 0)
        {
            BackKeyItem item = backKeyItemStack.Pop();
            if (item.onClickCallback != null && isHandleEvent)
            {
                item.onClickCallback();
            }
        }
    }

    public void HandleAllBackKey(bool isHandleEvent = true)
    {
        if (backKeyItemStack == null)
        {
            Debug.Log("backKeyItemState is Null");
            return;
        }

        // The loop pops exactly the starting count, so items pushed by callbacks during the loop
        // are popped in place of older ones.
        int count = backKeyItemStack.Count;
        for (int i = 0; i < count; i++)
        {
            HandleBackKey(isHandleEvent);
        }
    }

    public void ClearBackKey()
    {
        if (backKeyItemStack == null)
        {
            Debug.Log("backKeyItemState is Null");
            return;
        }

        backKeyItemStack.Clear();
        timer.ReSet();
        // ExitAction goes in first, leaving the tip on top. The first back press runs
        // ExitTipAction, and a second press before CheckTimer restores the pair runs ExitAction.
        RegistBackKey(BackKeyCode.Back, ExitAction);
        RegistBackKey(BackKeyCode.Back, ExitTipAction);
    }

    void CheckBackKeyLegal(BackKeyCode keyCode)
    {
        if (backKeyItemStack != null && backKeyItemStack.Count>0)
        {
            BackKeyItem item = backKeyItemStack.Peek();
            // Both matches either key code.
            if (item.keyCode == BackKeyCode.Both || item.keyCode == keyCode)
            {
                HandleBackKey();
            }
        }
    }
}

/// <summary>
/// One stack entry: the key that may trigger it and the callback it runs when popped.
/// </summary>
public class BackKeyItem
{
    public BackKeyCode keyCode;
    public System.Action onClickCallback;
    public BackKeyItem() { }
}
