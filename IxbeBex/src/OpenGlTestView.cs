/*
 * A GLSurfaceView whose renderer and context factory only write log entries from each callback;
 * the renderer sets no colour and draws nothing. The shown code attaches only the renderer to the
 * view, never the factory.
 */
using Android.Content;
using Android.Opengl;
using IxbeBex.Utilities;
using Java.Lang;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;
using IGL10 = Javax.Microedition.Khronos.Opengles.IGL10;
using EGLConfig = Javax.Microedition.Khronos.Egl.EGLConfig;
using EGLContext = Javax.Microedition.Khronos.Egl.EGLContext;
using EGLDisplay = Javax.Microedition.Khronos.Egl.EGLDisplay;

namespace IxbeBex
{
	/// Renderer that only logs its calls; it sets no colour and draws nothing
	public class OpenGlTestViewRenderer : Object, GLSurfaceView.IRenderer
	{
		public void OnDrawFrame(IGL10 gl)
		{
			LogManager.Log("probe", LogManager.LogType.Info);
		}

		public void OnSurfaceChanged(IGL10 gl, int width, int height)
		{
			LogManager.Log("probe2", LogManager.LogType.Info);
		}

		public void OnSurfaceCreated(IGL10 gl, EGLConfig config)
		{
			LogManager.Log("probe3", LogManager.LogType.Info);
		}
	}
	
	/// Context factory that only logs its calls; it creates no context
	public class OpenGlTestViewFactory : Object, GLSurfaceView.IEGLContextFactory
	{
		public EGLContext CreateContext(IEGL10 egl, EGLDisplay display, EGLConfig eglConfig)
		{
			LogManager.Log("probe3", LogManager.LogType.Info);
		    
		    return null;
		}

		public void DestroyContext(IEGL10 egl, EGLDisplay display, EGLContext context)
		{
			LogManager.Log("probe3", LogManager.LogType.Info);
		}
	}

	/// Surface used to show background graphics.
	public class OpenGlTestView : GLSurfaceView
	{
		private readonly OpenGlTestViewRenderer myRenderer = new OpenGlTestViewRenderer();

		public OpenGlTestView(Context context) : base(context)
		{
			SetRenderer(myRenderer);
			// In continuous mode the rendering thread calls OnDrawFrame again and again, so a log
			// entry is written for every frame while the surface exists.
			RenderMode = Rendermode.Continuously; // Continuously
		}

		/// <summary>
		/// GLSurfaceView uses OnResume and OnPause to restart and stop its rendering thread, so
		/// these overrides must keep calling the base methods.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();
		}

		public override void OnPause()
		{
			base.OnPause();
		}
	}
}
