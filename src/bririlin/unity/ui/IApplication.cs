using UnityEngine;

namespace bririlin.unity.ui
{
	/// <summary>
	/// The application on Unity (i-appli IApplication): base of AppliMain. The subclass calls
	/// init(this) and then base.Start(), which sets up the server URLs (Config.init) and runs
	/// start() and main(). Sizes are screen pixels; the game is 240 units across the narrow side,
	/// so getScaleRatio() = pixels per 100 units.
	/// </summary>
	public abstract class IApplication : MonoBehaviour
	{
		public const int LAUNCH_BROWSER = 1;

		private static IApplication currentApp_ = null;

		private mySystem.res.AssetManager assets_ = null;

		/// <summary>Registers the running application (getCurrentApp).</summary>
		protected void init(IApplication app)
		{
			currentApp_ = app;
		}

		public static IApplication getCurrentApp()
		{
			return currentApp_;
		}

		protected virtual void Start()
		{
			// The source URL is only used off Android/iPhone; Config replaces it there.
			mySystem.common.Config.init(null);
			start();
			main();
		}

		/// <summary>Start-up of the application.</summary>
		protected abstract void start();

		/// <summary>Main part, run after start().</summary>
		protected abstract void main();

		public abstract bririlin.unity.form.FormManager getFormManager();

		public int getWidth()
		{
			return Screen.width;
		}

		public int getHeight()
		{
			return Screen.height;
		}

		/// <summary>Percent scale of the 240-unit game: the narrow side of the screen / 240.</summary>
		public int getScaleRatio()
		{
			int side = Screen.width < Screen.height ? Screen.width : Screen.height;
			return side * 100 / mySystem.ui.MyCanvas.DISPLAY_AREA_WIDTH;
		}

		/// <summary>The device is held sideways (landscape).</summary>
		public bool isSide()
		{
			return Screen.width > Screen.height;
		}

		public mySystem.res.AssetManager getAssets()
		{
			if (assets_ == null)
			{
				assets_ = new mySystem.res.AssetManager();
			}
			return assets_;
		}

		/// <summary>Ends the application.</summary>
		public void terminate()
		{
			Application.Quit();
		}

		/// <summary>LAUNCH_BROWSER opens args[0] in the browser.</summary>
		public void launch(int kind, string[] args)
		{
			if (kind == LAUNCH_BROWSER)
			{
				Application.OpenURL(args[0]);
			}
		}
	}
}
