/*
 * Plain helper that keeps a follower at a fixed offset from a target as the target turns. Init
 * records the offset and the follower's starting pose, and must be called first. The Follow
 * methods rotate that offset by the target's full rotation, its pitch only, or its yaw only. Reset
 * restores the starting pose.
 */
using UnityEngine;


public class FollowTransform
{
    private Transform targetTranform;

    private Transform  followerTransform;

    private Vector3 followerToTargetPosition;

    private Vector3 followerPosition;
    private Quaternion followerRotation;

    public void  Init(Transform target, Transform follower)
    {
        targetTranform = target;

       
        followerTransform = follower;
        // The world-space offset is captured here, and later calls rotate it by the target's
        // rotation as if it had been taken at zero rotation.
        followerToTargetPosition = follower.position - target.position;

        followerPosition = follower.position;
        followerRotation = follower.rotation;
    }
    public void Follow()
    {
        followerTransform.position = targetTranform.position + targetTranform.rotation * followerToTargetPosition;
        followerTransform.rotation = targetTranform.rotation;
    }

    public void FollowUpDown()
    {
        // Keeps only the pitch (X angle), so the follower tilts up and down with the target but
        // does not turn sideways.
        Quaternion wantedRot = Quaternion.Euler( targetTranform.rotation.eulerAngles.x, 0,0);
        followerTransform.position = targetTranform.position + wantedRot * followerToTargetPosition;
        followerTransform.rotation = wantedRot;
    }

    public void FollowLeftRight()
    {
        // Keeps only the yaw (Y angle), so the follower turns left and right around the target but
        // stays level.
        Quaternion wantedRot = Quaternion.Euler( 0, targetTranform.rotation.eulerAngles.y, 0); 
        followerTransform.position = targetTranform.position + wantedRot * followerToTargetPosition;
        followerTransform.rotation = wantedRot;
    }

    public void Reset()
    {
        followerTransform.position = followerPosition;
        followerTransform.rotation = followerRotation;
    }

}
