/*
 * Pans this UI transform each frame by the gyroscope's unbiased rotation rate and keeps it inside
 * a box around its starting local position. Init, called from Start, must run before Update so the
 * box bounds exist. When the device is still, a coroutine waits two real seconds and then tweens
 * the position back to the local origin. Any motion cancels that wait, and RePositionUvCoroutine
 * records whether a return is already scheduled.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class PositionGyroController : MonoBehaviour
{
    private float factor = 0;
    private float vertRotateRate;
    private float horiRotateRate;
    private float maxRotateRate = Mathf.PI * 1;
    private float MoveSpeed = 400;
    private float offsetWidth;
    private float offsetHeight;
    private float offsetWidthSize;
    private float offsetHeightSize;
    private float xMin;
    private float xMax;
    private float yMin;
    private float yMax;
    Coroutine RePositionUvCoroutine;

    public  void Init()
    {
        if (!Input.gyro.enabled)
        {
            Input.gyro.enabled = true;
        }
        // The scale beyond 1 is the overflow, so a scale of 1.2 gives 0.2.
        offsetWidthSize = transform.localScale.x - 1;
        offsetHeightSize = transform.localScale.y - 1;
        CanvasScaler CanvasScaler = GetComponentInParent<CanvasScaler>();
        // Half the overflow in reference pixels: a 1920 reference width at scale 1.2 gives 1920 *
        // 0.2 / 2 = 192, so x may move ±192 from its start.
        offsetWidth = CanvasScaler.referenceResolution.x * offsetWidthSize / 2;
        offsetHeight =CanvasScaler.referenceResolution.y * offsetHeightSize / 2;
        xMin = transform.localPosition.x - offsetWidth;
        xMax = transform.localPosition.x + offsetWidth;
        yMin = transform.localPosition.y - offsetHeight;
        yMax = transform.localPosition.y + offsetHeight;
    }
    private void CameraRotateControl()
    {
        if (!Input.gyro.enabled)
            return;

        // A rate of at most 0.1 rad/s on both axes counts as still. The return is only started
        // once, because the field stays set until motion clears it.
        if (Mathf.Abs(Input.gyro.rotationRateUnbiased.x) <=0.1f && Mathf.Abs(Input.gyro.rotationRateUnbiased.y) <=0.1f)
        {
            if (RePositionUvCoroutine == null)
                RePosition();
            return;
        }
        else
        {
            // Motion cancels a pending wait, and clearing the field lets the next still frame
            // schedule a new return.
            StopAllCoroutines();
            RePositionUvCoroutine = null;
        }
        vertRotateRate = Input.gyro.rotationRateUnbiased.x ;
        // Sign times the clamped magnitude keeps each axis within ±maxRotateRate (π).
        vertRotateRate = Mathf.Sign(vertRotateRate) * Mathf.Clamp(Mathf.Abs(vertRotateRate), 0, maxRotateRate);
        horiRotateRate = Input.gyro.rotationRateUnbiased.y;
        horiRotateRate = Mathf.Sign(horiRotateRate) * Mathf.Clamp(Mathf.Abs(horiRotateRate), 0, maxRotateRate);
        factor = Mathf.Max(Mathf.Abs(vertRotateRate), Mathf.Abs(horiRotateRate)) / maxRotateRate;
        // Rotation about x moves the transform vertically and rotation about y moves it
        // horizontally, both inverted. At the π cap and 60 fps, each step is about 3.14 * 400 / 60
        // ≈ 21 units.
        transform.Translate(new Vector3(-horiRotateRate, -vertRotateRate, 0) * Time.deltaTime * MoveSpeed);
       
        // Snaps each axis back onto the bounds set in Init and forces z to 0.
        if (transform.localPosition.x >= xMax)
            transform.localPosition = new Vector3(xMax, transform.localPosition.y, 0);
        if (transform.localPosition.x <= xMin)
            transform.localPosition = new Vector3(xMin, transform.localPosition.y, 0);

        if(transform.localPosition.y <= yMin)
            transform.localPosition = new Vector3(transform.localPosition.x, yMin, 0);
        if (transform.localPosition.y >= yMax)
            transform.localPosition = new Vector3(transform.localPosition.x, yMax, 0);
    }

    private void RePosition()
    {
        // Keeps at most one pending return coroutine.
        StopAllCoroutines();
        RePositionUvCoroutine = StartCoroutine(RePositionUvTween());
        return;
    }

    private IEnumerator RePositionUvTween()
    {
        // The realtime wait ignores Time.timeScale. After the coroutine ends, the field stays
        // non-null, so no new return starts until motion resets it.
        yield return new WaitForSecondsRealtime(2);
        transform.DOLocalMove(Vector3.zero, 0.5f);
    }


    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
        CameraRotateControl();
    }
}
