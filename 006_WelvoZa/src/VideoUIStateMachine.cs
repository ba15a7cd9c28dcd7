/*
 * Lets one state machine keyed by VideoUIStateEnum run states written for a concrete owner type.
 * Init wraps each IState<T> in a StateOf<T> adapter that presents it as IState<object>, then hands
 * the wrapped table, the owner and the default state to the base machine. The adapter forwards
 * enter, exit, breathe and the owner reference to the state it wraps, so the caller's state
 * objects are the ones that run.
 */
using System.Collections.Generic;

/// <summary>
/// 播放界面状态机。影院(TheatreWindow)和手机播放窗口(VideoWindowManager)各用一套状态,
/// Init 按传入的所属对象类型包装这些状态。
/// </summary>
public class VideoUIStateMachine : StateMachineBase<object, VideoUIStateEnum>
{
    /// <summary>
    /// 构造函数。
    /// </summary>
    public VideoUIStateMachine()
    {

    }

    public void Init<T>(T reference, Dictionary<VideoUIStateEnum, IState<T>> stateDic, VideoUIStateEnum defaultState)
    {
        var states = new Dictionary<VideoUIStateEnum, IState<object>>();
        foreach (var pair in stateDic)
        {
            states.Add(pair.Key, new StateOf<T>(pair.Value));
        }
        base.Init(reference, states, defaultState);
    }

    /// <summary>
    /// 把属于 T 的状态交给本状态机
    /// </summary>
    private class StateOf<T> : IState<object>
    {
        private readonly IState<T> state;

        public StateOf(IState<T> state)
        {
            this.state = state;
        }

        public object StateReference
        {
            get { return state.StateReference; }
            // The base machine assigns the owner as object; the cast throws InvalidCastException
            // if a reference that is not a T is assigned.
            set { state.StateReference = (T)value; }
        }

        public void OnStateEnter()
        {
            state.OnStateEnter();
        }

        public void OnStateExit()
        {
            state.OnStateExit();
        }

        public void OnStateBreathe()
        {
            state.OnStateBreathe();
        }

        public override string ToString()
        {
            return state.ToString();
        }
    }
}
