/*
 * Holds a single public canMove flag on a Singleton-derived class.
 */
using UnityEngine;
using DG.Tweening;
using IxvoRa.Class;

public class PilotPageControllerBusiness : Singleton<PilotPageControllerBusiness> {
    public bool canMove;
}
