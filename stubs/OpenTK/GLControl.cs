// Stand-in for OpenTK 4 (a renderer, not served here): GL calls draw nothing, math types compute for real.
// GLControl is a plain UserControl: Load and Paint are raised as for any UserControl, and no GL
// context is created, so MakeCurrent and SwapBuffers have nothing to act on.
using System;
using System.Windows.Forms;
using OpenTK.Windowing.Common;

namespace OpenTK.GLControl
{
    /// <summary>Context settings handed to the GLControl constructor.</summary>
    public class GLControlSettings
    {
        public ContextAPI API { get; set; } = ContextAPI.OpenGL;
        public Version APIVersion { get; set; } = new Version(3, 3, 0, 0);
        public ContextFlags Flags { get; set; } = ContextFlags.Default;
        public ContextProfile Profile { get; set; } = ContextProfile.Compatability;
        public int NumberOfSamples { get; set; }
    }

    /// <summary>OpenGL drawing surface (stand-in: a UserControl without a GL context).</summary>
    public class GLControl : UserControl
    {
        /// <summary>Settings the control was created with (no context is made from them here).</summary>
        private readonly GLControlSettings m_Settings;

        public GLControl(GLControlSettings settings)
        {
            m_Settings = settings;
        }

        /// <summary>True when the control paints only on Paint events.</summary>
        public bool IsEventDriven { get; set; } = true;

        /// <summary>Context to share objects with (null: none).</summary>
        public object SharedContext { get; set; }

        /// <summary>Makes the control's context current. No context exists here, so nothing changes.</summary>
        public void MakeCurrent()
        {
            // 描画コンテキストなし (stand-in)
        }

        /// <summary>Shows the back buffer. Nothing was drawn, so nothing is shown.</summary>
        public void SwapBuffers()
        {
            // 描画コンテキストなし (stand-in)
        }
    }
}
