// Stand-in for MVTec HALCON's .NET library: shape-based matching. Own code, written from the
// program's calls: the model is the set of edge points (with their gradient directions) of the
// image inside its domain, kept for each pyramid level; a search scores poses by how well the
// model's directions agree with the image's, coarse to fine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HalconDotNet
{
    [Serializable]
    public class HShapeModel
    {
        // For each pyramid level: (row, col, dirRow, dirCol) per point, relative to the origin at that level.
        internal List<float[]> levels;
        internal double angleStep, scaleStep, minContrast, radius;
        internal int metric;

        public bool IsInitialized() => levels != null;

        public void ClearShapeModel() => levels = null;

        /// <summary>The model's edge points (level 1 is the original size) around the origin, unturned, scale 1.</summary>
        public HXLDCont GetShapeModelContours(HTuple level)
        {
            var x = new HXLDCont();
            float[] p = levels[(int)level - 1];
            for (int i = 0; i < p.Length; i += 4)
                x.Add(new double[] { p[i] }, new double[] { p[i + 1] });
            return x;
        }

        /// <summary>
        /// Any string counts as automatic here, while HALCON accepts only its named values such as
        /// "auto".
        /// </summary>
        static bool Auto(HTuple t) => t.Length == 0 || t.v[0] is string;

        static float[] Floats(HImage img) => img.gray.Select(b => (float)b).ToArray();

        /// <summary>Sobel gradient, scaled so that a step of height h gives magnitude h.</summary>
        static void Gradient(float[] f, int w, int h, out float[] gr, out float[] gc)
        {
            gr = new float[w * h]; gc = new float[w * h];
            for (int r = 1; r < h - 1; r++)
                for (int c = 1; c < w - 1; c++)
                {
                    int i = r * w + c;
                    gc[i] = (f[i - w + 1] + 2 * f[i + 1] + f[i + w + 1] - f[i - w - 1] - 2 * f[i - 1] - f[i + w - 1]) / 4;
                    gr[i] = (f[i + w - 1] + 2 * f[i + w] + f[i + w + 1] - f[i - w - 1] - 2 * f[i - w] - f[i - w + 1]) / 4;
                }
        }

        static float[] Half(float[] f, int w, int h)
        {
            int w2 = w / 2, h2 = h / 2;
            var res = new float[w2 * h2];
            for (int r = 0; r < h2; r++)
                for (int c = 0; c < w2; c++)
                {
                    int i = 2 * r * w + 2 * c;
                    res[r * w2 + c] = (f[i] + f[i + 1] + f[i + w] + f[i + w + 1]) / 4;
                }
            return res;
        }

        internal static HShapeModel Create(HImage img, HTuple numLevels, HTuple angleStart, HTuple angleExtent, HTuple angleStep,
            HTuple scaleMin, HTuple scaleMax, HTuple scaleStep, HTuple metric, HTuple contrast, HTuple minContrast)
        {
            int w = img.width, h = img.height;
            Gradient(Floats(img), w, h, out float[] gr, out float[] gc);
            double or = (h - 1) / 2.0, oc = (w - 1) / 2.0;
            if (img.domain != null)
            {
                img.domain.AreaCenter(out HTuple cr, out HTuple cc);
                or = cr; oc = cc;
            }
            var inside = new List<int>();
            for (int r = 1; r < h - 1; r++)
                for (int c = 1; c < w - 1; c++)
                    if (img.domain == null || img.domain.Has(r, c))
                        inside.Add(r * w + c);
            Func<int, double> mag = i => Math.Sqrt(gr[i] * gr[i] + gc[i] * gc[i]);
            double con = Auto(contrast) ? Math.Max(10, 0.35 * inside.Select(mag).DefaultIfEmpty(0).Max()) : contrast.D;
            var pts = new List<float>();
            foreach (int i in inside.Where(i => mag(i) >= con))
                pts.AddRange(new[] { (float)(i / w - or), (float)(i % w - oc), (float)(gr[i] / mag(i)), (float)(gc[i] / mag(i)) });
            if (pts.Count / 4 < 10)
                throw new HalconException("HALCON error #8510: Number of shape model points too small in operator create_scaled_shape_model");
            var m = new HShapeModel { levels = new List<float[]> { pts.ToArray() } };
            int n = Auto(numLevels) || numLevels.D <= 0 ? 4 : (int)numLevels;
            for (int l = 1; l < n; l++)
            {
                int f = 1 << l;
                var bins = new Dictionary<(int, int), double[]>();
                for (int i = 0; i < pts.Count; i += 4)
                {
                    var key = ((int)Math.Floor((pts[i] + or) / f), (int)Math.Floor((pts[i + 1] + oc) / f));
                    if (!bins.TryGetValue(key, out double[] s)) bins[key] = s = new double[3];
                    s[0] += pts[i + 2]; s[1] += pts[i + 3]; s[2]++;
                }
                var lp = new List<float>();
                foreach (var b in bins)
                {
                    double len = Math.Sqrt(b.Value[0] * b.Value[0] + b.Value[1] * b.Value[1]);
                    if (len >= 0.5 * b.Value[2])
                        lp.AddRange(new[] { (float)(b.Key.Item1 - ((or + 0.5) / f - 0.5)), (float)(b.Key.Item2 - ((oc + 0.5) / f - 0.5)),
                            (float)(b.Value[0] / len), (float)(b.Value[1] / len) });
                }
                if (lp.Count / 4 < 8) break;
                m.levels.Add(lp.ToArray());
            }
            for (int i = 0; i < pts.Count; i += 4)
                m.radius = Math.Max(m.radius, Math.Sqrt(pts[i] * pts[i] + pts[i + 1] * pts[i + 1]));
            m.radius = Math.Max(1, m.radius);
            m.angleStep = Auto(angleStep) ? Math.Atan(1 / m.radius) : angleStep.D;
            m.scaleStep = Auto(scaleStep) ? 1 / m.radius : scaleStep.D;
            m.minContrast = Auto(minContrast) ? Math.Max(5, con / 3) : minContrast.D;
            // An unknown metric string gives -1, which the scoring then treats like
            // "use_polarity", whereas HALCON rejects an invalid parameter value.
            m.metric = Array.IndexOf(new[] { "use_polarity", "ignore_global_polarity", "ignore_local_polarity" }, (string)metric);
            return m;
        }

        /// <summary>One pyramid level of the search image: unit gradient directions (zero below the minimum contrast) and the domain.</summary>
        class Level
        {
            public int w, h;
            public float[] gr, gc;
            public bool[] dom;
        }

        List<Level> Pyramid(HImage img, int n)
        {
            var res = new List<Level>();
            float[] f = Floats(img);
            int w = img.width, h = img.height;
            bool[] dom = img.domain == null ? null : Enumerable.Range(0, w * h).Select(i => img.domain.Has(i / w, i % w)).ToArray();
            while (true)
            {
                Gradient(f, w, h, out float[] gr, out float[] gc);
                for (int i = 0; i < gr.Length; i++)
                {
                    float mg = (float)Math.Sqrt(gr[i] * gr[i] + gc[i] * gc[i]);
                    if (mg < minContrast) gr[i] = gc[i] = 0;
                    else { gr[i] /= mg; gc[i] /= mg; }
                }
                res.Add(new Level { w = w, h = h, gr = gr, gc = gc, dom = dom });
                if (res.Count == n || w / 2 < 8 || h / 2 < 8) return res;
                f = Half(f, w, h);
                if (dom != null)
                {
                    var d2 = new bool[(w / 2) * (h / 2)];
                    for (int i = 0; i < d2.Length; i++)
                    {
                        int j = 2 * (i / (w / 2)) * w + 2 * (i % (w / 2));
                        d2[i] = dom[j] || dom[j + 1] || dom[j + w] || dom[j + w + 1];
                    }
                    dom = d2;
                }
                w /= 2; h /= 2;
            }
        }

        double Score(Level lv, float[] p, double r, double c, double a, double s)
        {
            double co = Math.Cos(a), si = Math.Sin(a), sum = 0;
            for (int i = 0; i < p.Length; i += 4)
            {
                int pr = (int)Math.Floor(r + s * (co * p[i] - si * p[i + 1]) + 0.5), pc = (int)Math.Floor(c + s * (si * p[i] + co * p[i + 1]) + 0.5);
                if ((uint)pr >= lv.h || (uint)pc >= lv.w) continue;
                int k = pr * lv.w + pc;
                double d = (co * p[i + 2] - si * p[i + 3]) * lv.gr[k] + (si * p[i + 2] + co * p[i + 3]) * lv.gc[k];
                sum += metric == 2 ? Math.Abs(d) : d;
            }
            return (metric == 1 ? Math.Abs(sum) : sum) / (p.Length / 4);
        }

        /// <summary>Moves the pose to its best neighbour until none is better; returns the score there.</summary>
        double Climb(Level lv, float[] p, double[] pose, double da, double ds, double a0, double a1, double s0, double s1)
        {
            double best = Score(lv, p, pose[0], pose[1], pose[2], pose[3]);
            for (int it = 0; it < 20; it++)
            {
                double[] next = null;
                for (int dr = -1; dr <= 1; dr++)
                    for (int dc = -1; dc <= 1; dc++)
                        for (int ia = -1; ia <= 1; ia++)
                            for (int isc = -1; isc <= 1; isc++)
                            {
                                double a = Math.Min(a1, Math.Max(a0, pose[2] + ia * da)), s = Math.Min(s1, Math.Max(s0, pose[3] + isc * ds));
                                double v = Score(lv, p, pose[0] + dr, pose[1] + dc, a, s);
                                if (v > best + 1e-9) { best = v; next = new[] { pose[0] + dr, pose[1] + dc, a, s }; }
                            }
                if (next == null) break;
                Array.Copy(next, pose, 4);
            }
            return best;
        }

        static double Parabola(double m, double z, double p)
        {
            double den = m - 2 * z + p;
            return den < 0 ? Math.Max(-0.5, Math.Min(0.5, (m - p) / (2 * den))) : 0;
        }

        /// <summary>Poses (row, col, angle, scale, score) with score at least minScore.</summary>
        List<double[]> Search(HImage img, double a0, double aExt, double s0, double s1, double minScore, int numLevels)
        {
            double a1 = a0 + aExt;
            List<Level> pyr = Pyramid(img, numLevels > 0 ? Math.Min(numLevels, levels.Count) : levels.Count);
            int top = pyr.Count - 1;
            Level lt = pyr[top];
            float[] pt = levels[top];
            int n = pt.Length / 4;
            double at = angleStep * (1 << top), st = scaleStep * (1 << top);
            int na = aExt > 0 ? (int)Math.Ceiling(aExt / at) + 1 : 1, ns = s1 > s0 ? (int)Math.Ceiling((s1 - s0) / st) + 1 : 1;
            double thr = top > 0 ? 0.75 * minScore : minScore;
            var best = new double[lt.w * lt.h];
            var bestPose = new double[lt.w * lt.h][];
            var or = new int[n]; var oc = new int[n]; var mr = new double[n]; var mc = new double[n];
            for (int ia = 0; ia < na; ia++)
                for (int isc = 0; isc < ns; isc++)
                {
                    double a = na > 1 ? a0 + aExt * ia / (na - 1) : a0, s = ns > 1 ? s0 + (s1 - s0) * isc / (ns - 1) : s0;
                    double co = Math.Cos(a), si = Math.Sin(a);
                    for (int i = 0; i < n; i++)
                    {
                        float[] p = pt;
                        or[i] = (int)Math.Round(s * (co * p[4 * i] - si * p[4 * i + 1]));
                        oc[i] = (int)Math.Round(s * (si * p[4 * i] + co * p[4 * i + 1]));
                        mr[i] = co * p[4 * i + 2] - si * p[4 * i + 3];
                        mc[i] = si * p[4 * i + 2] + co * p[4 * i + 3];
                    }
                    for (int r = 0; r < lt.h; r++)
                        for (int c = 0; c < lt.w; c++)
                        {
                            int k = r * lt.w + c;
                            if (lt.dom != null && !lt.dom[k]) continue;
                            double sum = 0, need = Math.Max(thr, best[k]) * n;
                            int i = 0;
                            for (; i < n; i++)
                            {
                                int pr = r + or[i], pc = c + oc[i];
                                if ((uint)pr < lt.h && (uint)pc < lt.w)
                                {
                                    int j = pr * lt.w + pc;
                                    double d = mr[i] * lt.gr[j] + mc[i] * lt.gc[j];
                                    sum += metric == 2 ? Math.Abs(d) : d;
                                }
                                if ((metric == 1 ? Math.Abs(sum) : sum) + (n - i - 1) < need) break;
                            }
                            double v = (metric == 1 ? Math.Abs(sum) : sum) / n;
                            if (i == n && v >= thr && v > best[k]) { best[k] = v; bestPose[k] = new double[] { r, c, a, s }; }
                        }
                }
            var cands = new List<double[]>();
            double nms = Math.Max(2, radius / (1 << top) / 2);
            foreach (int k in Enumerable.Range(0, best.Length).Where(k => bestPose[k] != null).OrderByDescending(k => best[k]))
            {
                double[] q = bestPose[k];
                if (cands.All(x => Math.Abs(x[0] - q[0]) + Math.Abs(x[1] - q[1]) > nms)) cands.Add(q);
                if (cands.Count == 30) break;
            }
            var res = new List<double[]>();
            foreach (double[] pose in cands)
            {
                double v = 0;
                for (int l = top; l >= 0; l--)
                {
                    if (l < top) { pose[0] = Math.Round(2 * pose[0] + 0.5); pose[1] = Math.Round(2 * pose[1] + 0.5); }
                    v = Climb(pyr[l], levels[l], pose, angleStep * (1 << l), scaleStep * (1 << l), a0, a1, s0, s1);
                }
                Level l0 = pyr[0];
                float[] p0 = levels[0];
                double da = angleStep / 2, ds = scaleStep / 2;
                v = Climb(l0, p0, pose, da, ds, a0, a1, s0, s1);
                double r0 = pose[0], c0 = pose[1], an = pose[2], sc = pose[3];
                pose[0] += Parabola(Score(l0, p0, r0 - 1, c0, an, sc), v, Score(l0, p0, r0 + 1, c0, an, sc));
                pose[1] += Parabola(Score(l0, p0, r0, c0 - 1, an, sc), v, Score(l0, p0, r0, c0 + 1, an, sc));
                if (aExt > 0) pose[2] = Math.Min(a1, Math.Max(a0, an + da * Parabola(Score(l0, p0, r0, c0, an - da, sc), v, Score(l0, p0, r0, c0, an + da, sc))));
                if (s1 > s0) pose[3] = Math.Min(s1, Math.Max(s0, sc + ds * Parabola(Score(l0, p0, r0, c0, an, sc - ds), v, Score(l0, p0, r0, c0, an, sc + ds))));
                int ri = (int)Math.Round(pose[0]), ci = (int)Math.Round(pose[1]);
                bool inDomain = (uint)ri < l0.h && (uint)ci < l0.w && (l0.dom == null || l0.dom[ri * l0.w + ci]);
                if (v >= minScore && inDomain) res.Add(new[] { pose[0], pose[1], pose[2], pose[3], v });
            }
            return res;
        }

        internal static void Find(HImage img, HShapeModel[] models, HTuple angleStart, HTuple angleExtent, HTuple scaleMin, HTuple scaleMax,
            HTuple minScore, HTuple numMatches, HTuple maxOverlap, HTuple numLevels,
            out HTuple row, out HTuple column, out HTuple angle, out HTuple scale, out HTuple score, out HTuple model)
        {
            var all = new List<double[]>();
            for (int k = 0; k < models.Length; k++)
            {
                if (models[k] == null || !models[k].IsInitialized())
                    throw new HalconException("HALCON error #5110: Invalid shape model handle");
                foreach (double[] x in models[k].Search(img, angleStart, angleExtent, scaleMin, scaleMax, minScore, Auto(numLevels) ? 0 : (int)numLevels))
                    all.Add(new[] { x[0], x[1], x[2], x[3], x[4], k, models[k].radius * x[3] });
            }
            var kept = new List<double[]>();
            foreach (double[] x in all.OrderByDescending(x => x[4]))
            {
                // Overlap is judged from the distance between centres against each model's radius
                // times the match's scale, not from the oriented enclosing rectangles that HALCON
                // compares.
                if (kept.All(y => Math.Sqrt((x[0] - y[0]) * (x[0] - y[0]) + (x[1] - y[1]) * (x[1] - y[1])) >= (1 - maxOverlap.D) * (x[6] + y[6])))
                    kept.Add(x);
                if (kept.Count == (int)numMatches) break;
            }
            HTuple Col(int i) => new HTuple(kept.Select(x => (object)x[i]).ToArray());
            row = Col(0); column = Col(1); angle = Col(2); scale = Col(3); score = Col(4); model = Col(5);
        }
    }
}
