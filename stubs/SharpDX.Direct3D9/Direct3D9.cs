// Stand-in for SharpDX.Direct3D9, the renderer of the overlay. It holds only the types and members
// the program calls and uses the real SharpDX core types (RawColorBGRA, RawRectangle, RawBool).
// A Device remembers the window it was made for; Font.DrawText collects the text of a frame, and
// Present paints that frame with System.Drawing as the window's background image, so the overlay
// can be seen in a screenshot.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SharpDX.Mathematics.Interop;

namespace SharpDX.Direct3D9
{
    /// <summary>
    /// Imitates Direct3D 9 for the overlay: text queued by Font.DrawText after BeginScene is
    /// painted by Present with System.Drawing as the window's background, not on a swap chain.
    /// </summary>
    public enum DeviceType { Hardware = 1 }
    [Flags] public enum CreateFlags { HardwareVertexProcessing = 64 }
    public enum SwapEffect { Discard = 1 }
    public enum Format { A8R8G8B8 = 21 }
    [Flags] public enum ClearFlags { Target = 1 }
    public enum RenderState { ZEnable = 7, CullMode = 22, Lighting = 137 }
    public enum Cull { None = 1 }
    [Flags] public enum FontDrawFlags { NoClip = 0x100 }
    public enum FontCharacterSet : byte { Default = 1 }
    public enum FontPrecision : byte { Default = 0 }
    public enum FontPitchAndFamily : byte { Default = 0 }
    public enum FontQuality : byte { Antialiased = 4 }
    public enum FontWeight { Normal = 400 }

    public struct PresentParameters
    {
        public RawBool Windowed;
        public SwapEffect SwapEffect;
        public Format BackBufferFormat;
    }

    public struct FontDescription
    {
        public int Height;
        public int Width;
        public RawBool Italic;
        public FontCharacterSet CharacterSet;
        public string FaceName;
        public int MipLevels;
        public FontPrecision OutputPrecision;
        public FontPitchAndFamily PitchAndFamily;
        public FontQuality Quality;
        public FontWeight Weight;
    }

    public class Sprite
    {
    }

    public class Direct3D : IDisposable
    {
        public void Dispose() { }
    }

    public class Device : IDisposable
    {
        readonly IntPtr window;
        Color clearColour = Color.Black;
        List<Action<Graphics>> frame = new List<Action<Graphics>>();

        public Device(Direct3D direct3D, int adapter, DeviceType deviceType, IntPtr hFocusWindow, CreateFlags flags, params PresentParameters[] presentParameters)
        {
            window = hFocusWindow;
        }

        public void Clear(ClearFlags flags, RawColorBGRA colour, float z, int stencil)
        {
            // Flags, depth, stencil and the colour's alpha are ignored in this stub, while
            // Direct3D clears the buffers the flags name.
            clearColour = Color.FromArgb(255, colour.R, colour.G, colour.B);
        }

        public void SetRenderState(RenderState state, bool value) { }
        public void SetRenderState<T>(RenderState state, T value) where T : struct, IConvertible { }

        public void BeginScene()
        {
            lock (this) frame = new List<Action<Graphics>>();
        }

        public void EndScene() { }

        internal void Add(Action<Graphics> draw)
        {
            lock (this) frame.Add(draw);
        }

        /// <summary>
        /// Paints the frame on a bitmap the size of the window and hands it to the window on its
        /// own thread.
        /// </summary>
        public void Present()
        {
            var control = Control.FromHandle(window);
            if (control == null || control.IsDisposed) throw new ObjectDisposedException("window");
            var bitmap = new Bitmap(Math.Max(1, control.Width), Math.Max(1, control.Height));
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(clearColour);
                lock (this) foreach (var draw in frame) draw(g);
            }
            control.BeginInvoke((Action)(() =>
            {
                var old = control.BackgroundImage;
                control.BackgroundImage = bitmap;
                if (old != null) old.Dispose();
            }));
        }

        public void Dispose() { }
    }

    public class Font : IDisposable
    {
        readonly Device device;
        System.Drawing.Font font;

        public Font(Device device, FontDescription description)
        {
            this.device = device;
            font = new System.Drawing.Font(description.FaceName ?? "Courier New", Math.Max(1, Math.Abs(description.Height)), FontStyle.Regular, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// The sprite and flags are ignored and the text is drawn from the rectangle's top-left,
        /// whereas Direct3D follows the format flags.
        /// </summary>
        public int DrawText(Sprite sprite, string text, RawRectangle rect, FontDrawFlags flags, RawColorBGRA colour)
        {
            var f = font;
            if (f == null) throw new ObjectDisposedException("Font");
            var c = Color.FromArgb(colour.A == 0 ? 255 : colour.A, colour.R, colour.G, colour.B);
            device.Add(g =>
            {
                using (var brush = new SolidBrush(c)) g.DrawString(text, f, brush, rect.Left, rect.Top);
            });
            return 0;
        }

        public void Dispose()
        {
            if (font != null) font.Dispose();
            font = null;
        }
    }
}
