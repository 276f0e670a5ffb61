// Stand-in for the HALCON image-window control (QT.VisionWindow.HWindow_Final): an HWindowControl
// that shows an image fitted to the window, draws on it, and hands the mouse to its ROI helper.
// Own code, written from the program's calls.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using HalconDotNet;
using ViewWindow.Model;

namespace QT.VisionWindow
{
    public class HWindow_Final : UserControl
    {
        readonly HWindowControl hWindowControl = new HWindowControl { Dock = DockStyle.Fill };
        HImage image;
        HRegion roiRegion;
        Point? roiStart;

        public HWindow_Final()
        {
            Controls.Add(hWindowControl);
            viewWindow = new RoiManager(this);
            hWindowControl.MouseDown += (s, e) => OnMouse(e, 0);
            hWindowControl.MouseMove += (s, e) => OnMouse(e, 1);
            hWindowControl.MouseUp += (s, e) => OnMouse(e, 2);
        }

        public RoiManager viewWindow { get; }

        /// <summary>True while a tool's own loop holds the mouse; the ROIs are not edited then.</summary>
        public bool DrawModel { get; set; }

        public HWindow HWindowHalconID => hWindowControl.HalconWindow;

        public HWindowControl getHWindowControl() => hWindowControl;

        public void HobjectToHimage(HImage image)
        {
            this.image = image;
            viewWindow.Forget();
            DispImageFit(hWindowControl);
        }

        public void DispImageFit(HWindowControl control)
        {
            if (image != null && image.IsInitialized())
            {
                image.GetImageSize(out int w, out int h);
                double s = Math.Min((double)Math.Max(1, control.Width) / w, (double)Math.Max(1, control.Height) / h);
                double pw = Math.Max(1, control.Width) / s, ph = Math.Max(1, control.Height) / s;
                control.HalconWindow.SetPart(-(ph - h) / 2, -(pw - w) / 2, h - 1 + (ph - h) / 2, w - 1 + (pw - w) / 2);
            }
            ShowImage();
        }

        internal void ShowImage()
        {
            hWindowControl.HalconWindow.ClearWindow();
            hWindowControl.HalconWindow.DispImage(image);
        }

        public void DispObj(HObject obj) => hWindowControl.HalconWindow.DispObj(obj);

        public void DispObj(HObject obj, string color)
        {
            hWindowControl.HalconWindow.SetColor(color);
            hWindowControl.HalconWindow.DispObj(obj);
        }

        public void Dispstr(double row, double col, string color, int size, string font, string text, string coordinates)
            => hWindowControl.HalconWindow.DispText(row, col, color, size, text);

        /// <summary>The user adds rectangles to the region by dragging with the left button; a right click ends.</summary>
        public HRegion SetROI(HRegion region)
        {
            roiRegion = region != null && region.IsInitialized() ? new HRegion(region) : new HRegion();
            if (!roiRegion.IsInitialized()) roiRegion.GenEmptyRegion();
            ShowImage();
            DispObj(roiRegion, "yellow");
            while (roiRegion != null && !IsDisposed)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return roiResult;
        }

        HRegion roiResult;

        void OnMouse(MouseEventArgs e, int kind)
        {
            hWindowControl.HalconWindow.ToImage(e.Location, out double r, out double c);
            if (roiRegion != null)
            {
                if (kind == 0 && e.Button == MouseButtons.Right) { roiResult = roiRegion; roiRegion = null; }
                else if (kind == 0 && e.Button == MouseButtons.Left) roiStart = e.Location;
                else if (kind == 2 && roiStart != null)
                {
                    hWindowControl.HalconWindow.ToImage(roiStart.Value, out double r1, out double c1);
                    var rect = new HRegion();
                    rect.GenRectangle1(Math.Min(r, r1), Math.Min(c, c1), Math.Max(r, r1), Math.Max(c, c1));
                    roiRegion = roiRegion.Union2(rect);
                    roiStart = null;
                    ShowImage();
                    DispObj(roiRegion, "yellow");
                }
                return;
            }
            if (DrawModel) return;
            hWindowControl.HalconWindow.GetPart(out HTuple pr1, out HTuple pc1, out HTuple pr2, out HTuple pc2);
            double tol = 6 * (pc2 - pc1 + 1) / Math.Max(1, Width);
            if (kind == 0 && e.Button == MouseButtons.Left) viewWindow.MouseDown(r, c, tol);
            else if (kind == 1) viewWindow.MouseMove(r, c);
            else if (kind == 2) viewWindow.MouseUp();
        }
    }
}
