// Stand-in for Mono.Android's GLSurfaceView and the Khronos EGL/GL interfaces: no renderer runs.
using Android.Content;
using Android.Runtime;

namespace Android.Opengl
{
    public enum Rendermode { WhenDirty = 0, Continuously = 1 }

    public class GLSurfaceView : Android.Views.View
    {
        public GLSurfaceView(Context context) : base(context) { }
        public Rendermode RenderMode { get; set; }
        public IRenderer Renderer { get; private set; }
        /// <summary>
        /// Only stores the renderer: no GL thread starts and no renderer method is ever called, and
        /// a second call does not throw as Android's does.
        /// </summary>
        public void SetRenderer(IRenderer renderer) { Renderer = renderer; }
        public virtual void OnResume() { }
        public virtual void OnPause() { }

        public interface IRenderer : IJavaObject
        {
            void OnDrawFrame(Javax.Microedition.Khronos.Opengles.IGL10 gl);
            void OnSurfaceChanged(Javax.Microedition.Khronos.Opengles.IGL10 gl, int width, int height);
            void OnSurfaceCreated(Javax.Microedition.Khronos.Opengles.IGL10 gl, Javax.Microedition.Khronos.Egl.EGLConfig config);
        }

        public interface IEGLContextFactory : IJavaObject
        {
            Javax.Microedition.Khronos.Egl.EGLContext CreateContext(Javax.Microedition.Khronos.Egl.IEGL10 egl, Javax.Microedition.Khronos.Egl.EGLDisplay display, Javax.Microedition.Khronos.Egl.EGLConfig eglConfig);
            void DestroyContext(Javax.Microedition.Khronos.Egl.IEGL10 egl, Javax.Microedition.Khronos.Egl.EGLDisplay display, Javax.Microedition.Khronos.Egl.EGLContext context);
        }
    }
}

namespace Javax.Microedition.Khronos.Egl
{
    public interface IEGL10 : IJavaObject { }
    public class EGLConfig : Java.Lang.Object { }
    public class EGLContext : Java.Lang.Object { }
    public class EGLDisplay : Java.Lang.Object { }
}

namespace Javax.Microedition.Khronos.Opengles
{
    public interface IGL10 : IJavaObject { }
}
