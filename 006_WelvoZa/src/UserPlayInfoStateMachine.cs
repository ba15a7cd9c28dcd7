/*
 * State machine binding UserVideoWindow to UserPlayVideoInfoState states, adding no members.
 */
using UnityEngine;

public class UserPlayInfoStateMachine : StateMachineBase<UserVideoWindow, UserPlayVideoInfoState>{
}
