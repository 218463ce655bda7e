/*
 * Shows a see-through, always-on-top overlay of train telemetry over the simulator window or over
 * a chosen monitor, drawing text with Direct3D 9 from a background thread. Load sizes the form,
 * registers global hotkeys, flips the window to a layered style, creates the device and fonts, and
 * then starts dxThread. Roughly ten times a second at most, dxThread clears the back buffer, reads
 * the shared clsOverlayData and the owner form's menu check states, and draws each enabled line
 * through DrawShadowText. Lines stack down a left column whose label width only ever grows, while
 * warnings stack below the screen centre in the largest font, and a speed-limit-ahead warning also
 * loops a sound through PlaySound. WndProc turns hotkey messages into menu toggles and into font,
 * colour and position changes that raise saveRequired, and FormClosing clears running and joins
 * the thread before disposing what it draws with.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using SharpDX.Direct3D9;
using SharpDX.Mathematics.Interop;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    internal partial class frmOverlay : Form
    {
        /// <summary>
        /// Make the Form (System.Windows.Forms.Form) Transparent
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern uint GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// Replaces one window long value; Load uses it with GWL_EXSTYLE to write back the extended
        /// style it read with GetWindowLong, so the two calls must run in that order on the same
        /// handle.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        /// <summary>
        /// Load passes LWA_ALPHA with an alpha of 255, which sets full opacity for the layered
        /// window as a whole; crKey is ignored because LWA_COLORKEY is not among the flags passed.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetLayeredWindowAttributes(IntPtr hwnd, uint crKey, byte bAlpha, uint dwFlags);

        /// <summary>
        /// Extends the desktop window manager frame into the client area by the given margins;
        /// Paint calls it with margins built from the form's own position and size each time the
        /// form repaints.
        /// </summary>
        [DllImport("dwmapi.dll")]
        private static extern void DwmExtendFrameIntoClientArea(IntPtr hWnd, ref Margins pMargins);

        /// <summary>
        /// Fills a RECT with the screen coordinates of a window; Load uses it on tsHandle only when
        /// overlayMonitor is 0, so the overlay follows the simulator window's position and size at
        /// load time.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, ref RECT Rect);

        /// <summary>
        /// Registers a system-wide hotkey; when pressed, Windows posts WM_HOTKEY to hWnd with
        /// WParam set to id, and WndProc switches on that id to decide what the key does.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, Int32 vlc);

        /// <summary>
        /// Releases a hotkey id for this window; UnregisterKeys calls it for ids 1 to 34 and
        /// FormClosing also releases id 0 separately.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        //for hotkeys
        internal static int MOD_SHIFT = 0x0004;
        /// <summary>
        /// The modifier flags are combined with bitwise OR for fsModifiers, so Shift plus Alt is
        /// 0x0005 and Shift plus Control is 0x0006, the two combinations RegisterKeys uses.
        /// </summary>
        internal static int MOD_CONTROL = 0x0002;
        internal static int MOD_ALT = 0x0001;
        internal static int MOD_WIN = 0x0008;
        /// <summary>
        /// 786 is 0x0312, the Windows message id for a registered hotkey being pressed; WndProc
        /// compares m.Msg against it before reading the id from WParam.
        /// </summary>
        internal static int WM_HOTKEY = 786;
        private int numRegisteredKeys = -1;

        /// <summary>
        /// Index -20 tells GetWindowLong and SetWindowLong to read or write the extended window
        /// style rather than the ordinary style.
        /// </summary>
        internal const int GWL_EXSTYLE = -20;
        /// <summary>
        /// Load combines this bit and WS_EX_TRANSPARENT into the extended style with exclusive OR,
        /// so each bit is flipped relative to what the window already had.
        /// </summary>
        internal const int WS_EX_LAYERED = 0x80000;
        internal const int WS_EX_TRANSPARENT = 0x00000020;
        /// <summary>
        /// Tells SetLayeredWindowAttributes to apply the bAlpha argument to the whole window.
        /// </summary>
        internal const int LWA_ALPHA = 0x2;
        internal const int LWA_COLORKEY = 0x1;

        /// <summary>
        /// Applied on top of the mph conversion when the user asks for the other unit; for example
        /// 50 mph times 1.609344 gives about 80.47 km/h.
        /// </summary>
        private const float MPHTOKPH = 1.609344f;
        /// <summary>
        /// Applied on top of the km/h conversion when the user asks for the other unit; for example
        /// 100 km/h times 0.6213712 gives about 62.14 mph.
        /// </summary>
        private const float KPHTOMPH = 0.6213712f;
        /// <summary>
        /// Converts metres per second to miles per hour; for example 20 m/s times 2.2369363 gives
        /// about 44.74 mph.
        /// </summary>
        private const float mpstomph = 2.2369363f;
        /// <summary>
        /// Converts metres per second to kilometres per hour; for example 20 m/s times 3.6 gives 72
        /// km/h.
        /// </summary>
        private const float mpstokph = 3.6f;

        /// <summary>
        /// Set to true by the hotkey handlers that change font size, colour scheme, border, or the
        /// column's position; this form only ever sets it to true, never back to false.
        /// </summary>
        internal bool saveRequired;

        /// <summary>
        /// Field order Left, Top, Right, Bottom matches the Win32 RECT layout, which GetWindowRect
        /// fills by reference; changing the order would scramble the rectangle Load reads.
        /// </summary>
        internal struct RECT
        {
            internal int Left;
            internal int Top;
            internal int Right;
            internal int Bottom;

            /// <summary>
            /// Takes the corners in the same order as the fields; Load builds its monitor rectangle
            /// with the default constructor and then sets each field instead.
            /// </summary>
            internal RECT(int x1, int y1, int x2, int y2)
            {
                Left = x1;
                Top = y1;
                Right = x2;
                Bottom = y2;
            }
        }

        /// <summary>
        /// Field order Left, Right, Top, Bottom matches the Win32 MARGINS layout that
        /// DwmExtendFrameIntoClientArea reads, so Left and Right come before Top and Bottom here
        /// unlike in RECT.
        /// </summary>
        internal struct Margins
        {
            internal int Left;
            internal int Right;
            internal int Top;
            internal int Bottom;
        }

        /// <summary>
        /// Rebuilt from the form's position and size on every Paint before being passed by
        /// reference to DwmExtendFrameIntoClientArea.
        /// </summary>
        Margins marg;
        /// <summary>
        /// Milliseconds dxThread sleeps after presenting each frame; with 100 the loop produces at
        /// most ten frames a second, fewer when drawing or presenting takes time.
        /// </summary>
        private int delay = 100;
        /// <summary>
        /// The telemetry dxThread reads every displayed value from; WndProc case 26 flips
        /// ReversedDirectionByUser on it, and FormClosing sets it to null only after the drawing
        /// thread has been joined.
        /// </summary>
        internal clsOverlayData data = new clsOverlayData();
        internal float opacity = 1.0f;

        //changed by hotkeys
        internal int sideMargin
        {
            get;
            set;
        }

        /// <summary>
        /// Vertical offset of the column in lines, added to LineNumber before multiplying by the
        /// line height; it is a float because a font change in case 30 rescales it to keep the same
        /// pixel offset, which can leave it fractional.
        /// </summary>
        internal float addLineNumbers
        {
            get;
            set;
        }

        //fonts
        System.Drawing.Font fxs = new System.Drawing.Font("Courier New", 8.25F, FontStyle.Regular);//8.25
        System.Drawing.Font fs = new System.Drawing.Font("Courier New", 9.75F, FontStyle.Regular);//9.75
        System.Drawing.Font fm = new System.Drawing.Font("Courier New", 11.25F, FontStyle.Regular);//11.25
        System.Drawing.Font fl = new System.Drawing.Font("Courier New", 12.00F, FontStyle.Regular);//12.00
        System.Drawing.Font fxl = new System.Drawing.Font("Courier New", 14.25F, FontStyle.Regular);//14.25
        /// <summary>
        /// fxxl is used to measure the centred warnings drawn with dxFontExtraExtraLarge; neither
        /// fontSize in Load nor the cycle in case 30 ever selects it for the column.
        /// </summary>
        System.Drawing.Font fxxl = new System.Drawing.Font("Courier New", 20.25F, FontStyle.Regular);//20.25
        //full screenm size of 1024,768 TS Resolution
        FontDescription fxsDescription = new FontDescription()
        {
            Height = -11,
            Width = 0,
            Italic = false,
            CharacterSet = FontCharacterSet.Default,
            FaceName = "Courier New",
            MipLevels = 0,
            OutputPrecision = FontPrecision.Default,
            PitchAndFamily = FontPitchAndFamily.Default,
            Quality = FontQuality.Antialiased,
            Weight = FontWeight.Normal,

        };

        /// <summary>
        /// A negative Height asks the font mapper for a character height of that many pixels, the
        /// same convention as GDI LOGFONT, and a Width of 0 lets the width follow from the height.
        /// </summary>
        FontDescription fsDescription = new FontDescription()
        {
            Height = -13,
            Width = 0,
            Italic = false,
            CharacterSet = FontCharacterSet.Default,
            FaceName = "Courier New",
            MipLevels = 0,
            OutputPrecision = FontPrecision.Default,
            PitchAndFamily = FontPitchAndFamily.Default,
            Quality = FontQuality.Antialiased,
            Weight = FontWeight.Normal,
        };

        /// <summary>
        /// Medium size; Load falls back to this description's font when fontSize is outside 1 to 5.
        /// </summary>
        FontDescription fmDescription = new FontDescription()
        {
            Height = -15,
            Width = 0,
            Italic = false,
            CharacterSet = FontCharacterSet.Default,
            FaceName = "Courier New",
            MipLevels = 0,
            OutputPrecision = FontPrecision.Default,
            PitchAndFamily = FontPitchAndFamily.Default,
            Quality = FontQuality.Antialiased,
            Weight = FontWeight.Normal,
        };
        /// <summary>
        /// Large size, chosen when fontSize is 4 and reached from extra large in the case 30 cycle.
        /// </summary>
        FontDescription flDescription = new FontDescription()
        {
            Height = -16,
            Width = 0,
            Italic = false,
            CharacterSet = FontCharacterSet.Default,
            FaceName = "Courier New",
            MipLevels = 0,
            OutputPrecision = FontPrecision.Default,
            PitchAndFamily = FontPitchAndFamily.Default,
            Quality = FontQuality.Antialiased,
            Weight = FontWeight.Normal,
        };
        /// <summary>
        /// Extra large size, chosen when fontSize is 5 and reached from extra small when case 30
        /// wraps around.
        /// </summary>
        FontDescription fxlDescription = new FontDescription()
        {
            Height = -17,
            Width = 0,
            Italic = false,
            CharacterSet = FontCharacterSet.Default,
            FaceName = "Courier New",
            MipLevels = 0,
            OutputPrecision = FontPrecision.Default,
            PitchAndFamily = FontPitchAndFamily.Default,
            Quality = FontQuality.Antialiased,
            Weight = FontWeight.Normal
        };
        /// <summary>
        /// The biggest size, used only by dxFontExtraExtraLarge for centred warning text.
        /// </summary>
        FontDescription fxxlDescription = new FontDescription()
        {
            Height = -27,
            Width = 0,
            Italic = false,
            CharacterSet = FontCharacterSet.Default,
            FaceName = "Courier New",
            MipLevels = 0,
            OutputPrecision = FontPrecision.Default,
            PitchAndFamily = FontPitchAndFamily.Default,
            Quality = FontQuality.Antialiased,
            Weight = FontWeight.Normal

        };

        //Color - default = white on transparent background
        RawColorBGRA transparent = new RawColorBGRA(0, 0, 0, 0);
        /// <summary>
        /// RawColorBGRA takes blue, green, red and alpha in that order, so the channel values in
        /// each colour below read backwards from the usual red, green, blue order.
        /// </summary>
        RawColorBGRA white = new RawColorBGRA(255, 255, 255, 255);
        /// <summary>
        /// Blue 200, green 200, red 255 gives a white tinted towards red; the brakes section and
        /// the fireman sections draw in it.
        /// </summary>
        RawColorBGRA whitered = new RawColorBGRA(200, 200, 255, 255);
        RawColorBGRA whitegreen = new RawColorBGRA(200, 255, 200, 255);
        /// <summary>
        /// Blue 255, green 200, red 200 gives a white tinted towards blue; the controls and water
        /// sections draw in it.
        /// </summary>
        RawColorBGRA whiteblue = new RawColorBGRA(255, 200, 200, 255);
        /// <summary>
        /// Only the third value, the red channel, is set, so this is a plain red; DrawShadowText
        /// also switches the speed line to it when speeding.
        /// </summary>
        RawColorBGRA red = new RawColorBGRA(0, 0, 200, 255);
        RawColorBGRA green = new RawColorBGRA(0, 200, 0, 255);
        RawColorBGRA blue = new RawColorBGRA(200, 0, 0, 255);
        /// <summary>
        /// Green 200 and red 200 with no blue give yellow, the colour of every centred warning.
        /// </summary>
        RawColorBGRA yellow = new RawColorBGRA(0, 200, 200, 255);
        RawColorBGRA grey = new RawColorBGRA(200, 200, 200, 255);
        /// <summary>
        /// Only the blue channel is set; DrawShadowText uses it as text colour in colour scheme 0,
        /// over a white border.
        /// </summary>
        RawColorBGRA darkblue = new RawColorBGRA(139, 0, 0, 255);
        /// <summary>
        /// All four channels are zero, the same bytes as transparent, alpha included.
        /// </summary>
        RawColorBGRA black = new RawColorBGRA(0, 0, 0, 0);

        /// <summary>
        /// Created with the form because the Device built in Load needs it; FormClosing disposes it
        /// after the device.
        /// </summary>
        Direct3D direct3D = new Direct3D();
        IntPtr winHandle = IntPtr.Zero;

        //Font stuff
        SharpDX.Direct3D9.Font dxFontExtraSmall;
        SharpDX.Direct3D9.Font dxFontSmall;
        SharpDX.Direct3D9.Font dxFontMedium;
        SharpDX.Direct3D9.Font dxFontLarge;
        SharpDX.Direct3D9.Font dxFontExtraLarge;
        SharpDX.Direct3D9.Font dxFontExtraExtraLarge;

        /// <summary>
        /// The GDI twin of myDirectXFont, used for measuring line height and character width; Load
        /// and case 30 always change the two together.
        /// </summary>
        System.Drawing.Font myFont;
        SharpDX.Direct3D9.Font myDirectXFont;
        /// <summary>
        /// Set to white in Load; only the two distance lines pass it, the other lines pass a colour
        /// field directly.
        /// </summary>
        RawColorBGRA textColor;
        RawColorBGRA borderColor;

        //Used to measure text to get optimal position (and left / right page overflow)
        SizeF sf;
        /// <summary>
        /// Pixel height of one column line, taken from the height of "M" in myFont; a line's y
        /// position is (LineNumber + addLineNumbers) times this value.
        /// </summary>
        float lineMultiplier;
        float LineNumber = 1;
        /// <summary>
        /// Reset to 0 at the start of each frame; each warning adds one before drawing, so the
        /// first warning sits one warning height below the vertical centre.
        /// </summary>
        float centreLineNumber = 1;

        //for right column detection
        float totalLineNumbers = 0;

        /// <summary>
        /// Longest label seen, in characters, since the form was created; nothing resets it, so the
        /// label column only widens, and since Courier New is monospaced, padding by characters
        /// lines values up in pixels.
        /// </summary>
        float textWidthLeft = 0;
        float textWidthRight = 0;
        float textWidthTotal = 0;

        internal bool dataReverseDirection;
        /// <summary>
        /// Pixel height of the column at the end of the last frame; case 32 refuses to move the
        /// column down once this exceeds the form height.
        /// </summary>
        float displayHeight = 0;

        /// <summary>
        /// Only runs the designer setup; ParentForm, tsHandle, overlayMonitor, fontSize and the
        /// other settings must be set before the form loads, since Load reads them immediately.
        /// </summary>
        internal frmOverlay()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Loop condition for dxThread; Load failures, a failed Present and FormClosing all clear
        /// it, and nothing in this form sets it to true, so it must already be true when Load
        /// starts the thread.
        /// </summary>
        internal bool running { get; set; }

        /// <summary>
        /// Supplies the menu check states that switch each line and section on and off, read by the
        /// drawing thread on every frame, plus playingAlertSound and overlayData.
        /// </summary>
        internal Form1 ParentForm { get; set; }

        //changed by settings
        internal int fontSize { get; set; }
        /// <summary>
        /// Selects one of three colour schemes in DrawShadowText when in advanced mode; case 29
        /// cycles it through 0, 1 and 2.
        /// </summary>
        internal int fontColour { get; set; }

        /// <summary>
        /// When true, DrawShadowText first draws the text four times in the background colour at
        /// one-pixel diagonal offsets to give it an outline.
        /// </summary>
        internal bool drawFontBorder { get; set; }
        TS_Methods ts_methods = new TS_Methods();

        /// <summary>
        /// Ends up true only when the window style calls and device creation all succeed, because
        /// each catch sets it back to false; a failed Present also clears it.
        /// </summary>
        internal bool direct3dCreated;


        /// <summary>
        /// Handle of the simulator window whose rectangle Load uses when overlayMonitor is 0.
        /// </summary>
        internal IntPtr tsHandle { get; set; }

        /// <summary>
        /// Positions the form, registers hotkeys, changes the window style, creates the Direct3D
        /// device and fonts, and starts the drawing thread; any failure in the style or device
        /// steps returns early, so the thread never starts and running is left false.
        /// </summary>
        private void frmOverlay_Load(object sender, EventArgs e)
        {
            // 0 means cover the simulator window; any other value is an index into
            // Screen.AllScreens, so the first monitor in that list can only be covered through the
            // simulator window's own rectangle.
            if (overlayMonitor == 0)
            {
                //get TS2013 window dimensions, by its handle, to overlay game window
                GetWindowRect(tsHandle, ref rect);
            }
            else
            {
                //create a monitor rectangle
                rect = new RECT();

                //cycle through monitors, find out which one you need to draw the render region
                rect.Left = Screen.AllScreens[overlayMonitor].Bounds.Left;
                rect.Right = Screen.AllScreens[overlayMonitor].Bounds.Right;
                rect.Top = Screen.AllScreens[overlayMonitor].Bounds.Top;
                rect.Bottom = Screen.AllScreens[overlayMonitor].Bounds.Bottom;
            }

            // The form takes the target rectangle's position and size; for example a monitor with
            // Left 1920 and Right 3840 gives a form 1920 pixels wide starting at x 1920.
            this.Left = rect.Left;
            this.Top = rect.Top;

            this.Height = rect.Bottom - rect.Top;
            this.Width = rect.Right - rect.Left;

            // A margin saved for a wider screen could place the whole column off this form, so it
            // is reset to the left edge instead.
            if (sideMargin > this.Width)
            {
                sideMargin = 0;
            }

            //register hotkeys
            RegisterHotKey(this.Handle, 0, MOD_SHIFT | MOD_ALT, 0x56);//Shift + Alt + V

            // Id 0 (Shift+Alt+V) is registered unconditionally so the overlay can be switched back
            // on, but the other hotkeys are only registered while the overlay menu item is
            // checked.
            if (ParentForm.mnuOverlay.Checked)
                RegisterKeys();

            //Make form transparent
            try
            {
                //Make Form transparent
                int initialStyle;
                // GetWindowLong returns the style as an unsigned value, cast to int here; the
                // exclusive OR then flips both bits, so a style with neither set gets both, while
                // a bit that was already set would be cleared.
                initialStyle = (int)GetWindowLong(this.Handle, GWL_EXSTYLE);
                SetWindowLong(this.Handle, GWL_EXSTYLE, (IntPtr)(initialStyle ^ WS_EX_LAYERED ^ WS_EX_TRANSPARENT));
                direct3dCreated = true;//no exception
            }

            catch (Exception)
            {
                running = false;
                direct3dCreated = false;
                return;
            }

            try
            {
                //Make Form transparent
                SetLayeredWindowAttributes(this.Handle, 0, 255, LWA_ALPHA);
                direct3dCreated = true;//no exception
            }

            catch (Exception)
            {
                running = false;
                direct3dCreated = false;
                return;
            }
          
            // Windowed rendering with a discard swap effect and an A8R8G8B8 back buffer, which
            // gives every pixel an alpha channel; dxThread clears to all zeros each frame, so
            // pixels with no text keep zero alpha.
            PresentParameters presentParameters = new PresentParameters();
            presentParameters.Windowed = true;
            presentParameters.SwapEffect = SharpDX.Direct3D9.SwapEffect.Discard;
            presentParameters.BackBufferFormat = SharpDX.Direct3D9.Format.A8R8G8B8;

            // Adapter 0 with a hardware device bound to this form's handle; if creation throws,
            // the method returns before any fonts are made, and FormClosing's null checks cover
            // that case.
            try
            {
                //Initialise DirectX
                device = new Device(direct3D, 0, DeviceType.Hardware, this.Handle, CreateFlags.HardwareVertexProcessing, new PresentParameters[] { presentParameters });
                direct3dCreated = true;
            }

            catch (Exception)
            {
                running = false;
                direct3dCreated = false;
                return;
            }

            //Font properties
            textColor = white;//this will get you white text
            borderColor = black;//black border for contrast / reverse

            // Every size is created up front because a Direct3D font needs the device, and case 30
            // can then switch sizes by reassigning references without creating fonts.
            dxFontExtraSmall = new SharpDX.Direct3D9.Font(device, fxsDescription);
            dxFontSmall = new SharpDX.Direct3D9.Font(device, fsDescription);
            dxFontMedium = new SharpDX.Direct3D9.Font(device, fmDescription);
            dxFontLarge = new SharpDX.Direct3D9.Font(device, flDescription);
            dxFontExtraLarge = new SharpDX.Direct3D9.Font(device, fxlDescription);
            dxFontExtraExtraLarge = new SharpDX.Direct3D9.Font(device, fxxlDescription);

            // Pairs the GDI font used for measuring with the Direct3D font used for drawing; for
            // example fontSize 2 gives fs for measuring and dxFontSmall for drawing.
            switch (fontSize)
            {
                case 1:
                    myFont = fxs;
                    myDirectXFont = dxFontExtraSmall;
                    break;
                case 2:
                    myFont = fs;
                    myDirectXFont = dxFontSmall;
                    break;
                case 3:
                    myFont = fm;
                    myDirectXFont = dxFontMedium;
                    break;
                case 4:
                    myFont = fl;
                    myDirectXFont = dxFontLarge;
                    break;
                case 5:
                    myFont = fxl;
                    myDirectXFont = dxFontExtraLarge;
                    break;

                // Values of 0, negatives or anything above 5 fall back to medium, the same pair as
                // fontSize 3.
                default:
                    myFont = fm;
                    myDirectXFont = dxFontMedium;
                    break;
            }

            // The warning sound is expected at Sound\SpeedLimitWarning.wav under the application
            // folder. Only the path is set here, and nothing is loaded until it plays.
            soundPlayer.SoundLocation = Application.StartupPath + "\\Sound\\SpeedLimitWarning.wav";

            // A background thread does not keep the process alive on its own; it starts only after
            // every setup step above has succeeded.
            dx = new Thread(dxThread);
            dx.IsBackground = true;
            dx.Start();
        }

        /// <summary>
        /// Filled in Load from the simulator window or the chosen monitor, then used once to place
        /// and size the form.
        /// </summary>
        RECT rect;
        /// <summary>
        /// Created in Load, drawn with on dxThread, and disposed in FormClosing after the thread
        /// has been joined.
        /// </summary>
        Device device;
        float oldAcceleration = 0;

        /// <summary>
        /// Set by the caller before Load; see Load for how 0 differs from other values.
        /// </summary>
        internal int overlayMonitor;
        /// <summary>
        /// Speed in display units from the last frame that drew the speed line; the
        /// speed-limit-ahead warning compares it with nextSpeedLimit, so it stays stale while the
        /// speed line is switched off.
        /// </summary>
        double currentSpeed = 0;
        double oldSpeed = 0;

        /// <summary>
        /// Set by the speed line to 1 when showing km/h and 0.6 when showing mph; 0.6 miles is
        /// about 0.97 km, so the warning begins at roughly the same real distance in either unit.
        /// </summary>
        float warningDistance = 1;
        /// <summary>
        /// Limit shown on the last drawn "Next Speed Limit" line, or the current limit when none
        /// lies ahead; read by the speed-limit-ahead warning.
        /// </summary>
        float nextSpeedLimit;

        /// <summary>
        /// Distance shown on the last drawn "Next Speed Limit" line, or -1 when no limit lies
        /// ahead.
        /// </summary>
        float currentDistance = 0;

        /// <summary>
        /// True from the moment the warning sound starts looping until PlaySound(false) resets it.
        /// </summary>
        bool playingSound = false;

        /// <summary>
        /// Its SoundLocation is set in Load; PlaySound starts and stops it.
        /// </summary>
        SoundPlayer soundPlayer = new SoundPlayer();
        /// <summary>
        /// Measures how long the warning sound has been looping; PlaySound starts it with the sound
        /// and resets it when the warning clears.
        /// </summary>
        Stopwatch stopwatch = new Stopwatch();

        /// <summary>
        /// Kept so FormClosing can join it before disposing the device and fonts it uses.
        /// </summary>
        Thread dx;
        /// <summary>
        /// Draws every frame until running turns false: clears, begins a scene, draws the main
        /// column, then the steam column, then the centred warnings for advanced or standard mode,
        /// ends the scene, presents, and sleeps for delay milliseconds.
        /// </summary>
        private void dxThread()
        {
            // Source string for PadLeft when measuring a run of spaces as long as a warning's
            // text.
            string emptyString = string.Empty;
            // The height of one "M" fixes the line pitch once at thread start; later changes come
            // only from case 30 in WndProc.
            sf = TextRenderer.MeasureText("M", myFont);
            lineMultiplier = sf.Height;

            // Checked once per frame, so after running is cleared the current frame still finishes
            // before the loop leaves.
            while (running)
            {
                // Both counters start over every frame so lines are laid out afresh from the top
                // and from the centre.
                LineNumber = 1;
                centreLineNumber = 0;

                // Clearing to all zeros, alpha included, erases the previous frame's text and
                // leaves every undrawn pixel fully transparent; the render states turn off
                // lighting, depth testing and culling for plain 2D text.
                device.Clear(ClearFlags.Target, new RawColorBGRA(0, 0, 0, 0), 1.0f, 0);
                device.SetRenderState(RenderState.Lighting, false);
                device.SetRenderState(RenderState.ZEnable, false);
                device.SetRenderState(RenderState.CullMode, Cull.None);
                // Every DrawText call for the frame must happen between this and EndScene.
                device.BeginScene();

                // The main column needs the overlay, its main section and advanced mode all
                // checked; standard mode only reaches the warnings further down.
                if (ParentForm.mnuOverlay.Checked && ParentForm.mnuOverlayShowMain.Checked && ParentForm.mnuModeAdvanced.Checked)
                {
                    if (ParentForm.mnuOverlayShowMainClock.Checked)
                    {
                        // CurrentTimeOfDay is in seconds; for example 49530 gives 13:45:30, and
                        // values past a full day show only the hour within the day because
                        // TimeSpan.Hours wraps at 24.
                        TimeSpan ts = TimeSpan.FromSeconds(data.CurrentTimeOfDay);
                        string hours = String.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);

                        LineNumber++;
                        string[] myText2 = new string[] { "Time: ", hours };

                        // Widths only grow, so a longer label seen in any earlier frame keeps
                        // every later label padded to that length.
                        if (textWidthLeft < myText2[0].Length)
                            textWidthLeft = myText2[0].Length;
                        if (textWidthRight < myText2[1].Length)
                            textWidthRight = myText2[1].Length;

                        textWidthTotal = textWidthLeft + textWidthRight;

                        //pad right side with spaces, to right align
                        myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                        // The y position scales with the line pitch; for example a pitch of 17
                        // with LineNumber 2 and addLineNumbers 0 gives y 34.
                        DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                    }

                    // Converts telemetry speed to the display unit, adds a direction arrow and the
                    // current limit, and stores the result in currentSpeed for the
                    // speed-limit-ahead warning.
                    if (ParentForm.mnuOverlayShowMainSpeed.Checked)
                    {
                        double overlaySpeed = 0;
                        LineNumber++;
                        string[] myText2 = new string[] { "Speed: ", "" };
                        sf = TextRenderer.MeasureText(myText2[0], myFont);

                        // SpeedoType 2 means the train's own unit is km/h; any other value is
                        // treated as mph, and ChangeMphKph swaps to the other unit.
                        if (data.SpeedoType == 2)//if running in KPH
                        {
                            overlaySpeed = data.CurrentSpeed * mpstokph;
                            // The warning distance follows the unit actually displayed, so
                            // swapping units also swaps between 1 and 0.6.
                            warningDistance = 1;

                            if (data.ChangeMphKph)
                            {
                                // For example 25 m/s gives 90 km/h, and with the swap on, 90 times
                                // 0.6213712 gives about 55.9 mph.
                                overlaySpeed *= KPHTOMPH;
                                warningDistance = 0.6F;
                            }

                        }
                        else if (data.SpeedoType != 2)//if running in MPH
                        {
                            overlaySpeed = data.CurrentSpeed * mpstomph;
                            warningDistance = 0.6F;

                            if (data.ChangeMphKph)
                            {
                                overlaySpeed *= MPHTOKPH;
                                warningDistance = 1;
                            }
                        }

                        // Only the magnitude is shown; direction comes from the arrow chosen
                        // below.
                        overlaySpeed = Math.Abs(overlaySpeed);

                        // The two reverse flags pick one of four arrows: code only gives "<-",
                        // neither gives "->", both give "<--", and user only gives "-->".
                        if (data.ReverseDirectionByCode && !data.ReversedDirectionByUser)
                        {
                            // Below 100 the speed keeps one decimal, from 100 up it is rounded to
                            // a whole number; for example 45.67 shows as "45.7 ->" and 123.4 as
                            // "123 ->".
                            if (overlaySpeed < 10)
                                myText2[1] = overlaySpeed.ToString("0.0") + " <-";
                            else if (overlaySpeed < 100)
                                myText2[1] = overlaySpeed.ToString("0.0") + " <-";
                            else
                                myText2[1] = overlaySpeed.ToString("0") + " <-";
                        }
                        else if (!data.ReverseDirectionByCode && !data.ReversedDirectionByUser)
                        {
                            if (overlaySpeed < 10)
                                myText2[1] = overlaySpeed.ToString("0.0") + " ->";
                            else if (overlaySpeed < 100)
                                myText2[1] = overlaySpeed.ToString("0.0") + " ->";
                            else
                                myText2[1] = overlaySpeed.ToString("0") + " ->";
                        }
                        else if (data.ReverseDirectionByCode && data.ReversedDirectionByUser)
                        {
                            if (overlaySpeed < 10)
                                myText2[1] = overlaySpeed.ToString("0.0") + " <--";
                            else if (overlaySpeed < 100)
                                myText2[1] = overlaySpeed.ToString("0.0") + " <--";
                            else
                                myText2[1] = overlaySpeed.ToString("0") + " <--";
                        }
                        else if (!data.ReverseDirectionByCode && data.ReversedDirectionByUser)
                        {
                            if (overlaySpeed < 10)
                                myText2[1] = overlaySpeed.ToString("0.0") + " -->";
                            else if (overlaySpeed < 100)
                                myText2[1] = overlaySpeed.ToString("0.0") + " -->";
                            else
                                myText2[1] = overlaySpeed.ToString("0") + " -->";
                        }

                        // The "0.##" format drops trailing zeros, so a limit of 60 shows as "60"
                        // and 62.5 as "62.5", directly followed by the speed unit text.
                        myText2[1] += " / " + data.CurrentSpeedLimit.ToString("0.##") + data.SpeedUnits;

                        if (textWidthLeft < myText2[0].Length)
                            textWidthLeft = myText2[0].Length;
                        if (textWidthRight < myText2[1].Length)
                            textWidthRight = myText2[1].Length;

                        textWidthTotal = textWidthLeft + textWidthRight;

                        //pad right side with spaces, to right align
                        myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                        DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);

                        // currentSpeed keeps this frame's displayed speed for the
                        // speed-limit-ahead check further down the same frame.
                        oldSpeed = currentSpeed;
                        currentSpeed = overlaySpeed;
                    }
                    
                    // A boiler pressure of -1000 means the value is absent, so the line and its
                    // space are skipped.
                    if (ParentForm.mnuOverlayShowMainBoiler.Checked && data.BoilerPressure != -1000)
                    {
                        LineNumber++;
                        string[] myText2 = new string[] { "Boiler: ", "" };
                        sf = TextRenderer.MeasureText(myText2[0], myFont);

                        // Shown with one decimal and a fixed PSI suffix, for example 215.34 as
                        // "215.3 PSI".
                        myText2[1] = data.BoilerPressure.ToString("0.0") + " PSI";

                        if (textWidthLeft < myText2[0].Length)
                            textWidthLeft = myText2[0].Length;
                        if (textWidthRight < myText2[1].Length)
                            textWidthRight = myText2[1].Length;

                        textWidthTotal = textWidthLeft + textWidthRight;

                        //pad right side with spaces, to right align
                        myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                        DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                    }
                    
                    // Draws total and trip distance on two lines; the telemetry is in metres and
                    // is scaled to km or miles to match the unit chosen for speed.
                    if (ParentForm.mnuOverlayShowMainDistance.Checked)
                    {
                        LineNumber++;
                        string[] myText2 = new string[] { "Total Distance: ", "" };
                        sf = TextRenderer.MeasureText(myText2[0], myFont);

                        // The same SpeedoType and ChangeMphKph choice as the speed line picks the
                        // factor: 0.001 for km, 0.00062137097 for miles.
                        if (data.SpeedoType == 2)
                        {// if type 2, DISTANCEUNITS = KM's
                            if (!data.ChangeMphKph)
                            {
                                // For example 12345 metres times 0.001 shows as "12.35" followed
                                // by the distance unit text.
                                myText2[1] = (data.TotalDistance * 0.001f).ToString("0.00") + " " + data.DistanceUnits;
                            }
                            else
                            {
                                // For example 1609.344 metres times 0.00062137097 shows as "1.00"
                                // followed by the distance unit text.
                                myText2[1] = (data.TotalDistance * 0.00062137097f).ToString("0.00") + " " + data.DistanceUnits;
                            }
                        }
                        else if (data.SpeedoType != 2)
                        {//if type != 2, DISTANCEUNITS = MILES
                            if (!data.ChangeMphKph)
                            {
                                myText2[1] = (data.TotalDistance * 0.00062137097f).ToString("0.00") + " " + data.DistanceUnits;
                            }
                            else
                            {
                                myText2[1] = (data.TotalDistance * 0.001f).ToString("0.00") + " " + data.DistanceUnits;
                            }
                        }


                        if (textWidthLeft < myText2[0].Length)
                            textWidthLeft = myText2[0].Length;
                        if (textWidthRight < myText2[1].Length)
                            textWidthRight = myText2[1].Length;

                        textWidthTotal = textWidthLeft + textWidthRight;

                        //pad right side with spaces, to right align
                        myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                        // Both distance lines draw in textColor, which Load sets to white.
                        DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), textColor);

                        // The trip line always follows the total line, so enabling distance always
                        // adds two lines.
                        LineNumber++;
                        myText2 = new string[] { "Trip Distance: ", "" };
                        sf = TextRenderer.MeasureText(emptyString, myFont);


                        if (data.SpeedoType == 2)
                        {
                            if (!data.ChangeMphKph)
                            {
                                // Trip distance uses the same factors as total distance; for
                                // example 500 metres shows as "0.50".
                                myText2[1] = (data.TripDistance * 0.001f).ToString("0.00") + " " + data.DistanceUnits;
                            }
                            else
                            {
                                myText2[1] = (data.TripDistance * 0.00062137097f).ToString("0.00") + " " + data.DistanceUnits;
                            }
                        }
                        else if (data.SpeedoType != 2)
                        {
                            if (!data.ChangeMphKph)
                            {
                                myText2[1] = (data.TripDistance * 0.00062137097f).ToString("0.00") + " " + data.DistanceUnits;
                            }
                            else
                            {
                                myText2[1] = (data.TripDistance * 0.001f).ToString("0.00") + " " + data.DistanceUnits;
                            }
                        }

                        if (textWidthLeft < myText2[0].Length)
                            textWidthLeft = myText2[0].Length;
                        if (textWidthRight < myText2[1].Length)
                            textWidthRight = myText2[1].Length;

                        textWidthTotal = textWidthLeft + textWidthRight;

                        //pad right side with spaces, to right align
                        myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                        DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), textColor);
                    }

                    // A blank line is always left before the next-speed-limit line, whether or not
                    // that line is drawn.
                    LineNumber++;
                    
                    // The reverse flags decide which telemetry pair is read: forward values with
                    // no reversal, and the backward pair when exactly one flag is set, with the
                    // sign handling shown in each branch.
                    if (ParentForm.mnuOverlayShowMainNextSpeedLimit.Checked && !data.ReverseDirectionByCode && !data.ReversedDirectionByUser)
                    {
                        LineNumber++;
                        string[] myText2 = new string[] { "Next Speed Limit: ", "" };
                        sf = TextRenderer.MeasureText(myText2[0], myFont);

                        // -1 means no limit ahead; the current limit is shown with a "-.--"
                        // distance, and currentDistance becomes -1 for the warning check.
                        if (data.NextSpeedLimitDistance == -1)
                        {
                            myText2[1] = data.CurrentSpeedLimit.ToString() + data.SpeedUnits + " @ -.--" + data.DistanceUnits;

                            nextSpeedLimit = data.CurrentSpeedLimit;
                            currentDistance = -1;
                        }
                        else
                        {
                            // For example a next limit of 40 at 1.25 shows "40" plus the speed
                            // unit, then " @ 1.25" plus the distance unit.
                            myText2[1] = data.NextSpeedLimitSpeed.ToString() + data.SpeedUnits + " @ " + data.NextSpeedLimitDistance.ToString("0.##") + data.DistanceUnits;

                            nextSpeedLimit = data.NextSpeedLimitSpeed;
                            currentDistance = data.NextSpeedLimitDistance;
                        }

                        if (textWidthLeft < myText2[0].Length)
                            textWidthLeft = myText2[0].Length;
                        if (textWidthRight < myText2[1].Length)
                            textWidthRight = myText2[1].Length;

                        textWidthTotal = textWidthLeft + textWidthRight;

                        //pad right side with spaces, to right align
                        myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                        DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                    }
                    else if (ParentForm.mnuOverlayShowMainNextSpeedLimit.Checked && data.ReverseDirectionByCode && !data.ReversedDirectionByUser)
                    {
                        // Code reversal only: the backward pair is read and the speed is
                        // multiplied by -1, so a stored value of -60 would show as 60.
                        LineNumber++;
                        string[] myText2 = new string[] { "Next Speed Limit: ", "" };
                        sf = TextRenderer.MeasureText(myText2[0], myFont);

                        //code reverse / true / no user
                        if (data.NextSpeedLimitBackDistance == -1)
                        {
                            myText2[1] = data.CurrentSpeedLimit.ToString() + data.SpeedUnits + " @ -.--" + data.DistanceUnits;

                            nextSpeedLimit = data.CurrentSpeedLimit;
                            currentDistance = -1;
                        }
                        else
                        {
                            // nextSpeedLimit gets the same negated value that is displayed, so the
                            // warning compares against the shown number.
                            myText2[1] = (data.NextSpeedLimitBackSpeed * -1).ToString() + data.SpeedUnits + " @ " + data.NextSpeedLimitBackDistance.ToString("0.##") + data.DistanceUnits;

                            nextSpeedLimit = data.NextSpeedLimitBackSpeed * -1;
                            currentDistance = data.NextSpeedLimitBackDistance;
                        }

                        if (textWidthLeft < myText2[0].Length)
                            textWidthLeft = myText2[0].Length;
                        if (textWidthRight < myText2[1].Length)
                            textWidthRight = myText2[1].Length;

                        textWidthTotal = textWidthLeft + textWidthRight;

                        //pad right side with spaces, to right align
                        myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                        DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                    }
                    else if (ParentForm.mnuOverlayShowMainNextSpeedLimit.Checked && !data.ReverseDirectionByCode && data.ReversedDirectionByUser)
                    {
                        // User reversal only: the backward pair is read and shown with its stored
                        // sign.
                        LineNumber++;
                        string[] myText2 = new string[] { "Next Speed Limit: ", "" };
                        sf = TextRenderer.MeasureText(myText2[0], myFont);

                        //no code / user reverse
                        if (data.NextSpeedLimitBackDistance == -1)
                        {
                            myText2[1] = data.CurrentSpeedLimit.ToString() + data.SpeedUnits + " @ -.--" + data.DistanceUnits;

                            nextSpeedLimit = data.CurrentSpeedLimit;
                            currentDistance = -1;
                        }
                        else
                        {
                            myText2[1] = data.NextSpeedLimitBackSpeed.ToString() + data.SpeedUnits + " @ " + data.NextSpeedLimitBackDistance.ToString("0.##") + data.DistanceUnits;

                            nextSpeedLimit = data.NextSpeedLimitBackSpeed;
                            currentDistance = data.NextSpeedLimitBackDistance;
                        }

                        if (textWidthLeft < myText2[0].Length)
                            textWidthLeft = myText2[0].Length;
                        if (textWidthRight < myText2[1].Length)
                            textWidthRight = myText2[1].Length;

                        textWidthTotal = textWidthLeft + textWidthRight;

                        //pad right side with spaces, to right align
                        myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                        DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                    }
                    else if (ParentForm.mnuOverlayShowMainNextSpeedLimit.Checked && data.ReverseDirectionByCode && data.ReversedDirectionByUser)
                    {
                        // Both reversals cancel into the forward pair, whose speed is still
                        // multiplied by -1 before being shown and stored.
                        LineNumber++;
                        string[] myText2 = new string[] { "Next Speed Limit: ", "" };
                        sf = TextRenderer.MeasureText(myText2[0], myFont);

                        //code reverse / true / user reverse
                        if (data.NextSpeedLimitDistance == -1)
                        {
                            myText2[1] = data.CurrentSpeedLimit.ToString() + data.SpeedUnits + " @ -.--" + data.DistanceUnits;

                            nextSpeedLimit = data.CurrentSpeedLimit;
                            currentDistance = -1;
                        }
                        else
                        {
                            myText2[1] = (data.NextSpeedLimitSpeed * -1).ToString() + data.SpeedUnits + " @ " + data.NextSpeedLimitDistance.ToString("0.##") + data.DistanceUnits;

                            nextSpeedLimit = data.NextSpeedLimitSpeed * -1;
                            currentDistance = data.NextSpeedLimitDistance;
                        }

                        if (textWidthLeft < myText2[0].Length)
                            textWidthLeft = myText2[0].Length;
                        if (textWidthRight < myText2[1].Length)
                            textWidthRight = myText2[1].Length;

                        textWidthTotal = textWidthLeft + textWidthRight;

                        //pad right side with spaces, to right align
                        myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                        DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                    }

                    // A speed of exactly 0 forces the shown acceleration to 0 as well, otherwise
                    // the telemetry value is shown, negated when the code reverses direction.
                    if (ParentForm.mnuOverlayShowMainAcceleration.Checked)
                    {
                        if (data.CurrentSpeed != 0)
                        {
                            float overlayAcceleration = 0;

                            // Reversal by code flips the sign so acceleration reads in the
                            // direction being driven.
                            if (data.ReverseDirectionByCode)
                                overlayAcceleration = data.Acceleration * -1;
                            else
                                overlayAcceleration = data.Acceleration;

                            //acceleration is a bit unsteady, smooth it out a bit
                            if (data.Acceleration > (oldAcceleration + 5) || data.Acceleration < (oldAcceleration - 5))
                                oldAcceleration = data.Acceleration;

                            LineNumber++;
                            string[] myText2 = new string[] { "Acceleration: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            // The "0" format rounds to a whole number; for example 2.6 shows as
                            // "3" followed by the acceleration unit text.
                            myText2[1] = overlayAcceleration.ToString("0") + data.AccelerationUnits;

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        else
                        {
                            // Writes 0 back into the shared data as well as showing it, so any
                            // other reader of data sees 0 while stopped.
                            data.Acceleration = 0f;

                            LineNumber++;
                            string[] myText2 = new string[] { "Acceleration: ", "" };
                            sf = TextRenderer.MeasureText(myText2[0], myFont);

                            myText2[1] = "0" + data.AccelerationUnits;

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                    }

                    // The controls group starts with a blank line, then one line per control whose
                    // value is not -1000.
                    if (ParentForm.mnuOverlayShowMainControls.Checked)
                    {
                        LineNumber++;

                        // -1000 marks a control the current locomotive does not report, so its
                        // line is skipped along with its line-number step.
                        if (data.Gear != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Gear: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            // The cast truncates toward zero; for example 2.7 shows as "2" and -1
                            // as "-1".
                            myText2[1] = ((int)data.Gear).ToString();

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }

                        // Target speed is truncated to a whole number with no unit text.
                        if (data.TargetSpeed != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Target Speed: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)data.TargetSpeed).ToString();

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }

                        // When the telemetry supplies a text label it is shown as is; otherwise
                        // the fraction becomes a percentage, for example 0.75 as "75%" and -0.25
                        // as "-25%".
                        if (data.Reverser != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Reverser: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            if (data.TextReverser != "")
                                myText2[1] = data.TextReverser;
                            else
                                myText2[1] = ((int)(data.Reverser * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }

                        if (data.Power != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Power: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            // The int cast truncates, so 0.456 shows as "45%" rather than rounding
                            // to 46.
                            myText2[1] = ((int)(data.Power * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }

                        // The combined lever follows the same rule as the reverser: a non-empty
                        // text label wins over the percentage.
                        if (data.ThrottleAndBrake != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "ThrottleAndBrake: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            if (data.TextThrottleAndBrake != "")
                                myText2[1] = data.TextThrottleAndBrake;
                            else
                                myText2[1] = ((int)(data.ThrottleAndBrake * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }

                        // Throttle uses its text label when one is set, otherwise a truncated
                        // percentage.
                        if (data.Throttle != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Throttle: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            if (data.TextThrottle != "")
                                myText2[1] = data.TextThrottle;
                            else
                                myText2[1] = ((int)(data.Throttle * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }

                        // This is the train brake handle position; the brakes section further down
                        // shows the train brake cylinder pressure under the same label text.
                        if (data.TrainBrake != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Train Brake: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            if (data.TextTrainBrake != "")
                                myText2[1] = data.TextTrainBrake;
                            else
                                myText2[1] = ((int)(data.TrainBrake * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }

                        // Loco brake handle position, with the same label-or-percentage rule as
                        // the other levers.
                        if (data.LocoBrake != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Loco Brake: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            if (data.TextLocoBrake != "")
                                myText2[1] = data.TextLocoBrake;
                            else
                                myText2[1] = ((int)(data.LocoBrake * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }

                        // Dynamic brake handle position, with the same label-or-percentage rule.
                        if (data.DynamicBrake != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Dynamic Brake: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            if (data.TextDynamicBrake != "")
                                myText2[1] = data.TextDynamicBrake;
                            else
                                myText2[1] = ((int)(data.DynamicBrake * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }

                        // The hand brake has no text label option and always shows a percentage.
                        if (data.HandBrake != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Hand Brake: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.HandBrake * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            // Any applied hand brake, even 0.01, turns this line red; otherwise it
                            // keeps the controls colour.
                            if (data.HandBrake > 0)
                                DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), red);
                            else
                                DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }
                    }

                    // The indicators group starts with a blank line; each gauge below is skipped
                    // when it reads -1000.
                    if (ParentForm.mnuOverlayShowMainIndicators.Checked)
                    {
                        LineNumber++;

                        // Pressures in this group keep one decimal with a fixed PSI suffix, for
                        // example 3.04 as "3.0 PSI".
                        if (data.BackPressure != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Back Pressure: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = data.BackPressure.ToString("0.0") + " PSI";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitegreen);
                        }

                        // Steam chest pressure, one decimal, fixed PSI suffix.
                        if (data.SteamChestPressure != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Chest: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = data.SteamChestPressure.ToString("0.0") + " PSI";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitegreen);
                        }

                        // Steam heating pressure, one decimal, fixed PSI suffix.
                        if (data.SteamHeatingPressure != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Heating: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = data.SteamHeatingPressure.ToString("0.0") + " PSI";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitegreen);
                        }

                        // Sandbox contents as a truncated percentage, for example 0.999 shows as
                        // "99%".
                        if (data.Sandbox != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Sandbox: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.Sandbox * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitegreen);
                        }

                        // Rear sandbox contents, formatted the same as the front.
                        if (data.SandboxRear != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Rear Sandbox: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SandboxRear * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitegreen);
                        }

                        // Voltage keeps one decimal with a " V" suffix, for example 74.96 as "75.0
                        // V".
                        if (data.Voltage != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Voltage: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = data.Voltage.ToString("0.0") + " V";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitegreen);
                        }

                        // RPM is shown with default number formatting and a fixed " RPM" suffix.
                        if (data.RPM != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "RPM: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = data.RPM.ToString() + " RPM";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitegreen);
                        }

                        // Ammeter keeps one decimal with an " Amps" suffix; negative readings keep
                        // their sign.
                        if (data.Ammeter != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Ammeter: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = data.Ammeter.ToString("0.0") + " Amps";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitegreen);
                        }

                        // Unlike the other gauges, any negative value hides this line while zero
                        // is shown; the level keeps one decimal and uses WaterUnits as its unit
                        // text.
                        if (data.FuelLevel >= 0)//zero reserved for no fuel levels
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Fuel: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = data.FuelLevel.ToString("0.0") + data.WaterUnits;

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitegreen);
                        }
                    }

                    // The brakes group starts with a blank line and draws every pressure in the
                    // red-tinted white.
                    if (ParentForm.mnuOverlayShowMainBrakes.Checked)
                    {
                        LineNumber++;

                        // Each brake pressure keeps one decimal and takes its own unit text from
                        // the telemetry, for example 21.04 with an inHg unit as "21.0" plus that
                        // text.
                        if (data.VacuumBrakePipePressure != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Vacuum Pipe: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = data.VacuumBrakePipePressure.ToString("0.0") + data.VacuumBrakePipeUnits;

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }

                        // Vacuum chamber pressure, with its own unit text.
                        if (data.VacuumBrakeChamberPressure != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Vacuum Chamber: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = data.VacuumBrakeChamberPressure.ToString("0.0") + data.VacuumBrakeChamberUnits;

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                        // Cylinder pressure, not the handle position shown under the same label in
                        // the controls group.
                        if (data.TrainBrakeCylinderPressure != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Train Brake: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = data.TrainBrakeCylinderPressure.ToString("0.0") + data.TrainBrakeCylinderUnits;

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                        // Loco brake cylinder pressure, with its own unit text.
                        if (data.LocoBrakeCylinderPressure != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Loco Brake: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = data.LocoBrakeCylinderPressure.ToString("0.0") + data.LocoBrakeCylinderUnits;

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }

                        // Air brake pipe pressure, with its own unit text.
                        if (data.AirBrakePipePressure != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Brake Pipe: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = data.AirBrakePipePressure.ToString("0.0") + data.AirBrakePipeUnits;

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }

                        // Main reservoir pressure, with its own unit text.
                        if (data.MainReservoirPressure != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Main reservoir: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = data.MainReservoirPressure.ToString("0.0") + data.MainReservoirUnits;

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }

                        // Equalising reservoir pressure, with its own unit text.
                        if (data.EqReservoirPressure != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Eq reservoir: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = data.EqReservoirPressure.ToString("0.0") + data.EqReservoirUnits;

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                    }


                    // The gradient group starts with a blank line and shows either a percentage or
                    // a one-in-N ratio, depending on the UK-style menu item.
                    if (ParentForm.mnuOverlayShowMainGradient.Checked)
                    {
                        LineNumber++;

                        if (data.Gradient != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "", "" };
                            sf = TextRenderer.MeasureText(myText2[0], myFont);

                            // Percentage style keeps up to three decimals, for example 1.25 as
                            // "1.25%".
                            if (!ParentForm.mnuShowGradientUKStyle.Checked)
                            {
                                myText2[0] = "Gradient: ";

                                myText2[1] = data.Gradient.ToString("0.0##") + "%";
                            }
                            else
                            {
                                if (data.Gradient > 0)
                                {
                                    myText2[0] = "Gradient: 1:";
                                    // The ratio is 100 divided by the percentage, truncated; for
                                    // example 2% gives 50, shown as "Gradient: 1:" followed by
                                    // "50".
                                    float f = 100 / data.Gradient;
                                    myText2[1] = ((int)(Math.Abs(f))).ToString();
                                }
                                else if (data.Gradient < 0)
                                {
                                    // A falling grade gets a "-1:" prefix while the number itself
                                    // is taken as a magnitude; for example -0.5% gives "-1:"
                                    // followed by "200".
                                    myText2[0] = "Gradient: -1:";
                                    float f = 100 / data.Gradient;
                                    myText2[1] = ((int)(Math.Abs(f))).ToString();
                                }
                                else
                                {
                                    // A level grade skips the division, which would otherwise
                                    // divide by zero, and formats the value with the custom "0:0"
                                    // pattern instead.
                                    myText2[0] = "Gradient: ";
                                    myText2[1] = data.Gradient.ToString("0:0");
                                }
                            }

                            //get width left to pad right page
                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            // The label now carries the "1:" or "-1:" prefix, so a UK-style ratio
                            // can widen the shared label column for every other line.
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            // Gradient is the only line drawn in grey.
                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), grey);
                        }
                    }
                }

                // The steam column needs the overlay, its steam section and advanced mode; it
                // continues the same LineNumber sequence below the main column.
                if (ParentForm.mnuOverlay.Checked && ParentForm.mnuOverlayShowSteam.Checked && ParentForm.mnuModeAdvanced.Checked)
                {
                    #region controller driver fireman
                    // With both driver lists checked, one combined list is drawn; the else
                    // branches below draw a single list only when just one of them is checked.
                    if (ParentForm.mnuOverlayShowSteamDriverPrimary.Checked && ParentForm.mnuOverlayShowSteamDriverSecondary.Checked)
                    {
                        LineNumber++;

                        // The driver lists use the right-hand blow-off cock shut-off; the fireman
                        // section uses the left-hand one.
                        if (data.BlowOffCockShutOffRight != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Blow Off Cock Shut Off: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            // Steam controls show the fraction as a truncated percentage, for
                            // example 0.5 as "50%".
                            myText2[1] = ((int)(data.BlowOffCockShutOffRight * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Dynamo position, as a truncated percentage.
                        if (data.Dynamo != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Dynamo: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.Dynamo * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Air pump position, as a truncated percentage.
                        if (data.AirPump != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Air Pump: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.AirPump * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Steam heating shut-off valve position, as a truncated percentage.
                        if (data.SteamHeatingShutOff != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Heating Shut Off: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SteamHeatingShutOff * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Steam heating valve position, as a truncated percentage.
                        if (data.SteamHeating != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Heating: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SteamHeating * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Masons valve position, as a truncated percentage.
                        if (data.MasonsValve != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Masons Valve: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.MasonsValve * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Steam manifold valve position, as a truncated percentage.
                        if (data.SteamManifold != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Manifold: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SteamManifold * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Steam lubricator position, as a truncated percentage.
                        if (data.LubricatorSteam != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Lubricator: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.LubricatorSteam * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Valve lubricator position, as a truncated percentage.
                        if (data.LubricatorValve != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Valve Lubricator: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.LubricatorValve * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // General lubricator position, as a truncated percentage.
                        if (data.Lubricator != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Lubricator: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.Lubricator * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Warming lubricator position, as a truncated percentage; its long label
                        // can widen the shared label column.
                        if (data.LubricatorWarming != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Warming Lubricator: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.LubricatorWarming * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Small ejector position, which also appears in the primary-only list.
                        if (data.SmallEjector != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Small Ejector: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SmallEjector * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Large ejector position, which also appears in the primary-only list.
                        if (data.LargeEjector != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Large Ejector: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.LargeEjector * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Brake hook position, which also appears in the primary-only list.
                        if (data.BrakeHook != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Brake Hook: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.BrakeHook * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Steam sander position, which also appears in the secondary-only list.
                        if (data.SanderSteam != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Sander: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SanderSteam * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Sander position, which also appears in the primary-only list.
                        if (data.Sander != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Sander: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.Sander * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Rear sander position, which also appears in the primary-only list.
                        if (data.SanderRear != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Rear Sander: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SanderRear * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Caps sander position, which also appears in the secondary-only list.
                        if (data.SanderCaps != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Caps Sander: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SanderCaps * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Fill sander position, which also appears in the secondary-only list.
                        if (data.SanderFill != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Fill Sander: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SanderFill * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Ashpan sprinkler position, which also appears in the secondary-only
                        // list.
                        if (data.AshpanSprinkler != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Ashpan Sprinkler: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.AshpanSprinkler * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Cylinder cock position, which also appears in the primary-only list.
                        if (data.CylinderCock != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Cylinder Cocks: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.CylinderCock * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Master cylinder cock position; its 23-character label can widen the
                        // label column to that width for every later line.
                        if (data.CylinderCockMaster != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Master Cylinder Cocks: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.CylinderCockMaster * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Water scoop position, the last line of the combined driver list.
                        if (data.WaterScoop != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Water Scoop: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.WaterScoop * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                    }
                    #endregion
                    else if (ParentForm.mnuOverlayShowSteamDriverPrimary.Checked)
                    {
                        #region controller main driver
                        // The primary-only list covers ejectors, brake hook, sanders, cylinder
                        // cocks and water scoop.
                        LineNumber++;

                        // Small ejector position, as a truncated percentage.
                        if (data.SmallEjector != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Small Ejector: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SmallEjector * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Large ejector position, as a truncated percentage.
                        if (data.LargeEjector != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Large Ejector: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.LargeEjector * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Brake hook position, as a truncated percentage.
                        if (data.BrakeHook != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Brake Hook: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.BrakeHook * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Sander position, as a truncated percentage.
                        if (data.Sander != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Sander: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.Sander * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Rear sander position, as a truncated percentage.
                        if (data.SanderRear != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Rear Sander: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SanderRear * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Cylinder cock position, as a truncated percentage.
                        if (data.CylinderCock != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Cylinder Cocks: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.CylinderCock * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Master cylinder cock position, as a truncated percentage.
                        if (data.CylinderCockMaster != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Master Cylinder Cocks: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.CylinderCockMaster * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Water scoop position, as a truncated percentage.
                        if (data.WaterScoop != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Water Scoop: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.WaterScoop * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        #endregion
                    }
                    #region controller secondary driver
                    else if (ParentForm.mnuOverlayShowSteamDriverSecondary.Checked)
                    {
                        // The secondary-only list covers the blow-off cock, dynamo, air pump,
                        // heating, lubricators and the remaining sanders.
                        LineNumber++;

                        // Right-hand blow-off cock shut-off, as a truncated percentage.
                        if (data.BlowOffCockShutOffRight != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Blow Off Cock Shut Off: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.BlowOffCockShutOffRight * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Dynamo position, as a truncated percentage.
                        if (data.Dynamo != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Dynamo: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.Dynamo * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Air pump position, as a truncated percentage.
                        if (data.AirPump != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Air Pump: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.AirPump * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Steam heating shut-off position, as a truncated percentage.
                        if (data.SteamHeatingShutOff != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Heating Shut Off: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SteamHeatingShutOff * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Steam heating valve position, as a truncated percentage.
                        if (data.SteamHeating != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Heating: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SteamHeating * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Masons valve position, as a truncated percentage.
                        if (data.MasonsValve != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Masons Valve: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.MasonsValve * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Steam manifold position, as a truncated percentage.
                        if (data.SteamManifold != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Manifold: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SteamManifold * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                        // Steam lubricator position, as a truncated percentage.
                        if (data.LubricatorSteam != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Lubricator: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.LubricatorSteam * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Valve lubricator position, as a truncated percentage.
                        if (data.LubricatorValve != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Valve Lubricator: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.LubricatorValve * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // General lubricator position, as a truncated percentage.
                        if (data.Lubricator != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Lubricator: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.Lubricator * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Warming lubricator position, as a truncated percentage.
                        if (data.LubricatorWarming != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Warming Lubricator: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.LubricatorWarming * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Steam sander position, as a truncated percentage.
                        if (data.SanderSteam != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Sander: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SanderSteam * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Caps sander position, as a truncated percentage.
                        if (data.SanderCaps != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Caps Sander: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SanderCaps * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Fill sander position, as a truncated percentage.
                        if (data.SanderFill != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Fill Sander: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SanderFill * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }

                        // Ashpan sprinkler position, as a truncated percentage.
                        if (data.AshpanSprinkler != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Ashpan Sprinkler: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.AshpanSprinkler * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), white);
                        }
                    }
                    #endregion 

                    #region controller primary fireman
                    // The fireman list is independent of the driver lists, so it can be drawn
                    // alongside any of them, and it uses the red-tinted white.
                    if (ParentForm.mnuOverlayShowSteamFiremanPrimary.Checked)
                    {
                        LineNumber++;

                        // The fireman side reads the left-hand blow-off cock shut-off.
                        if (data.BlowOffCockShutOffLeft != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Blow Off Cock Shut Off: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.BlowOffCockShutOffLeft * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }

                        // Feedwater pump shut-off position, as a truncated percentage.
                        if (data.FeedWaterPumpShutOff != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Feedwater Pump Shut Off: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.FeedWaterPumpShutOff * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                        // Control valve position, as a truncated percentage.
                        if (data.ControlValve != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Control Valve: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.ControlValve * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }

                        // Steam blower position, as a truncated percentage.
                        if (data.BlowerSteam != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Blower: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.BlowerSteam * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                        // Exhaust injector shut-off position; its 27-character label is the
                        // longest in the overlay, so once it has been drawn every label is padded
                        // to that width.
                        if (data.ExhaustInjectorShutOff != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Exhaust Injector Shut Off: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.ExhaustInjectorShutOff * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                        // Live injector shut-off position, as a truncated percentage.
                        if (data.LiveInjectorShutOff != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Live Injector Shut Off: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.LiveInjectorShutOff * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                        // Tender water shut-off position, as a truncated percentage.
                        if (data.TenderWaterShutOff != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Tender Water Shut Off: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.TenderWaterShutOff * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                    }
                    #endregion

                    // One blank line separates the fire group when any of its three parts is
                    // enabled, so the parts share a single gap.
                    if (ParentForm.mnuOverlayShowSteamFire.Checked || ParentForm.mnuOverlayShowSteamFireControls.Checked || ParentForm.mnuOverlayShowSteamFireIndicators.Checked)
                        LineNumber++;

                    // The firebox line needs both its own menu item and a reported value; the mass
                    // fraction is shown as a truncated percentage.
                    if (ParentForm.mnuOverlayShowSteamFire.Checked && data.FireboxMass != -1000)
                    {
                        LineNumber++;
                        string[] myText2 = new string[] { "Firebox: ", "" };

                        sf = TextRenderer.MeasureText(myText2[0], myFont);
                        myText2[1] = ((int)(data.FireboxMass * 100)).ToString() + "%";

                        if (textWidthLeft < myText2[0].Length)
                            textWidthLeft = myText2[0].Length;
                        if (textWidthRight < myText2[1].Length)
                            textWidthRight = myText2[1].Length;

                        textWidthTotal = textWidthLeft + textWidthRight;

                        //pad right side with spaces, to right align
                        myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                        DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                    }
                    #region controller primary fireman indicators
                    // The fire indicators have no blank line of their own and rely on the shared
                    // gap above.
                    if (ParentForm.mnuOverlayShowSteamFireIndicators.Checked)
                    {
                        if (data.AtomizerPressure != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Atomizer: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            // The atomizer pressure is truncated without scaling by 100, unlike
                            // the control fractions, and still gets a "%" suffix; for example 42.9
                            // shows as "42%".
                            myText2[1] = ((int)data.AtomizerPressure).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                        if (data.TankTemperature != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Tank Temperature: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            // Tank temperature is also truncated without scaling and shown with a
                            // "%" suffix.
                            myText2[1] = ((int)data.TankTemperature).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                    }
                    #endregion
                    #region controller primary fireman controls
                    // The fire controls follow the indicators directly and show each position as a
                    // fraction scaled by 100.
                    if (ParentForm.mnuOverlayShowSteamFireControls.Checked)
                    {
                        // Firebox door position, as a truncated percentage.
                        if (data.FireboxDoor != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Firebox Door: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.FireboxDoor * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                        // Stoking rate, as a truncated percentage.
                        if (data.Stoking != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Stoking: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.Stoking * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                        // Oil regulator position, as a truncated percentage.
                        if (data.OilRegulator != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Oil Regulator: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.OilRegulator * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }

                        // Atomizer control position, scaled by 100, distinct from the unscaled
                        // atomizer pressure indicator above.
                        if (data.Atomizer != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Atomizer: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.Atomizer * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }

                        // Tank heater position, as a truncated percentage.
                        if (data.TankHeater != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Tank Heater: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.TankHeater * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }

                        // Blower position, as a truncated percentage.
                        if (data.Blower != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Blower: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.Blower * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                        // Single damper position, as a truncated percentage.
                        if (data.Damper != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Damper: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.Damper * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                        // Left damper position, as a truncated percentage.
                        if (data.DamperLeft != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Left Damper: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.DamperLeft * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }

                        // Right damper position, as a truncated percentage.
                        if (data.DamperRight != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Right Damper: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.DamperRight * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                        // Front damper position, as a truncated percentage.
                        if (data.DamperFront != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Front Damper: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.DamperFront * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }

                        // Rear damper position, as a truncated percentage.
                        if (data.DamperRear != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Rear Damper: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.DamperRear * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whitered);
                        }
                    }
                    #endregion

                    // One shared blank line for the water and safety groups when any of their four
                    // parts is enabled; the safety group adds a second line of its own.
                    if (ParentForm.mnuOverlayShowSteamSteamSafety.Checked || ParentForm.mnuOverlayShowSteamWater.Checked || ParentForm.mnuOverlayShowSteamWaterControls.Checked || ParentForm.mnuOverlayShowSteamWaterIndicators.Checked)
                        LineNumber++;

                    // Water lines draw in the blue-tinted white.
                    if (ParentForm.mnuOverlayShowSteamWater.Checked)
                    {
                        #region steam water
                        if (data.WaterGauge != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Water: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            // The boiler water gauge is a fraction shown as a truncated
                            // percentage, for example 0.82 as "82%".
                            myText2[1] = ((int)(data.WaterGauge * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }

                        if (data.TenderWaterCapacity != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Tender Water Capacity: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            // Tender quantities are truncated to whole numbers and use WaterUnits
                            // as their unit text, for example 3500.7 as "3500" plus that text.
                            myText2[1] = ((int)data.TenderWaterCapacity).ToString() + data.WaterUnits;

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }

                        if (data.TenderWaterGauge != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Tender Water Gauge: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            // Tender water gauge reading, truncated, with WaterUnits.
                            myText2[1] = ((int)data.TenderWaterGauge).ToString() + data.WaterUnits;

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }

                        if (data.TenderWaterLevel != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Tender Water Level: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            // Tender water level, truncated, with WaterUnits.
                            myText2[1] = ((int)data.TenderWaterLevel).ToString() + data.WaterUnits;

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }
                        #endregion
                    }
                    #region steam water indicators
                    // Water indicators have no blank line of their own and rely on the shared gap.
                    if (ParentForm.mnuOverlayShowSteamWaterIndicators.Checked)
                    {
                        if (data.FeedWaterPressure != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Feedwater: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            // Feedwater pressure is truncated to a whole number with a fixed "
                            // PSI" suffix.
                            myText2[1] = ((int)(data.FeedWaterPressure)).ToString() + " PSI";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }
                    }
                    #endregion
                    #region steam water controls
                    // Water controls show each position as a fraction scaled by 100.
                    if (ParentForm.mnuOverlayShowSteamWaterControls.Checked)
                    {
                        // Feedwater pump position, as a truncated percentage.
                        if (data.FeedWaterPump != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Feedwater Pump: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.FeedWaterPump * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }
                        // Steam side of the exhaust injector, as a truncated percentage.
                        if (data.ExhaustInjectorSteam != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Exhaust Injector: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.ExhaustInjectorSteam * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }

                        // Water side of the exhaust injector, as a truncated percentage.
                        if (data.ExhaustInjectorWater != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Water Exhaust Injector: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.ExhaustInjectorWater * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }

                        // Steam side of the live injector, as a truncated percentage.
                        if (data.LiveInjectorSteam != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Steam Live Injector: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.LiveInjectorSteam * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }
                        // Water side of the live injector, as a truncated percentage.
                        if (data.LiveInjectorWater != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Water Live Injector: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.LiveInjectorWater * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }
                    }
                    #endregion
                    #region steam safety
                    // The safety valves add their own blank line on top of the shared gap, so this
                    // group sits two lines below the previous one.
                    if (ParentForm.mnuOverlayShowSteamSteamSafety.Checked)
                    {
                        LineNumber++;
                        // First safety valve opening, as a truncated percentage.
                        if (data.SafetyValve1 != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Safety Valve 1: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SafetyValve1 * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }
                        // Second safety valve opening, as a truncated percentage.
                        if (data.SafetyValve2 != -1000)
                        {
                            LineNumber++;
                            string[] myText2 = new string[] { "Safety Valve 2: ", "" };

                            sf = TextRenderer.MeasureText(myText2[0], myFont);
                            myText2[1] = ((int)(data.SafetyValve2 * 100)).ToString() + "%";

                            if (textWidthLeft < myText2[0].Length)
                                textWidthLeft = myText2[0].Length;
                            if (textWidthRight < myText2[1].Length)
                                textWidthRight = myText2[1].Length;

                            textWidthTotal = textWidthLeft + textWidthRight;

                            //pad right side with spaces, to right align
                            myText2[0] = myText2[0].PadLeft((int)textWidthLeft);

                            DrawShadowText(myDirectXFont, myText2, new Point(sideMargin, (int)((LineNumber + addLineNumbers) * lineMultiplier)), whiteblue);
                        }
                    }
                    #endregion
                }

                // Advanced-mode warnings are centred in the largest font and stack downward from
                // the middle of the form; they need the main section and its warnings item, but
                // not the overlay item itself.
                if (ParentForm.mnuModeAdvanced.Checked && ParentForm.mnuOverlayShowMain.Checked && ParentForm.mnuOverlayShowMainWarnings.Checked)
                {
                    // Alarm warnings come in two exclusive pairs: SIFA takes precedence over AWS,
                    // and DSD or Vigil take precedence over the speeding check.
                    if (ParentForm.mnuOverlayShowMainWarningAlarms.Checked)
                    {
                        // Only one of SIFA and AWS is shown per frame, with SIFA first when both
                        // are active.
                        if (data.playSifa)
                        {
                            centreLineNumber++;
                            string[] myText2 = new string[] { "", "" };
                            myText2[0] = data.TextSifa;

                            sf = TextRenderer.MeasureText(myText2[0], fxxl);

                            // The width of a run of spaces as long as the text centres it, which
                            // works because the face is monospaced; for example a 12-character
                            // warning is measured as 12 spaces in fxxl.
                            SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                            // If the form were 1024 by 768 and the measured size 200 by 31, the
                            // first warning would start at x 412 and y 415.
                            DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                            // sf goes back to a column-font measurement so later measurements do
                            // not inherit the warning font.
                            sf = TextRenderer.MeasureText(emptyString, myFont);
                        }
                        else if (data.playAWS)
                        {
                            centreLineNumber++;
                            string[] myText2 = new string[] { "", "" };
                            myText2[0] = data.TextAWS;

                            sf = TextRenderer.MeasureText(myText2[0], fxxl);

                            SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                            DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                            sf = TextRenderer.MeasureText(emptyString, myFont);
                        }
                        // A DSD alarm is shown independently of the SIFA and AWS pair, so two
                        // alarm warnings can stack.
                        if (data.playDSD)
                        {
                            centreLineNumber++;
                            string[] myText2 = new string[] { "", "" };
                            myText2[0] = data.TextDSD;

                            sf = TextRenderer.MeasureText(myText2[0], fxxl);

                            SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                            DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                            sf = TextRenderer.MeasureText(emptyString, myFont);
                        }
                        else if (data.playVigil)
                        {
                            centreLineNumber++;
                            string[] myText2 = new string[] { "", "" };
                            myText2[0] = data.TextVigil;

                            sf = TextRenderer.MeasureText(myText2[0], fxxl);

                            SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                            DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                            sf = TextRenderer.MeasureText(emptyString, myFont);
                        }
                        else if (Math.Abs(data.CurrentSpeed) > 2)
                        {
                            // Reached only when neither DSD nor Vigil is active and the raw
                            // telemetry speed exceeds 2; the speed is converted the same way as
                            // the speed line.
                            double overlaySpeed = 0;

                            if (data.SpeedoType == 2)
                            {
                                overlaySpeed = data.CurrentSpeed * mpstokph;

                                if (data.ChangeMphKph)
                                {
                                    overlaySpeed *= KPHTOMPH;
                                }
                            }
                            else
                            {
                                overlaySpeed = data.CurrentSpeed * mpstomph;

                                if (data.ChangeMphKph)
                                {
                                    overlaySpeed *= MPHTOKPH;
                                }
                            }

                            // More than 0.9 over the limit counts as speeding; for example 60.95
                            // against a limit of 60 shows the warning, while 60.8 does not.
                            if (Math.Abs(overlaySpeed) - data.CurrentSpeedLimit > 0.9f)
                            {
                                centreLineNumber++;
                                string[] myText2 = new string[] { "", "" };
                                myText2[0] = "SPEEDING";

                                sf = TextRenderer.MeasureText(myText2[0], fxxl);

                                SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                                DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                                sf = TextRenderer.MeasureText(emptyString, myFont);
                            }
                        }
                        // Advanced mode warns for any applied hand brake, while standard mode
                        // below needs more than 0.01; both need the train to be moving by more
                        // than 0.01.
                        if (ParentForm.mnuOverlayShowMainWarningHandbrake.Checked && data.HandBrake > 0 && Math.Abs(data.CurrentSpeed) > 0.01f)
                        {
                            centreLineNumber++;
                            string[] myText2 = new string[] { "", "" };
                            myText2[0] = "HandBrake On";

                            sf = TextRenderer.MeasureText(myText2[0], fxxl);

                            SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                            DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                            sf = TextRenderer.MeasureText(emptyString, myFont);
                        }
                    }

                    // Any positive door value shows the door text supplied by the telemetry.
                    if (ParentForm.mnuOverlayShowMainWarningDoors.Checked && data.Doors > 0)
                    {
                        centreLineNumber++;
                        string[] myText2 = new string[] { "", "" };
                        myText2[0] = data.TextDoors;
                        myText2[1] = "";

                        sf = TextRenderer.MeasureText(myText2[0], fxxl);

                        SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                        DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                        sf = TextRenderer.MeasureText(emptyString, myFont);
                    }
                    // Any positive emergency brake value shows the emergency text supplied by the
                    // telemetry.
                    if (ParentForm.mnuOverlayShowMainWarningEmergencyBrake.Checked && data.EmergencyBrake > 0)
                    {
                        centreLineNumber++;
                        string[] myText2 = new string[] { "", "" };
                        myText2[0] = data.TextEmergency;

                        sf = TextRenderer.MeasureText(myText2[0], fxxl);

                        SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                        DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                        sf = TextRenderer.MeasureText(emptyString, myFont);
                    }

                    // Uses currentSpeed, nextSpeedLimit, currentDistance and warningDistance as
                    // left by the column lines, so the check works from the last values those
                    // lines drew.
                    if (ParentForm.mnuOverlayShowMainWarningSpeedLimitAhead.Checked)
                    {
                        // The margin is 3.2 for km/h trains and 2 for mph trains, about the same
                        // real speed; for example mph, a next limit of 40 and a speed of 42
                        // trigger the check.
                        if ((data.SpeedoType == 2 && currentSpeed >= nextSpeedLimit + 3.2) || (data.SpeedoType != 2 && currentSpeed >= nextSpeedLimit + 2))
                        {
                            // A currentDistance of -1, meaning no limit ahead, is below any
                            // warningDistance, so the check then compares against the current
                            // limit held in nextSpeedLimit.
                            if (currentDistance <= warningDistance)
                            {
                                centreLineNumber++;
                                string[] myText2 = new string[] { "", "" };

                                // Below 8 km/h or 5 mph the text stays empty and nothing is drawn,
                                // although the sound call below still runs.
                                if (data.SpeedoType == 2 && currentSpeed > 8)
                                {
                                    // For example a limit of 40 at 0.5 gives "40 KPH SPEED LIMIT
                                    // IN 0.500 km's".
                                    myText2[0] = ((int)nextSpeedLimit).ToString() + " KPH SPEED LIMIT IN " + currentDistance.ToString("0.000") + " km's";
                                }
                                else if (data.SpeedoType != 2 && currentSpeed > 5)
                                {
                                    myText2[0] = ((int)nextSpeedLimit).ToString() + " MPH SPEED LIMIT IN " + currentDistance.ToString("0.000") + " miles";
                                }

                                // An empty message is skipped so no blank centred line is measured
                                // or drawn.
                                if (!string.IsNullOrEmpty(myText2[0]))
                                {
                                    sf = TextRenderer.MeasureText(myText2[0], fxxl);

                                    SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                                    DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                                    sf = TextRenderer.MeasureText(emptyString, myFont);
                                }
                                // Called every frame the condition holds; PlaySound itself keeps
                                // the sound from restarting each frame.
                                PlaySound(true);
                            }
                            else
                            {
                                // Stopping when the limit is still farther than warningDistance
                                // resets the sound state for the next approach.
                                PlaySound(false);
                            }
                        }
                        else
                        {
                            // Stopping when the speed is within the margin resets the sound state
                            // for the next approach.
                            PlaySound(false);
                        }
                    }
                }

                // Standard mode shows the same alarm, door and emergency warnings, but no speeding
                // or speed-limit-ahead warnings.
                if (ParentForm.mnuModeStandard.Checked && ParentForm.mnuOverlayShowMain.Checked && ParentForm.mnuOverlayShowMainWarnings.Checked)
                {
                    if (ParentForm.mnuOverlayShowMainWarningAlarms.Checked)
                    {
                        // Same precedence as in advanced mode: SIFA over AWS.
                        if (data.playSifa)
                        {
                            centreLineNumber++;
                            string[] myText2 = new string[] { "", "" };
                            myText2[0] = data.TextSifa;

                            sf = TextRenderer.MeasureText(myText2[0], fxxl);

                            SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                            DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                            sf = TextRenderer.MeasureText(emptyString, myFont);
                        }
                        else if (data.playAWS)
                        {
                            centreLineNumber++;
                            string[] myText2 = new string[] { "", "" };
                            myText2[0] = data.TextAWS;

                            sf = TextRenderer.MeasureText(myText2[0], fxxl);

                            SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                            DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                            sf = TextRenderer.MeasureText(emptyString, myFont);
                        }
                        // DSD over Vigil, as in advanced mode, but with no speeding check as a
                        // final fallback.
                        if (data.playDSD)
                        {
                            centreLineNumber++;
                            string[] myText2 = new string[] { "", "" };
                            myText2[0] = data.TextDSD;

                            sf = TextRenderer.MeasureText(myText2[0], fxxl);

                            SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                            DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                            sf = TextRenderer.MeasureText(emptyString, myFont);
                        }
                        else if (data.playVigil)
                        {
                            centreLineNumber++;
                            string[] myText2 = new string[] { "", "" };
                            myText2[0] = data.TextVigil;

                            sf = TextRenderer.MeasureText(myText2[0], fxxl);

                            SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                            DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                            sf = TextRenderer.MeasureText(emptyString, myFont);
                        }
                        // Standard mode needs a hand brake above 0.01 before warning.
                        if (ParentForm.mnuOverlayShowMainWarningHandbrake.Checked && data.HandBrake > 0.01f && Math.Abs(data.CurrentSpeed) > 0.01f)
                        {
                            centreLineNumber++;
                            string[] myText2 = new string[] { "", "" };
                            myText2[0] = "HandBrake On";

                            sf = TextRenderer.MeasureText(myText2[0], fxxl);

                            SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                            DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                            sf = TextRenderer.MeasureText(emptyString, myFont);
                        }
                    }

                    // Door warning, as in advanced mode.
                    if (ParentForm.mnuOverlayShowMainWarningDoors.Checked && data.Doors > 0)
                    {
                        centreLineNumber++;
                        string[] myText2 = new string[] { "", "" };
                        myText2[0] = data.TextDoors;
                        myText2[1] = "";

                        sf = TextRenderer.MeasureText(myText2[0], fxxl);

                        SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                        DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                        sf = TextRenderer.MeasureText(emptyString, myFont);
                    }
                    // Emergency brake warning, as in advanced mode.
                    if (ParentForm.mnuOverlayShowMainWarningEmergencyBrake.Checked && data.EmergencyBrake > 0)
                    {
                        centreLineNumber++;
                        string[] myText2 = new string[] { "", "" };
                        myText2[0] = data.TextEmergency;

                        sf = TextRenderer.MeasureText(myText2[0], fxxl);

                        SizeF f = TextRenderer.MeasureText(emptyString.PadLeft(myText2[0].Length), fxxl);

                        DrawShadowText(dxFontExtraExtraLarge, myText2, new Point(Width / 2 - (int)f.Width / 2, (int)(Height / 2 + f.Height * centreLineNumber)), yellow);

                        sf = TextRenderer.MeasureText(emptyString, myFont);
                    }
                }

                //needed for right side overflow
                totalLineNumbers = LineNumber + addLineNumbers;
                // The line pitch is truncated before multiplying; for example 20.5 lines at a
                // pitch of 17 give 348.5 pixels, which case 32 compares with the form height.
                displayHeight = totalLineNumbers * (int)lineMultiplier;

                // Closes the scene opened at the start of the frame; Present must come after it.
                device.EndScene();

                //if the TS2013 window is moved / ore re-sized, for now the Overlay needs to be restarted                
                try
                {
                    device.Present();
                }
                catch (Exception)
                {
                    // A failed Present ends the loop for good; the overlay has to be created again
                    // to draw after that.
                    running = false;
                    direct3dCreated = false;
                    break;
                }

                // Sets the frame rate ceiling, and gives the UI thread time between frames.
                Thread.Sleep(delay);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Draws a label and value as one string, with an optional one-pixel outline, picking
        /// colours from the mode and scheme, and turning the speed line red when speeding.
        /// </summary>
        internal void DrawShadowText(SharpDX.Direct3D9.Font f, string[] text, System.Drawing.Point position, SharpDX.Mathematics.Interop.RawColorBGRA color)
        {
            string myText = "";
            RawColorBGRA bgColor = new RawColorBGRA();

            // In advanced mode, scheme 0 gives dark blue text on a white outline, scheme 1 white
            // on black, and scheme 2 keeps the caller's colour on black; any other scheme leaves
            // the outline colour at all zeros.
            if (ParentForm.mnuModeAdvanced.Checked)
            {
                if (fontColour == 0)
                {
                    bgColor = white;
                    color = darkblue;
                }
                else if (fontColour == 1)
                {
                    bgColor = black;
                    color = white;
                }
                else if (fontColour == 2)
                {
                    bgColor = black;
                }
            }
            else
            {
                // Standard mode always keeps the caller's colour with a black outline.
                bgColor = black;
            }

            // Label and value are drawn as one string, so the left padding of text[0] is what
            // lines up the values.
            myText = text[0] + text[1];

            // The rectangles are only 10 by 10 pixels, but NoClip lets the text run past them, so
            // in effect only the top-left corner matters.
            RawRectangle bounds = new RawRectangle(position.X, position.Y, position.X + 10, position.Y + 10);
            RawRectangle bounds1 = new RawRectangle(position.X - 1, position.Y - 1, position.X + 10, position.Y + 10);
            RawRectangle bounds2 = new RawRectangle(position.X + 1, position.Y - 1, position.X + 10, position.Y + 10);
            RawRectangle bounds3 = new RawRectangle(position.X - 1, position.Y + 1, position.X + 10, position.Y + 10);
            RawRectangle bounds4 = new RawRectangle(position.X + 1, position.Y + 1, position.X + 10, position.Y + 10);

            // The four copies offset by one pixel diagonally in each direction form the outline
            // under the main text drawn last.
            if (drawFontBorder)
            {
                try
                {
                    f.DrawText(null, myText, bounds1, FontDrawFlags.NoClip, bgColor);
                    f.DrawText(null, myText, bounds2, FontDrawFlags.NoClip, bgColor);
                    f.DrawText(null, myText, bounds3, FontDrawFlags.NoClip, bgColor);
                    f.DrawText(null, myText, bounds4, FontDrawFlags.NoClip, bgColor);
                }
                catch (Exception)
                {
                    // If any outline draw throws, the main text is skipped for this call as well.
                    return;
                }
            }

            // This local hides the field of the same name and is recomputed from the telemetry on
            // every call, the same conversion as in the speed line.
            double currentSpeed = 0;

            if (data.SpeedoType == 2)
            {
                currentSpeed = data.CurrentSpeed * mpstokph;

                if (data.ChangeMphKph)
                {
                    currentSpeed *= KPHTOMPH;
                }
            }
            else
            {
                currentSpeed = data.CurrentSpeed * mpstomph;

                if (data.ChangeMphKph)
                {
                    currentSpeed *= MPHTOKPH;
                }
            }

            // The same 0.9 margin as the SPEEDING warning decides the colour.
            if (Math.Abs(currentSpeed) - data.CurrentSpeedLimit > 0.9f)
            {
                // "Target Speed: " also contains "Speed: ", so it is excluded by name; "Next Speed
                // Limit: " never matches because its "Speed" is not followed by a colon.
                if (myText.Contains("Speed: ") && !myText.Contains("Target"))
                    color = red;
            }

            // Drawn after the outline so it sits on top of it.
            f.DrawText(null, myText, bounds, FontDrawFlags.NoClip, color);
        }

        private void frmOverlay_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clearing running makes the loop leave at its next check. The close waits for it to
            // leave before the fonts and device it draws with are disposed.
            running = false;
            if (dx != null)
            {
                dx.Join();
            }

            // Hotkeys are released after the thread has stopped, and UnregisterKeys covers ids 1
            // to 34 whether or not they were registered.
            UnregisterHotKey(this.Handle, 0);
            UnregisterKeys();

            // The extra extra large font is null when Load returned before creating fonts, so it
            // guards the whole group.
            if (dxFontExtraExtraLarge != null)
            {
                dxFontExtraExtraLarge.Dispose();
                dxFontExtraLarge.Dispose();
                dxFontExtraSmall.Dispose();
                dxFontLarge.Dispose();
                dxFontMedium.Dispose();
                dxFontSmall.Dispose();
                myDirectXFont.Dispose();
            }

            // myFont is null only after an earlier close has already released the GDI fonts.
            if (myFont != null)
            {
                myFont.Dispose();
                myFont = null;
                fxxl.Dispose();
                fxl.Dispose();
                fl.Dispose();
                fm.Dispose();
                fs.Dispose();
                fxs.Dispose();
            }
            data = null;

            // The device is disposed before the Direct3D object it was created from.
            if (device != null)
            {
                device.Dispose();
                device = null;
            }
            if (direct3D != null)
            {
                direct3D.Dispose();
                direct3D = null;
            }
        }

        /// <summary>
        /// Extends the frame into the client area with margins taken from the form's position and
        /// size on every repaint.
        /// </summary>
        private void frmOverlay_Paint(object sender, PaintEventArgs e)
        {
            //A bit of a hack, but fixes the issue with the form still being visible / gray screen after closing
            marg.Left = this.Left;
            marg.Top = this.Top;
            marg.Right = this.Width;
            marg.Bottom = this.Height;

            // Uses the marg field refilled just above.
            DwmExtendFrameIntoClientArea(this.Handle, ref marg);
        }

        /// <summary>
        /// Registers ids 1 to 12 as Shift+Alt+F1 to F12 and 13 to 24 as Shift+Ctrl+F1 to F12, then
        /// the letter keys and arrows; id 28 is not registered, and the virtual-key codes for F1 to
        /// F12 run upward from 0x70.
        /// </summary>
        private void RegisterKeys()
        {
            IntPtr h = this.Handle;

            // Id i + 1 with Shift+Alt, so id 1 is F1 and id 12 is F12; these toggle main-section
            // lines.
            for (int i = 0; i < 12; i++)
            {
                //Function Keys
                RegisterHotKey(h, i + 1, MOD_SHIFT | MOD_ALT, 0x70 + i);//F1
            }

            // Id i + 13 with Shift+Ctrl, so id 13 is F1 and id 24 is F12; these toggle
            // steam-section lines.
            for (int i = 0; i < 12; i++)
            {
                //Function Keys 
                RegisterHotKey(h, i + 13, MOD_SHIFT | MOD_CONTROL, 0x70 + i);//F1
            }

            // Letter hotkeys for trip reset, direction, border, colour scheme and font size,
            // matching cases 25 to 30 in WndProc.
            RegisterHotKey(h, 25, MOD_SHIFT | MOD_ALT, 0x52);//R
            RegisterHotKey(h, 26, MOD_SHIFT | MOD_ALT, 0x44);//D
            RegisterHotKey(h, 27, MOD_SHIFT | MOD_ALT, 0x4F);//O
            RegisterHotKey(h, 29, MOD_SHIFT | MOD_ALT, 0x43);//C
            RegisterHotKey(h, 30, MOD_SHIFT | MOD_ALT, 0x53);//S
            // The arrows use Shift+Ctrl and move the column: up and down by one line, right and
            // left by one character width.
            RegisterHotKey(this.Handle, 31, MOD_SHIFT | MOD_CONTROL, 0x26);//up arrow
            numRegisteredKeys++;
            RegisterHotKey(this.Handle, 32, MOD_SHIFT | MOD_CONTROL, 0x28);//down arrow
            numRegisteredKeys++;
            RegisterHotKey(this.Handle, 33, MOD_SHIFT | MOD_CONTROL, 0x27);//right arrow
            numRegisteredKeys++;
            RegisterHotKey(this.Handle, 34, MOD_SHIFT | MOD_CONTROL, 0x25);//left arrow
        }

        /// <summary>
        /// Lets the base form handle every message first, then acts on WM_HOTKEY by the id in
        /// WParam, changing menu items, settings on this form, or shared data.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            float oldLineHeight;
            // One "M" of the current font gives the step for sideways moves in cases 33 and 34. It
            // is measured again after a size change in case 30 so the step matches the new font.
            // Messages come before Load sets myFont and after FormClosing releases it.
            SizeF charSize = myFont == null ? SizeF.Empty : TextRenderer.MeasureText("M", myFont);

            // Base handling runs before the hotkey check, so the form's normal message processing
            // is unchanged.
            base.WndProc(ref m);
            if (m.Msg == WM_HOTKEY)
            {
                switch ((int)m.WParam)
                {
                    // The only hotkey kept while the overlay is off; turning the overlay on
                    // registers the other hotkeys again and turning it off releases them.
                    case 0: //Shift + Alt + V
                        {
                            ParentForm.mnuOverlay.Checked = !ParentForm.mnuOverlay.Checked;

                            if (ParentForm.mnuOverlay.Checked)
                                RegisterKeys();
                            else
                                UnregisterKeys();
                            break;
                        }

                    // Shift+Alt+F1 toggles the speed line.
                    case 1:
                        {
                            ParentForm.mnuOverlayShowMainSpeed.Checked = !ParentForm.mnuOverlayShowMainSpeed.Checked;
                            break;
                        }

                    // Shift+Alt+F2 toggles the boiler line.
                    case 2:
                        {
                            ParentForm.mnuOverlayShowMainBoiler.Checked = !ParentForm.mnuOverlayShowMainBoiler.Checked;
                            break;
                        }

                    // Shift+Alt+F3 toggles the two distance lines.
                    case 3:
                        {
                            ParentForm.mnuOverlayShowMainDistance.Checked = !ParentForm.mnuOverlayShowMainDistance.Checked;
                            break;
                        }
                    // Shift+Alt+F4 toggles the next speed limit line.
                    case 4:
                        {
                            ParentForm.mnuOverlayShowMainNextSpeedLimit.Checked = !ParentForm.mnuOverlayShowMainNextSpeedLimit.Checked;
                            break;
                        }

                    // Shift+Alt+F5 toggles the acceleration line.
                    case 5:
                        {
                            ParentForm.mnuOverlayShowMainAcceleration.Checked = !ParentForm.mnuOverlayShowMainAcceleration.Checked;
                            break;
                        }
                    // Shift+Alt+F6 toggles the controls group.
                    case 6:
                        {
                            ParentForm.mnuOverlayShowMainControls.Checked = !ParentForm.mnuOverlayShowMainControls.Checked;
                            break;
                        }
                    // Shift+Alt+F7 toggles the indicators group.
                    case 7:
                        {
                            ParentForm.mnuOverlayShowMainIndicators.Checked = !ParentForm.mnuOverlayShowMainIndicators.Checked;
                            break;
                        }

                    // Shift+Alt+F8 toggles the brakes group.
                    case 8:
                        {
                            ParentForm.mnuOverlayShowMainBrakes.Checked = !ParentForm.mnuOverlayShowMainBrakes.Checked;
                            break;
                        }
                    // Shift+Alt+F9 toggles the gradient line.
                    case 9:
                        {
                            ParentForm.mnuOverlayShowMainGradient.Checked = !ParentForm.mnuOverlayShowMainGradient.Checked;
                            break;
                        }
                    case 10:
                        {
                            break;
                        }
                    // Shift+Alt+F11 toggles every centred warning at once.
                    case 11:
                        {
                            ParentForm.mnuOverlayShowMainWarnings.Checked = !ParentForm.mnuOverlayShowMainWarnings.Checked;
                            break;
                        }

                    // Shift+Alt+F12 toggles the clock line.
                    case 12:
                        {
                            ParentForm.mnuOverlayShowMainClock.Checked = !ParentForm.mnuOverlayShowMainClock.Checked;
                            break;
                        }

                    // Shift+Ctrl+F1 toggles the primary driver list; with the secondary list also
                    // on, the combined list is drawn instead.
                    case 13:
                        {
                            ParentForm.mnuOverlayShowSteamDriverPrimary.Checked = !ParentForm.mnuOverlayShowSteamDriverPrimary.Checked;
                            break;
                        }
                    // Shift+Ctrl+F2 toggles the secondary driver list.
                    case 14:
                        {
                            ParentForm.mnuOverlayShowSteamDriverSecondary.Checked = !ParentForm.mnuOverlayShowSteamDriverSecondary.Checked;
                            break;
                        }
                    // Shift+Ctrl+F3 toggles the fireman list.
                    case 15:
                        {
                            ParentForm.mnuOverlayShowSteamFiremanPrimary.Checked = !ParentForm.mnuOverlayShowSteamFiremanPrimary.Checked;
                            break;
                        }

                    case 16:
                        {
                            break;
                        }

                    // Shift+Ctrl+F5 toggles the firebox line.
                    case 17:
                        {
                            ParentForm.mnuOverlayShowSteamFire.Checked = !ParentForm.mnuOverlayShowSteamFire.Checked;
                            break;
                        }

                    // Shift+Ctrl+F6 toggles the fire indicators.
                    case 18:
                        {
                            ParentForm.mnuOverlayShowSteamFireIndicators.Checked = !ParentForm.mnuOverlayShowSteamFireIndicators.Checked;
                            break;
                        }
                    // Shift+Ctrl+F7 toggles the fire controls.
                    case 19:
                        {
                            ParentForm.mnuOverlayShowSteamFireControls.Checked = !ParentForm.mnuOverlayShowSteamFireControls.Checked;
                            break;
                        }

                    case 20:
                        {
                            break;
                        }
                    // Shift+Ctrl+F9 toggles the water gauges.
                    case 21:
                        {
                            ParentForm.mnuOverlayShowSteamWater.Checked = !ParentForm.mnuOverlayShowSteamWater.Checked;
                            break;
                        }

                    // Shift+Ctrl+F10 toggles the water indicators.
                    case 22:
                        {
                            ParentForm.mnuOverlayShowSteamWaterIndicators.Checked = !ParentForm.mnuOverlayShowSteamWaterIndicators.Checked;
                            break;
                        }
                    // Shift+Ctrl+F11 toggles the water controls.
                    case 23:
                        {
                            ParentForm.mnuOverlayShowSteamWaterControls.Checked = !ParentForm.mnuOverlayShowSteamWaterControls.Checked;
                            break;
                        }
                    // Shift+Ctrl+F12 toggles the safety valves.
                    case 24:
                        {
                            ParentForm.mnuOverlayShowSteamSteamSafety.Checked = !ParentForm.mnuOverlayShowSteamSteamSafety.Checked;
                            break;
                        }

                    //trip distance 
                    case 25://Shift + Alt + R
                        {
                            // Resets the trip distance through the owner form's overlayData rather
                            // than through this form's data field.
                            ParentForm.overlayData.TripDistance = 0;
                            break;
                        }

                    //reverse direction
                    case 26://Shift + Alt + D
                        {
                            // Flipping this flag changes the speed arrow and which speed-limit
                            // values the next frame reads.
                            data.ReversedDirectionByUser = !data.ReversedDirectionByUser;
                            break;
                        }

                    //font border 
                    case 27://Shift + Alt + O
                        {
                            // Takes effect on the next frame, since DrawShadowText reads the flag
                            // on every call.
                            drawFontBorder = !drawFontBorder;
                            saveRequired = true;
                            break;
                        }

                    case 28:
                        {
                            break;
                        }

                    case 29://Shift + Alt + C
                        {
                            // Cycles 0, 1, 2 and back to 0; for example 2 becomes 3, which is then
                            // wrapped back to 0.
                            fontColour++;
                            if (fontColour > 2)
                                fontColour = 0;
                            saveRequired = true;
                            break;
                        }

                    case 30://Shift + Alt + S
                        {
                            // oldLineHeight keeps the line pitch from before the change, so the
                            // vertical offset can be rescaled to the new pitch.
                            oldLineHeight = lineMultiplier;

                            // Steps down one size per press, from extra large to large, medium,
                            // small and extra small, then wraps back to extra large, keeping
                            // fontSize in step.
                            if (myFont == fxl)
                            {
                                myFont = fl;
                                myDirectXFont = dxFontLarge;
                                fontSize = 4;
                                saveRequired = true;
                            }
                            else if (myFont == fl)
                            {
                                myFont = fm;
                                myDirectXFont = dxFontMedium;
                                fontSize = 3;
                                saveRequired = true;

                            }
                            else if (myFont == fm)
                            {
                                myFont = fs;
                                myDirectXFont = dxFontSmall;
                                fontSize = 2;
                                saveRequired = true;
                            }
                            else if (myFont == fs)
                            {
                                myFont = fxs;
                                myDirectXFont = dxFontExtraSmall;
                                fontSize = 1;
                                saveRequired = true;
                            }
                            else if (myFont == fxs)
                            {
                                myFont = fxl;
                                myDirectXFont = dxFontExtraLarge;
                                fontSize = 5;
                                saveRequired = true;
                            }

                            //measure a character to get optimal spacing + stretch to fit formsize
                            sf = TextRenderer.MeasureText("M", myFont);

                            charSize = TextRenderer.MeasureText("M", myFont);
                            lineMultiplier = sf.Height;
                            // Keeps the same pixel offset under the new pitch; for example an
                            // offset of 6 lines at pitch 17 is 102 pixels, and at pitch 15 it
                            // becomes 6.8 lines, again 102 pixels.
                            addLineNumbers *= (oldLineHeight / sf.Height);

                            // Number of lines at the new pitch that fit in the form's height; for
                            // example 768 / 17 gives about 45.2.
                            float renderMaxLines = (Bottom - Top) / sf.Height;
                            //check we arent overflowing bottom of screen
                            if (renderMaxLines < (LineNumber + addLineNumbers))
                            {
                                // Pulls the column up by the overflow; for example 30 plus 20
                                // lines against 45.2 subtracts 4.8, leaving an offset of 15.2.
                                addLineNumbers -= ((LineNumber + addLineNumbers) - renderMaxLines);
                            }
                            break;
                        }

                    case 31:
                        {
                            // Up arrow moves the column up one line only while the offset is above
                            // zero.
                            if (addLineNumbers > 0)
                            {
                                addLineNumbers -= 1;
                                saveRequired = true;
                            }

                            break;
                        }

                    case 32:
                        {
                            // Down arrow moves the column down one line only while the last
                            // frame's column still fitted within the form height.
                            if (displayHeight <= Height)
                            {
                                addLineNumbers += 1;
                                saveRequired = true;
                            }
                            break;
                        }

                    case 33:
                        {
                            // Right arrow moves one "M" width only while at least 20 such widths
                            // remain to the right; for example with a form 1024 wide and a width
                            // of 11, it stops once the margin passes 804.
                            if (sideMargin + (charSize.Width * 20) <= Width)
                            {
                                sideMargin += (int)(charSize.Width);
                                saveRequired = true;
                            }

                            break;
                        }

                    case 34:
                        {
                            // Left arrow moves one "M" width only when the margin is wider than
                            // that; for example 15 with a width of 11 becomes 4, while 11 stays
                            // put.
                            if (sideMargin > (charSize.Width))
                            {
                                sideMargin -= (int)(charSize.Width);
                                if (sideMargin < 0)
                                    sideMargin = 0;

                                saveRequired = true;
                            }

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Releases ids 1 to 34, leaving id 0 so Shift+Alt+V still works while the overlay is off.
        /// </summary>
        private void UnregisterKeys()
        {
            for (int i = 1; i < 35; i++)
            {
                UnregisterHotKey(this.Handle, i);
            }
        }

        /// <summary>
        /// Starts the warning sound looping when asked, stops it after it has looped for more than
        /// two seconds without restarting it, and resets everything when the warning clears; the
        /// owner form's alert sound takes precedence.
        /// </summary>
        private void PlaySound(bool play)
        {
            // While the owner form is playing its own alert, a play request does nothing at all,
            // neither starting nor timing the sound.
            if (play && !ParentForm.playingAlertSound)
            {
                if (!playingSound)
                {
                    // Loops the file at SoundLocation; playingSound then blocks a restart on every
                    // following frame.
                    soundPlayer.PlayLooping();

                    playingSound = true;
                    if (!stopwatch.IsRunning)
                        stopwatch.Start();
                }
                else
                {
                    // After two seconds the sound is stopped, but playingSound stays true, so it
                    // cannot start again until PlaySound(false) resets it.
                    if (stopwatch.ElapsedMilliseconds > 2000)
                    {
                        //stop player
                        soundPlayer.Stop();
                    }
                }
            }
            else if (!play)
            {
                // Stopping, clearing the flag and resetting the stopwatch together let the next
                // warning start a fresh two-second sound.
                soundPlayer.Stop();
                playingSound = false;
                stopwatch.Reset();
            }
        }
    }   
}
