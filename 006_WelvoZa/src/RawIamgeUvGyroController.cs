/*
 * Scrolls a RawImage's uvRect offset with the gyroscope's unbiased rotation rate, producing a
 * parallax-like shift. When the device is still, a coroutine waits two real seconds and then
 * interpolates uvRect back to (0,0,1,1) over half a second. Motion stops that coroutine and clears
 * its handle. The rect field carries the current UV between the per-frame update and the return
 * coroutine.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class RawIamgeUvGyroController : MonoBehaviour
{
    private RawImage RawImage;
    private float vertRotateRateScale;
    private float horiRotateRateScale;
    private float restoreRate;
    private float factor = 0;
    private float vertRotateRate;
    private float horiRotateRate;
    private float maxRotateRate = Mathf.PI;
    private Rect rect;
    Coroutine RePositionUvCoroutine;

    // Use this for initialization
    void Start()
    {
        RawImage = GetComponent<RawImage>();
        if (!Input.gyro.enabled)
        {
            Input.gyro.enabled = true;
        }
       
        // Horizontal offset grows twice as fast as vertical for the same rate.
        vertRotateRateScale = 0.02f;
        horiRotateRateScale = 0.04f;
        // Overrides the π initializer: 0.2 caps both the normalised rate and the UV offset.
        maxRotateRate = 0.2f;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateRawIamgeForGyro();
    }


    private void UpdateRawIamgeForGyro()
    {
        if (!Input.gyro.enabled)
            return;
        

        // Casting to int truncates, so any rate under 1 rad/s on both axes counts as still; for
        // example, 0.9 becomes 0.
        if ((int)Mathf.Abs(Input.gyro.rotationRateUnbiased.x) <= 0 && (int)Mathf.Abs(Input.gyro.rotationRateUnbiased.y) <= 0)
        {
            if (RePositionUvCoroutine == null)
                RePositionUv();
            return;
        }
        else
        {
            StopAllCoroutines();
            RePositionUvCoroutine = null;
        }
        rect = RawImage.uvRect;


        // Dividing by π and clamping to ±0.2 means a 2 rad/s rate gives 0.64, which is capped at
        // 0.2. The x offset then changes by 0.04 * 0.2 = 0.008 per frame, with no deltaTime
        // scaling.
        vertRotateRate = Input.gyro.rotationRateUnbiased.x / Mathf.PI;
        vertRotateRate = Mathf.Sign(vertRotateRate) * Mathf.Clamp(Mathf.Abs(vertRotateRate), 0, maxRotateRate);
        horiRotateRate = Input.gyro.rotationRateUnbiased.y / Mathf.PI;
        horiRotateRate = Mathf.Sign(horiRotateRate) * Mathf.Clamp(Mathf.Abs(horiRotateRate), 0, maxRotateRate);
        // Accumulates onto the current offset; width and height are left unchanged.
        float x = Mathf.Clamp(rect.x + horiRotateRateScale * horiRotateRate, -maxRotateRate, maxRotateRate);
        rect.x = x ;
        float y = Mathf.Clamp(rect.y + vertRotateRate * vertRotateRateScale, -maxRotateRate, maxRotateRate);
        rect.y = y;
        RawImage.uvRect = rect;

    }

    public void  RePositionUv()
    {
        StopAllCoroutines();
        // Starts from the rect field, which holds the last UV written while moving.
        RePositionUvCoroutine = StartCoroutine(RePositionUvTween(rect, new Rect(0, 0, 1, 1), 0.5f));
    }

    private void OnGUI()
    {
    }


    private IEnumerator RePositionUvTween(Rect startUV, Rect endUV, float duration)
    {
        yield return new WaitForSecondsRealtime(2);
        // The delay is realtime, but interpolation advances with scaled deltaTime.
        float elapsedTime = 0f;
        while (elapsedTime < duration) // 时间未走完
        {
            elapsedTime += Time.deltaTime; // 增加流失的时间
            float t = Mathf.Clamp01(elapsedTime / duration); // 计算插值比
            Vector2 newPosition = Vector2.Lerp(startUV.position, endUV.position, t);
            Vector2 newSize = Vector2.Lerp(startUV.size, endUV.size, t);
            rect = new Rect(newPosition, newSize);
            RawImage.uvRect = rect;
            yield return null;
        }
        // Lands exactly on endUV, although the rect field keeps the last interpolated value.
        RawImage.uvRect = endUV;
    }
}
