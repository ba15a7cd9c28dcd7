/*
 * Declares a state machine over the purchase history window and its states, adding no members to
 * the generic base.
 */
using UnityEngine;
using PurchaseHistoryWindow = MGP_CardBoard.Window.PurchaseHistoryWindow;

public class PurchaseHistoryStateMachine : StateMachineBase<PurchaseHistoryWindow,PurchaseHistoryState>
{
}
