/*
 * On Android in client mode, a camera component runs an end-of-frame loop that watches the
 * requested size of each eye. When any dimension differs from the last size used, it rebuilds two
 * static render textures that all instances share, and keeps the previous pair referenced in
 * static fields. Each pass also turns off vsync and clears the frame-rate cap. Camera output is
 * copied unchanged from source to destination.
 */
using System;
using System.Collections;
using UnityEngine;

namespace LANMETO.Engine
{
	public class LanmetoEyeMirrorPrivew : MonoBehaviour
	{
		/// <summary>
		/// -1 means no size has been seen yet; the last* fields hold the sizes the shared textures
		/// were built with.
		/// </summary>
		int lastLeftTextureWidth = -1;
		int lastLeftTextureHeight = -1;

		int lastRightTextureWidth = -1;
		int lastRightTextureHeight = -1;

		/// <summary>
		/// These are the requested sizes; the loop does nothing until leftTextureWidth is no longer
		/// -1.
		/// </summary>
		int leftTextureWidth = -1;
		int leftTextureHeight = -1;

		int rightTextureWidth = -1;
		int rightTextureHeight = -1;

		internal LanmetoManager.Eye eye;

		/// <summary>
		/// Because these are static, a rebuild by any instance replaces the textures for every
		/// instance.
		/// </summary>
		internal static RenderTexture leftEyeRenderTexture;
		internal static RenderTexture rightEyeRenderTexture;
		internal static RenderTexture leftTemp;
		internal static RenderTexture rightTemp;

		public Camera camera { get; private set; }

		private void Awake()
		{
			camera = GetComponent<Camera>();
		}

		private IEnumerator Start()
		{
			if (LanmetoSdkConfig.sdkUseMode == LanmetoSdkConfig.SDK_MODE.LANMETO_UNITY_CLIENT_MODE && LanmetoSdkConfig.LANMETO_PLATFORM == LanmetoSdkConfig.PLATFORM.LANMETO_UNITY_ANDROID)
			{
				if (lastLeftTextureWidth != -1)
					CreateRenderTextureAndPassToPlugin();
				yield return StartCoroutine("CallPluginAtEndOfFrames");
			}
		}

		private IEnumerator CallPluginAtEndOfFrames()
		{
			while (true)
			{
				// Waiting for the end of the frame makes the texture swap fall between frames.
				yield return new WaitForEndOfFrame();
				if (leftTextureWidth != -1)
				{
					// A change in any of the four values rebuilds both textures; for example, a
					// left size going from 1280x720 to 1920x1080 copies all four new values, then
					// rebuilds.
					if (lastLeftTextureHeight != leftTextureHeight || lastLeftTextureWidth != leftTextureWidth || lastRightTextureHeight != rightTextureHeight || lastRightTextureWidth != rightTextureWidth)
					{
						// These must be updated before the call, because
						// CreateRenderTextureAndPassToPlugin reads its sizes from the last*
						// fields.
						lastLeftTextureHeight = leftTextureHeight;
						lastLeftTextureWidth = leftTextureWidth;
						lastRightTextureHeight = rightTextureHeight;
						lastRightTextureWidth = rightTextureWidth;

						CreateRenderTextureAndPassToPlugin();
					}
				}
				KeepFrameRate();
			}
		}

		private void KeepFrameRate()
		{
			// vSyncCount 0 lets targetFrameRate govern pacing, and -1 asks for the platform
			// default; this is reapplied on every pass.
			QualitySettings.vSyncCount = 0;
			Application.targetFrameRate = -1;
		}

		public void SetEye(LanmetoManager.Eye eye)
		{
			this.eye = eye;
		}
		private void CreateRenderTextureAndPassToPlugin()
		{
			// These locals shadow the static fields; they carry the old textures so they stay
			// referenced after being replaced.
			RenderTexture leftTemp = null;
			RenderTexture rightTemp = null;

			if (leftEyeRenderTexture != null)
				leftTemp = leftEyeRenderTexture;

			if (rightEyeRenderTexture != null)
				rightTemp = rightEyeRenderTexture;

			// Each texture has a 16-bit depth buffer and ARGB32 colour, with point filtering so
			// sampling does no smoothing.
			leftEyeRenderTexture = new RenderTexture(lastLeftTextureWidth, lastLeftTextureHeight, 16, RenderTextureFormat.ARGB32);
			leftEyeRenderTexture.filterMode = FilterMode.Point;
			leftEyeRenderTexture.Create();

			rightEyeRenderTexture = new RenderTexture(lastRightTextureWidth, lastRightTextureHeight, 16, RenderTextureFormat.ARGB32);
			rightEyeRenderTexture.filterMode = FilterMode.Point;
			rightEyeRenderTexture.Create();

			IntPtr ptrLeft = leftEyeRenderTexture.GetNativeTexturePtr();
			IntPtr ptrRight = rightEyeRenderTexture.GetNativeTexturePtr();

			if (leftTemp != null)
				LanmetoEyeMirrorPrivew.leftTemp = leftTemp;

			if (rightTemp != null)
				LanmetoEyeMirrorPrivew.rightTemp = rightTemp;

		}

		private void Update()
		{
			if (null != leftEyeRenderTexture && null != rightEyeRenderTexture)
			{
				IntPtr ptrLeft = leftEyeRenderTexture.GetNativeTexturePtr();
				IntPtr ptrRight = rightEyeRenderTexture.GetNativeTexturePtr();
			}

		}
		private void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
		{
			if (LanmetoSdkConfig.sdkUseMode == LanmetoSdkConfig.SDK_MODE.LANMETO_UNITY_CLIENT_MODE && LanmetoSdkConfig.LANMETO_PLATFORM == LanmetoSdkConfig.PLATFORM.LANMETO_UNITY_ANDROID)
			{
				// A null destination is handled below, which draws to the screen.
				if (null != destTexture)
				{
					Graphics.Blit(sourceTexture, destTexture);
					return;
				}
			}
			Graphics.Blit(sourceTexture, destTexture);
		}
	}
}
