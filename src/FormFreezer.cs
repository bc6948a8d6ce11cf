/*
 * Covers a form's client area with a screenshot of itself so changes underneath stay hidden until
 * they are done. Freeze copies the on-screen client pixels into a bitmap and shows it in an
 * auto-sized PictureBox on top of every other control. Unfreeze removes the PictureBox and
 * disposes it and the bitmap. A counter lets calls nest: only the first Freeze takes the capture,
 * and only the last matching Unfreeze, or a forced one as in Dispose, removes the cover.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SELDALIX.SSP {
    public class FormFreezer : IDisposable {
        private Form form;
        private PictureBox pictureBox;
        private int FreezeCount;

        public FormFreezer(Form form, bool freezeIt) {
            this.form = form;
            if (freezeIt)
                Freeze();
        }

        public void Freeze() {
            // Only the step from 0 to 1 captures, so two Freeze calls need two Unfreeze(false)
            // calls.
            if (++FreezeCount > 1)
                return;

            pictureBox = new PictureBox();
            pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            Graphics graphics = form.CreateGraphics();

            Rectangle rect = form.ClientRectangle;
            pictureBox.Image = new Bitmap(rect.Width, rect.Height, graphics);
            graphics.Dispose();

            Graphics graphics1 = Graphics.FromImage(pictureBox.Image);
            // CopyFromScreen reads screen pixels, so whatever is visible over the client area at
            // this moment ends up in the image.
            graphics1.CopyFromScreen(form.PointToScreen(new Point(rect.Left, rect.Top)), new Point(0, 0),
                                     new Size(rect.Width, rect.Height));
            graphics1.Dispose();
            form.Controls.Add(pictureBox);
            pictureBox.BringToFront();
        }

        public void Unfreeze(bool force) {
            if (FreezeCount == 0)
                return;
            FreezeCount--;
            // Force drops any nesting at once, for example a count of 3 goes straight to 0.
            if (force)
                FreezeCount = 0;
            if (FreezeCount > 0)
                return;
            
            form.Controls.Remove(pictureBox);
            pictureBox.Image.Dispose();
            pictureBox.Dispose();
            pictureBox = null;
        }

        public bool IsFrozen {
            get { return FreezeCount > 0; }
        }

        #region IDisposable Members

        void IDisposable.Dispose() {
            Unfreeze(true);
        }

        #endregion
    }
}
