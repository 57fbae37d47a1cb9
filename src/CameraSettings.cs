/*
 * Drives the main orthographic camera's zoom and panning, keeping the view inside limits derived
 * from the screen aspect. Start records the default size and depth, builds the per-zoom horizontal
 * limits and may switch near-4:3 screens to a fixed size. Each frame, while zoomed and scrolling
 * is allowed, arrow keys (Windows player) or a one-finger drag move the camera, then StopCamera
 * clamps it. ZoomIn and ZoomOut step the size and zoomLevel. StopCamera indexes limits by
 * zoomLevel - 1, so it needs Start to have run and zoomLevel to be at least 1.
 */
using System;
using UnityEngine;

public class CameraSettings : Singleton<CameraSettings> {
	public static bool canScroll;

	public static float newMaxScreenAspect = 2.203704f;
	public static float maxScreenAspect = 1.7778f;
	public static float minScreenAspect = 1.3333f;
	float defaultCameraSize;
	Vector3 lastTouchPosition;
	float zoomStep = 0.5f;
	float lowAspectCameraSize = 5.7f;
	float aspectTolerance = 0.01f;
	float minSwipeDistance = 2.5f;
	float scrollSpeed = 0.01f;
	float cameraZ;
	float verticalMargin = 0.7f;
	int maxZoomLevel = 5;
	int zoomLevel;
	/// <summary>
	/// Horizontal limit per zoom level, indexed zoomLevel - 1; filled by SetMaxPositionX.
	/// </summary>
	float[] maxPositionsX;

	Camera gameCamera {
		get {
			return Camera.main;
		}
	}

	public float screenAspect { get; private set; }

	public Vector3 mousePosition { get; private set; }

	private void ReturnCamera(float x, float y) {
		gameCamera.transform.localPosition = new Vector3(x, y, cameraZ);
	}

	public static float GetAspectRange() {
		// Maps the aspect to 0 at 1.3333 and 1 at 2.203704; a 16:9 screen gives about (1.7778 -
		// 1.3333) / 0.8704 ≈ 0.51.
		return (((float)Screen.width / (float)Screen.height - minScreenAspect) / (newMaxScreenAspect - minScreenAspect));
	}

	public void ZoomOut() {
		if (zoomLevel > 0) {
			gameCamera.orthographicSize += zoomStep;
			zoomLevel--;
			if (zoomLevel == 0) {
				// Back at the default size, no panning is allowed, so the view snaps to the
				// origin.
				CenterCamera();
			}
			else {
				// The limits shrink when zooming out, so the current position may now lie outside
				// them.
				StopCamera();
			}
		}
	}

	public static float GetAspectAbsoluteRange() {
		// Returns 1.0 on a 16:9 screen, more on wider screens and less on narrower ones.
		return ((float)Screen.width / (float)Screen.height / maxScreenAspect);
	}

	private void StopCamera() {
		if (gameCamera.transform.localPosition.x <= 0) {
			float minValue = maxPositionsX[zoomLevel - 1] * -1;
			if (gameCamera.transform.localPosition.x < minValue) {
				ReturnCamera(minValue, gameCamera.transform.localPosition.y);
			}
		}
		if (gameCamera.transform.localPosition.x > 0) {
			float maxValue = maxPositionsX[zoomLevel - 1];
			if (gameCamera.transform.localPosition.x > maxValue) {
				ReturnCamera(maxValue, gameCamera.transform.localPosition.y);
			}
		}
		if (gameCamera.transform.localPosition.y < 0) {
			// Vertical room grows as the view shrinks. With default size 5 zoomed to 4.5, y may
			// range over ±(0.5 + 0.7) = ±1.2.
			float minValue = (defaultCameraSize - gameCamera.orthographicSize) * -1f - verticalMargin;
			if (gameCamera.transform.localPosition.y < minValue) {
				ReturnCamera(gameCamera.transform.localPosition.x, minValue);
			}
		}
		if (gameCamera.transform.localPosition.y > 0) {
			float maxValue = defaultCameraSize - gameCamera.orthographicSize + verticalMargin;
			if (gameCamera.transform.localPosition.y > maxValue) {
				ReturnCamera(gameCamera.transform.localPosition.x, maxValue);
			}
		}
	}

	public void ZoomIn() {
		if (zoomLevel < maxZoomLevel) {
			gameCamera.orthographicSize -= zoomStep;
			zoomLevel++;
			// Only the first step needs a clamp. For aspects between the min and max, deeper
			// levels only widen both limits.
			if (zoomLevel == 1) {
				StopCamera();
			}
		}
	}

	private void CenterCamera() {
		gameCamera.transform.localPosition = new Vector3(0, 0, cameraZ);
	}

	void Update() {
		ScrollScreen();
		if (Input.touches.Length > 0) {
			mousePosition = Input.GetTouch(0).position;
		}
	}

	void Start() {
		defaultCameraSize = gameCamera.orthographicSize;
		cameraZ = gameCamera.transform.localPosition.z;
		CameraSettings.canScroll = true;
		SetMaxPositionX();
		AdjustCameraSize();
	}

	void ScrollScreen() {
		if (CameraSettings.canScroll == true)
			if (gameCamera.orthographicSize != defaultCameraSize) {
				// Only one arrow applies per frame, in the order up, right, down, left, moving
				// 0.05 units per frame.
				if (Application.platform == RuntimePlatform.WindowsPlayer)
				{
					float dy = 5;
					if (Input.GetKey(KeyCode.UpArrow))
					{
						gameCamera.transform.localPosition += new Vector3(0, dy * scrollSpeed, 0);
					}
					else
					{
						if (Input.GetKey(KeyCode.RightArrow))
						{
							gameCamera.transform.localPosition += new Vector3(dy * scrollSpeed, 0, 0);
						}
						else
						{
							if (Input.GetKey(KeyCode.DownArrow))
							{
								gameCamera.transform.localPosition += (new Vector3(0, dy * scrollSpeed, 0)) * -1;
							}
							else
							{
								if (Input.GetKey(KeyCode.LeftArrow))
								{
									gameCamera.transform.localPosition += (new Vector3(dy * scrollSpeed, 0, 0)) * -1;
								}
							}
						}
					}
					StopCamera();
				}
				if (Input.touchCount > 0)
				{
					Touch touch = Input.touches[0];
					if (touch.phase == TouchPhase.Moved)
					{
						float yRange = (new Vector3(0, touch.position.y, 0) - new Vector3(0, lastTouchPosition.y, 0)).magnitude;
						if (yRange > minSwipeDistance)
						{
							float orientation = Mathf.Sign(touch.position.y - lastTouchPosition.y);
							if (orientation != 0)
							{
								// Moves opposite to the finger so the scene follows the drag: 0.01
								// units per pixel, only past 2.5 pixels.
								gameCamera.transform.localPosition += new Vector3(0, yRange * scrollSpeed, 0) * ((orientation > 0) ? -1 : 1);
							}
						}
						float xRange = (new Vector3(touch.position.x, 0, 0) - new Vector3(lastTouchPosition.x, 0, 0)).magnitude;
						if (xRange > minSwipeDistance)
						{
							float orientation = Mathf.Sign(touch.position.x - lastTouchPosition.x);
							if (orientation != 0)
							{
								gameCamera.transform.localPosition += new Vector3(xRange * scrollSpeed, 0, 0) * ((orientation > 0) ? -1 : 1);
							}
						}
						StopCamera();
					}
					// Stored for every touch phase, so the first Moved frame compares against the
					// press point.
					lastTouchPosition = touch.position;
				}
			}
	}

	public bool IsScreenAspectLow() {
		// Before Start sets screenAspect it is 0, so this returns true.
		return (this.screenAspect <= 1.6f);
	}

	void SetMaxPositionX() {
		float maxLeftPos = 4.5f;
		float minLeftPos = 0.9f;
		float minTopPos = 5.6f;
		float maxTopPos = 0.675f;
		screenAspect = (float)Screen.width / (float)Screen.height;
		float aspectRange = maxScreenAspect - minScreenAspect;
		float currentAspect = screenAspect - minScreenAspect;
		// k is 0 at 16:9 and 1 at 4:3. At 16:9, leftPos = 4.5 and deltaPos = 0.9, giving limits
		// 0.9, 1.8, 2.7, 3.6, 4.5 for levels 1–5. At 4:3 they range from 2.9 to 5.6.
		float k = 1 - currentAspect / aspectRange;
		float leftPos = maxLeftPos + k * (minTopPos - maxLeftPos);
		float deltaPos = minLeftPos - k * (minLeftPos - maxTopPos);
		maxPositionsX = new float[maxZoomLevel];
		for (int i = 0; i < maxZoomLevel; i++) {
			maxPositionsX[maxZoomLevel - i - 1] = leftPos - deltaPos * i;
		}
	}

	void AdjustCameraSize() {
		if (Math.Abs(screenAspect - minScreenAspect) <= aspectTolerance) {
			// Updating defaultCameraSize as well keeps the vertical limits and the zoomed check
			// consistent with the new size.
			gameCamera.orthographicSize = defaultCameraSize = lowAspectCameraSize;
		}
	}
}
