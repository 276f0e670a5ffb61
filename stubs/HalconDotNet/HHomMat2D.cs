// Stand-in for MVTec HALCON's .NET library: 2D homogeneous transformations of (row, column).
// A positive angle turns counterclockwise on screen (the row points down). Own code.
using System;
using System.Linq;

namespace HalconDotNet
{
    [Serializable]
    public class HHomMat2D
    {
        // row' = m[0] row + m[1] col + m[2]; col' = m[3] row + m[4] col + m[5]
        double[] m = { 1, 0, 0, 0, 1, 0 };

        public void HomMat2dIdentity() => m = new double[] { 1, 0, 0, 0, 1, 0 };

        /// <summary>The matrix that applies this one, then n.</summary>
        HHomMat2D Then(double[] n) => new HHomMat2D
        {
            m = new[] { n[0] * m[0] + n[1] * m[3], n[0] * m[1] + n[1] * m[4], n[0] * m[2] + n[1] * m[5] + n[2],
                        n[3] * m[0] + n[4] * m[3], n[3] * m[1] + n[4] * m[4], n[3] * m[2] + n[4] * m[5] + n[5] }
        };

        public HHomMat2D HomMat2dTranslate(HTuple tx, HTuple ty) => Then(new double[] { 1, 0, tx, 0, 1, ty });

        public HHomMat2D HomMat2dRotate(HTuple phi, HTuple px, HTuple py)
        {
            double c = Math.Cos(phi), s = Math.Sin(phi);
            return Then(new double[] { c, -s, px - c * px + s * py, s, c, py - s * px - c * py });
        }

        public HHomMat2D HomMat2dScale(HTuple sx, HTuple sy, HTuple px, HTuple py)
            => Then(new double[] { sx, 0, px - sx * px, 0, sy, py - sy * py });

        public void VectorAngleToRigid(HTuple row1, HTuple column1, HTuple angle1, HTuple row2, HTuple column2, HTuple angle2)
        {
            HomMat2dIdentity();
            m = HomMat2dTranslate(-row1, -column1).HomMat2dRotate(angle2 - angle1, 0, 0).HomMat2dTranslate(row2, column2).m;
        }

        internal (double r, double c) Apply(double r, double c) => (m[0] * r + m[1] * c + m[2], m[3] * r + m[4] * c + m[5]);

        internal HHomMat2D Invert()
        {
            double d = m[0] * m[4] - m[1] * m[3];
            double a = m[4] / d, b = -m[1] / d, c = -m[3] / d, e = m[0] / d;
            return new HHomMat2D { m = new[] { a, b, -(a * m[2] + b * m[5]), c, e, -(c * m[2] + e * m[5]) } };
        }

        public HTuple AffineTransPoint2d(HTuple px, HTuple py, out HTuple qy)
        {
            var p = px.DArr.Zip(py.DArr, Apply).ToArray();
            qy = new HTuple(p.Select(x => (object)x.c).ToArray());
            return new HTuple(p.Select(x => (object)x.r).ToArray());
        }

        /// <summary>
        /// Calls AffineTransPoint2d directly in this stub; HALCON's AffineTransPixel treats
        /// coordinates as pixel centers, shifting them by 0.5 before and after the transform, so
        /// results differ once the matrix rotates or scales.
        /// </summary>
        public void AffineTransPixel(HTuple row, HTuple col, out HTuple rowTrans, out HTuple colTrans)
            => rowTrans = AffineTransPoint2d(row, col, out colTrans);

        public HXLDCont AffineTransContourXld(HXLDCont contours)
        {
            var res = new HXLDCont();
            for (int i = 0; i < contours.rows.Count; i++)
            {
                var p = contours.rows[i].Zip(contours.cols[i], Apply).ToArray();
                res.Add(p.Select(x => x.r).ToArray(), p.Select(x => x.c).ToArray());
            }
            return res;
        }
    }
}
