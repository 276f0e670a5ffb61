// Stand-in for the HALCON image-window control's ROI model (namespace ViewWindow.Model): the ROI
// shapes the tool keeps in its lists, and the helper that shows them and lets the user move and
// resize them with the mouse. Own code, written from the program's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using HalconDotNet;
using QT.VisionWindow;

namespace ViewWindow.Model
{
    [Serializable]
    public abstract class ROI
    {
        public abstract HRegion getRegion();

        /// <summary>The outline's corners, (row, column).</summary>
        internal abstract (double r, double c)[] Outline();

        internal abstract void MoveBy(double dr, double dc);

        internal abstract void ResizeTo(double r, double c);

        /// <summary>2 on a corner or the rim (resize), 1 inside (move), 0 elsewhere.</summary>
        internal int Hit(double r, double c, double tol)
        {
            if (Outline().Any(p => Math.Abs(p.r - r) + Math.Abs(p.c - c) <= tol) || OnRim(r, c, tol)) return 2;
            var point = new HRegion();
            point.GenRectangle1(Math.Round(r), Math.Round(c), Math.Round(r), Math.Round(c));
            return point.Difference(getRegion()).AreaCenter(out _, out _).D == 0 ? 1 : 0;
        }

        internal virtual bool OnRim(double r, double c, double tol) => false;
    }

    [Serializable]
    public class ROIRectangle1 : ROI
    {
        double row1, col1, row2, col2;

        public ROIRectangle1(double row1, double col1, double row2, double col2)
        {
            this.row1 = row1; this.col1 = col1; this.row2 = row2; this.col2 = col2;
        }

        public override HRegion getRegion()
        {
            var r = new HRegion();
            r.GenRectangle1(row1, col1, row2, col2);
            return r;
        }

        internal override (double r, double c)[] Outline() => new[] { (row1, col1), (row1, col2), (row2, col2), (row2, col1) };

        internal override void MoveBy(double dr, double dc) { row1 += dr; row2 += dr; col1 += dc; col2 += dc; }

        /// <summary>The corner nearest to the point goes there.</summary>
        internal override void ResizeTo(double r, double c)
        {
            if (Math.Abs(r - row1) < Math.Abs(r - row2)) row1 = Math.Min(r, row2 - 1); else row2 = Math.Max(r, row1 + 1);
            if (Math.Abs(c - col1) < Math.Abs(c - col2)) col1 = Math.Min(c, col2 - 1); else col2 = Math.Max(c, col1 + 1);
        }
    }

    [Serializable]
    public class ROIRectangle2 : ROI
    {
        double row, col, phi, length1, length2;

        public ROIRectangle2(double row, double col, double phi, double length1, double length2)
        {
            this.row = row; this.col = col; this.phi = phi; this.length1 = length1; this.length2 = length2;
        }

        public override HRegion getRegion()
        {
            var r = new HRegion();
            r.GenRectangle2(row, col, phi, length1, length2);
            return r;
        }

        internal override (double r, double c)[] Outline()
        {
            double s = Math.Sin(phi), c = Math.Cos(phi);
            return new[] { (1, 1), (1, -1), (-1, -1), (-1, 1) }
                .Select(k => (row - k.Item1 * length1 * s + k.Item2 * length2 * c, col + k.Item1 * length1 * c + k.Item2 * length2 * s)).ToArray();
        }

        internal override void MoveBy(double dr, double dc) { row += dr; col += dc; }

        internal override void ResizeTo(double r, double c)
        {
            double s = Math.Sin(phi), co = Math.Cos(phi);
            length1 = Math.Max(1, Math.Abs(-(r - row) * s + (c - col) * co));
            length2 = Math.Max(1, Math.Abs((r - row) * co + (c - col) * s));
        }
    }

    [Serializable]
    public class ROICircle : ROI
    {
        double row, col, radius;

        public ROICircle(double row, double col, double radius)
        {
            this.row = row; this.col = col; this.radius = radius;
        }

        public override HRegion getRegion()
        {
            var r = new HRegion();
            r.GenCircle(row, col, radius);
            return r;
        }

        internal override (double r, double c)[] Outline()
            => Enumerable.Range(0, 64).Select(i => (row + radius * Math.Sin(i * Math.PI / 32), col + radius * Math.Cos(i * Math.PI / 32))).ToArray();

        internal override bool OnRim(double r, double c, double tol) => Math.Abs(Math.Sqrt((r - row) * (r - row) + (c - col) * (c - col)) - radius) <= tol;

        internal override void MoveBy(double dr, double dc) { row += dr; col += dc; }

        internal override void ResizeTo(double r, double c) => radius = Math.Max(1, Math.Sqrt((r - row) * (r - row) + (c - col) * (c - col)));
    }

    /// <summary>Shows the ROI lists of a window; the window hands it the mouse so that a shown ROI can be moved and resized.</summary>
    public class RoiManager
    {
        readonly HWindow_Final window;
        readonly List<List<ROI>> shown = new List<List<ROI>>();
        ROI active, dragged;
        int handle;
        double lastRow, lastCol;

        internal RoiManager(HWindow_Final window) => this.window = window;

        void Add(ROI roi, ref List<ROI> list)
        {
            list.Add(roi);
            active = roi;
            displayROI(list);
        }

        public void genRect1(double row1, double col1, double row2, double col2, ref List<ROI> rois) => Add(new ROIRectangle1(row1, col1, row2, col2), ref rois);

        public void genRect2(double row, double col, double phi, double length1, double length2, ref List<ROI> rois)
            => Add(new ROIRectangle2(row, col, phi, length1, length2), ref rois);

        public void genCircle(double row, double col, double radius, ref List<ROI> rois) => Add(new ROICircle(row, col, radius), ref rois);

        public void displayROI(List<ROI> rois)
        {
            if (rois == null) return;
            if (!shown.Contains(rois)) shown.Add(rois);
            foreach (ROI roi in rois)
            {
                var x = new HXLDCont();
                var p = roi.Outline().Concat(roi.Outline().Take(1)).ToArray();
                x.GenContourPolygonXld(new HTuple(p.Select(q => (object)q.r).ToArray()), new HTuple(p.Select(q => (object)q.c).ToArray()));
                window.DispObj(x, roi == active ? "cyan" : "green");
            }
        }

        public void removeActiveROI(ref List<ROI> rois)
        {
            rois.Remove(active);
            active = null;
            Redraw();
        }

        public void displayHobject(HObject obj, string color) => window.DispObj(obj, color);

        internal void Forget() => shown.Clear();

        internal void Redraw()
        {
            window.ShowImage();
            foreach (var list in shown.ToList()) displayROI(list);
        }

        internal bool MouseDown(double r, double c, double tol)
        {
            foreach (ROI roi in shown.SelectMany(l => l))
                if ((handle = roi.Hit(r, c, tol)) > 0)
                {
                    dragged = active = roi;
                    lastRow = r; lastCol = c;
                    return true;
                }
            return false;
        }

        internal void MouseMove(double r, double c)
        {
            if (dragged == null) return;
            if (handle == 2) dragged.ResizeTo(r, c); else dragged.MoveBy(r - lastRow, c - lastCol);
            lastRow = r; lastCol = c;
            Redraw();
        }

        internal void MouseUp() => dragged = null;
    }
}
