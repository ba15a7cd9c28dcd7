/*
 * Plays a sprite sequence on the Image of the same object. Play restarts from frame 0, Update adds
 * up elapsed time and advances whole frames, and Stop or disabling halts playback. With a null or
 * empty sprite array IsPlaying stays false, so Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 逐帧动画：按 fps 依次把 sprites 换到 Image 上，loop 时循环播放
/// </summary>
[RequireComponent(typeof(Image))]
public class FrameAnimationForImage : MonoBehaviour
{
    public Sprite[] sprites;

    public float fps = 24f;

    public bool loop = true;

    public bool playOnEnable = true;

    private Image image;
    private int frameIndex;
    private float elapsed;

    public bool IsPlaying { get; private set; }

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    private void OnEnable()
    {
        if (playOnEnable)
        {
            Play();
        }
    }

    private void OnDisable()
    {
        Stop();
    }

    public void Play()
    {
        frameIndex = 0;
        elapsed = 0f;
        IsPlaying = sprites != null && sprites.Length > 0;
        ShowFrame();
    }

    public void Stop()
    {
        IsPlaying = false;
    }

    private void Update()
    {
        // A zero or negative fps would give an unusable frame time, so nothing advances.
        if (!IsPlaying || fps <= 0f)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float frameTime = 1f / fps;
        // Several frames can pass in one update: at fps 24 the frame time is about 0.0417 s, so a
        // 0.1 s delta advances two frames and carries about 0.0167 s over.
        while (elapsed >= frameTime && IsPlaying)
        {
            elapsed -= frameTime;
            frameIndex++;
            if (frameIndex >= sprites.Length)
            {
                if (!loop)
                {
                    // A one-shot animation stays on its last frame.
                    frameIndex = sprites.Length - 1;
                    IsPlaying = false;
                    break;
                }
                frameIndex = 0;
            }
            ShowFrame();
        }
    }

    private void ShowFrame()
    {
        if (image == null)
        {
            image = GetComponent<Image>();
        }
        if (image != null && sprites != null && frameIndex < sprites.Length)
        {
            image.sprite = sprites[frameIndex];
        }
    }
}
