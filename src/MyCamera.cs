/*
 * Sets up and drives the 2D camera. Awake fits a 240-pixel-wide virtual screen into the real
 * screen through a centred viewport and creates the toast list. Update handles two-finger pinch
 * zoom, starts a drag coroutine on each press, and samples the frame rate once per second into a
 * rolling log. OnGUI copies that rate into the system save data and draws live toasts.
 */
using UnityEngine;
using System.Collections;
using appli.surface;
using System.Collections.Generic;
using mySystem.ui;
using android.widget;
using appli.resource;
using bririlin.unity.form;

public class MyCamera : MonoBehaviour {

	public const float PixelToUnits = 100f;

	public static float BaseScreenWidth = 240f;
	/// <summary>
	/// Virtual height in pixels that keeps the real screen's aspect at the base width, set once
	/// when the class is first used; a 1080x1920 screen gives 1920 / (1080 / 240) ≈ 426.7.
	/// </summary>
	public static float BaseScreenHeight = Screen.height / ( Screen.width / BaseScreenWidth );
	
	private float baseOrthographicSize_;
	private static List<Toast> toastList_;

	void Awake()
	{
		Camera camera = this.gameObject.GetComponent<Camera>();
		// At 100 pixels per unit the orthographic size is half the virtual height, so 426.7 pixels
		// becomes about 2.13 units.
		camera.orthographicSize = BaseScreenHeight / PixelToUnits / 2;
		float cameraAspect = BaseScreenHeight / BaseScreenWidth;
		float screenAspect = ( float) Screen.height / ( float) Screen.width;
		
		// A virtual screen taller than the real one narrows the viewport and centres it
		// horizontally; otherwise the viewport is shortened and centred vertically. Example:
		// 240x400 (1.667) on 1080x1920 (1.778) takes the second branch with scale 0.9375, giving a
		// rect at y 0.03125 with height 0.9375.
		if ( cameraAspect > screenAspect)
		{
			float scale = screenAspect / cameraAspect;
			camera.rect = new Rect( ( 1 - scale) / 2, 0, scale, 1);
		}
		else
		{
			float scale = cameraAspect / screenAspect;
			camera.rect = new Rect( 0, ( 1 - scale) / 2, 1, scale);
		}
		camera.clearFlags = CameraClearFlags.Nothing;
		toastList_ = new List<Toast>();
	}

	private double lastInterval;
	private float frames = 0;
	private double updateInterval = 1.0;
	private int[] fpsLog_ = new int[20];
	
	void Start()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}
	private float pinchLength_;
	private Vector2 center_;
	public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.
	public static float fps_;

		void Update() {
			if (Input.touchCount == 2)
			{
				// Store both touches.
				Touch touchZero = Input.GetTouch(0);
				Touch touchOne = Input.GetTouch(1);

				// Find the position in the previous frame of each touch.
				Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
				Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

				// Find the magnitude of the vector (the distance) between the touches in each frame.
				float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
				float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

				// Find the difference in the distances between each frame.
				float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
				// Ratio of the new finger spread to the previous one. Spreading from 100 to 125
				// pixels gives 1.25, and dividing by it takes an orthographic size of 2.0 down to
				// 1.6.
				float scale = touchDeltaMag / prevTouchDeltaMag;

				
				if (this.GetComponent<Camera>().orthographic)
				{
					this.GetComponent<Camera>().orthographicSize /= scale;

				center_ = this.GetComponent<Camera>().ScreenToWorldPoint(new Vector2(Screen.width / 2, Screen.height / 2));

				Vector2 offset = center_ - new Vector2(this.GetComponent<Camera>().transform.localPosition.x,
				                                       this.GetComponent<Camera>().transform.localPosition.y);
				// The camera shifts by (1 - scale) times the offset from its position to the world
				// point under the screen centre; a scale of 1 leaves it in place.
				scale = 1.0f - scale;
				offset *= scale;
				this.GetComponent<Camera>().transform.localPosition -= new Vector3(offset.x,offset.y,0);

				}
				else
				{
					this.GetComponent<Camera>().fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
					
					
					// Make sure the field of view never exceeds 179 and never drops below zero.
					this.GetComponent<Camera>().fieldOfView = Mathf.Clamp(this.GetComponent<Camera>().fieldOfView, 0.1f, 179.9f);
				}

			}


			if ( Input.GetMouseButtonDown( 0))
			{
				StartCoroutine( CameraDragEvent());
			}


				frames++;
				float now = Time.realtimeSinceStartup;
		// After more than updateInterval seconds of real time, the frame count over that span
		// gives fps_: 58 frames in 1.02 s is about 56.9, logged as 56. The log moves each value
		// one slot later, dropping the oldest, and stores the newest in slot 0.
		if( now > lastInterval + updateInterval) 
		{
			fps_ = (float)(frames / (now - lastInterval));
			frames = 0;
			lastInterval = now;
			for( int i = fpsLog_.Length - 1; i >= 1; i--)
			{
				fpsLog_[i] = fpsLog_[i - 1];
			}
			fpsLog_[0] = (int)fps_;
		}
					 
	}
	
	IEnumerator CameraDragEvent()
	{
		Camera camera = Camera.main;
		Vector2 prevPosition = camera.ScreenToWorldPoint(Input.mousePosition);
		Vector2 curPosition = camera.ScreenToWorldPoint(Input.mousePosition);
		
		Vector3 prevMousePosition = Input.mousePosition;
		Vector3 curMousePosition = Input.mousePosition;
		
		// Each frame in which the pointer moved, this object is shifted opposite to the
		// world-space gap between the pointer and prevPosition. prevPosition is taken once, at the
		// press. A second touch ends the drag so that pinch handling takes over.
		while( Input.GetMouseButton(0)) 
		{
			if( Input.touchCount > 1)
			{
				yield break;
			}
			curMousePosition = Input.mousePosition;
			if( prevMousePosition != curMousePosition)
			{
				curPosition = camera.ScreenToWorldPoint(curMousePosition);
				Vector2 posDiff = curPosition - prevPosition;
				
				// x軸y軸で現在のカメラ位置に足す
				Vector3 posDiff3 = new Vector3(posDiff.x, posDiff.y, 0);
				
				this.transform.localPosition += -posDiff3;
			}

			
			prevMousePosition = curMousePosition;
			yield return null;
		}
	}
	
	void OnGUI()
	{
		form.FormManager formMgr = form.FormManager.getInstance();
		if( formMgr != null && !formMgr.isPause())
		{
			mySystem.Runtime runtime = mySystem.Runtime.getRuntime();

			var ds = appli.surface.GameView.getInstance();
			var ratio = ds.getScaleRatio();
			
			GUIStyle style = new GUIStyle();
			style.fontSize = 9 * ratio/100;
			style.normal.textColor = Color.white;

			
			AppData appdata = AppData.getInstance();
			if ( appdata != null)
			{
				mySystem.util.Property save = appdata.sysSave_;
				if ( save != null)
				{
					var i = save.ints;
					var baseForm = formMgr.getTopForm();
					if ( baseForm != null && baseForm.getId() == AppData.FORMID_GAME)
					{
						if( fps_ > i[ AppData.SYSSAVEI_FPS_MAX]) i[ AppData.SYSSAVEI_FPS_MAX] = (int)fps_;
						if( fps_ < i[ AppData.SYSSAVEI_FPS_MIN]) i[ AppData.SYSSAVEI_FPS_MIN] = (int)fps_;
					}
					int sum = 0;
					foreach( var a in fpsLog_)
					{
						sum += a;
					}
					// Integer mean over all 20 slots, counting slots still at 0 before 20 samples
					// exist; a sum of 1100 gives 55.
					i[ AppData.SYSSAVEI_FPS_AVE] = sum / fpsLog_.Length;
				}
			}
		
		}
		// Shown toasts are drawn over the game; one past its time leaves the list.
		toastList_.RemoveAll( t => !t.isShown());
		foreach( Toast t in toastList_)
		{
			t.draw();
		}
		
	}
			
	/// <summary>
	/// toastList_ is created in Awake, and each later Awake replaces it with an empty list.
	/// </summary>
	public static void addToast( Toast toast)
	{
		toastList_.Add( toast);
	}
}
