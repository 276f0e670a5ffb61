/*
 * Shared vocabulary of the program: enums for language, link data types, sorting, matching and
 * region shapes, a static language switch with its link renaming, an error log appended beside the
 * executable, and serializable plain records for match results, points and a point with a U value.
 */
using System;
using System.IO;

namespace ZenviNo
{
    public enum Language { Chinese, English }

    /// <summary>
    /// LinkControls uses this enum and defaults to HImage.
    /// </summary>
    public enum DataType { Double, Int, DoubleArray, IntArray, XYU, HXLDArray, HXLDContArray, Boolean, HImage }

    public enum SortMode { X, Score }

    public enum MatchMode { ShapeModel }

    public enum RegionType { CIRCLE, Circle, Rectangle1, Rectangle2, Nurbs, NONE }

    public static class Machine
    {
        /// <summary>
        /// Read on every TranslationStr call: under English 图像 becomes Image, under Chinese Image
        /// becomes 图像. Cthread translates both sides before it compares links, so switching this
        /// changes which stored keys match.
        /// </summary>
        public static Language language = Language.Chinese;

        /// <summary>The link string with the program's own output names in the current language.</summary>
        public static string TranslationStr(string str) => language == Language.English ? str.Replace("图像", "Image") : str.Replace("Image", "图像");
    }

    public static class Log
    {
        /// <summary>Appends the exception with its time to Error.log beside the program.</summary>
        public static void SaveError(Exception ex)
            => File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Error.log"), DateTime.Now + " " + ex + Environment.NewLine);
    }

    /// <summary>
    /// Serializable because the serializable Cthread keeps lists of these in ResultsDic.
    /// </summary>
    [Serializable]
    public class CommonResult
    {
        public int ProjectId;
        public string Tooltype;
        public double Q_ROW;
        public double Q_COL;
        public double Q_Angle;
        public double Q_Socre;
        public double Q_Scale;
        public int ModelNum;
    }

    [Serializable]
    public struct PointXY
    {
        public double X;
        public double Y;
    }

    [Serializable]
    public class XYU
    {
        public PointXY Point;
        public double U;
    }

    public class ShapeModelResult
    {
        public double Row;
        public double Col;
        public double Angle;
        public double DegAngle;
        public double Score;
        public double Scale;
        public int Modelid;
    }
}
