using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
namespace SELDALIX.SSP
{
    /// <summary>
    /// Provides a form that can contain per pixel alpha images.
    /// </summary>
    public class PerPixelAlphaForm : Form
    {
        /// <summary>
        /// Selects a bitmap image for the form to display. Per pixel alpha 
        /// information is used in displaying the image. The source bitmap must 
        /// be 32bpp with an alpha channel to work.
        /// </summary>
        /// <param name="bitmap">The bitmap image for the form to display. This bitmap must be 32bpp with alpha- channel.</param>
        public void SetBitmap(Bitmap bitmap)
        {
            // An opacity of 255 adds no overall fading, so only the per-pixel alpha applies.
            SetBitmap(bitmap, 255);
        }



        /// <summary>
        /// Selects a bitmap image for the form to display. Per pixel alpha 
        /// information is used in displaying the image. The source bitmap must 
        /// be 32bpp with an alpha channel to work.
        /// </summary>
        /// <param name="bitmap">The bitmap image for the form to display. This bitmap must be 32bpp with alpha-channel.</param>
        /// <param name="opacity">An overall opacity to be applied to the form. 0 is completely transparent. 255 is completely opaque. Per pixel alpha image informatino is still applied in addition to this overall opacity value. </param>
        public void SetBitmap(Bitmap bitmap, byte opacity)
        {
            // Only Format32bppArgb is accepted. Every other format throws before any GDI handle is
            // taken.
            if(bitmap.PixelFormat != PixelFormat.Format32bppArgb)
                throw new ApplicationException("The bitmap must be 32ppp with alpha-channel.");
            
            
            // We need the screen DC and a memory DC compatible with the screen. That 
            // memory DC will get the bitmap selected into it. We'll then call
            // UpdateLayeredWindow with appropriate parameters to display the image.
            IntPtr screenDc = Win32.GetDC(IntPtr.Zero);
            // The bitmap must be selected into a DC compatible with the screen before
            // UpdateLayeredWindow can read it.
            IntPtr memDc = Win32.CreateCompatibleDC(screenDc);
            IntPtr hBitmap = IntPtr.Zero;
            IntPtr hOldBitmap = IntPtr.Zero;

            try
            {
                // We want to merge the per pixel alpha image from the bitmap object with
                // our entire form's opacity value. Then, we want to call UpdateLayeredWindow
                // passing it in the hBitmap handle. GetHbitmap() gives us a GDI
                // bitmap from an Image or Bitmap object.

                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                // Keep the DC's previous bitmap so it can be put back before hBitmap is deleted.
                hOldBitmap = Win32.SelectObject(memDc, hBitmap);

                Win32.Size size = new Win32.Size(bitmap.Width, bitmap.Height);
                Win32.Point pointSource = new Win32.Point(0, 0);
                // The image is placed at the form's current Left and Top, so position the form
                // before calling this.
                Win32.Point topPos = new Win32.Point(Left, Top);
                Win32.BLENDFUNCTION blend = new Win32.BLENDFUNCTION();
                blend.BlendOp = Win32.AC_SRC_OVER;
                blend.BlendFlags = 0;
                // This alpha scales every pixel's own alpha. At opacity 128, a pixel with alpha
                // 200 shows at about 100.
                blend.SourceConstantAlpha = opacity;
                blend.AlphaFormat = Win32.AC_SRC_ALPHA;

                // This needs WS_EX_LAYERED, which CreateParams adds. Reading Handle creates the
                // window if it does not exist yet.
                Win32.UpdateLayeredWindow(Handle, screenDc, ref topPos, ref size, memDc, ref pointSource, 0, ref blend, Win32.ULW_ALPHA);
            }
            finally
            {
                // The screen DC is released with the same null window handle it was obtained with.
                Win32.ReleaseDC(IntPtr.Zero, screenDc);
                if(hBitmap != IntPtr.Zero)
                {
                    // A GDI bitmap cannot be deleted while selected into a DC, so the old bitmap
                    // is restored first.
                    Win32.SelectObject(memDc, hOldBitmap);
                    Win32.DeleteObject(hBitmap);
                }
                Win32.DeleteDC(memDc);
            }
        }

        /// <summary>
        /// Overridden. Makes the window support alpha-blending.
        /// </summary>
        protected override CreateParams CreateParams 
        {
            get 
            {
                CreateParams cp = base.CreateParams;
                // With WS_EX_LAYERED set, the window's appearance comes from the bitmap passed to
                // UpdateLayeredWindow.
                cp.ExStyle |= Win32.WS_EX_LAYERED;    // Turn on WS_EX_LAYERED.
                return cp;
            }
        }
    }
}
