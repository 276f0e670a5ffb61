// Stand-in for MVTec HALCON's .NET library: the iconic objects (image, region, contours) with
// the operators that the program calls. Own code, written from its callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;

namespace HalconDotNet
{
    [Serializable]
    public class HalconException : Exception
    {
        public HalconException(string message) : base(message) { }
    }

    [Serializable]
    public class HObject : IDisposable
    {
        internal bool init;

        public bool IsInitialized() => init;

        public virtual void GenEmptyObj() => init = true;

        public void Dispose() => init = false;
    }

    /// <summary>A set of pixels, kept as a mask over its bounding box; coordinates are (row, column).</summary>
    [Serializable]
    public class HRegion : HObject
    {
        internal int r0, c0, h, w;
        internal bool[] m = new bool[0];

        public HRegion() { }

        public HRegion(HRegion other)
        {
            r0 = other.r0; c0 = other.c0; h = other.h; w = other.w;
            m = (bool[])other.m.Clone();
            init = other.init;
        }

        internal static HRegion FromTest(double r1, double c1, double r2, double c2, Func<int, int, bool> inside)
        {
            var reg = new HRegion { r0 = (int)Math.Floor(r1), c0 = (int)Math.Floor(c1), init = true };
            reg.h = Math.Max(0, (int)Math.Ceiling(r2) - reg.r0 + 1);
            reg.w = Math.Max(0, (int)Math.Ceiling(c2) - reg.c0 + 1);
            reg.m = new bool[reg.h * reg.w];
            for (int r = 0; r < reg.h; r++)
                for (int c = 0; c < reg.w; c++)
                    reg.m[r * reg.w + c] = inside(r + reg.r0, c + reg.c0);
            return reg;
        }

        void Set(HRegion o) { r0 = o.r0; c0 = o.c0; h = o.h; w = o.w; m = o.m; init = true; }

        internal bool Has(int r, int c) => r >= r0 && r < r0 + h && c >= c0 && c < c0 + w && m[(r - r0) * w + c - c0];

        internal IEnumerable<(int r, int c)> Points()
        {
            for (int i = 0; i < m.Length; i++)
                if (m[i]) yield return (r0 + i / w, c0 + i % w);
        }

        bool Empty => !init || !m.Any(x => x);

        public override void GenEmptyObj() => GenEmptyRegion();

        public void GenEmptyRegion() { Set(new HRegion()); }

        public void GenCircle(HTuple row, HTuple column, HTuple radius)
        {
            double r = row, c = column, rad = radius;
            Set(FromTest(r - rad, c - rad, r + rad, c + rad, (y, x) => (y - r) * (y - r) + (x - c) * (x - c) <= rad * rad));
        }

        public void GenRectangle1(HTuple row1, HTuple column1, HTuple row2, HTuple column2)
        {
            double r1 = row1, c1 = column1, r2 = row2, c2 = column2;
            Set(FromTest(r1, c1, r2, c2, (y, x) => y >= r1 && y <= r2 && x >= c1 && x <= c2));
        }

        public void GenRectangle2(HTuple row, HTuple column, HTuple phi, HTuple length1, HTuple length2)
        {
            double r = row, c = column, l1 = length1, l2 = length2, s = Math.Sin(phi), co = Math.Cos(phi), e = l1 + l2;
            Set(FromTest(r - e, c - e, r + e, c + e, (y, x) =>
                Math.Abs(-(y - r) * s + (x - c) * co) <= l1 && Math.Abs((y - r) * co + (x - c) * s) <= l2));
        }

        HRegion Combine(HRegion o, Func<bool, bool, bool> f)
        {
            HRegion a = Empty ? null : this, b = o == null || o.Empty ? null : o;
            if (a == null && b == null) { var e = new HRegion(); e.GenEmptyRegion(); return e; }
            var all = new[] { a, b }.Where(x => x != null).ToArray();
            return FromTest(all.Min(x => x.r0), all.Min(x => x.c0), all.Max(x => x.r0 + x.h - 1), all.Max(x => x.c0 + x.w - 1),
                (y, x) => f(a != null && a.Has(y, x), b != null && b.Has(y, x)));
        }

        public HRegion Union2(HRegion region2) => Combine(region2, (x, y) => x || y);

        public HRegion Difference(HRegion sub) => Combine(sub, (x, y) => x && !y);

        public HTuple AreaCenter(out HTuple row, out HTuple column)
        {
            if (!init) throw new HalconException("HALCON error: uninitialized object in operator area_center");
            double n = 0, sr = 0, sc = 0;
            foreach (var p in Points()) { n++; sr += p.r; sc += p.c; }
            row = n > 0 ? sr / n : 0;
            column = n > 0 ? sc / n : 0;
            return n;
        }

        public void SmallestRectangle1(out int row1, out int column1, out int row2, out int column2)
        {
            var p = Points().ToList();
            row1 = p.Count > 0 ? p.Min(x => x.r) : 0; column1 = p.Count > 0 ? p.Min(x => x.c) : 0;
            row2 = p.Count > 0 ? p.Max(x => x.r) : -1; column2 = p.Count > 0 ? p.Max(x => x.c) : -1;
        }

        public HRegion AffineTransRegion(HHomMat2D homMat2D, HTuple interpolate)
        {
            if (Empty) return new HRegion(this);
            var corners = new[] { (r0, c0), (r0, c0 + w), (r0 + h, c0), (r0 + h, c0 + w) }
                .Select(p => homMat2D.Apply(p.Item1, p.Item2)).ToList();
            HHomMat2D inv = homMat2D.Invert();
            return FromTest(corners.Min(p => p.r) - 1, corners.Min(p => p.c) - 1, corners.Max(p => p.r) + 1, corners.Max(p => p.c) + 1, (y, x) =>
            {
                var s = inv.Apply(y, x);
                return Has((int)Math.Round(s.r), (int)Math.Round(s.c));
            });
        }
    }

    /// <summary>Contours: each entry is one polyline of (row, column) points.</summary>
    [Serializable]
    public class HXLD : HObject
    {
        internal List<double[]> rows = new List<double[]>(), cols = new List<double[]>();

        public HXLD() { }

        public HXLD(HXLD xld)
        {
            rows = xld.rows.ToList(); cols = xld.cols.ToList(); init = xld.init;
        }

        internal void Add(double[] r, double[] c) { rows.Add(r); cols.Add(c); init = true; }
    }

    [Serializable]
    public class HXLDCont : HXLD
    {
        public HXLDCont() { }

        internal HXLDCont(HXLD xld) : base(xld) { }

        /// <summary>One contour: both ends of the first arm, the centre, then both ends of the second arm.</summary>
        public void GenCrossContourXld(HTuple row, HTuple col, HTuple size, HTuple angle)
        {
            double r = row, c = col, a = size / 2.0, s = Math.Sin(angle), co = Math.Cos(angle);
            rows.Clear(); cols.Clear();
            Add(new[] { r + a * s, r - a * s, r, r - a * co, r + a * co }, new[] { c - a * co, c + a * co, c, c - a * s, c + a * s });
        }

        public void GenContourPolygonXld(HTuple row, HTuple col)
        {
            rows.Clear(); cols.Clear();
            Add(row.DArr, col.DArr);
        }

        public void GetContourXld(out HTuple row, out HTuple col)
        {
            row = new HTuple(rows[0].Cast<object>().ToArray());
            col = new HTuple(cols[0].Cast<object>().ToArray());
        }

        public HXLDCont AffineTransContourXld(HHomMat2D homMat2D) => homMat2D.AffineTransContourXld(this);
    }

    /// <summary>A gray-value image (from a file or a copy) and its domain; a null domain is the whole image.</summary>
    [Serializable]
    public class HImage : HObject
    {
        internal int width, height;
        internal byte[] gray;
        internal HRegion domain;

        public HImage() { }

        public HImage(HImage image)
        {
            width = image.width; height = image.height; gray = (byte[])image.gray?.Clone(); domain = image.domain; init = image.init;
        }

        /// <summary>
        /// Every file is read into a single gray channel, weighting red, green and blue by 299, 587
        /// and 114 per thousand; HALCON keeps a colour file as a three-channel image.
        /// </summary>
        public HImage(string fileName)
        {
            using (var bmp = new Bitmap(fileName))
            {
                width = bmp.Width; height = bmp.Height;
                BitmapData d = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                var px = new byte[d.Stride * height];
                Marshal.Copy(d.Scan0, px, 0, px.Length);
                bmp.UnlockBits(d);
                gray = new byte[width * height];
                for (int r = 0; r < height; r++)
                    for (int c = 0; c < width; c++)
                    {
                        int i = r * d.Stride + c * 4;
                        gray[r * width + c] = (byte)((px[i + 2] * 299 + px[i + 1] * 587 + px[i] * 114) / 1000);
                    }
            }
            init = true;
        }

        public void GetImageSize(out int width, out int height)
        {
            width = this.width; height = this.height;
        }

        /// <summary>
        /// The result always has the full requested size, with pixels beyond the image's right or
        /// bottom edge left at zero, whereas HALCON clips the rectangle to the image.
        /// </summary>
        public HImage CropRectangle1(HTuple row1, HTuple column1, HTuple row2, HTuple column2)
        {
            int r1 = row1, c1 = column1;
            var img = new HImage { height = (int)row2 - r1 + 1, width = (int)column2 - c1 + 1, init = true };
            img.gray = new byte[img.width * img.height];
            for (int r = 0; r < img.height; r++)
                for (int c = 0; c < img.width; c++)
                    if (r + r1 < height && c + c1 < width)
                        img.gray[r * img.width + c] = gray[(r + r1) * width + c + c1];
            return img;
        }

        /// <summary>
        /// The region replaces the old domain instead of being intersected with it, as HALCON's
        /// reduce_domain does.
        /// </summary>
        public HImage ReduceDomain(HRegion region) => new HImage(this) { gray = gray, domain = region };

        /// <summary>
        /// optimization is not used, and the angle and scale ranges given here are dropped rather
        /// than kept with the model as HALCON does.
        /// </summary>
        public HShapeModel CreateScaledShapeModel(HTuple numLevels, HTuple angleStart, HTuple angleExtent, HTuple angleStep,
            HTuple scaleMin, HTuple scaleMax, HTuple scaleStep, HTuple optimization, HTuple metric, HTuple contrast, HTuple minContrast)
            => HShapeModel.Create(this, numLevels, angleStart, angleExtent, angleStep, scaleMin, scaleMax, scaleStep, metric, contrast, minContrast);

        /// <summary>
        /// subPixel and greediness are ignored, and every match is refined below a pixel by
        /// parabola fits; HALCON honours both parameters.
        /// </summary>
        public void FindShapeModel(HShapeModel modelID, HTuple angleStart, HTuple angleExtent, HTuple minScore, HTuple numMatches,
            HTuple maxOverlap, HTuple subPixel, HTuple numLevels, HTuple greediness, out HTuple row, out HTuple column, out HTuple angle, out HTuple score)
            => HShapeModel.Find(this, new[] { modelID }, angleStart, angleExtent, 1, 1, minScore, numMatches, maxOverlap, numLevels,
                out row, out column, out angle, out _, out score, out _);

        /// <summary>
        /// As above, subPixel and greediness have no effect here.
        /// </summary>
        public void FindScaledShapeModel(HShapeModel modelID, HTuple angleStart, HTuple angleExtent, HTuple scaleMin, HTuple scaleMax,
            HTuple minScore, HTuple numMatches, HTuple maxOverlap, HTuple subPixel, HTuple numLevels, HTuple greediness,
            out HTuple row, out HTuple column, out HTuple angle, out HTuple scale, out HTuple score)
            => HShapeModel.Find(this, new[] { modelID }, angleStart, angleExtent, scaleMin, scaleMax, minScore, numMatches, maxOverlap, numLevels,
                out row, out column, out angle, out scale, out score, out _);

        public void FindScaledShapeModels(HShapeModel[] modelIDs, HTuple angleStart, HTuple angleExtent, HTuple scaleMin, HTuple scaleMax,
            HTuple minScore, HTuple numMatches, HTuple maxOverlap, HTuple subPixel, HTuple numLevels, HTuple greediness,
            out HTuple row, out HTuple column, out HTuple angle, out HTuple scale, out HTuple score, out HTuple model)
            => HShapeModel.Find(this, modelIDs, angleStart, angleExtent, scaleMin, scaleMax, minScore, numMatches, maxOverlap, numLevels,
                out row, out column, out angle, out scale, out score, out model);
    }
}
